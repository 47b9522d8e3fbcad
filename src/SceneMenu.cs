/*
 * Makes the scene menu start hidden and swaps the toggler's sprite to match the menu's visibility.
 * OnEnable shows activeTogglerSprite, and OnDisable restores the sprite captured in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneMenu : MonoBehaviour
{
	public GameObject sceneMenuToggler;

	public Sprite activeTogglerSprite;

	private SpriteRenderer toggler;

	private Sprite normalTogglerSprite;

	public SceneMenu()
	{
	}

	public virtual void Awake()
	{
		toggler = (SpriteRenderer) sceneMenuToggler.GetComponent(typeof(SpriteRenderer));
		normalTogglerSprite = toggler.sprite;
	}

	/// <summary>
	/// Start runs once, so only the first activation hides the menu. Deactivating it here fires
	/// OnDisable, which resets the toggler sprite.
	/// </summary>
	public virtual void Start()
	{
        gameObject.SetActive(false);
	}

	public virtual void OnDisable()
	{
		if (toggler) toggler.sprite = normalTogglerSprite;
	}

	public virtual void OnEnable()
	{
		if (toggler) toggler.sprite = activeTogglerSprite;
	}

	public virtual void Main()
	{
	}
}
