/*
 * Checks scrolling, sliding panels, button feedback, alignment and the Tweener through input lines
 * and direct calls. X and Y read world positions of named objects, so every expected number is in
 * world units after the given waits.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
	private static float X(string name) { return Find(name).transform.position.x; }

	private static float Y(string name) { return Find(name).transform.position.y; }

	[Fact]
	public void DraggingTheBackgroundScrollsItWithInertiaAndLoopsItsZonesAndPieces()
	{
		Home(PlaceTree);
		// While held, the 550 px drag has moved the background to 5.5; after release it coasts on
		// to 8.
		Run("down 0 124 100", "move 0 624 100", "move 0 674 100");
		Near(5.5f, X("Background"));
		Run("up 0", "wait 0.6");
		Near(8, X("Background"));
		Near(-2.24f, X("Background3"));
		// The background parts and zones are repositioned as it loops. The tree keeps its local
		// -1.12 in Zone1, so it ends at 8-1.12=6.88.
		Near(-12.48f, X("Background2"));
		Near(8, X("Background1"));
		Near(8, X("Zone1"));
		Near(6.88f, Piece("Tree", "Zone1").transform.position.x);
	}

	[Fact]
	public void TheObjectPanelScrollsWithinItsLimitsAndItsToggleHidesAndShowsIt()
	{
		// A 220 px drag to the left moves the panel from -5.12 to -8.32, while the toggle stays at
		// 4.42.
		Home("wait 0.6", "down 0 700 570", "move 0 500 570", "move 0 480 570", "up 0", "wait 0.6");
		Near(-8.32f, X("ObjectPanel"));
		Near(4.42f, X("PanelToggle"));
		// A very long drag still stops at -15.36, the left limit; the drag back stops at -5.12.
		Run("down 0 700 570", "move 0 -1500 570");
		Near(-15.36f, X("ObjectPanel"));
		Run("up 0", "wait 0.6");
		Run("down 0 300 570", "move 0 2000 570", "up 0", "wait 0.6");
		Near(-5.12f, X("ObjectPanel"));

		// The toggle lifts the panel to y 3.5 and a second tap returns it to 1.86.
		Run("down 0 954 460", "up 0", "wait 0.6");
		Near(3.5f, Y("ObjectPanel"));
		Near(4.42f, X("PanelToggle"));
		Run("down 0 954 624", "up 0", "wait 0.6");
		Near(1.86f, Y("ObjectPanel"));
	}

	[Fact]
	public void AButtonShrinksWhilePressedCancelsOnDriftAndIgnoresAQuickSecondTap()
	{
		// A pressed button shrinks to 0.9. Moving 140 px away before release cancels the press and
		// restores scale 1 without opening the menu.
		Home("down 0 60 60");
		Near(0.9f, Find("SceneMenuToggle").transform.localScale.x);
		Run("move 0 60 200", "up 0", "wait 0.5");
		Near(1, Find("SceneMenuToggle").transform.localScale.x);
		Assert.Null(Find("SceneMenu"));
		// The second tap comes at once and is ignored, so the menu stays open.
		Run("down 0 60 60", "up 0", "down 0 60 60", "up 0");
		Assert.NotNull(Find("SceneMenu"));
		Run("wait 0.3", "down 0 60 60", "up 0");
		Assert.Null(Find("SceneMenu"));
	}

	[Fact]
	public void AlignObjectPlacesItsSpriteAgainstAnEdgeOrAtTheCentre()
	{
		Home();
		AlignObject align = (AlignObject) Find("SceneMenuToggle").GetComponent(typeof(AlignObject));
		Near(-4.52f, X("SceneMenuToggle"));
		align.AlignToRight();
		Near(4.52f, X("SceneMenuToggle"));
		// Awake is called again so that the new flags apply. With both flags set, the sprite is
		// expected at the centre, x 0.2.
		align.alignRight = align.alignCenter = true;
		align.Awake();
		Near(0.2f, X("SceneMenuToggle"));
	}

	[Fact]
	public void TheParentsZoneSlidesDownAndUpAndItsContentFitsAndScrollsWithinLimits()
	{
		// The button at (972,714) slides the parents zone down to -5.26 and shows the content at
		// 0.8 scale.
		Home("down 0 972 714", "up 0", "wait 0.5");
		Near(-5.26f, Y("ParentZone"));
		Assert.NotNull(Find("PlayButtons"));
		Near(0.8f, Find("Content").transform.localScale.x);
		Run("down 0 700 200", "move 0 700 100");
		Near(-2.5f, Y("Content"));
		// A far drag up stops at y 3.2 after coasting.
		Run("move 0 700 1500", "up 0", "wait 0.6");
		Near(3.2f, Y("Content"));

		// After sliding back up, PlayButtons are still there at 0.4 s and gone by 0.6 s.
		Run("down 0 972 714", "up 0", "wait 0.4");
		Near(3.49f, Y("ParentZone"));
		Assert.NotNull(Find("PlayButtons"));
		Run("wait 0.2");
		Assert.Null(Find("PlayButtons"));
	}

	[Fact]
	public void TweensEndWhereAsked()
	{
		Home();
		Transform t = Find("Shop").transform;
		Tweener.positionTo(t, 0.5f, new Vector3(1, 2, 3));
		int id = Tweener.scaleTo(t, 0.5f, 3f, Tweener.ElasticEaseOut);
		Run("wait 0.25");
		// Stopping the scale tween freezes the scale where it is, and the position tween still
		// ends at y 2.
		Tweener.stopTween(id);
		float stopped = t.localScale.x;
		Run("wait 0.5");
		Near(2, t.position.y);
		Assert.Equal(stopped, t.localScale.x);
		Tweener.scaleTo(t, 0.3f, 2f, Tweener.BounceEaseOut);
		Run("wait 0.4");
		Near(2, t.localScale.y);
		// The tap animation dips to 0.9 and returns to 1. The test expects a z scale of 0 after
		// these float scale tweens.
		Tweener.tapAnimation(t);
		Run("wait 0.1");
		Near(0.9f, t.localScale.x);
		Run("wait 0.2");
		Near(1, t.localScale.x);
		Near(0, t.localScale.z);
	}
}
