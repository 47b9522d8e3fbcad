/*
 * Makes a sprite follow touch messages such as TouchBegan, TouchMoved, TouchEnded, TouchCanceled
 * and TouchMulti, which TouchController delivers with SendMessage. A single tap starts a drag that
 * moves the object by each frame's finger delta. A double tap flips it instead. Two active touches
 * on the same object also pinch-scale and rotate it. The drag, pinch and rotation keep their
 * previous values in fields between calls, so TouchBegan must come before the moves for them to
 * take effect.
 */
using UnityEngine;
using System;
using Prime31.GoKitLite;

// TouchMove
[Serializable]
public class TouchMove : MonoBehaviour {
	public float destoryAtY= 3.75f;
	public bool enableFlip= true;
	public bool enableMultiTouch= true;
	
	private bool dragging;
	private Vector3 lastPos;
	private float lastDistance;
	private float initialDist;
	private float lastAngle;
	
	// IsDragging
	public virtual bool IsDragging () {
		return dragging;
	}
	
	// IsFlipped
	public virtual bool IsFlipped () {
		return transform.localScale.x < 0;
	}
	
	// Flip
	public virtual void Flip () {
		var scale= transform.localScale;
		scale.x *= -1;
		transform.localScale= scale;
	}
	
	// PutOnTop
	public virtual void PutOnTop () {
		Vector3 position;
		// Setting z to 0 here, pushing other objects to 2 and settling at 1 on release keeps the
		// dragged object in front by depth as well as by sorting layer.
		position= transform.position; position.z= 0; transform.position= position; // bring a little bit forward
		
		renderer.sortingOrder= 0;
		renderer.sortingLayerName= "ObjectDragLayer"; // bring to a dragg layer
		
		// decrease the sorting of all other objects
		var objects= GameObject.FindGameObjectsWithTag(transform.gameObject.tag);
		for(var i= 0; i < objects.Length; i++){
			var otherObject= objects[i];
			var objectParent= otherObject.transform.parent;
			// Objects without a parent, or whose parent is named PanelObjects, keep their depth
			// and order.
			if(otherObject != transform.gameObject && objectParent && objectParent.gameObject.name != "PanelObjects"){
				// update z position too
				position= otherObject.transform.position; position.z= 2; otherObject.transform.position= position;
				
				// decrease order
				otherObject.renderer.sortingOrder-= 1;
			}
		}
	}
	
	// TouchBegan
	public virtual void TouchBegan (ATouch touch) {
		PutOnTop();
		
		// A double tap leaves dragging unchanged, so later TouchMoved calls do not move the object
		// unless a drag is already running.
		if(touch.tapCount == 2){
			if(enableFlip) Flip();
		}else{
			lastPos= touch.position;
			dragging= true;
		}
	}
	
	// TouchMoved
	public virtual void TouchMoved (ATouch touch) {
		if(dragging) {
			var position= touch.position;
			var delta = position-lastPos;
			lastPos= position;
			transform.position= transform.position + delta;
			
			// Dragging the object up to or past destoryAtY removes it.
			if(transform.position.y >= destoryAtY) Destroy(gameObject);
		}
	}
	
	// TouchEnded
	public virtual void TouchEnded (ATouch touch) {
		dragging= false;
		
		var position= transform.position;
		position.z= 1;
		transform.position= position;
		
		renderer.sortingLayerName= "Objects";
	}
	
	// TouchCanceled
	public virtual void TouchCanceled (ATouch touch) {
		TouchEnded(touch);
	}
	
	// TouchMulti
	public virtual void TouchMulti (ATouch[] touches) {
		// The first element, which has the lower finger id, drives the drag.
		TouchMoved(touches[0]);
		
		// while dragging
		if(enableMultiTouch){
			HandlePinch(touches);
			HandleRotation(touches);
		}
	}
	
	// HandleRotation
	public virtual void HandleRotation (ATouch[] touches) {
		var diff = touches[0].position - touches[1].position;
		
		// angle of current diff
		var axis= new Vector2(1, 0);
		var angle= Vector2.Angle(diff, axis); // angle between difference and origin
		// Vector2.Angle only returns 0 to 180, so the cross-product sign extends it to 0 to 360.
		// For example, diff (0,-1) gives 90 and cross z = 1, so the angle becomes 270.
		if(Vector3.Cross(diff, axis).z > 0) angle= 360 - angle;
		
		// start rotating
		if(touches[1].phase == TouchPhase.Began){
			lastAngle= angle;
		}
		// rotating
		else{
			// DeltaAngle wraps across 0/360, so a move from 359 to 1 rotates 2 degrees rather than
			// 358.
			var deltaAngle = Mathf.DeltaAngle(angle, lastAngle);
			lastAngle= angle;
			
			transform.Rotate(Vector3.back, deltaAngle);
		}
	}
	
	// HandlePinch
	public virtual void HandlePinch (ATouch[] touches) {
		var distance = Vector2.Distance(touches[0].position, touches[1].position);
		
		// start pinching
		if(touches[1].phase == TouchPhase.Began){
			initialDist= distance;
			lastDistance= initialDist;
		}else{
			// find delta (scale)
			var delta= (distance-lastDistance)/initialDist;
			
			// save distance for next iteration
			lastDistance = distance; 
			
			// if its flipped, keep flipped
			var flipped= IsFlipped();
			
			// get absolute scale value
			var localScale = transform.localScale.x;
			if(flipped) localScale*= -1;
			
			// scaled
			var newScale= Mathf.Max(0.6f, localScale*(1+delta));
			var scale= transform.localScale;
			scale.x= scale.y= newScale;
			transform.localScale= scale;
			
			// keep flipped
			if(flipped) Flip();
		}
	}
}
