// Stand-ins for the engine's rendering, audio, physics and platform parts (UnityEngine, UnityEngine.Audio): cameras,
// render and quality settings, the screen, audio sources and the mixer, materials, flares, particles, rigidbodies,
// colliders, reflection probes and the animator. No renderer, sound or physics: each keeps what the game sets, and
// the quality level and the screen's resolution, which a player would see change, are printed as they change.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Color;

		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Material skybox;
	}

	public static class QualitySettings
	{
		internal static int level;
		public static int GetQualityLevel() => level;

		public static void SetQualityLevel(int index)
		{
			level = index;
			Debug.Log("quality level " + index);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool fullScreen { get; internal set; }

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
			Debug.Log("resolution " + w + "x" + h + (full ? " full screen" : " windowed"));
		}
	}

	public class Material : Object
	{
		public Color color;
	}

	public class AudioClip : Object
	{
		public bool loaded;
		public bool LoadAudioData() => loaded = true;
	}

	/// <summary>Plays nothing; while playing its time runs on with real (unscaled) time.</summary>
	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1, time;
		public AudioClip clip;
		public bool isPlaying;

		public void Play() => isPlaying = true;

		void Update()
		{
			if (isPlaying) time += Time.unscaledDeltaTime;
		}
	}

	public class LensFlare : Behaviour
	{
		public float brightness;
		public Color color;
	}

	public class ParticleSystem : Component
	{
		float coneAngle;
		public ShapeModule shape => new ShapeModule { system = this };

		public struct ShapeModule
		{
			internal ParticleSystem system;
			public float angle { get => system.coneAngle; set => system.coneAngle = value; }
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic = true, useGravity;
		/// <summary>The forces added so far.</summary>
		public Vector3 force;
		public void AddForce(Vector3 f) => force += f;
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class ReflectionProbe : Behaviour { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => values.TryGetValue(name, out var v) ? v : 0;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		/// <summary>The snapshot last transitioned to.</summary>
		public AudioMixerSnapshot current;

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer;
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer;
		public void TransitionTo(float seconds) => audioMixer.current = this;
	}
}
