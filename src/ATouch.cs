/*
 * Holds one touch's phase, world-space position and tap count, filled either from a Unity Touch or
 * from the mouse, where holding Left Alt reports a tap count of two.
 */
using System;
using UnityEngine;

[Serializable]
public class ATouch
{
	public Touch touch;

	public TouchPhase phase;

	public Vector3 position;

	public int tapCount;

	public ATouch()
	{
		tapCount = 1;
	}

	public virtual void populateWithTouch(Touch t)
	{
		touch = t;
		phase = t.phase;
		position = Camera.main.ScreenToWorldPoint((Vector3) touch.position);
		tapCount = touch.tapCount;
	}

	public virtual void populateFromMouse(TouchPhase p)
	{
		position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		phase = p;
		if (Input.GetKey(KeyCode.LeftAlt)) tapCount = 2;
	}
}
