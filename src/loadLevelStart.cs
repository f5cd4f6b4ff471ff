/*
 * On wake, activates the tunnel object matching the saved "level" preference (0, 1 or 2), then
 * deactivates itself.
 */
using UnityEngine;

public class loadLevelStart : MonoBehaviour {

	int level;

	public GameObject tunnelUp;
	public GameObject tunnelFc;
	public GameObject tunnelUc;

	void Awake () 
	{
		level = PlayerPrefs.GetInt("level");

		// A missing key reads as 0 and selects tunnelUp; other values activate none.
		switch (level)
		{
			case 0:
				tunnelUp.SetActive(true);
				break;
			case 1:
				tunnelFc.SetActive(true);
				break;
			case 2:
				tunnelUc.SetActive(true);
				break;
		}
		gameObject.SetActive(false);
	}
}
