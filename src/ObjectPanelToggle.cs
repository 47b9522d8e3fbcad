/*
 * Tap button that slides its parent panel vertically between a shown y of 1.86 and a hidden y of
 * 3.5. While the parent scrolls sideways, the button keeps itself pinned 0.7 units inside the
 * screen's right edge. If showPanel starts false, the panel snaps hidden and then animates in
 * after one second.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectPanelToggle : TouchButton
{
	public bool showPanel;

	/// <summary>
	/// Cached parent x. The starting value of -1 forces alignment on the first call unless the
	/// parent already sits at -1.
	/// </summary>
	private float lastParentX;

	public ObjectPanelToggle()
	{
		showPanel = true;
		lastParentX = -1.0f;
	}

	public virtual void Awake()
	{
		if (showPanel) ShowPanel(); else
		{
			HidePanel(false);
			Invoke("ShowPanel", 1.0f);
		}

		AlingToggleToRight();
	}

	public virtual void LateUpdate()
	{
		AlingToggleToRight();
	}

	/// <summary>
	/// Re-pins the button only when the parent moved horizontally since the last call, avoiding a
	/// position write every frame.
	/// </summary>
	public virtual void AlingToggleToRight()
	{
		float parentX = transform.parent.position.x;
		if (lastParentX == parentX) return;
		lastParentX = parentX;
		float height = Camera.main.orthographicSize*2.0f;
		float width = height*Camera.main.aspect;
		float posX = Camera.main.transform.position.x + width/2.0f - 0.7f;
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
	}

	public virtual void ShowPanel()
	{
		showPanel = true;
		Vector3 panelPos = transform.parent.position;
		panelPos.y = 1.86f;
		Tweener.positionTo(transform.parent, 0.5F, panelPos, Tweener.EaseOut);
	}

	/// <summary>
	/// With animate false, the panel jumps at once; Awake uses this so the hidden state is in place
	/// before the first frame.
	/// </summary>
	public virtual void HidePanel(bool animate)
	{
		showPanel = false;
		Vector3 panelPos = transform.parent.position;
		panelPos.y = 3.5f;
		if (animate) Tweener.positionTo(transform.parent, 0.5F, panelPos, Tweener.EaseOut); else transform.parent.position = panelPos;
	}

	public virtual void Toggle()
	{
		if (showPanel) HidePanel(true); else ShowPanel();
	}

	public override void OnTap()
	{
		Toggle();
	}
}
