/*
 * Tests the main menu and the scenes its tiles open by feeding in player commands through Run and
 * Then. Both return what the host printed, and Get reads components afterwards. A scene load shows
 * as its "scene" line, and show lists the GUI drawn in the last frame.
 */
using UnityEngine;
using Xunit;

// Tiles, in GUI coordinates: start (101, 546), help (300, 546), scores (500, 546), rate (700, 546).
public class MenuTests : Play {
	[Fact]
	public void StartTileShowsTheLoadingScreenThenLoadsTheSingleRun() {
		// The tap's frame plus one more: by then the loading texture has been drawn and the single
		// run is loaded.
		var shown = Run("click 101 546", "wait 0.02", "show");
		Assert.Contains("gui texture texLoad (x:0.00, y:0.00, width:800.00, height:600.00)", shown);
		Assert.Equal("ThirdPerson-DirectEventMode-DoubleJoystick", Application.loadedLevelName);
	}

	[Fact]
	public void HelpAndScoresTilesOpenTheirScenesWhoseBackButtonsReturn() {
		Assert.EndsWith("scene help\n", Run("click 300 546"));
		Assert.Equal("scene mainMenu\n", Then("click 260 250"));
		var scores = Then("click 500 546", "wait 0.02", "show");
		Assert.Contains("label \"Single Run\"", scores);
		Assert.Contains("label \"Best Time: DNF\"", scores);
		Assert.Contains("label \"Latest Time: 0\"", scores);
		Assert.Equal("scene mainMenu\n", Then("click 120 550"));
	}

	[Fact]
	public void RateTileOpensTheStore() {
		Assert.EndsWith("open https://play.google.com/store/apps/details?id=YOUR_APP_ID\n", Run("click 700 546"));
	}

	[Theory]
	[InlineData("click 101 546", "CityRace")]
	[InlineData("click 300 546", "infiniteRun")]
	public void SecondPageTilesLoadTheTrickRunsThroughTheLoadingScreen(string tap, string scene) {
		Run();
		// Sets the page directly instead of tapping to it.
		Get<mainMenu>("menu").level = 2;
		Then(tap);
		Assert.True(Get<drawLoading>("menu").enabled);
		Assert.Equal($"scene {scene}\n", Then("wait 0.02"));
	}

	[Fact]
	public void SecondPageThirdTileGoesBackToTheFirst() {
		Run();
		Get<mainMenu>("menu").level = 2;
		Then("click 500 546");
		Assert.Equal(1, Get<mainMenu>("menu").level);
		// Five frames pass and no scene line is printed.
		Assert.Equal("", Then("wait 0.1"));
	}

	[Fact]
	public void TapBesideEveryTileDoesNothing() {
		// Taps between and below the tiles, then waits five frames. Only the first scene's line is
		// printed, and no pref is written.
		Assert.Equal("scene mainMenu\n", Run("click 10 546", "click 200 546", "click 400 546", "click 600 546", "click 790 546", "click 300 480", "wait 0.1"));
		Assert.False(Get<drawLoading>("menu").enabled);
		Assert.Empty(PlayerPrefs.values);
	}

	[Fact]
	public void SoundChoiceHoldsThroughSceneLoadsAndTheFirstTapFlipsIt() {
		// Mutes through the sound toggle at (764, 36), then checks that the mute survives the help
		// scene and the single run until a tap turns it back on.
		Run("click 764 36");
		Assert.True(Get<AudioSource>("music").mute);
		Then("click 300 546", "click 260 250", "wait 0.02");
		Assert.True(Get<AudioSource>("music").mute);
		Assert.Equal("soundOff", Get<audioOn_Off>("music")._cTex.name);
		Then(SingleRun);
		Assert.True(Get<AudioSource>("music").mute);
		Assert.Equal("soundOff", Get<audioOn_Off_InGame>("music")._cTex.name);
		Then("click 36 564");
		Assert.False(Get<AudioSource>("music").mute);
		Assert.Equal("soundOn", Get<audioOn_Off_InGame>("music")._cTex.name);
	}
}
