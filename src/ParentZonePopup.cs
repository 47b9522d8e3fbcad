/*
 * Vertically scrollable popup: touch drags move it in y within [maxYPos, 3.2], and release adds an
 * eased inertia tween. On Start it shrinks to fit the camera width when it is wider than the view.
 * ScrollToTop jumps it to maxYPos and stops any running tween.
 */
using System;
using UnityEngine;

[Serializable]
public class ParentZonePopup : MonoBehaviour
{
	private bool scrolling;

	private float previousY;

	private float deltaY;

	private object tweenId;

	private float maxYPos;

	public ParentZonePopup()
	{
		maxYPos = -4f;
	}

	public virtual void Start()
	{
		ScaleToFit();
	}

	/// <summary>
	/// Example: a view 10 wide and a popup 12.5 wide give scale 0.8. x and y scale become 0.8 and
	/// local y is multiplied by 0.8. A popup that already fits (scale ≥ 1) is left unchanged, and
	/// so is maxYPos.
	/// </summary>
	public virtual void ScaleToFit()
	{
		Camera cam = Camera.main;
		float width = cam.orthographicSize*2.0f*cam.aspect;
		float popupWidth = transform.renderer.bounds.size.x;
		float scale = width/popupWidth;
		if (scale < 1)
		{
			Vector3 locPos = transform.localPosition;
			locPos.y = transform.localPosition.y*scale;
			transform.localPosition = locPos;
			Vector3 localScale = transform.localScale;
			localScale.x = scale;
			localScale.y = scale;
			transform.localScale = localScale;
			if (width == 10.24f) maxYPos = -2.5f; else maxYPos = -3.5f;
		}
	}

	public virtual void TouchBegan(ATouch touch)
	{
		float y = touch.position.y;
		scrolling = true;
		previousY = y;
		if (tweenId != null) Tweener.stopTween(tweenId);
		tweenId = null;
	}

	public virtual void TouchMoved(ATouch touch)
	{
		if (scrolling)
		{
			float y = touch.position.y;
			deltaY = y - previousY;
			previousY = y;
			float posY = transform.position.y + deltaY;
			// Clamps the new y so it never goes below maxYPos or above 3.2.
			posY = Mathf.Max(maxYPos, Mathf.Min(3.2f, posY));
			Vector3 pos = transform.position;
			pos.y = posY;
			transform.position = pos;
		}
	}

	public virtual void TouchEnded(ATouch touch)
	{
		if (scrolling)
		{
			scrolling = false;
			Vector3 pos = transform.position;
			float inertia = 5F;
			pos.y = Mathf.Max(maxYPos, Mathf.Min(3.2f, pos.y + deltaY*inertia));
			if (tweenId != null) Tweener.stopTween(tweenId);
			tweenId = Tweener.positionTo(transform, 0.5F, pos, Tweener.EaseOut);
		}
	}

	public virtual void ScrollToTop()
	{
		if (tweenId != null) Tweener.stopTween(tweenId);
		Vector3 pos = transform.position;
		pos.y = maxYPos;
		transform.position = pos;
	}

	public virtual void Main()
	{
	}
}
