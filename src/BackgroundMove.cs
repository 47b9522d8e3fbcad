/*
 * Drags this object horizontally with touch input and eases it on with inertia after release.
 * Every frame it also keeps a ring of background sprites wrapped around whichever one is near the
 * world origin. This lets the backgrounds repeat endlessly. Touch handlers share scrolling,
 * previousX, deltaX and tweenId, so TouchBegan must precede the move and end calls.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundMove : MonoBehaviour
{
	public GameObject[] backgrounds;

	public bool scrolling;

	public float deltaX;

	public float previousX;

	public object tweenId;

	public int currentBgIndex;

	public BackgroundMove()
	{
		// -1 matches no real index, so the first background found in view always triggers a
		// realignment.
		currentBgIndex = -1;
	}

	public virtual void Awake()
	{
		AlignBackgrounds();
	}

	public virtual void Update()
	{
		AlignBackgrounds();
	}

	/// <summary>
	/// In view means the centre's x lies within ±(width / 2.5) of world x 0, not within the camera
	/// rectangle.
	/// </summary>
	public virtual bool IsBackgroundInView(GameObject bg)
	{
		float pos = bg.transform.position.x;
		float width = ((SpriteRenderer) bg.GetComponent(typeof(SpriteRenderer))).bounds.size.x/2.5f;
		return pos > -width && pos < width;
	}

	/// <summary>
	/// Picks the first background in view and, only when that index changed, moves its ring
	/// neighbours flush against it. Example with 3 backgrounds: index 0 puts background 2 on its
	/// left and background 1 on its right.
	/// </summary>
	public virtual void AlignBackgrounds()
	{
		GameObject current = null;
		int i = 0;
		while (i < backgrounds.Length)
		{
			current = backgrounds[i];
			if (IsBackgroundInView(current))
			{
				break;
			}

			current = null;
			i++;
		}

		// If nothing is in view the loop ends with current null, and nothing moves.
		if (!current || currentBgIndex == i) return;
		currentBgIndex = i;
		int index = i - 1;
		if (index < 0) index = backgrounds.Length - 1;
		GameObject toTheLeft = backgrounds[index];
		float bgWidth = ((SpriteRenderer) toTheLeft.GetComponent(typeof(SpriteRenderer))).bounds.size.x;
		Vector3 pos = toTheLeft.transform.position;
		pos.x = current.transform.position.x - bgWidth;
		toTheLeft.transform.position = pos;
		index = i + 1;
		if (index >= backgrounds.Length) index = 0;
		GameObject toTheRight = backgrounds[index];
		bgWidth = ((SpriteRenderer) toTheRight.GetComponent(typeof(SpriteRenderer))).bounds.size.x;
		pos = toTheRight.transform.position;
		pos.x = current.transform.position.x + bgWidth;
		toTheRight.transform.position = pos;
	}

	public virtual void TouchBegan(ATouch touch)
	{
		float x = touch.position.x;
		scrolling = true;
		previousX = x;
		// A new touch cancels any inertia tween so the drag takes over immediately.
		if (tweenId != null) Tweener.stopTween(tweenId);
		tweenId = null;
	}

	public virtual void TouchMoved(ATouch touch)
	{
		if (scrolling)
		{
			float x = touch.position.x;
			deltaX = x - previousX;
			previousX = x;
			Vector3 pos = transform.position;
			pos.x = transform.position.x + deltaX;
			transform.position = pos;
		}
	}

	public virtual void TouchEnded(ATouch touch)
	{
		if (scrolling)
		{
			scrolling = false;
			Vector3 pos = transform.position;
			// Example: a last frame delta of 0.2 makes the target 1.0 further on, reached over 0.5
			// s.
			float inertia = 5F;
			pos.x = pos.x + deltaX*inertia;
			if (tweenId != null) Tweener.stopTween(tweenId);
			tweenId = Tweener.positionTo(transform, 0.5F, pos, Tweener.EaseOut);
		}
	}

	public virtual void TouchCanceled(ATouch touch)
	{
		TouchEnded(touch);
	}

	public virtual void Main()
	{
	}
}
