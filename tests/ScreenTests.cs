/*
 * Drives the splash, loading, tutorial and menu scenes with typed commands and checks what each
 * one leaves on screen, in saved preferences and in the loaded scene. Waits are stepped in small
 * increments, so timed behaviour is bracketed by checks just before and just after the expected
 * moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The splash, loading, tutorial and menu scenes as the example builds them, and the scenery scripts.</summary>
public class ScreenTests : Run
{
	[Fact]
	public void TheSplashSetsTheScreenThenLoadsTheMenuAfterThreeAndAHalfSeconds()
	{
		Do("scene 0");
		Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
		// At 3.4 seconds the splash is still up; 0.2 seconds later (3.6) scene 4 has loaded,
		// bracketing the 3.5-second handover.
		Do("wait 3.4");
		Assert.Equal(0, Host.scene);
		Do("wait 0.2");
		Assert.Equal(4, Host.scene);
	}

	[Fact]
	public void TheResolutionChangerSetsTheScreenOnlyWhenNoResolutionIsSaved()
	{
		Do("pref resolution 1");
		SceneManager.LoadScene(0);
		// Disabling the splash script leaves the resolution changer as the only script setting the
		// screen in this frame.
		Host.All<startScene>().First().enabled = false;
		Host.Frame();
		Assert.Equal((1024, false), (Screen.width, Screen.fullScreen));
		// Clearing the saved resolution should make the changer fall back to 1280x720 fullscreen.
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene(0);
		Host.All<startScene>().First().enabled = false;
		Host.Frame();
		Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void TheLoadingScreenLoadsTheRaceAndItsBarFollows()
	{
		Do("pref speed 200");
		SceneManager.LoadScene(1);
		var bar = Host.All<UIProgressBar>().Single();
		// The bar is set to 0.5 first so that reading 0 afterwards proves the loading screen reset
		// it.
		bar.value = 0.5f;
		Host.Frame();
		Assert.Equal(0, bar.value);
		Assert.Equal(2, Host.scene);
		Assert.Single(Host.All<GameController>());
	}

	[Fact]
	public void TheTutorialShowsItsSecondSlideThenPlaysLevelOne()
	{
		Do("scene 3");
		var tutorial = Host.All<tutorialController>().Single();
		Do("next");
		Assert.True(tutorial.slide2.activeSelf);
		Assert.False(tutorial.slide1.activeSelf);
		Do("play");
		// The tutorial goes through the loading scene (1) before reaching the race (2).
		Assert.Contains("scene 1 loaded", printed.ToString());
		Assert.Equal(2, Host.scene);
	}

	[Fact]
	public void OptionsSetTheMixerQualityAndEffectsAndSaveThem()
	{
		Do("pref bloom 1", "scene 4");
		var o = Host.All<options>().Single();
		Assert.True(o.bloomToggle.value && o.fx.bloomApplied);
		Assert.False(o.dofToggle.value);
		Do("music 0.5", "effects 1");
		o.musicGroup.audioMixer.GetFloat("musicVolume", out var music);
		o.effectsGroup.audioMixer.GetFloat("effectVolume", out var effects);
		// A music slider of 0.5 is expected to give -38.5 on the mixer, and an effects slider of 1
		// to give 3.
		Assert.Equal((-38.5f, 3f), (music, effects));
		Assert.Equal((0.5f, 1f), (PlayerPrefs.GetFloat("musicVolume"), PlayerPrefs.GetFloat("effectsVolume")));

		foreach (var (quality, level, bloom, dof) in new[] { ("Good", 3, true, false), ("Beautiful", 4, true, true), ("Simple", 2, false, false) })
		{
			Do("quality " + quality);
			Assert.Equal(level, QualitySettings.GetQualityLevel());
			Assert.Equal((level, bloom ? 1 : 0, dof ? 1 : 0), (PlayerPrefs.GetInt("quality"), PlayerPrefs.GetInt("bloom"), PlayerPrefs.GetInt("dof")));
			Assert.Equal((bloom, dof), (o.fx.bloomApplied, o.fx.dofApplied));
		}
		// After "Simple" both effects are off, so each toggle here turns its effect back on and
		// saves 1.
		Do("dof");
		Assert.True(o.fx.dofApplied);
		Assert.Equal(1, PlayerPrefs.GetInt("dof"));
		Do("bloom");
		Assert.True(o.fx.bloomApplied);
		Assert.Equal(1, PlayerPrefs.GetInt("bloom"));
	}

	[Fact]
	public void TheSceneryScriptsMoveTurnSwayFlickerMirrorAndTint()
	{
		Do("scene 4");
		var clouds = Host.Find("clouds").transform;
		var train = Host.Find("train").transform;
		var start = new Vector3(0, 20, 50);
		Do("wait 1");
		// One second in, the clouds have moved by -5 × 1.02 = -5.1 on x, checked to three
		// decimals.
		Assert.Equal(-5 * 1.02f, clouds.localPosition.x, 3);
		Do("wait 3.1");
		var stopped = clouds.localPosition;
		Assert.True(train.localPosition == new Vector3(30, 0, 40));
		float pause = 0;
		// Each stepped frame adds 0.02 to the pause until the clouds move again, so 1.85 to 4.05
		// bounds how long they stood still.
		for (; clouds.localPosition == stopped; pause += 0.02f) Host.Frame();
		Assert.InRange(pause, 1.85f, 4.05f);
		Assert.True(Vector3.Distance(start, clouds.localPosition) < 0.2f);

		var cam = Camera.main.transform.localPosition;
		// The camera sits on an ellipse centred at y = 2 with half-widths 0.4 in x and 0.28 in y,
		// so the sum of squares is 1.
		Assert.Equal(1, System.Math.Pow(cam.x / 0.4f, 2) + System.Math.Pow((cam.y - 2) / 0.28f, 2), 3);
		float fan = Host.Find("fan").transform.localEulerAngles.y, turbine = Host.Find("turbine").transform.localEulerAngles.y;
		Do("wait 0.1");
		// Adding 360 before the modulo handles wrap-around. For example, 358 going to 3 gives (3 -
		// 358 + 360) % 360 = 5 degrees.
		Assert.Equal(5, (Host.Find("fan").transform.localEulerAngles.y - fan + 360) % 360, 2);
		Assert.Equal(100, (Host.Find("turbine").transform.localEulerAngles.y - turbine + 360) % 360, 1);
		Assert.Equal(new Color(1, 0.5f, 0), Host.Find("title").GetComponent<UILabel>().color);
		Assert.Equal(new Color(1, 0.5f, 0), Host.Find("frame").GetComponent<UISprite>().color);

		Do("pref speed 200", "scene 2", "wait 1");
		var flare = Host.All<flareFlicker>().Single();
		var main = Camera.main.transform.position;
		Assert.InRange(flare.GetComponent<LensFlare>().brightness, 0.01f, 1 - Vector3.Distance(flare.transform.position, main) / 100);
		// A flare 150 units from the camera is expected to fade to zero brightness.
		flare.transform.position = main + new Vector3(0, 0, 150);
		Do("wait 0.02");
		Assert.Equal(0, flare.GetComponent<LensFlare>().brightness);
		var probe = Host.Find("reflectionProbe").transform.position;
		// The probe mirrors the camera's height about the reflection height, keeping x and z
		// unchanged.
		Assert.True(new Vector3(main.x, 1 - (main.y - 1.45f), main.z) == probe);
	}
}
