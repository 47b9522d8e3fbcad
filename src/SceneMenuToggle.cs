/*
 * On tap, flips the active state of the object tagged SceneMenu, which is found once in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneMenuToggle : TouchButton
{
	private GameObject sceneMenu;

	public SceneMenuToggle()
	{
	}

	public virtual void Awake()
	{
		sceneMenu = GameObject.FindWithTag("SceneMenu");
	}

	public override void OnTap()
	{
		ToggleMenu();
	}

	public virtual void ToggleMenu()
	{
		sceneMenu.SetActive(!sceneMenu.activeSelf);
	}
}
