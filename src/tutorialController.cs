/*
 * UI callbacks: nextSlide swaps slide1 for slide2, and loadLevel loads the scene at build index
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class tutorialController : MonoBehaviour {

	public GameObject slide1;
	public GameObject slide2;
	public int level;

	public void nextSlide ()
	{
		slide1.SetActive(false);
		slide2.SetActive(true);
	}

	public void loadLevel ()
	{
		SceneManager.LoadScene(level);
	}
}
