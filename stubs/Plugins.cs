// Stand-ins for the asset-store and platform plug-ins the scripts use: PathologicalGames' pool manager, the FxPro post
// effect (a renderer's effect: it keeps the flags Init and updateVignett apply), the standard assets' SmoothFollow,
// a LookAtTarget script, the Google Play plug-in's GooglePlayManager (a sign-in service: it only says the
// achievements screen was asked for) and the ad plug-in's interstitial (an ad service: it only says it was shown).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	/// <summary>Registers itself under poolName when it wakes.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		public List<GameObject> prefabs = new List<GameObject>();
		readonly List<(string prefab, GameObject copy)> spawned = new List<(string, GameObject)>();

		void Awake() => PoolManager.Pools[poolName] = this;

		/// <summary>An active copy of the prefab: a despawned (inactive) one first, else a new one.</summary>
		public Transform Spawn(string prefabName)
		{
			var copy = spawned.FirstOrDefault(s => s.prefab == prefabName && s.copy && !s.copy.activeSelf).copy;
			if (!copy)
			{
				copy = Instantiate(prefabs.First(p => p.name == prefabName));
				spawned.Add((prefabName, copy));
			}
			copy.SetActive(true);
			return copy.transform;
		}
	}
}

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour { }
}

public class FxPro : MonoBehaviour
{
	public bool BloomEnabled, DOFEnabled;
	public Color VignettingColor;
	public float VignettingIntensity;
	/// <summary>What Init and updateVignett last applied.</summary>
	public bool bloomApplied, dofApplied;
	public float vignettingApplied;

	public void Init(bool searchForNonDepthmapAlphaObjects)
	{
		bloomApplied = BloomEnabled;
		dofApplied = DOFEnabled;
	}

	public void updateVignett() => vignettingApplied = VignettingIntensity;
}

/// <summary>Turns its object toward the target each frame.</summary>
public class LookAtTarget : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if (!target) return;
		var d = target.position - transform.position;
		if (d.magnitude > 0)
			transform.rotation = Quaternion.Euler(-System.MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, System.MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}
}

public class GooglePlayManager
{
	public static GooglePlayManager Instance { get; } = new GooglePlayManager();
	public void ShowAchievementsUI() => Debug.Log("achievements screen asked for");
}

/// <summary>Sits on the interstitial ad prefab.</summary>
public class InterstitialAd : MonoBehaviour
{
	void Awake() => Debug.Log("interstitial shown");
}
