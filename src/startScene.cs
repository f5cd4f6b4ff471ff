/*
 * Sets a fullscreen 1280x720 resolution, then 3.5 seconds later loads build-index scene 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startScene : MonoBehaviour 
{
	AsyncOperation async;
	public UIProgressBar progress;

	bool startLoad;

	void Start () 
	{
		Screen.SetResolution(1280, 720, true);
		// Invoke finds loadLevel by its name string.
		Invoke("loadLevel", 3.5f);
	}

	void loadLevel ()
	{
		SceneManager.LoadScene(4);
	}
}
