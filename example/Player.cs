// Turns the typed commands (listed in README.md) into what a player does, and reads back what the player sees.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public static class Player
{
	/// <summary>Runs one command, then one frame (a wait runs its own), and returns the status line.</summary>
	public static string Do(string line)
	{
		// Parsing and the status text use "." as the decimal point on any machine; the tests read
		// numbers back with float.Parse.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Repeated spaces collapse, and a blank line gives an empty array, so a[0] throws inside
		// the try and the reply is "can't do".
		var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// This is null outside the race scene, so commands that use it throw
		// NullReferenceException and are refused rather than raised.
		var gc = Host.All<GameController>().FirstOrDefault();
		try
		{
			switch (a[0])
			{
				case "pref":
					PlayerPrefs.SetString(a[1], a[2]);
					PlayerPrefs.Save();
					break;
				case "scene":
					if (!Host.Has(int.Parse(a[1]))) return "scene " + a[1] + ": the build list has no such scene";
					SceneManager.LoadScene(int.Parse(a[1]));
					break;
				case "wait":
					// This returns before Host.Frame below, because Run advances its own frames.
					Host.Run(float.Parse(a[1]));
					return Status();
				case "tilt":
					Input.acceleration = new Vector3(float.Parse(a[1]), 0, 0);
					// Only the x axis is tilted, and any third word other than "down" means face
					// up.
					Input.deviceOrientation = a.Length > 2 && a[2] == "down" ? DeviceOrientation.FaceDown : DeviceOrientation.LandscapeLeft;
					break;
				case "left":
					// Any word other than "press" releases the button.
					if (a[1] == "press") gc.turnLeft(); else gc.stopTurnLeft();
					break;
				case "right":
					if (a[1] == "press") gc.turnRight(); else gc.stopTurnRight();
					break;
				case "boost": gc.boost(); break;
				case "pause":
					// An open menu also counts, so a second "pause" can close it.
					if (!gc.pauseButtonObj.activeInHierarchy && !gc.pauseMenu.activeInHierarchy) throw new InvalidOperationException("the pause button is hidden");
					gc.pauseButton();
					break;
				case "camera": gc.changeCamera(); break;
				case "achievements": gc.showAchievementsUI(); break;
				case "music": Widget<UISlider>("musicSlider").value = float.Parse(a[1]); break;
				case "effects": Widget<UISlider>("effectsSlider").value = float.Parse(a[1]); break;
				case "quality": Widget<UIPopupList>("qualityPopup").value = a[1]; break;
				// Each command flips the toggle.
				case "bloom": Widget<UIToggle>("bloomToggle").value ^= true; break;
				case "dof": Widget<UIToggle>("dofToggle").value ^= true; break;
				// The engine's physics: the newest obstacle touches the car.
				case "hit":
					// With no active obstacle, Last throws InvalidOperationException and the
					// command is refused.
					Host.All<obstacle>().Last(o => o.gameObject.activeInHierarchy).gameObject.SendMessage("OnTriggerEnter", gc.currentCar.GetComponent<Collider>());
					break;
				case "next": Host.All<tutorialController>().First().nextSlide(); break;
				case "play": Host.All<tutorialController>().First().loadLevel(); break;
				default: return "unknown command: " + line;
			}
		}
		catch (Exception e) when (e is NullReferenceException || e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
		{
			// Only these four exceptions become this reply; any other propagates. A refused
			// command runs no frame.
			return "can't do '" + line.Trim() + "' here";
		}
		// One frame runs so that the command's effects show in the returned status.
		Host.Frame();
		return Status();
	}

	/// <summary>
	/// The pause menu and the options screen both have widgets with these names; only an active one
	/// matches, and if none does, First throws InvalidOperationException.
	/// </summary>
	static T Widget<T>(string name) where T : Component => Host.All<T>().First(w => w.gameObject.name == name && w.gameObject.activeInHierarchy);

	static string OnOff(bool on) => on ? "on" : "off";

	/// <summary>Both mixer volumes and the quality level, as a settings screen shows them.</summary>
	static string Volumes(AudioMixer musicMixer, AudioMixer effectsMixer)
	{
		musicMixer.GetFloat("musicVolume", out var music);
		effectsMixer.GetFloat("effectVolume", out var effects);
		return $"music {music} dB | effects {effects} dB | quality {QualitySettings.GetQualityLevel()}";
	}

	public static string Status()
	{
		string screen = $"screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}";
		switch (Host.scene)
		{
			case 2:
				var gc = Host.All<GameController>().First();
				var end = gc.endGameUI.GetComponent<endGameController>();
				// The car faces -90 about y when it goes straight; its turn is read from there.
				float turn = (gc.car.transform.localEulerAngles.y + 270) % 360 - 180;
				return $"race | {gc.time.text} | {gc.speed.text} | {gc.score.text} | {gc.distanceL.text} | boost {gc.boostMultiplierText.text}"
					+ $" | level {gc.level} | {(gc.paused ? "paused" : "running")} | time scale {Time.timeScale}"
					+ $" | view {(gc.cockpit.activeInHierarchy ? "cockpit" : "follow")} | turned {turn:0.0} degrees"
					+ (gc.pauseMenu.activeInHierarchy ? $" | pause menu: {Volumes(gc.audioGroup.audioMixer, gc.audioGroup.audioMixer)} | bloom {OnOff(gc.bloomToggle.value)} | dof {OnOff(gc.dofToggle.value)}" : "")
					+ (gc.endGameUI.activeInHierarchy ? $" | end screen: {end.scoreLabel.text} {end.distanceLabel.text} {end.timeLabel.text}" : "");
			case 3:
				return "tutorial | " + screen + " | slide " + (Host.All<tutorialController>().First().slide2.activeSelf ? 2 : 1);
			case 4:
				var o = Host.All<options>().First();
				return $"menu | {Volumes(o.musicGroup.audioMixer, o.effectsGroup.audioMixer)} | bloom {OnOff(o.fx.bloomApplied)} | dof {OnOff(o.fx.dofApplied)}";
			case -1: return "no scene loaded";
			default:
				// Scenes 0 and 1, and any number not listed above, show a progress bar.
				return (Host.scene == 0 ? "splash | " : "loading | ") + screen + " | progress " + Host.All<UIProgressBar>().First().value;
		}
	}
}
