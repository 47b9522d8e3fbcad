/*
 * Clears the scene on tap: it hides the scene menu and broadcasts DestroyObject to everything
 * under objectsZone. One second later it asks the GameController object to run SaveLevelState. The
 * menu and controller are looked up by tag in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class ClearSceneButton : TouchButton
{
	public GameObject objectsZone;

	private GameObject gameController;

	private GameObject sceneMenu;

	public ClearSceneButton()
	{
	}

	public virtual void Awake()
	{
		sceneMenu = GameObject.FindWithTag("SceneMenu");
		gameController = GameObject.FindWithTag("GameController");
	}

	public override void OnTap()
	{
		sceneMenu.SetActive(false);
		DestroyAllObjects();
		// The delayed save runs after the DestroyObject receivers have had time to act, so it does
		// not record the state from before the broadcast.
		Invoke("ClearLevelState", 1.0f);
	}

	public virtual void DestroyAllObjects()
	{
		objectsZone.BroadcastMessage("DestroyObject", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ClearLevelState()
	{
		gameController.SendMessage("SaveLevelState");
	}
}
