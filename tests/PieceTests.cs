/*
 * Plays touch and mouse input through the shared Play helpers to check how pieces leave the panel,
 * land in zones, and are moved, flipped, scaled, turned, layered and thrown away. Each test starts
 * from the home scene and then asserts on the pieces that Piece finds by name and parent.
 */
using UnityEngine;
using Xunit;

public class PieceTests : Play
{
	[Fact]
	public void DraggingAPieceOutOfThePanelLeavesACopyAndDropsItInTheZoneUnderIt()
	{
		// The first move is 10 px straight in y, which counts as a downward drag, so the piece is
		// handed over and is already under ObjectZones while still held, at the panel's 0.6 scale.
		Home("down 0 120 570", "move 0 120 560", "wait 0.1");
		Near(0.6f, Piece("Tree", "ObjectZones").transform.localScale.x);
		Run("move 0 400 300", "up 0", "wait 0.5");
		GameObject copy = Piece("Tree", "PanelObjects"), tree = Piece("Tree", "Zone1");
		// The copy left behind in the panel draws at order -1, below the pieces in the zones.
		Assert.Equal(-1, copy.renderer.sortingOrder);
		Near(0.6f, copy.transform.localScale.x);
		Near(-1.12f, tree.transform.position.x);
		Near(-0.74f, tree.transform.position.y);
		Near(1, tree.transform.localScale.x);
		Assert.Contains("sound of Tree", Log);
	}

	[Fact]
	public void APlacedPieceMovesFlipsPinchesTurnsAndIsThrownAwayAtTheTop()
	{
		Home(PlaceTree);
		Transform tree = Piece("Tree", "Zone1").transform;
		Run("mousedown 390 310", "mousemove 490 260", "mouseup 490 260", "wait 0.5");
		Near(-0.12f, tree.position.x);
		Near(-1.24f, tree.position.y);
		// This drags a Cat out of the panel the same way, so that a second piece can be used in
		// the next line.
		Run("down 0 320 570", "move 0 320 560", "move 0 700 300", "up 0", "wait 0.5");
		// The second finger drags the Cat on its own while the first finger rests on the tree and
		// lets go; only the Cat's new y is checked.
		Run("down 0 480 260", "down 1 720 320", "up 0", "move 1 720 220", "up 1", "wait 0.5");
		Near(-1.74f, Piece("Cat", "Zone1").transform.position.y);
		// Two quick taps mirror the tree (x scale -1), and an alt-click mirrors it back.
		Run("down 0 490 250", "up 0", "down 0 490 250", "up 0", "wait 0.5");
		Near(-1, tree.localScale.x);
		Run("alt on", "mousedown 490 250", "mouseup 490 250", "alt off", "wait 0.5");
		Near(1, tree.localScale.x);

		// The fingers start 80 px apart and spread to 160 px, so the scale doubles to 2. Closing
		// them to 10 px would give 0.125, but the test expects the scale to stop at 0.6.
		Run("down 0 450 250", "down 1 530 250", "move 1 610 250");
		Near(2, tree.localScale.y);
		Run("move 1 460 250");
		Near(0.6f, tree.localScale.y);
		Run("move 1 450 330", "up 0", "up 1", "wait 0.5");
		// The second finger ends straight above the first, (0,80) against the starting (80,0),
		// which is a 90° turn. For a turn about z only, 2*atan2(z,w) gives that angle: with
		// q=(0,0,sin45°,cos45°) it gives 2*45=90.
		Assert.InRange(2*System.Math.Atan2(tree.rotation.z, tree.rotation.w)*180/System.Math.PI, 89.9, 90.1);

		// A two-finger hold on the piece that is released without moving leaves it alive. Unity's
		// bool conversion of a destroyed object is false, which the next asserts rely on.
		Run("down 0 490 250", "move 0 490 570", "up 0", "down 0 500 475", "down 1 500 685", "wait 0.1", "up 0", "up 1");
		Assert.True(tree);
		Run("down 0 500 475", "move 0 500 700", "up 0", "wait 0.1");
		Assert.False(tree);
	}

	[Fact]
	public void ThePiecePickedLastDrawsAboveTheOthers()
	{
		Home(PlaceTree);
		Run("down 0 320 570", "move 0 320 560", "move 0 700 300", "up 0", "wait 0.5");
		GameObject tree = Piece("Tree", "Zone1"), cat = Piece("Cat", "Zone1");
		Assert.True(cat.renderer.sortingOrder > tree.renderer.sortingOrder);
		// Tapping the tree raises its sorting order above the Cat's and also gives it a lower z.
		Run("down 0 390 310", "up 0", "wait 0.5");
		Assert.True(tree.renderer.sortingOrder > cat.renderer.sortingOrder);
		Assert.True(tree.transform.position.z < cat.transform.position.z);
	}

	[Fact]
	public void OnlyAMostlyDownwardDragHandsAPanelPieceOver()
	{
		// The first move is 50 px in x against 10 px in y, so it is not mostly downward. No piece
		// is handed over, and the drag scrolls the panel instead.
		Home("down 0 120 570", "move 0 170 560", "move 0 170 300", "up 0", "wait 1");
		Assert.NotNull(Piece("Tree", "PanelObjects"));
		Assert.Null(Piece("Tree", "Zone1"));
		Near(-5.12f, Find("ObjectPanel").transform.position.x);
		Run("down 0 120 570", "move 0 20 570", "up 0", "wait 1");
		Near(-11.12f, Find("ObjectPanel").transform.position.x);
	}

	[Fact]
	public void APieceDroppedOutsideEveryZoneGoesToTheZoneAtTheCentre()
	{
		// Dragging the background 800 px to the left brings Zone2 to x 2.24, under the centre of
		// the screen.
		Home("down 0 1000 100", "move 0 200 100", "move 0 200 100", "up 0", "wait 1");
		Near(2.24f, Find("Zone2").transform.position.x);
		// Dropping at y -200 is outside every zone, so the piece is expected in Zone2, with no
		// error logged.
		Run("down 0 120 570", "move 0 120 560", "move 0 120 -200", "up 0", "wait 0.5");
		Assert.NotNull(Piece("Tree", "Zone2"));
		Assert.DoesNotContain("Error", Log);
	}
}
