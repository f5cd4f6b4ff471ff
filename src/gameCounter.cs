/*
 * Survives scene loads and counts games through nextCount; once the count reaches a random target
 * of 3 to 6, Update spawns the interstitialAd prefab and picks a new target.
 */
using UnityEngine;

public class gameCounter : MonoBehaviour 
{
	public GameObject bannerAd;
	public GameObject interstitialAd;
	public int gameCount;
	public int count;

	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
		// The integer Range excludes 7.
		count = Random.Range(3, 7);
	}

	public void nextCount ()
	{
		gameCount += 1;	
	}

	void Update ()
	{
		if (gameCount == count)
		{
			gameCount = 0;
			Instantiate(interstitialAd);
			count = Random.Range(3, 7);
		}
	}
}
