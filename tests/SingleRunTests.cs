/*
 * Plays the single-run scene through typed commands and checks what the skier's scripts set
 * afterwards: wheel torques and steering, animation, sound, particles, health, saved times, menus
 * and scene loads. Each test calls Run first, which restarts the program, then uses Then for
 * further steps and to read only the output those steps printed. Printed lines of the form "scene
 * X" record scene loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The pause button is at (27, 27); the panel's reload, play, scores and back buttons at (82, 78), (150, 228),
// (150, 378) and (87, 518) once it is in.
public class SingleRunTests : Play {
	/// <summary>
	/// Each read calls GameObject.Find again, so after a reload or crash these return the scene's
	/// current objects.
	/// </summary>
	static skyer_Android_CrossiPhone_singleRun Skier => Get<skyer_Android_CrossiPhone_singleRun>("Skier");
	static WheelCollider Wheel => Get<WheelCollider>("Skier");
	static string Animation => Get<Animation>("Skier").crossFaded;
	static float Health => Get<HealthBar>("Skier").health;

	[Fact]
	public void TiltSteersTheSkier() {
		Run(SingleRun, "speed 10", "tilt 0.5 0 -0.8", "wait 0.5");
		// At speed 10 a forward tilt of 0.5 gives 520 × 0.02 × 0.5 = 5.2 motor torque and no
		// brake.
		Assert.Equal(520 * 0.02f * 0.5f, Wheel.motorTorque, 3);
		Assert.Equal(0, Wheel.brakeTorque);
		Assert.Equal("Ski", Animation);
		Assert.Equal(0.25f, Get<AudioSource>("Skier").volume, 3);
		Assert.Equal(30, Get<ParticleEmitter>("trail").minEmission, 3);
		Assert.Contains("gui label \"0.56\"", Then("show"));
		Then("tilt -0.5 0 -0.8");
		// Tilting back by the same amount brakes with 200 instead.
		Assert.Equal(200, Wheel.brakeTorque, 3);
		Then("tilt 0 0.5 -0.8");
		Assert.Equal(0.4f, Wheel.steerAngle, 3);
		Assert.True(Get<Rigidbody>("Skier").angularVelocity.y > 0);
		// A positive second tilt value steers left, and the negative value carves right.
		Assert.Equal("CarveLeft", Animation);
		Then("tilt 0 -0.5 -0.8");
		Assert.Equal("CarveRight", Animation);
		Then("tilt 0 0 -1", "speed 20");
		Assert.Equal("Fast", Animation);
		Then("speed 3");
		Assert.Equal("idle", Animation);
	}

	/// <summary>
	/// At speed 35 the wheel never drives: a forward tilt still brakes lightly (2.5), and a back
	/// tilt brakes with 50.
	/// </summary>
	[Theory]
	[InlineData("tilt 0.5 0 -0.8", 2.5f)]
	[InlineData("tilt -0.5 0 -0.8", 50f)]
	public void AtOrOverTheTopSpeedItBrakes(string tilt, float brake) {
		Run(SingleRun, "speed 35", tilt);
		Assert.Equal(brake, Wheel.brakeTorque, 3);
		Assert.Equal(0, Wheel.motorTorque);
	}

	[Fact]
	public void SteeringIsBlockedPastYaw240() {
		Run(SingleRun, "speed 10");
		// The yaw is set directly past 240, so the right tilt that follows must leave the steer
		// angle at 0 while the left tilt still steers.
		Get<Transform>("Skier").eulerAngles = new Vector3(0, 250, 0);
		Then("tilt 0 -0.5 -0.8");
		Assert.Equal(0, Wheel.steerAngle);
		Then("tilt 0 0.5 -0.8");
		Assert.NotEqual(0, Wheel.steerAngle);
	}

	[Fact]
	public void JumpAndCrash() {
		// In the air the trail and sound stop and camera damping drops to 0.001. A plain landing
		// brings the trail back without a crash, while landing after a 90-degree spin crashes: a
		// ragdoll appears, secObj hides, the body turns kinematic and time2 is saved as time3.
		Run(SingleRun, "speed 10", "air");
		Assert.False(Get<ParticleEmitter>("trail").emit);
		Assert.False(Get<AudioSource>("Skier").isPlaying);
		Assert.Equal(0.001f, Get<cameraScript>("Main Camera").rotationDamping);
		Then("land");
		Assert.True(Get<ParticleEmitter>("trail").emit);
		Assert.Null(GameObject.Find("ragdollPrefab(Clone)"));
		Then("air", "spin 90", "land");
		Assert.NotNull(GameObject.Find("ragdollPrefab(Clone)"));
		Assert.False(Get<Renderer>("secObj").enabled);
		Assert.True(Get<Rigidbody>("Skier").isKinematic);
		Assert.Equal(Skier.time2, PlayerPrefs.GetFloat("time3"));
		// About 2.1 s after the crash 30 health is gone, and 6 s later the ragdoll is removed and
		// the skier restored.
		Then("wait 2.1");
		Assert.Equal(70, Health);
		Then("wait 6");
		Assert.Null(GameObject.Find("ragdollPrefab(Clone)"));
		Assert.True(Get<Renderer>("secObj").enabled);
		Assert.False(Get<Rigidbody>("Skier").isKinematic);
	}

	[Fact]
	public void CrashAt30HealthKillsTheSkier() {
		Run(SingleRun);
		Get<HealthBar>("Skier").health = 30;
		// Losing 30 from 30 shows the dead text within 1.9 s, and the scores scene loads in the
		// following 0.1 s but not in the first 0.02 s.
		Then("air", "spin 180", "land", "wait 1.9");
		Assert.True(Get<GUITexture>("deadText_1").enabled);
		Assert.Equal("", Then("wait 0.02"));
		Assert.Equal("scene localscore\n", Then("wait 0.1"));
	}

	[Fact]
	public void HitsCostHealth() {
		Run(SingleRun, "hit 7.6", "wait 2.1");
		// Each 7.6 hit costs 27 once 2.1 s have passed: 100 − 54 = 46, then 46 − 27 = 19.
		Assert.Equal(100 - 2 * 27, Health);
		Assert.Contains("texture fillColorTex (x:672.00, y:2.00, width:56.58", Then("show"));
		Then("hit 7.6", "wait 2.1");
		Assert.Equal(46 - 27, Health);
		// A 1.5 hit, a "10 9" hit and a landing leave health at 19.
		Then("hit 1.5", "hit 10 9", "land", "wait 2");
		Assert.Equal(19, Health);
	}

	[Fact]
	public void FinishStoresTimesAndShowsThemOnTheScores() {
		Run(SingleRun, "wait 1", "trigger finish");
		Assert.True(Get<Rigidbody>("Skier").isKinematic);
		Assert.True(Get<GUITexture>("finished").enabled);
		float time = Skier.time2;
		Assert.Equal(time, PlayerPrefs.GetFloat("bestTime"));
		Then("wait 3", "wait 0.02");
		var shown = Then("show");
		Assert.Contains($"label \"Best Time: {time}\"", shown);
		Assert.Contains($"label \"Latest Time: {time}\"", shown);
		// A slower second run (2 s instead of 1) keeps the first bestTime and stores its own time
		// under newTime.
		Then(SingleRun, "wait 2", "trigger finish");
		Assert.Equal(time, PlayerPrefs.GetFloat("bestTime"));
		Assert.Equal(Skier.time2, PlayerPrefs.GetFloat("newTime"));
	}

	[Fact]
	public void BoulderFallsFiveSecondsIn() {
		// The rock spawns between 4.9 s and 5.1 s, at a fixed position.
		Run(SingleRun, "wait 4.9");
		Assert.Null(GameObject.Find("rock(Clone)"));
		Then("wait 0.2");
		Assert.Equal("(894.0, 580.0, 1940.0)", GameObject.Find("rock(Clone)").transform.position.ToString());
	}

	[Fact]
	public void SpeedPickupPushesTheSkierOnce() {
		Run(SingleRun, "trigger powerup");
		Assert.Equal(-30, Get<Rigidbody>("Skier").velocity.z, 3);
		Assert.Null(GameObject.Find("speedPowerup"));
	}

	[Fact]
	public void PauseStopsTimeAndPlayResumesIt() {
		// After 0.3 s the panel is still sliding in from the left; by 0.6 s it rests at x 0, time
		// is stopped, sound is muted and time2 stays the same.
		Run(SingleRun, "click 27 27", "wait 0.3");
		Assert.InRange(Get<inGameMenu>("Skier").iniRect.x, -265, -1);
		Then("wait 0.3");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Get<inGameMenu>("Skier").iniRect.x);
		Assert.True(Get<AudioSource>("Skier").mute);
		float time = Skier.time2;
		Then("wait 1");
		Assert.Equal(time, Skier.time2);
		Then("click 150 228", "wait 0.6");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<AudioSource>("Skier").mute);
		Assert.Contains("gui texture texPause", Then("show"));
	}

	[Theory]
	[InlineData("click 82 78", "ThirdPerson-DirectEventMode-DoubleJoystick")]
	[InlineData("click 150 378", "localscore")]
	[InlineData("click 87 518", "mainMenu")]
	public void PausePanelButtons(string tap, string scene) {
		// Reloading this scene from the panel also brings time back to 1.
		Run(SingleRun, "click 27 27", "wait 0.6");
		Assert.Equal($"scene {scene}\n", Then(tap));
		Then("wait 0.1");
		if (scene == "ThirdPerson-DirectEventMode-DoubleJoystick") Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FinishTriggerOpensThePanelAndPlayLeavesTimeStopped() {
		// The capitalized "Finish" trigger opens the panel. Its play button leaves time stopped.
		Run(SingleRun, "trigger Finish", "wait 0.6");
		Assert.True(Get<Renderer>("finishedText").enabled);
		Then("click 150 228", "wait 1");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CameraFollowsAndBordsStandAtTheBottomCornersAndSnowFollowsTheLeftKey() {
		// Both bords lie 8 units along the view from (0, 3, 3) towards (0, −1, −1), with bordLeft
		// on positive x. After moving, the camera settles at the skier's local (0, 3, −3), facing
		// it.
		Vector3 start = new Vector3(0, 3, 3), forward = new Vector3(0, -1, -1).normalized;
		Run(SingleRun);
		foreach (var bord in new[] { "bordLeft", "bordRight" })
			Assert.Equal(8, Vector3.Dot(Get<Transform>(bord).position - start, forward), 3);
		Assert.True(Get<Transform>("bordLeft").position.x > 0 && Get<Transform>("bordRight").position.x < 0);
		Then("speed 5", "wait 1", "speed 0", "wait 2");
		Transform skier = Get<Transform>("Skier"), camera = Get<Transform>("Main Camera");
		Assert.True((camera.position - skier.TransformPoint(0, 3, -3)).magnitude < 0.01f);
		Assert.True(Vector3.Dot(camera.forward, (skier.position - camera.position).normalized) > 0.99f);
		Then("key left down");
		Assert.True(Get<ParticleEmitter>("snow").emit);
		Then("key left up");
		Assert.False(Get<ParticleEmitter>("snow").emit);
	}
}
