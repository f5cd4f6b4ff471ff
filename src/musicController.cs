using UnityEngine;

/// <summary>
/// Plays the race music and keeps its position in PlayerPrefs, so each run's music resumes where the
/// last run's stopped.
/// </summary>
public class musicController : MonoBehaviour {

	public AudioSource music;

	public void loadAudioData(){
		music = GetComponent<AudioSource>();
		music.clip.LoadAudioData();
		music.Play();
	}

	public void loadAudioTime(){
		music.time = PlayerPrefs.GetFloat("musicTime");
	}

	// Runs when the scene is unloaded, so the next run's loadAudioTime picks up here.
	void OnDestroy(){
		if(music){
			PlayerPrefs.SetFloat("musicTime", music.time);
			PlayerPrefs.Save();
		}
	}
}
