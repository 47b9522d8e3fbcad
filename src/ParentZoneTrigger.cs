/*
 * Tap toggle for the popup. When its y is above 0, it activates playButtons, scrolls the popup's
 * contents to the top and tweens it to y -5.26. Otherwise it tweens the popup to 3.49 and
 * deactivates playButtons after 0.5 s.
 */
using System;
using UnityEngine;

[Serializable]
public class ParentZoneTrigger : TouchButton
{
	public GameObject parentZonePopup;

	public GameObject playButtons;

	public ParentZoneTrigger()
	{
	}

	public override void OnTap()
	{
		// The popup is activated before moving, which lets the ScrollToTop broadcast reach its
		// components.
		parentZonePopup.SetActive(true);
		float duration = 0.35F;
		Vector3 popupPos = parentZonePopup.transform.position;
		if (!(popupPos.y <= 0))
		{
			playButtons.SetActive(true);
			parentZonePopup.BroadcastMessage("ScrollToTop", SendMessageOptions.DontRequireReceiver);
			popupPos.y = -5.26f;
			Tweener.positionTo(parentZonePopup.transform, duration, popupPos, Tweener.EaseOut);
		} else
		{
			Invoke("DisablePlayButtons", 0.5F);
			popupPos.y = 3.49f;
			Tweener.positionTo(parentZonePopup.transform, duration, popupPos, Tweener.EaseOut);
		}
	}

	public virtual void DisablePlayButtons()
	{
		playButtons.SetActive(false);
	}
}
