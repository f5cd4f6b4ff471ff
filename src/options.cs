/*
 * Backs an options menu: sliders set the music and effects mixer volumes, a popup picks the
 * quality level and derives bloom and depth of field, and toggles flip those effects on fx. Every
 * change is written to PlayerPrefs and saved. Effect changes are deferred by name through Invoke,
 * and each enable or disable method keeps fx, its toggle and the saved flag in step. Awake only
 * restores the toggles; it leaves fx and the mixer alone.
 */
using UnityEngine;
using UnityEngine.Audio;

public class options : MonoBehaviour 
{
	
	public AudioMixerGroup musicGroup;
	public AudioMixerGroup effectsGroup;
	public int graphicsQuality;
	public FxPro fx;
	public UISlider volumeSlider;
	public UISlider effectsSlider;
	public UIPopupList graphicsPopup;
	public int graphicsInt;
	public UIToggle bloomToggle;
	public UIToggle dofToggle;


	void Awake ()
	{
		// Missing keys read as 0, so both toggles start off.
		if (PlayerPrefs.GetInt("bloom") == 1)
		{
			bloomToggle.value = true;
		}
		else
		{
			bloomToggle.value = false;
		}	

		if (PlayerPrefs.GetInt("dof") == 1)
		{
			dofToggle.value = true;
		}
		else
		{
			dofToggle.value = false;
		}	
	}

	public void updateMusicVolume ()
	{
		// Maps slider 0 to 1 onto -80 to +3; for example, 0.5 gives -38.5.
		musicGroup.audioMixer.SetFloat("musicVolume", volumeSlider.value * 83 - 80);
		PlayerPrefs.SetFloat ("musicVolume", volumeSlider.value);
		PlayerPrefs.Save();
	}

	public void updateEffectsVolume ()
	{
		effectsGroup.audioMixer.SetFloat("effectVolume", effectsSlider.value * 83 - 80);
		PlayerPrefs.SetFloat ("effectsVolume", effectsSlider.value);
		PlayerPrefs.Save();
	}

	public void updateGraphicsQuality ()
	{
		// A label outside this list leaves graphicsInt at its previous value.
		switch (graphicsPopup.value)
		{
		case "Fastest":
			graphicsInt = 0;
			break;
		case "Fast":
			graphicsInt = 1;
			break;
		case "Simple":
			graphicsInt = 2;
			break;
		case "Good":
			graphicsInt = 3;
			break;
		case "Beautiful":
			graphicsInt = 4;
			break;
		case "Fantastic":
			graphicsInt = 5;
			break;
		}
		QualitySettings.SetQualityLevel(graphicsInt);
		PlayerPrefs.SetInt("quality", graphicsInt);

		// Levels 3 and up turn bloom on, while only 4 and 5 also turn on depth of field.
		if (graphicsInt >= 3)
		{
			// Invoke looks the method up by its name string, so renaming enableBloom breaks this
			// call without a compile error.
			Invoke("enableBloom", 0.01f);
			bloomToggle.value = true;
			PlayerPrefs.SetInt("bloom", 1);
		}
		else
		{
			Invoke("disableBloom", 0.01f);
			bloomToggle.value = false;
			PlayerPrefs.SetInt("bloom", 0);
		}

		if (graphicsInt == 4 || graphicsInt == 5)
		{
			Invoke("enableDOF", 0.01f);
			dofToggle.value = true;
			PlayerPrefs.SetInt("dof", 1);
		}
		else
		{
			Invoke("disableDOF", 0.01f);
			dofToggle.value = false;
			PlayerPrefs.SetInt("dof", 0);
		}

		PlayerPrefs.Save();
	}

	void enableDOF ()
	{
		fx.DOFEnabled = true;
		dofToggle.value = true;
		fx.Init(false);
		PlayerPrefs.SetInt("dof", 1);
		PlayerPrefs.Save();
	}

	void disableDOF()
	{
		fx.DOFEnabled = false;
		dofToggle.value = false;
		fx.Init(false);
		PlayerPrefs.SetInt("dof", 0);
		PlayerPrefs.Save();
	}

	void enableBloom ()
	{
		fx.BloomEnabled = true;
		bloomToggle.value = true;
		fx.Init(false);
		PlayerPrefs.SetInt("bloom", 1);
		PlayerPrefs.Save();

	}

	void disableBloom ()
	{
		fx.BloomEnabled = false;
		bloomToggle.value = false;
		fx.Init(false);
		PlayerPrefs.SetInt("bloom", 0);
		PlayerPrefs.Save();

	}

	public void bloomChange ()
	{
		// Decides from fx's current flag rather than from the toggle's value.
		if (!fx.BloomEnabled)
		{
			Invoke("enableBloom", 0.01f);
		}
		else
		{
			Invoke("disableBloom", 0.01f);
		}
	}

	public void dofChange ()
	{
		if (!fx.DOFEnabled)
		{
			Invoke("enableDOF", 0.01f);
		}
		else
		{
			Invoke("disableDOF", 0.01f);
		}
	}
}
