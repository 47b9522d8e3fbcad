// The host's part (what the Unity editor's scene files would hold): the game's levels, built in code.
// "Intro" is the intro; every other name (HomeScene, Fire, Snow) is the play level. The art is blank
// placeholder sprites with a size in world units (100 pixels = 1 unit).
using UnityEngine;

public static class Levels
{
	public static void Build(string level)
	{
		// An orthographic size of 3.84 is half the visible height in world units. With the 1024 x
		// 768 screen (aspect 1.333) the view spans 10.24 x 7.68 units around (0, 0), which is the
		// size of every full-screen art below.
		GameObject camera = Make("Main Camera", null, 0, 0, -10, "MainCamera", null);
		camera.AddComponent<Camera>().orthographicSize = 3.84f;
		// The intro holds only the camera and one screen-sized object with its script, so it
		// returns before any of the play level is built.
		if (level == "Intro")
		{
			Art(Make("Intro", null, 0, 0, 0, null, null), "intro", 10.24f, 7.68f, "GUI", 0, false).gameObject.AddComponent<Intro>();
			return;
		}

		GameObject gameController = Make("GameController", null, 0, 0, 0, "GameController", null);
		TouchController touchController = gameController.AddComponent<TouchController>();
		SceneSwitcher switcher = gameController.AddComponent<SceneSwitcher>();
		// The loader is built and then deactivated. When Build runs through Engine.Load, loading
		// is true, so SetActive only records the flag and wakes or disables nothing. The switcher
		// gets the object at the end.
		GameObject loader = Make("Loader", null, 0, 0, -5, null, "GUI");
		Art(loader, "loading", 10.24f, 7.68f, "GUI", 100, false);
		loader.SetActive(false);

		// The background sits at z 5, behind the rest. The play field is three screens wide, with
		// three backgrounds side by side and a zone built at the same x for each.
		GameObject background = Make("Background", null, 0, 0, 5, null, null);
		BackgroundMove backgroundMove = background.AddComponent<BackgroundMove>();
		GameObject zones = Make("ObjectZones", null, 0, 0, 0, null, "Zones");
		ObjectZones objectZones = zones.AddComponent<ObjectZones>();
		objectZones.background = background;
		backgroundMove.backgrounds = new GameObject[3];
		objectZones.zones = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Background i and zone i share x = i*10.24 (0, 10.24, 20.48) and a full-screen size,
			// so each zone's collider covers its background. The art name comes from the level:
			// Fire with i = 1 gives Fire-background-2.
			backgroundMove.backgrounds[i] = Art(Make("Background" + (i + 1), background.transform, i*10.24f, 0, 0, null, null), level + "-background-" + (i + 1), 10.24f, 7.68f, "Background", 0, false).gameObject;
			objectZones.zones[i] = Make("Zone" + (i + 1), zones.transform, i*10.24f, 0, 0, "Zone", "Zones");
			objectZones.zones[i].AddComponent<BoxCollider2D>().size = new Vector2(10.24f, 7.68f);
		}

		// The object panel: its pivot on its left edge, the scrolling strip wider than the screen.
		GameObject panel = Make("ObjectPanel", null, 0, 1.86f, 0, null, null);
		// The strip is centred at local x 10.24 and is 20.48 wide, so it runs from x 0 to 20.48
		// relative to the panel, two screens wide, starting at the panel's pivot.
		GameObject scroll = Make("PanelScroll", panel.transform, 10.24f, 0, 0, null, null);
		Art(scroll, "panel", 20.48f, 1.6f, "GUI", 0, true);
		scroll.AddComponent<ObjectPanelScroll>();
		GameObject panelObjects = Make("PanelObjects", panel.transform, 0, 0, 0, "PanelObjects", null);
		string[] pieces = { "Tree", "Cat", "Ball" };
		for (int i = 0; i < pieces.Length; i++)
		{
			// The pieces sit at local x 1.2, 3.2 and 5.2, 2 units apart along the strip. At z 1
			// they lie behind the strip's z 0 whenever a Physics2D.OverlapPoint mask takes in both
			// their layers.
			GameObject piece = Make(pieces[i], panelObjects.transform, 1.2f + 2*i, 0, 1, "Object", "Objects");
			// A scale of 0.6 on 2 x 2 art makes each piece's bounds and collider 1.2 x 1.2 world
			// units, because both multiply their size by the lossy scale.
			piece.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			Art(piece, pieces[i].ToLower(), 2, 2, "Objects", 0, true);
			piece.AddComponent<TouchMove>();
			piece.AddComponent<ObjectDrop>();
			piece.AddComponent<AudioSource>();
		}

		Art(Make("PanelToggle", panel.transform, 0, -1.1f, 0, null, "GUI"), "panel-toggle", 0.8f, 0.8f, "GUI", 1, true).gameObject.AddComponent<ObjectPanelToggle>();

