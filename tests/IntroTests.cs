/*
 * Checks that one click on the intro loads the home scene, removing the intro and showing the
 * object panel.
 */
using UnityEngine;
using Xunit;

public class IntroTests : Play
{
	[Fact]
	public void AClickLoadsHomeSceneAtOnce()
	{
		Start("wait 1");
		Assert.NotNull(Find("Intro"));
		Run("mousedown 512 384", "mouseup 512 384");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.Null(Find("Intro"));
		Assert.NotNull(Find("ObjectPanel"));
	}
}
