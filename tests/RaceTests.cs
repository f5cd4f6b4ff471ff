/*
 * Each test drives the game through commands passed to Do, which returns a status string: saved
 * prefs, scene loads, waits that advance time, boost taps, tilt, button presses, hits and
 * pause-menu input. The tests then check the components, the saved PlayerPrefs and that status
 * text. Time moves only through the waits, so every expected number is tied to the waits before
 * it. The helpers at the top pick out spawned obstacles, read a mixer parameter and pull a turning
 * angle out of the status.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

/// <summary>Scene 2 as the example builds it, one test a job, then the rules they rest on.</summary>
public class RaceTests : Run
{
	/// <summary>
	/// Instantiate names its copies with a "(Clone)" suffix, so this keeps the pooled copies and
	/// leaves out the scene's obstacle templates.
	/// </summary>
	static System.Collections.Generic.IEnumerable<obstacle> Spawned => Host.All<obstacle>().Where(o => o.gameObject.name.EndsWith("(Clone)"));

	/// <summary>
	/// A parameter that was never set comes back as 0, because GetFloat's out value is then the
	/// float default, so it reads the same as a real 0 dB.
	/// </summary>
	static float Mixer(GameController gc, string name)
	{
		gc.audioGroup.audioMixer.GetFloat(name, out var v);
		return v;
	}

	/// <summary>
	/// This takes the first run of non-space characters after "turned", such as "44.8" from "turned
	/// 44.8 degrees".
	/// </summary>
	static float Turned(string status) => float.Parse(Regex.Match(status, @"turned (\S+) degrees").Groups[1].Value);

	[Fact]
	public void StartingARunShowsTheSavedCarAppliesTheSettingsAndHandsOverAfterTheLaunch()
	{
		// A saved music volume of 0.5 should reach the mixer as -18.5 dB, the same figure the
		// pause menu shows for a slider at 0.5.
		Do("pref speed 200", "pref carType 1", "pref wheelType 2", "pref level 1", "pref quality 4", "pref musicVolume 0.5", "scene 2");
		var gc = GC;
		var starter = gc.gameStart;
		Assert.Equal(new[] { false, true, false }, starter.carTypes.Select(c => c.activeSelf));
		Assert.True(starter.wheelFLTypes[2].activeInHierarchy);
		Assert.Same(starter.wheelRRmain.transform, starter.wheelRRTypes[2].transform.parent);
		Assert.True(Host.Find("tunnelFc").activeSelf);
		Assert.False(Host.Find("tunnelUp").activeSelf || Host.Find("loadLevelStart").activeSelf);
		// The tunnel pieces are expected 400 and 800 units ahead of the first start tunnel along
		// x.
		var start = gc.startTunnel[0].transform.position;
		var pieces = Host.All<Transform>().Where(t => t.gameObject.name == "tunnelObj(Clone)").Select(t => t.position.x - start.x);
		Assert.Equal(new[] { 400f, 800f }, pieces.OrderBy(x => x));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.True(gc.fx.bloomApplied && gc.fx.dofApplied);
		Assert.Equal(-18.5f, Mixer(gc, "musicVolume"), 3);

		// Two seconds in, the controller is disabled and paused while the starter runs the launch.
		Do("wait 2");
		Assert.False(gc.enabled);
		Assert.True(gc.paused);
		// The launch's speed stays under its top speed, and the engine's pitch rises with it.
		float pitch = 0.2f;
		// The step clause runs after every pass, even one cut short by continue, so the loop
		// covers 6 seconds in 0.1 s steps.
		for (int i = 0; i < 60; i++, Do("wait 0.1"))
		{
			// The starter's velocity is negated here, so it must stay zero or negative and no
			// larger in size than maxVelocity.
			Assert.InRange(-starter.velocity, 0, starter.maxVelocity);
			if (gc.enabled || starter.velocity == 0) continue;
			Assert.True(starter.vehicleSound.pitch >= pitch);
			pitch = starter.vehicleSound.pitch;
		}
		// The pitch starts at a floor of 0.2, so this fails unless it rose at least once during
		// the launch.
		Assert.True(pitch > 0.2f);
		Assert.True(gc.enabled && !gc.paused && gc.pauseButtonObj.activeSelf);
		Assert.False(starter.gameObject.activeSelf);
	}

	[Fact]
	public void DrivingSlowsUnboostedShowsTheLabelsAndSpawnsObstacles()
	{
		var gc = Race();
		float before = gc.velocity;
		Do("wait 1");
		// One unboosted second should cost about 5 units of speed, within half a unit either way.
		Assert.InRange(gc.velocity, before - 5.5f, before - 4.5f);
		// The label shows speed times 1.60934, rounded: 100 shows as "161 KM/H".
		Assert.Equal(Mathf.RoundToInt(gc.velocity * 1.60934f) + " KM/H", gc.speed.text);
		// Every frame's label keeps two decimals, whole seconds too.
		for (int i = 0; i < 300; i++, Do("wait 0.02")) Assert.Matches(@"^\d+\.\d\d SEC\.$", gc.time.text);
		Assert.Equal(Mathf.RoundToInt(gc.distance) + "m", gc.distanceL.text);
		var first = Spawned.First();
		// The field of view runs from 40 when stopped to 80 at top speed, so it is 60 at half
		// speed.
		Assert.Equal(40 + 40 * gc.velocity / gc.maxVelocity, Camera.main.fieldOfView, 3);
		Do("boost", "wait 1");
		// The vignetting is 3 times the filled fraction of the boost bar, checked to one decimal
		// place.
		Assert.Equal(gc.currentBoostAmount / gc.boostAmount * 3, gc.fx.vignettingApplied, 1);
		// The shake must exceed a twentieth of the speed fraction, so more than 0.05 at top speed.
		Assert.True(gc.camShake.ShakeIntensity > gc.velocity / gc.maxVelocity / 20);
		Do("wait 7");
		// A destroyed Unity object tests false, so the first spawned obstacle must be gone after
		// the eight seconds.
		Assert.False(first);
		Assert.All(Spawned, o => Assert.True(o.transform.position.x > gc.car.transform.position.x - 50));
		// The last obstacle template is spawned too.
		Assert.Contains(Spawned, o => o.gameObject.name == "obstacle1(Clone)");
	}

	[Fact]
	public void BoostingPushesTheSpeedUpToTheTopSpeedAndNoFurther()
	{
		var gc = Race();
		float top = 0;
		// Taps 1.6 s apart miss the 1.5 s window, so the bar never fills and the top speed stays.
		for (int i = 0; i < 25; i++)
		{
			Do("boost");
			// Sixteen 0.1 s waits put 1.6 s between taps, and top keeps the highest speed seen
			// over the whole 40 seconds.
			for (int step = 0; step < 16; step++, Do("wait 0.1")) top = System.Math.Max(top, gc.velocity);
		}
		Assert.Equal(200, gc.maxVelocity);
		Assert.InRange(top, 198, 202);
		Assert.InRange(gc.velocity, 190, 202);
	}

	[Fact]
	public void PassingEachHundredMetresAddsAGrowingTimeBonus()
	{
		var gc = Race();
		// Starting 1 m short of the 100 m mark, one second of driving crosses it for 200 points. A
		// crossing one second later adds nothing, and one after four more seconds adds 300.
		gc.distance = 99;
		Do("wait 1");
		Assert.Equal(200, gc.points);
		Assert.Equal("200 PTS.", gc.score.text);
		gc.distance = 199;
		Do("wait 1");
		Assert.Equal(200, gc.points);
		Do("wait 4");
		gc.distance = 199;
		Do("wait 1");
		Assert.Equal(500, gc.points);
	}

	[Fact]
	public void TiltSteersClampedByHandlingMirroredFaceDown()
	{
		var gc = Race();
		// The status shows the car turned 30 degrees per unit of steering at top speed.
		Assert.InRange(Turned(Do("tilt 1", "wait 3")) - 90 * gc.velocity / gc.maxVelocity, -1, 1);
		// A full tilt held for 3 s gives a rotateAmount of 3 and lights only the front-left wheel
		// particles. Face down the sign flips and only the front-right ones light.
		Assert.Equal(3, gc.rotateAmount, 2);
		Assert.True(gc.wheelPsFL.activeSelf && !gc.wheelPsFR.activeSelf);
		Assert.True(Turned(Do("tilt 1 down", "wait 3")) < -30);
		Assert.Equal(-3, gc.rotateAmount, 2);
		Assert.True(gc.wheelPsFR.activeSelf && !gc.wheelPsFL.activeSelf);
	}

	[Fact]
	public void HeldTurnButtonsSteerOppositeWays()
	{
		var gc = Race();
		// A held left button overrides the tilt's direction and a held right button reverses it.
		// After release, a tilt of 0.2 settles back to a rotateAmount of 1.2.
		Do("tilt 0.2", "left press", "wait 2");
		Assert.True(gc.rotateAmount < -1);
		Do("left release", "right press", "wait 2");
		Assert.True(gc.rotateAmount > 1);
		Do("right release", "wait 3");
		Assert.Equal(1.2f, gc.rotateAmount, 1);
	}

	[Fact]
	public void TenBoostTapsRaiseTheTopSpeedAndTheMultiplier()
	{
		var gc = Race();
		// Nine taps 0.2 s apart stay inside the tapping window and leave the multiplier at X1.
		for (int i = 0; i < 9; i++) Do("boost", "wait 0.2");
		Assert.Equal("X1", gc.boostMultiplierText.text);
		Assert.True(gc.jetEffect.activeSelf);
		Assert.Equal(gc.currentBoostAmount / gc.boostAmount, gc.jetEffect.GetComponent<Animator>().GetFloat("afterBurn"));
		Do("boost");
		Assert.Equal("X2", gc.boostMultiplierText.text);
		Assert.Equal(250, gc.maxVelocity);
		// The first nine taps score 50 each and the tenth scores 100, so 550. The top speed rises
		// from 200 to 250 and the bar sprites go back to black.
		Assert.Equal(9 * 50 + 100, gc.points);
		Assert.All(gc.boostBarSprites, s => Assert.Equal(Color.black, s.color));
	}

	[Fact]
	public void BoostTapsTooCloseTogetherOrAfterTheEndAreIgnored()
	{
		var gc = Race();
		// Two taps at the same instant count once. A tap 1.6 s later scores but leaves pointBoost
		// at 1, and taps after a hit score nothing.
		Do("boost", "boost");
		Assert.Equal(50, gc.points);
		Do("wait 1.6", "boost");
		Assert.Equal(100, gc.points);
		Assert.Equal(1, gc.pointBoost);
		Do("hit", "wait 1", "boost");
		Assert.Equal(100, gc.points);
	}

	[Fact]
	public void PassingTheChangeDistanceSwitchesTheScenery()
	{
		var gc = Race();
		// Crossing 1000 m switches to level 2. The tunnel is held for under 14 s, and the new fog,
		// the skybox, a depth-clearing main camera and two space tunnel pieces follow.
		gc.distance = 999;
		Do("wait 1");
		Assert.Equal(2, gc.level);
		Assert.False(gc.canContinueTunnel);
		int obstacles = Spawned.Count();
		Do("wait 14");
		Assert.True(gc.canContinueTunnel);
		Assert.Equal(gc.levelFog[2], RenderSettings.fogColor);
		Assert.Same(gc.levelSkybox[2], RenderSettings.skybox);
		Assert.Equal(CameraClearFlags.Depth, Camera.main.clearFlags);
		Assert.True(gc.skyboxCam.activeSelf);
		Assert.Equal(2, Host.All<Transform>().Count(t => t.gameObject.name == "tunnelObj_Space(Clone)"));
		Do("wait 4");
		Assert.True(Spawned.Count() > obstacles);
	}

	[Fact]
	public void HittingAnObstacleEndsTheRunOnce()
	{
		// The first hit adds the run's points to the saved 1000 credits. A second hit pays
		// nothing, and the end screen appears between 4.5 and 5.5 s later.
		Do("pref credits 1000");
		var gc = Race();
		Do("boost", "wait 1");
		int points = gc.points;
		Do("hit");
		Assert.Same(gc.endCam.GetComponent<Camera>(), Camera.main);
		Assert.Null(gc.currentCar.transform.parent);
		Assert.False(gc.currentCar.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(1000 + points, PlayerPrefs.GetInt("credits"));
		Assert.Equal(gc.tempTimes, PlayerPrefs.GetFloat("bestTime"));
		Assert.Equal(Mathf.RoundToInt(gc.distance), PlayerPrefs.GetInt("distance"));
		Do("hit", "wait 4.5");
		Assert.Equal(1000 + points, PlayerPrefs.GetInt("credits"));
		Assert.False(gc.endGameUI.activeSelf);
		var status = Do("wait 1");
		Assert.EndsWith($"end screen: {points} PTS. {Mathf.RoundToInt(gc.distance)}m {gc.tempTimes:0.00} SEC.", status);
		Assert.False(gc.mainGameUI.activeSelf);
	}

	[Fact]
	public void StallingEndsTheRunAndKeepsTheBestStats()
	{
		// The stalled run leaves the saved bestTime of 99 in place, while its distance replaces
		// the saved 5.
		Do("pref bestTime 99", "pref distance 5");
		var gc = Race();
		Assert.Matches(new Regex(@"end screen: 0 PTS\. \d+m \d+\.\d\d SEC\.$"), Do("wait 50"));
		Assert.Equal(99, PlayerPrefs.GetFloat("bestTime"));
		Assert.Equal(Mathf.RoundToInt(gc.distance), PlayerPrefs.GetInt("distance"));
		Assert.True(PlayerPrefs.GetInt("distance") > 5);
	}

	[Fact]
	public void AnInterstitialShowsAfterTheCountedRunsAcrossSceneLoads()
	{
		Race();
		// The same counter survives every scene load. Its count, 3 to 6, is how many finished runs
		// come before the ad, and gameCount returns to 0 once the ad shows.
		var counter = Host.All<gameCounter>().Single();
		int count = counter.count;
		Assert.InRange(count, 3, 6);
		for (int run = 1; run <= count; run++)
		{
			Assert.DoesNotContain("interstitial shown", printed.ToString());
			Do("hit", "wait 6");
			if (run < count) Race();
		}
		Assert.Contains("interstitial shown", printed.ToString());
		Assert.Same(counter, Host.All<gameCounter>().Single());
		Assert.Equal(0, counter.gameCount);
	}

	[Fact]
	public void PauseStopsTimeAndTheCountdownResumes()
	{
		var gc = Race();
		// Prefs saved mid-race show in the pause menu, where quality 3 reads as "Good". With
		// timeScale at 0, the time status does not change.
		Do("pref musicVolume 0.25", "pref quality 3");
		string time = Do("pause", "wait 1");
		Assert.True(gc.paused);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(time, Do("wait 1"));
		Assert.Equal(0.25f, gc.volumeSlider.value);
		Assert.Equal("Good", gc.graphicsPopup.value);
		// Resuming runs a countdown: at 1.1 s it shows 2 and the game is still paused, and by 3.1
		// s it is running again.
		Do("pause", "wait 1.1");
		Assert.True(gc.countdown2.activeSelf && !gc.countdown3.activeSelf);
		Assert.True(gc.paused);
		Do("wait 2");
		Assert.False(gc.paused);
		Assert.Equal(1, Time.timeScale);
		Assert.True(gc.pauseButtonObj.activeSelf);
	}

	[Fact]
	public void PauseMenuSettingsApplyAndSaveAfterTheFirstRearm()
	{
		var gc = Race();
		// A slider past its end stops at 1.
		Assert.Contains("pause menu: music -18.5 dB | effects 3 dB | quality 0 | bloom off", Do("pause", "music 0.5", "effects 1.5"));
		Assert.Equal(-18.5f, Mixer(gc, "musicVolume"), 3);
		Assert.Equal(1, PlayerPrefs.GetFloat("effectsVolume"));
		// Choosing Beautiful saves quality 4 with bloom and depth of field on, but the effect
		// takes them only after resuming and the 3.2 s countdown.
		Do("quality Beautiful");
		Assert.Equal((4, 1, 1), (PlayerPrefs.GetInt("quality"), PlayerPrefs.GetInt("bloom"), PlayerPrefs.GetInt("dof")));
		Assert.False(gc.fx.dofApplied);
		Do("pause", "wait 3.2");
		Assert.True(gc.fx.bloomApplied && gc.fx.dofApplied);
		// The first dof tap in this pause session leaves the saved 1, and two more taps save 0,
		// which resuming applies.
		Do("pause", "dof");
		Assert.Equal(1, PlayerPrefs.GetInt("dof"));
		Do("dof", "dof", "pause", "wait 3.2");
		Assert.Equal(0, PlayerPrefs.GetInt("dof"));
		Assert.False(gc.fx.dofApplied);
	}

	[Fact]
	public void TheCameraSwitchesBetweenFollowAndCockpit()
	{
		var gc = Race();
		// Cockpit view moves the main camera under the cockpit object and hides the car, and
		// follow view puts it back under center.
		Assert.Contains("view cockpit", Do("camera"));
		Assert.Equal("cockpit", PlayerPrefs.GetString("camType"));
		Assert.Same(gc.camCockpitObject.transform, Camera.main.transform.parent);
		Assert.True(gc.cockpit.activeSelf && !gc.currentCar.activeSelf);
		Do("camera");
		Assert.Equal("follow", PlayerPrefs.GetString("camType"));
		Assert.Same(gc.center, Camera.main.transform.parent);
		Assert.True(gc.currentCar.activeSelf);
	}

	[Fact]
	public void AchievementsAskTheGooglePlayStandIn()
	{
		Race();
		Do("achievements");
		Assert.Contains("achievements screen asked for", printed.ToString());
	}

	[Fact]
	public void EachRunsMusicResumesWhereTheLastStopped()
	{
		Race();
		// Each scene load brings a new music source that starts within 0.05 s of where the last
		// one stopped. Host.Quit then saves its time as musicTime.
		var first = Host.All<musicController>().Single().music;
		Assert.True(first.isPlaying && first.clip.loaded);
		float stopped = first.time;
		Do("scene 2");
		var next = Host.All<musicController>().Single().music;
		Assert.NotSame(first, next);
		Assert.True(next.isPlaying);
		Assert.InRange(next.time, stopped, stopped + 0.05f);
		// Quitting, as the example does at the end of input, saves the position for the next start.
		Do("wait 1");
		Host.Quit();
		Assert.Equal(next.time, PlayerPrefs.GetFloat("musicTime"), 3);
	}
}
