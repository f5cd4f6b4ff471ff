/*
 * Starts loading the scene at build index level asynchronously and copies its progress onto the
 * bar every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class loadingLevel : MonoBehaviour 
{
	AsyncOperation async;
	public UIProgressBar progress;
	public int level;

	/// <summary>
	/// As a coroutine, Start sets async before the first Update and then waits for the load.
	/// </summary>
	IEnumerator Start ()
	{		
		async = SceneManager.LoadSceneAsync(level);
		yield return async;
	}

	void Update ()
	{
		progress.value = async.progress;
		progress.ForceUpdate();
	}
}
