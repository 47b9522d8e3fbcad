using System;
using UnityEngine;
using System.Collections.Generic;

// TouchController
[Serializable]
public class TouchController : MonoBehaviour {
	public GameObject background;
	public GameObject objectPanelScroll;
	public bool enableMouse = true;
	public bool enableTouch = true;
	
	/// <summary>
	/// One slot per finger id, holding the object that finger is bound to; empty until the first
	/// touch arrives.
	/// </summary>
	private GameObject[] touchedObjects = new GameObject[0];
	private bool isHandleTouch;
	private bool isMouseDown;
	
	private int backgroundTouchIndex = -1;
	
	private int objectPanelScrollTouchIndex = -1;
	private bool objectPanelTouchOnObject;
	private Vector3 objectPanelFirstPosition;
	
	private GameObject panelObjects;
	private int layerObjectsID;
	private int layerGuiID;
	
	public virtual void Awake(){
		layerObjectsID= LayerMask.NameToLayer("Objects");
		layerGuiID= LayerMask.NameToLayer("GUI");
		// Found by tag once; ShouldScrollObjectPanel only hands a touch to objects parented
		// directly under it.
		panelObjects= GameObject.FindWithTag("PanelObjects");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(enableTouch) HandleTouch();
	}
	
	// DisableTouch
	public virtual void DisableTouch () {
		enableTouch= false;
	}
	
	// EnableTouch
	public virtual void EnableTouch () {
		enableTouch= true;
	}
	
	// Resets the state
	public virtual void Reset (){
		// Runs only once after all fingers lift, because isHandleTouch stays false until the next
		// touch.
		if(isHandleTouch){
			isHandleTouch= false;
			isMouseDown= false;
			touchedObjects= new GameObject[0];
			backgroundTouchIndex= -1;
		}
	}
	
