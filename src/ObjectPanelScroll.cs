/*
 * Scrolls this object's parent horizontally by touch drag. The position is clamped between maxPosX
 * (leftmost) and minPosX (rightmost), and a short inertia tween runs after release. Awake replaces
 * the constructor defaults with bounds derived from the camera view and this sprite's width.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectPanelScroll : MonoBehaviour
{
	public float minPosX;

	public float maxPosX;

	private bool scrolling;

	private Vector3 lastPos;

	private float lastDeltaX;

	private object tweenId;

	public ObjectPanelScroll()
	{
		minPosX = -1.81F;
		maxPosX = -17.1F;
	}

	public virtual void Awake()
	{
		AlignPanelToLeft();
	}

	public virtual bool IsScrolling()
	{
		return scrolling;
	}

	public virtual void TouchBegan(ATouch touch)
	{
		lastPos = touch.position;
		scrolling = true;
		if (tweenId != null) Tweener.stopTween(tweenId);
	}

	public virtual void TouchMoved(ATouch touch)
	{
		if (scrolling)
		{
			Vector3 touchPos = touch.position;
			float deltaX = (touchPos - lastPos).x;
			lastPos = touchPos;
			lastDeltaX = deltaX;
			Vector3 parentPos = transform.parent.position;
			// The clamp keeps x within [maxPosX, minPosX]; with bounds -25 and -5, a target of -3
			// becomes -5 and a target of -30 becomes -25.
			parentPos.x = Mathf.Max(maxPosX, Mathf.Min(minPosX, parentPos.x + deltaX));
			transform.parent.position = parentPos;
		}
	}

	/// <summary>
	/// Unlike the move handler, this runs regardless of the scrolling flag and reuses the last
	/// recorded delta.
	/// </summary>
	public virtual void TouchEnded(ATouch touch)
	{
		scrolling = false;
		Vector3 pos = transform.parent.position;
		float inertia = 5F;
		float prevDeltaX = lastDeltaX*inertia;
		pos.x = Mathf.Max(maxPosX, Mathf.Min(minPosX, pos.x + prevDeltaX));
		if (tweenId != null) Tweener.stopTween(tweenId);
		tweenId = Tweener.positionTo(transform.parent, 0.5f, pos, Tweener.EaseOut);
	}

	/// <summary>
	/// Example: camera x 0 and a view width of 10 put the parent at -5 (minPosX). A panel 30 wide
	/// then gives maxPosX = -5 - 30 + 10 = -25, so the panel's right end can reach the screen's
	/// right edge.
	/// </summary>
	public virtual void AlignPanelToLeft()
	{
		float height = Camera.main.orthographicSize*2.0f;
		float width = height*Camera.main.aspect;
		float posX = Camera.main.transform.position.x - width/2.0f;
		transform.parent.position = new Vector3(posX, transform.parent.position.y, transform.parent.position.z);
		minPosX = posX;
		float panelWidth = ((SpriteRenderer) transform.GetComponent(typeof(SpriteRenderer))).bounds.size.x;
		maxPosX = posX - panelWidth + width;
	}

	public virtual void Main()
	{
	}
}
