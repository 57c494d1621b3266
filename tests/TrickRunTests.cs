/*
 * Plays the trick-run and city-race scenes through typed commands and checks scoring, the crash on
 * a turned landing, the digit display, the finish panels and the skyer's message handlers. Each
 * test restarts the program with Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Button A is at (745, 445), B at (695, 545); the restart button at (20, 20); after the finish, retry at (398, 284)
// and back at (398, 318).
public class TrickRunTests : Play {
	static skyer Skier => Get<skyer>("Skier");
	/// <summary>
	/// Reads digit4 down to digit0 and keeps only one-character mesh names, so digits with longer
	/// mesh names drop out of the string.
	/// </summary>
	static string Digits => string.Concat(Enumerable.Range(0, 5).Reverse().Select(i => Get<MeshFilter>("digit" + i).mesh.name).Where(n => n.Length == 1));

	[Fact]
	public void SpinTrickScoresAndALandingTurnedCrashes() {
		// Holding button A for 1 s in the air scores 400, turns secObj to 210 degrees, and shows
		// 392 because the display lags a frame.
		Run("load infiniteRun", "trigger 0", "air", "hold 745 445 1");
		Assert.Equal(400, Skier.score, 1);
		Assert.Equal("TwistLeftLookRight", Get<Animation>("Skier").crossFaded);
		Assert.Equal(210, Get<Transform>("secObj").localRotation.eulerAngles.y, 1);
		Assert.Equal("392", Digits); // shown before the frame's points are added
		Then("wait 0.1", "land", "wait 2.1");
		Assert.NotNull(GameObject.Find("ragdollPrefab(Clone)"));
		Assert.Equal(70, Get<HealthBar>("Skier").health);
	}

	[Theory]
	[InlineData("wait 0.1", false)]
	[InlineData("wait 0", true)]
	public void LandingAfterLettingGoIsCleanAndStillHoldingCrashes(string beforeLanding, bool crash) {
		// Holding B for 0.5 s scores 50. Landing 0.1 s after letting go is clean, but landing at
		// once still crashes.
		Run("load infiniteRun", "trigger 0", "air", "hold 695 545 0.5", beforeLanding, "land");
		Assert.Equal(50, Skier.score, 1);
		Assert.Equal(crash, GameObject.Find("ragdollPrefab(Clone)") != null);
	}

	[Fact]
	public void CityRaceShowsTheScoreOverTheTimeSinceLoad() {
		Run("load CityRace", "wait 1.5");
		// The shown value is 99999 divided by the seconds since load and rounded, so about 66666
		// at 1.5 s.
		Assert.Equal(Mathf.RoundToInt(99999 / Time.timeSinceLevelLoad).ToString(), Digits);
	}

	[Fact]
	public void FinishStopsTheSkierAndItsPanelRetriesOrGoesBack() {
		var shown = Run("load infiniteRun", "trigger finish", "show");
		Assert.True(Get<Rigidbody>("Skier").isKinematic);
		Assert.Contains("gui texture tex_SingleRun", shown);
		Assert.Equal("scene infiniteRun\n", Then("click 398 284"));
		// Retry reloaded the scene, so the finish must be triggered again before back can be
		// tapped.
		Then("trigger finish");
		Assert.Equal("scene mainMenu\n", Then("click 398 318"));
	}

	[Fact]
	public void RestartButtonReloadsAndTheTimerStopsAtTheFinishLine() {
		Run("load CityRace", "wait 1");
		Assert.Equal("scene CityRace\n", Then("click 20 20"));
		Then("wait 1", "trigger FinishLine");
		// The time read at the finish line must still be the one shown a second later.
		float time = Get<SingleRunTimer>("Skier").time;
		Then("wait 1");
		Assert.Contains($"label \"Your Time: {time}\"", Then("show"));
	}

	[Fact]
	public void SkyerAnswersAddForceAndAddScore() {
		Run("load infiniteRun");
		var skier = GameObject.FindWithTag("dude");
		skier.SendMessage("AddForce");
		skier.SendMessage("AddScore");
		// AddForce sets z velocity to −25, and AddScore raises the score from 0 to 10.
		Assert.Equal(-25, skier.rigidbody.velocity.z, 3);
		Assert.Equal(10, Skier.score);
	}

	[Theory]
	[InlineData("1", "1", 20, 10, 0)]
	[InlineData("-0.5", "-1", -10, 0, 100)]
	[InlineData("-1", "0.5", -20, 5, 0)]
	public void MainMoveDrivesItsWheelInProportionToTheAxes(string horizontal, string vertical, float steer, float motor, float brake) {
		Run("load infiniteRun", "axis Horizontal " + horizontal, "axis Vertical " + vertical);
		var wheel = Get<WheelCollider>("mainMove");
		Assert.Equal((steer, motor, brake), (wheel.steerAngle, wheel.motorTorque, wheel.brakeTorque));
	}
}
