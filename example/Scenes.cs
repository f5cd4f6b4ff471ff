// The engine's build list: each scene built as the editor wired it, with plain placeholder objects and no art.
using System;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.Utility;

public static class Scenes
{
	/// <summary>
	/// These indices are the build-list numbers: Player refuses any scene that is not registered
	/// here, and Loading and Status use the same numbers.
	/// </summary>
	public static void Register()
	{
		Host.Register(0, Splash);
		Host.Register(1, Loading);
		Host.Register(2, Race);
		Host.Register(3, Tutorial);
		Host.Register(4, Menu);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		// This is the engine's bool test on Object, so a null parent leaves the object at the
		// root.
		if (parent) g.transform.parent = parent.transform;
		// The position is set after parenting, so it is relative to the parent.
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		var l = Make(name, parent, active: active).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	static TweenAlpha Tween(GameObject g, Action finished = null)
	{
		var t = g.AddComponent<TweenAlpha>();
		if (finished != null) t.onFinished.Add(finished);
		return t;
	}

	static GameObject Rigid(GameObject g)
	{
		g.AddComponent<Rigidbody>();
		g.AddComponent<BoxCollider>().enabled = false;
		return g;
	}

	/// <summary>The music and effects sliders, the quality popup and the bloom and DOF toggles, each calling its handler.</summary>
	static (UISlider music, UISlider effects, UIPopupList quality, UIToggle bloom, UIToggle dof) Settings(GameObject parent,
		Action music, Action effects, Action quality, Action bloom, Action dof)
	{
		// These object names are what Player.Widget looks up, on both the pause menu and the
		// options screen.
		var m = Make("musicSlider", parent).AddComponent<UISlider>();
		m.onChange.Add(music);
		var e = Make("effectsSlider", parent).AddComponent<UISlider>();
		e.onChange.Add(effects);
		var q = Make("qualityPopup", parent).AddComponent<UIPopupList>();
		// A list index is a quality level: "Good" is 3 and "Beautiful" is 4, as the race tests
		// expect.
		q.items.AddRange(new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" });
		q.onChange.Add(quality);
		var b = Make("bloomToggle", parent).AddComponent<UIToggle>();
		b.onChange.Add(bloom);
		var d = Make("dofToggle", parent).AddComponent<UIToggle>();
		d.onChange.Add(dof);
		return (m, e, q, b, d);
	}

	static void Pool(string pool, string prefab)
	{
		var p = Make(pool).AddComponent<SpawnPool>();
		// The pool is named after its object.
		p.poolName = pool;
		p.prefabs.Add(Host.Prefab(Make(prefab)));
	}

	/// <summary>Scene 2: the launch, the run and its ending.</summary>
	static void Race()
	{
		// There is one pool for each tunnel kind; the tests count "tunnelObj(Clone)" and
		// "tunnelObj_Space(Clone)" pieces by these prefab names.
		foreach (var (pool, prefab) in new[] { ("tunnelPool", "tunnelObj"), ("tunnelPoolFC", "tunnelObjFC"), ("tunnelPoolUC", "tunnelObjUC"),
			("tunnelPoolDown", "tunnelObjDown"), ("tunnelPoolSpace", "tunnelObj_Space") })
			Pool(pool, prefab);

		var highlight = new Material { name = "highlight", color = new Color(0.2f, 0.6f, 1f) };
		var camObject = Make("camObject", null, -12, 4, 0);
		var camShake = camObject.AddComponent<ShakeCamera>();
		camShake.ShakeDecay = 0.001f;
		var center = Make("center", camObject);
		// This camera sits under center, so the shake on camObject moves it.
		var mainCam = Make("Main Camera", center, tag: "MainCamera");
		mainCam.AddComponent<Camera>();
		var fx = mainCam.AddComponent<FxPro>();
		mainCam.AddComponent<AudioSource>();
		mainCam.AddComponent<SmoothFollow>();
		var skyboxCam = Make("skyboxCam", active: false);
		skyboxCam.AddComponent<Camera>();
		// This camera is also tagged MainCamera but starts inactive, so Camera.main only turns to
		// it once it is switched on at the end of a run.
		var endCam = Make("endCam", null, -20, 5, 5, active: false, tag: "MainCamera");
		endCam.AddComponent<Camera>();
		endCam.AddComponent<LookAtTarget>();
		var mixer = new AudioMixer { name = "mixer" };

		var gcObj = Make("GameController", tag: "GameController");
		var gc = gcObj.AddComponent<GameController>();
		var rotatePoint = Make("carRotatePoint", gcObj);
		Make("focusTarget", rotatePoint, 7, tag: "focusTarget");
		var car = Make("car", rotatePoint);
		// Straight ahead is -90 about y, and Player.Status measures the turn from here.
		car.transform.localRotation = Quaternion.Euler(0, -90, 0);
		car.AddComponent<AudioSource>();
		Make("woosh", car).AddComponent<wooshScript>();
		// There are three car bodies, all inactive; the launch turns on the one for the saved
		// carType.
		var carTypes = new GameObject[3];
		for (int i = 0; i < carTypes.Length; i++)
		{
			carTypes[i] = Rigid(Make("car" + i, car, active: false));
			// The jet sits behind the body, at x -2.
			var jet = Make("jetEffect", carTypes[i], -2);
			jet.AddComponent<ParticleSystem>();
			jet.AddComponent<AudioSource>();
			jet.AddComponent<Animator>();
			jet.AddComponent<afterBurner>();
			var cc = carTypes[i].AddComponent<carController>();
			cc.jetEffectParticles = jet;
			cc.jetEffectFlares = new GameObject[3];
			for (int f = 0; f < 3; f++)
				(cc.jetEffectFlares[f] = Make("flare" + f, jet)).AddComponent<LensFlare>();
		}
		// The front mounts go under these steering pivots, while the rear mounts sit directly on
		// the car; the left side is at z 0.8 and the right at -0.8.
		var turnFL = Rigid(Make("turnFL", car, 1.2f, -0.4f, 0.8f));
		var turnFR = Rigid(Make("turnFR", car, 1.2f, -0.4f, -0.8f));
		// The order is FL, FR, RL, RR; frontWheels, rearWheels and the starter's mounts all rely
		// on it.
		var mounts = new[] { Make("wheelFLmain", turnFL), Make("wheelFRmain", turnFR),
			Rigid(Make("wheelRLmain", car, -1.2f, -0.4f, 0.8f)), Rigid(Make("wheelRRmain", car, -1.2f, -0.4f, -0.8f)) };
		var wheelTypes = new GameObject[4][];
		string[] corners = { "FL", "FR", "RL", "RR" };
		for (int c = 0; c < 4; c++)
		{
			// Only the front-left set's parent starts inactive; GameStarter.loadGame turns it on.
			var set = Make("wheels" + corners[c], car, active: c != 0);
			wheelTypes[c] = new GameObject[3];
			// All three wheel kinds start inactive; the tests expect the chosen kind under its
			// mount after the launch.
			for (int i = 0; i < 3; i++) wheelTypes[c][i] = Make("wheel" + corners[c] + i, set, active: false);
		}
		var dust = new GameObject[4];
		// These use the same corner order as the wheel sets and are handed to wheelPsFL..RR in
		// that order.
		for (int c = 0; c < 4; c++) dust[c] = Make("wheelPs" + corners[c], car, active: false);
		var cockpit = Make("cockpit", car, active: false);
		var camCockpitObject = Make("camCockpitObject", car, 0.2f, 1);
		var explosion = Make("explosion", active: false);

		var startHolder = Make("startHolder");
		var startTunnel = new GameObject[4];
		var scenery = new GameObject[4];
		// There are four of each, one per level, matching the four fog colours and skyboxes.
		for (int i = 0; i < 4; i++)
		{
			startTunnel[i] = Make("startTunnel" + i, startHolder, active: false);
			scenery[i] = Make("scenery" + i, startHolder, active: false);
		}
		var levelStart = Make("loadLevelStart", startHolder).AddComponent<loadLevelStart>();
		levelStart.tunnelUp = Make("tunnelUp", startHolder, active: false);
		levelStart.tunnelFc = Make("tunnelFc", startHolder, active: false);
		levelStart.tunnelUc = Make("tunnelUc", startHolder, active: false);

		var obstacles = new GameObject[2];
		for (int i = 0; i < obstacles.Length; i++)
		{
			// These are inactive templates at x 300; i 0 sits at z -1 and i 1 at z 1, and spawned
			// copies end in "(Clone)".
			obstacles[i] = Make("obstacle" + i, null, 300, 0, i * 2 - 1, active: false);
			obstacles[i].AddComponent<BoxCollider>();
			obstacles[i].AddComponent<obstacle>();
		}

		var ui = Make("mainGameUI");
		var scoreLabelObject = Make("scoreLabel", ui, active: false);
		Label("points", scoreLabelObject);
		var bar = Make("boostBar", ui);
		// There are ten segments; the tests expect the tenth quick tap to raise the multiplier.
		var sprites = new UISprite[10];
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i] = Make("segment" + i, bar).AddComponent<UISprite>();
			sprites[i].gameObject.AddComponent<AudioSource>();
		}
		var countDown = Make("boostCountDown", ui, active: false);
		var countDownBar = countDown.AddComponent<UIProgressBar>();
		countDownBar.foregroundWidget = Make("foreground", countDown).AddComponent<UISprite>();
		Tween(countDown);
		countDown.AddComponent<AudioSource>();
		var boostIncreased = Label("boostIncreased", ui, "BOOST INCREASED", false).gameObject;
		Tween(boostIncreased, gc.disableBoostText);
		var countdown3 = Label("countdown3", ui, "3", false).gameObject;
		// Each fade's end hands on to the next: countdown3 calls activate2, countdown2 calls
		// activate1, and countdown1 calls resumeGame.
		Tween(countdown3, gc.activate2);
		var countdown2 = Label("countdown2", ui, "2", false).gameObject;
		Tween(countdown2, gc.activate1);
		var countdown1 = Label("countdown1", ui, "1", false).gameObject;
		Tween(countdown1, gc.resumeGame);
		var pauseMenu = Make("pauseMenu", active: false);
		Tween(pauseMenu);
		var settings = Settings(pauseMenu, gc.updateMusicVolume, gc.updateEffectsVolume, gc.updateGraphicsQuality, gc.bloomChange, gc.dofChange);
		var endUI = Make("endGameUI", active: false);
		var end = endUI.AddComponent<endGameController>();
		end.scoreLabel = Label("endScore", endUI);
		end.distanceLabel = Label("endDistance", endUI);
		end.timeLabel = Label("endTime", endUI);

		// This is a prefab, not a scene object; the tests expect a single gameCounter to outlast
		// scene reloads.
		var counter = Host.Prefab(Make("gameCounter", tag: "gameCounter"));
		var ad = Host.Prefab(Make("interstitial"));
		ad.AddComponent<InterstitialAd>();
		counter.AddComponent<gameCounter>().interstitialAd = ad;
		var music = Make("music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "race music" };
		var musicCont = music.AddComponent<musicController>();
		var flare = Make("flare", null, 60, 2);
		flare.AddComponent<LensFlare>();
		var flicker = flare.AddComponent<flareFlicker>();
		flicker.min = 0.3f;
		flicker.max = 1;
		flicker.maxDistance = 100;
		var probe = Make("reflectionProbe");
		gc.refProbe = probe.AddComponent<ReflectionProbe>();
		probe.AddComponent<realtimeReflectionProbeHelper>();

		// These are indexed by level; the test for level 2 expects fog[2], skybox[2] and
		// tunnelObj_Space pieces.
		var fog = new[] { new Color(0.1f, 0.1f, 0.2f), new Color(0.3f, 0.2f, 0.1f), new Color(0, 0, 0.05f), new Color(0.2f, 0.3f, 0.2f) };
		var timeLabel = Label("time", ui);
		var speedLabel = Label("speed", ui);
		var scoreLabel = Label("score", ui);

		gc.level = 0;
		// Unboosted, the speed of 150 falls by about 5 each second through maxAcceleration -5,
		// which the driving test checks.
		gc.velocity = 150;
		gc.maxAcceleration = -5;
		gc.boostAmount = 100;
		// A tap counts toward the bar only within 1.5 s of the last one, so taps 1.6 s apart never
		// fill it.
		gc.boostTimerStart = 1.5f;
		gc.boostMultiplier = 1;
		gc.minSpawnTime = 3;
		gc.sensitivity = 3;
		gc.rotateSpeed = 100;
		gc.canContinueTunnel = true;
		gc.car = car;
		gc.camShake = camShake;
		gc.frontWheels = new[] { mounts[0], mounts[1] };
		gc.frontWheelsTurn = new[] { turnFL, turnFR };
		gc.rearWheels = new[] { mounts[2], mounts[3] };
		gc.carRotatePoint = rotatePoint.transform;
		(gc.wheelPsFL, gc.wheelPsFR, gc.wheelPsRL, gc.wheelPsRR) = (dust[0], dust[1], dust[2], dust[3]);
		(gc.time, gc.speed, gc.score) = (timeLabel, speedLabel, scoreLabel);
		gc.distanceL = Label("distance", ui);
		gc.scoreLabelObject = scoreLabelObject;
		gc.startTunnel = startTunnel;
		gc.sceneryType = scenery;
		gc.startHolder = startHolder;
		gc.levelFog = fog;
		// Index 2 is the "space" skybox, which goes with level 2.
		gc.levelSkybox = new[] { new Material { name = "sky0" }, new Material { name = "sky1" }, new Material { name = "space" }, new Material { name = "sky3" } };
		gc.highLightMaterial = highlight;
		gc.obstacles = obstacles;
		gc.boostBarSprites = sprites;
		gc.boostCountDown = countDownBar;
		// The multiplier starts at X1, and ten quick taps raise it to X2.
		gc.boostMultiplierText = Label("multiplier", ui, "X1");
		gc.boostIncreased = boostIncreased;
		gc.pauseButtonObj = Make("pauseButton", ui);
		gc.pauseMenu = pauseMenu;
		(gc.countdown3, gc.countdown2, gc.countdown1) = (countdown3, countdown2, countdown1);
		(gc.volumeSlider, gc.effectsSlider, gc.graphicsPopup, gc.bloomToggle, gc.dofToggle) = settings;
		// The group and all three snapshots share one mixer, so Status reads both volumes from it.
		gc.audioGroup = new AudioMixerGroup { name = "master", audioMixer = mixer };
		gc.snapMain = new AudioMixerSnapshot { name = "main", audioMixer = mixer };
		gc.snapBoost = new AudioMixerSnapshot { name = "boost", audioMixer = mixer };
		gc.snapEnd = new AudioMixerSnapshot { name = "end", audioMixer = mixer };
		gc.fx = fx;
		gc.explosion = explosion;
		gc.camObject = camObject;
		gc.endCam = endCam;
		gc.skyboxCam = skyboxCam;
		gc.center = center.transform;
		gc.cockpit = cockpit;
		gc.camCockpitObject = camCockpitObject;
		gc.mainGameUI = ui;
		gc.endGameUI = endUI;
		// The controller gets the music object, while the starter gets its musicController.
		gc.musicCont = music;
		gc.counter = counter;

		var starter = Make("GameStarter").AddComponent<GameStarter>();
		// Both controllers share the time, speed and score labels, so the launch and the run write
		// to the same ones.
		gc.gameStart = starter;
		starter.level = 0;
		starter.startScenery = Make("startScenery", null, 40, 30.4f, -5);
		starter.startScenery.transform.localRotation = Quaternion.Euler(0, 0, 90);
		starter.gController = gc;
		(starter.time, starter.speed, starter.score) = (timeLabel, speedLabel, scoreLabel);
		starter.wheels = mounts;
		starter.car = car;
		(starter.wheelFLTypes, starter.wheelFRTypes, starter.wheelRLTypes, starter.wheelRRTypes) = (wheelTypes[0], wheelTypes[1], wheelTypes[2], wheelTypes[3]);
		(starter.wheelFLmain, starter.wheelFRmain, starter.wheelRLmain, starter.wheelRRmain) = (mounts[0], mounts[1], mounts[2], mounts[3]);
		starter.carTypes = carTypes;
		starter.musicCont = musicCont;
		// Only the first level's fog goes to the starter.
		starter.levelFog = fog[0];
	}

	/// <summary>Scene 0: sets the screen, then goes on to the menu.</summary>
	static void Splash()
	{
		Make("startScene").AddComponent<startScene>().progress = Make("progress").AddComponent<UIProgressBar>();
		Make("resolutionChanger").AddComponent<resolutionChanger>();
	}

	/// <summary>Scene 1: loads the race behind a progress bar.</summary>
	static void Loading()
	{
		var loading = Make("loadingLevel").AddComponent<loadingLevel>();
		// Index 2 is Race in Register.
		loading.level = 2;
		loading.progress = Make("progress").AddComponent<UIProgressBar>();
	}

	/// <summary>Scene 3: two slides, then level 1.</summary>
	static void Tutorial()
	{
		var tutorial = Make("tutorialController").AddComponent<tutorialController>();
		tutorial.slide1 = Make("slide1");
		tutorial.slide2 = Make("slide2", active: false);
		tutorial.level = 1;
	}

	/// <summary>Scene 4: the options screen over moving scenery.</summary>
	static void Menu()
	{
		var cam = Make("Main Camera", null, 0, 2, -10, tag: "MainCamera");
		cam.AddComponent<Camera>();
		var sway = cam.AddComponent<cameraSway>();
		sway.speed = 0.5f;
		sway.intensity = 0.4f;
		// Both groups share one mixer, as in the race.
		var mixer = new AudioMixer { name = "mixer" };
		var o = Make("options").AddComponent<options>();
		o.musicGroup = new AudioMixerGroup { name = "music", audioMixer = mixer };
		o.effectsGroup = new AudioMixerGroup { name = "effects", audioMixer = mixer };
		o.fx = cam.AddComponent<FxPro>();
		(o.volumeSlider, o.effectsSlider, o.graphicsPopup, o.bloomToggle, o.dofToggle) =
			Settings(o.gameObject, o.updateMusicVolume, o.updateEffectsVolume, o.updateGraphicsQuality, o.bloomChange, o.dofChange);

		var highlight = new Material { name = "highlight", color = new Color(1, 0.5f, 0) };
		// The title and the frame share one highlight material.
		Label("title", null, "OPTIONS").gameObject.AddComponent<uiHandler>().highlightMaterial = highlight;
		var frame = Make("frame");
		frame.AddComponent<UISprite>();
		frame.AddComponent<uiHandler>().highlightMaterial = highlight;

		var clouds = Make("clouds", null, 0, 20, 50).AddComponent<backgroundMove>();
		(clouds.move, clouds.timeToRestart, clouds.restartTime) = (new Vector3(-5, 0, 0), 4, 1);
		(clouds.started, clouds.restart, clouds.randomRestart, clouds.min, clouds.max) = (true, true, true, 1, 3);
		var train = Make("train", null, 30, 0, 40).AddComponent<backgroundMove>();
		(train.move, train.timeToRestart, train.restartTime) = (new Vector3(-10, 0, 0), 3, 2);
		(train.started, train.restart, train.resetImmediately) = (true, true, true);
		Make("fan", null, 10, 5, 30).AddComponent<fanBlades>();
		Make("turbine", null, -10, 5, 30).AddComponent<turbine>();
	}
}
