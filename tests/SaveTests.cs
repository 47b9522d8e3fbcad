/*
 * Checks the scene menu's buttons and the save file that the home scene writes to the per-test
 * save folder. The save file is written on pause, quit, a scene change and a clear, and read back
 * on the next start. Entries that cannot be read are logged, and the remaining entries still load.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
	/// <summary>
	/// The same file name is both written by the game and planted by tests to seed a load.
	/// </summary>
	private string SaveFile { get { return Path.Combine(saveFolder, "homescene.dat"); } }

	[Fact]
	public void TheSceneMenuSwapsTheTogglerAndItsButtonsLoadAScene()
	{
		// The button at (60,60) toggles the menu; its sprite changes between "menu" and
		// "menu-open".
		Home("down 0 60 60", "up 0");
		Assert.NotNull(Find("SceneMenu"));
		Assert.Equal("menu-open", ((SpriteRenderer) Find("SceneMenuToggle").renderer).sprite.name);
		// The 0.3 s wait lets the second tap count, since a quick second tap on a button is
		// ignored.
		Run("wait 0.3", "down 0 60 60", "up 0");
		Assert.Null(Find("SceneMenu"));
		Assert.Equal("menu", ((SpriteRenderer) Find("SceneMenuToggle").renderer).sprite.name);

		// The button at 372 only logs that the shop opened; the level does not change.
		Run("wait 0.3", "mousedown 60 60", "mouseup 60 60", "mousedown 372 60", "mouseup 372 60", "wait 1.5");
		Assert.Contains("Shop: opened", Log);
		Assert.Equal("HomeScene", Application.loadedLevelName);
		// After 0.9 s the Loader is shown and the save file is already written, but the level
		// changes to Fire only after another 0.2 s.
		Run("mousedown 172 60", "mouseup 172 60", "wait 0.9");
		Assert.NotNull(Find("Loader"));
		Assert.True(File.Exists(SaveFile));
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Fire", Application.loadedLevelName);
		Assert.Null(Find("Loader"));
	}

	[Fact]
	public void PlacedPiecesAreSavedOnPauseAndQuitAndRestoredWithTheMenu()
	{
		Home(PlaceTree);
		Run("down 0 390 310", "up 0", "down 0 390 310", "up 0", "wait 0.5");
		// The second finger circles the first in three quarter-steps, from (80,0) to (0,80),
		// (-80,0) and (0,-80). That adds up to a 270° turn, so the pause then saves a turned,
		// mirrored tree.
		Run("down 0 390 310", "down 1 470 310", "move 1 390 390", "move 1 310 310", "move 1 390 230", "up 0", "up 1", "wait 0.5", "pause");
		Assert.Contains("\"n\":\"Tree\"", File.ReadAllText(SaveFile));
		// The file is deleted so that the next assert can show that quitting writes it again.
		File.Delete(SaveFile);
		Run("quit");
		Assert.Contains("\"p\":\"Zone1\"", File.ReadAllText(SaveFile));

		Home("wait 0.5");
		Transform tree = Piece("Tree", "Zone1").transform;
		Near(-1.12f, tree.localPosition.x);
		Near(-0.74f, tree.localPosition.y);
		Near(-1, tree.localScale.x);
		// Adding 360 and taking the remainder maps -90 and 270 to the same value, so a turn saved
		// either way passes.
		Assert.InRange((2*System.Math.Atan2(tree.rotation.z, tree.rotation.w)*180/System.Math.PI + 360)%360, 269.9, 270.1);
		Assert.Equal(0, tree.renderer.sortingOrder);
		// The restored menu shows up only after a delay between 0.5 and 1.1 s.
		Assert.Null(Find("SceneMenu"));
		Run("wait 0.6");
		Assert.NotNull(Find("SceneMenu"));
	}

	[Fact]
	public void ABrokenSaveEntryIsLoggedAndTheOthersLoad()
	{
		Directory.CreateDirectory(saveFolder);
		// The first entry lacks most fields, so it fails alone, and the Cat entry's z of -3
		// becomes its sorting order.
		File.WriteAllText(SaveFile, "{\"objects\":[{\"x\":1},{\"n\":\"Cat\",\"x\":2,\"y\":1,\"z\":-3,\"sx\":1,\"sy\":1,\"r\":0,\"p\":\"Zone2\"}]}");
		Home();
		Assert.Contains("Error: Cant create object for json:", Log);
		Assert.Equal(-3, Piece("Cat", "Zone2").renderer.sortingOrder);
		Near(2, Piece("Cat", "Zone2").transform.localPosition.x);
		// Input that is not JSON at all fails the whole load, with a different message.
		File.WriteAllText(SaveFile, "not json");
		Home();
		Assert.Contains("Error: Cant load objects from json", Log);
	}

	[Fact]
	public void TheClearButtonDestroysThePlacedPiecesAndSavesTheEmptyLevel()
	{
		Home(PlaceTree);
		// The menu button at 472 destroys the placed pieces and closes the menu. The empty level
		// is saved only later, within a second.
		Run("down 0 60 60", "up 0", "down 0 472 60", "up 0");
		Assert.Null(Find("SceneMenu"));
		Assert.Null(Piece("Tree", "Zone1"));
		Assert.NotNull(Piece("Tree", "PanelObjects"));
		Assert.False(File.Exists(SaveFile));
		Run("wait 1");
		Assert.Contains("\"objects\":[]", File.ReadAllText(SaveFile));
	}
}
