/*
 * Menu button that opens the tagged Shop while locked and otherwise asks the GameController object
 * to load sceneName. Locking state is shown, by swapping unlockedObject and this renderer, only
 * when shopInScene is set.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneMenuButton : TouchButton
{
	public string sceneName;

	public bool shopInScene;

	public bool locked;

	public GameObject unlockedObject;

	public SceneMenuButton()
	{
		sceneName = "Fire";
	}

	public virtual void Start()
	{
		if (shopInScene)
		{
			if (locked) LockButton(); else UnlockButton();
		}
	}

	/// <summary>
	/// Both branches use SendMessage on tag lookups, so they need objects tagged Shop and
	/// GameController in the scene.
	/// </summary>
	public override void OnTap()
	{
		if (locked) GameObject.FindWithTag("Shop").SendMessage("ShowShop"); else GameObject.FindWithTag("GameController").SendMessage("LoadScene", sceneName);
	}

	public virtual void LockButton()
	{
		locked = true;
		unlockedObject.SetActive(false);
		renderer.enabled = true;
	}

	public virtual void UnlockButton()
	{
		// Without shopInScene this does nothing, so such a button can never be unlocked through
		// it.
		if (shopInScene)
		{
			locked = false;
			unlockedObject.SetActive(true);
			renderer.enabled = false;
		}
	}
}