		// The scene menu and its toggle, bottom left.
		GameObject menuToggle = Make("SceneMenuToggle", null, 0, -3.24f, 0, null, "GUI");
		Art(menuToggle, "menu", 0.8f, 0.8f, "GUI", 1, true);
		menuToggle.AddComponent<SceneMenuToggle>();
		menuToggle.AddComponent<AlignObject>().margin = 0.2f;
		GameObject menu = Make("SceneMenu", null, 0, 0, 0, "SceneMenu", null);
		SceneMenu sceneMenu = menu.AddComponent<SceneMenu>();
		sceneMenu.sceneMenuToggler = menuToggle;
		// This sprite sits on no renderer; it is only stored on the menu script.
		sceneMenu.activeTogglerSprite = new Sprite("menu-open", 0.8f, 0.8f);
		MenuButton(menu, "FireButton", -3.4f).sceneName = "Fire";
		MenuButton(menu, "HomeButton", -2.4f).sceneName = "HomeScene";
		// MenuButton turns SnowButton into art named snow. The buttons run 1 unit apart along the
		// bottom row: x -3.4, -2.4 and -1.4, then the clear button at -0.4.
		SceneMenuButton snow = MenuButton(menu, "SnowButton", -1.4f);
		snow.sceneName = "Snow";
		snow.shopInScene = true;
		snow.locked = true;
		snow.unlockedObject = Make("SnowUnlocked", snow.transform, 0, 0, 0, null, null);
		// The unlocked art is a child drawn at order 2, over the button's order 1. It has no
		// collider, so a point test over it finds the button's collider.
		Art(snow.unlockedObject, "snow", 0.8f, 0.8f, "GUI", 2, false);
		GameObject clear = Make("ClearButton", menu.transform, -0.4f, -3.24f, 0, null, "GUI");
		Art(clear, "clear", 0.8f, 0.8f, "GUI", 1, true);
		clear.AddComponent<ClearSceneButton>().objectsZone = zones;

		Make("Shop", null, 0, 0, 0, "Shop", null).AddComponent<Shop>();

		// The parents' zone: its trigger top right, the popup above the screen until opened.
		GameObject trigger = Make("ParentZoneTrigger", null, 4.6f, 3.3f, -2, null, "GUI");
		Art(trigger, "parents", 0.8f, 0.8f, "GUI", 1, true);
		ParentZoneTrigger parentZoneTrigger = trigger.AddComponent<ParentZoneTrigger>();
		// With the zone at y 3.49, Content lands at world y -0.51 and PlayButtons at 10.49, above
		// the screen's top at 3.84.
		GameObject parentZone = Make("ParentZone", null, 0, 3.49f, -1, null, null);
		GameObject content = Make("Content", parentZone.transform, 0, -4, 0, null, "GUI");
		Art(content, "parents-page", 12.8f, 25.6f, "GUI", 10, true);
		content.AddComponent<ParentZonePopup>();
		GameObject playButtons = Make("PlayButtons", parentZone.transform, 0, 7, -1, null, "GUI");
		Art(playButtons, "play-buttons", 4, 1, "GUI", 11, false);
		playButtons.SetActive(false);
		// With the zone inactive, Engine.Load wakes none of the scripts under it, such as
		// ParentZonePopup. They get Awake and OnEnable only when the zone is later activated.
		parentZone.SetActive(false);
		parentZoneTrigger.parentZonePopup = parentZone;
		parentZoneTrigger.playButtons = playButtons;

		touchController.background = background;
		touchController.objectPanelScroll = scroll;
		switcher.loader = loader;
		switcher.objectsZone = zones;
	}

	/// <summary>
	/// The parent is set before the local position. Setting a parent keeps the world position, so
	/// this order makes x, y and z count relative to the parent. A null tag or layer keeps the
	/// defaults, Untagged and layer 0.
	/// </summary>
	private static GameObject Make(string name, Transform parent, float x, float y, float z, string tag, string layer)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// When a collider is asked for, it takes the sprite's size in local units, so it scales with
	/// the object just as the sprite's bounds do.
	/// </summary>
	private static SpriteRenderer Art(GameObject go, string art, float width, float height, string sortingLayer, int order, bool collider)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite(art, width, height);
		renderer.sortingLayerName = sortingLayer;
		renderer.sortingOrder = order;
		if (collider) go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return renderer;
	}

	/// <summary>
	/// The art name is the object name with Button removed and lower-cased, so FireButton gives
	/// fire.
	/// </summary>
	private static SceneMenuButton MenuButton(GameObject menu, string name, float x)
	{
		GameObject button = Make(name, menu.transform, x, -3.24f, 0, null, "GUI");
		Art(button, name.Replace("Button", "").ToLower(), 0.8f, 0.8f, "GUI", 1, true);
		return button.AddComponent<SceneMenuButton>();
	}
}