	// Where magic happens
	public virtual void HandleTouch (){
		var touches= new List<ATouch>();
		
		// touch
		if(Input.touchCount > 0){
			for(var i= 0; i < Input.touches.Length; i++){
				var touch= new ATouch();
				touch.populateWithTouch(Input.touches[i]);
				
				touches.Add(touch);
			}
		}
		// mouse, as touch 0 (Left Alt: a double tap)
		else if(enableMouse && (isMouseDown || Input.GetMouseButtonDown(0))){
			var mouse= new ATouch();
			var phase= Input.GetMouseButtonDown(0) ? TouchPhase.Began : Input.GetMouseButton(0) ? TouchPhase.Moved : TouchPhase.Ended;
			isMouseDown= phase != TouchPhase.Ended;
			mouse.populateFromMouse(phase);
			
			touches.Add(mouse);
		}
		
		// is not touching anything
		if(touches.Count == 0){
			Reset();
		}else{
			isHandleTouch= true;
			
			if(touchedObjects.Length < touches.Count){
				// Replacing the array drops every object stored in earlier frames.
				touchedObjects= new GameObject[10];
			}
			
			// index i will be always representing a single touch: its finger, as the array index
			// shifts when an earlier finger lifts
			for(var n= 0; n < touches.Count; n++){
				var touch= touches[n];
				var i= touch.touch.fingerId;
				
				GameObject go= null;
				
				// pass to gui
				if(!OnGUIObject(touch, i)){
					// pass to object panel scroll
					if(ShouldScrollObjectPanel(touch, i)){
						continue;	
					}
					
					// when touch down, store the touched object
					if(touch.phase == TouchPhase.Began){
						var touchedObject= GetObjectAt(touch.position);
						if(touchedObject) touchedObjects[i]= touchedObject.gameObject;
					}
					
					// multi touch
					if(touchedObjects[i]){
						ATouch multiTouch= null;
						for(var j= 0; j < touchedObjects.Length; j++){
							// for each different touch index
							if(j != i && touchedObjects[i] == touchedObjects[j]){
								// A match whose finger is not down is a leftover slot, so there is
								// no multi touch.
								multiTouch= touches.Find(t => t.touch.fingerId == j);
								break;
							}
						}
						// if there's a suitable multitouch object and both objects are in an acive phase
						if(multiTouch != null && IsActiveTouch(multiTouch) && IsActiveTouch(touch)){
							// Each of the two touches reaches this in one frame, so TouchMulti
							// arrives twice per frame, both times with the pair in finger order.
							go= touchedObjects[i] as GameObject;
							go.SendMessage("TouchMulti", multiTouch.touch.fingerId < i ? new ATouch[]{multiTouch, touch} : new ATouch[]{touch, multiTouch}, SendMessageOptions.DontRequireReceiver);
							continue;
						}
					}
				}
				
				// check for touch object
				string handler= null;
				switch (touch.phase){
					case TouchPhase.Began: handler= "TouchBegan"; break;
					case TouchPhase.Stationary: handler= "TouchStationary"; break;
					case TouchPhase.Moved: handler= "TouchMoved"; break;
					case TouchPhase.Ended: handler= "TouchEnded"; break;
					case TouchPhase.Canceled: handler= "TouchCanceled"; break;
				}
				
				// if have touched object
				if(touchedObjects[i]){
					go= touchedObjects[i] as GameObject;
					go.SendMessage(handler, touch, SendMessageOptions.DontRequireReceiver);
					
					// free if ended
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) touchedObjects[i]= null;
				}
				
				// find a background
				else if(background && backgroundTouchIndex == -1 || backgroundTouchIndex == i){
					backgroundTouchIndex= i;
					background.SendMessage(handler, touch, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	// IsActiveTouch
	public virtual bool IsActiveTouch (ATouch touch) {
		return touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
	}
	
	// ShouldScrollObjectPanel
	public virtual bool ShouldScrollObjectPanel (ATouch touch, object index) {
		// The panel takes a touch only if it begins on its collider and no other touch already
		// scrolls it.
		if(objectPanelScroll && objectPanelScrollTouchIndex == -1 && touch.phase == TouchPhase.Began && objectPanelScroll.collider2D.OverlapPoint(touch.position)){
			objectPanelScroll.SendMessage("TouchBegan", touch, SendMessageOptions.DontRequireReceiver);
			objectPanelScrollTouchIndex= (int)index;
			
			objectPanelFirstPosition= touch.position;
			objectPanelTouchOnObject= false;
			
			// check if it is in contact with object
			if(GetObjectAt(touch.position)) objectPanelTouchOnObject= true;
		}else if(objectPanelScrollTouchIndex.Equals(index)){
			// when it is on top of a object, a long hold scrolling should be allowed
			if(touch.phase == TouchPhase.Moved){
				if(objectPanelTouchOnObject){
					var deltaPosition= touch.position - objectPanelFirstPosition;
					// A mostly downward drag hands the touch to the object under the finger. From
					// delta (0.1, -0.1) it hands off; from (0.5, -0.1) it keeps scrolling. The
					// panel gets no TouchEnded here.
					if(deltaPosition.x > -0.2f && deltaPosition.x < 0.2f && deltaPosition.y < -0.05f){
						// check if have some object there
						var touchedObject= GetObjectAt(touch.position);
						if(touchedObject && touchedObject.transform.parent == panelObjects.transform){
							touchedObjects[(int)index]= touchedObject.gameObject; // force touch index on object
							touchedObject.gameObject.SendMessage("TouchBegan", touch, SendMessageOptions.DontRequireReceiver);
						}
						
						objectPanelTouchOnObject= false;
						objectPanelScrollTouchIndex= -1;
					}else if(deltaPosition.x < -1.0f || deltaPosition.x > 1.0f){ // when moves too axis x, let him scroll
						objectPanelTouchOnObject= false;
					}
				}
				
				// keep going scrolling panel
				if(objectPanelScrollTouchIndex != -1) objectPanelScroll.SendMessage("TouchMoved", touch, SendMessageOptions.DontRequireReceiver);
			}
			
			// touch is down
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				objectPanelScroll.SendMessage("TouchEnded", touch, SendMessageOptions.DontRequireReceiver);
				objectPanelScrollTouchIndex= -1;
			}
		}
		
		// On the hand-off frame this is false, so the caller also sends TouchMoved to the new
		// object in the same frame.
		return objectPanelScrollTouchIndex != -1;
	}
	
	// OnGUIObject
	public virtual bool OnGUIObject (ATouch touch, object index) {
		// is on GUI when touched down
		if(touch.phase == TouchPhase.Began){
			var guiObject= GetGUIObjectAt(touch.position);
			if(guiObject){
				touchedObjects[(int)index]= guiObject.gameObject; // force touch index on object
				return true;
			}
		}
		
		return false;
	}
	
	// GetObjectAt
	public virtual Collider2D GetObjectAt (Vector3 position) {
		return Physics2D.OverlapPoint(position, 1 << layerObjectsID);
	}
	
	// GetGUIObjectAt
	public virtual Collider2D GetGUIObjectAt (Vector3 position) {
		return Physics2D.OverlapPoint(position, 1 << layerGuiID);
	}
}
