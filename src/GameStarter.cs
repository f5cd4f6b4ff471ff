/*
 * Runs a level's intro sequence. On wake it copies the saved audio and graphics settings from
 * PlayerPrefs into the GameController, pauses it, sets the fog colour and starts a two-second
 * countdown. Once the countdown sets start, each physics step grows a negative velocity and uses
 * it to drive the engine pitch, the speed label, the wheel spin and the start scenery. The scenery
 * slides along x, then turns about z, during which the GameController is unpaused, and it slides
 * again until both it and this object deactivate. loadGame separately swaps in the saved wheel and
 * car models.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStarter : MonoBehaviour {

	/// <summary>
	/// Indexes gController.startTunnel; that tunnel is hidden on wake.
	/// </summary>
	public int level;

	public GameObject startScenery;

	public GameController gController;

	public float currentAcceleration;

	public float velocity;

	public float maxAcceleration = 9.8f;

	public float maxVelocity = 200;

	public float gravity = 100;

	public UILabel time;
	public UILabel speed;
	public UILabel score;
	public bool imperial;

	public GameObject[] wheels;

	public GameObject car;

	public AudioSource vehicleSound;

	public GameObject door;

	public bool start;

	public GameObject[] wheelFLTypes;
	public GameObject[] wheelFRTypes;
	public GameObject[] wheelRLTypes;
	public GameObject[] wheelRRTypes;

	public int currentWheelType;

	public GameObject wheelFL;
	public GameObject wheelFR;
	public GameObject wheelRL;
	public GameObject wheelRR;

	public GameObject wheelFLmain;
	public GameObject wheelFRmain;
	public GameObject wheelRLmain;
	public GameObject wheelRRmain;

	public void loadGame(){
		// A missing key reads as 0. The stored index must fit every wheel array and carTypes, or
		// indexing throws.
		currentWheelType = PlayerPrefs.GetInt("wheelType");
		// Only the front-left wheel's parent is activated here.
		wheelFLTypes[currentWheelType].transform.parent.gameObject.SetActive(true);
		wheelFLTypes[currentWheelType].SetActive(true);
		wheelFL = wheelFLTypes[currentWheelType];
		// Each chosen wheel is moved onto its mount and then parented to it, so it keeps that
		// world position under the mount.
		wheelFL.transform.position = wheelFLmain.transform.position;
		wheelFL.transform.parent = wheelFLmain.transform;

		wheelRLTypes[currentWheelType].SetActive(true);
		wheelRL = wheelRLTypes[currentWheelType];
		wheelRL.transform.position = wheelRLmain.transform.position;
		wheelRL.transform.parent = wheelRLmain.transform;

		wheelFRTypes[currentWheelType].SetActive(true);
		wheelFR = wheelFRTypes[currentWheelType];
		wheelFR.transform.position = wheelFRmain.transform.position;
		wheelFR.transform.parent = wheelFRmain.transform;

		wheelRRTypes[currentWheelType].SetActive(true);
		wheelRR = wheelRRTypes[currentWheelType];
		wheelRR.transform.position = wheelRRmain.transform.position;
		wheelRR.transform.parent = wheelRRmain.transform;

		// Every car model is hidden first, so only the saved one stays active.
		foreach(GameObject carType in carTypes){
			carType.SetActive(false);
		}
		currentCarType = PlayerPrefs.GetInt("carType");
		carTypes[currentCarType].SetActive(true);
		currentCar = carTypes[currentCarType];
	}

	public GameObject[] carTypes;

	public int currentCarType;
	public GameObject currentCar;

	public GameObject jetEffect;
	public GameObject jetEffectSparks;

	public musicController musicCont;

	void Awake(){
		// These GameController calls are deferred by 0.01 s through Invoke, after the slider
		// values have been set.
		gController.canChangeToggles = false;
		gController.bloomCanChange = false;
		gController.dofCanChange = false;

		gController.volumeSlider.value = PlayerPrefs.GetFloat("musicVolume");
		gController.effectsSlider.value = PlayerPrefs.GetFloat("effectsVolume");
		gController.Invoke("updateMusicVolume",0.01f);
		gController.Invoke("updateEffectsVolume",0.01f);

		gController.loadGraphicsQuality();
		gController.updateGraphicsQuality();

		if(PlayerPrefs.GetInt("bloom") == 1){
			gController.Invoke("enableBloom",0.01f);
		}else{
			gController.Invoke("disableBloom",0.01f);
		}

		if(PlayerPrefs.GetInt("dof") == 1){
			gController.Invoke("enableDOF",0.01f);
		}else{
			gController.Invoke("disableDOF",0.01f);
		}

		RenderSettings.fogColor = levelFog;
		Camera.main.backgroundColor = levelFog;

		vehicleSound = car.GetComponent<AudioSource>();

		gController.startTunnel[level].SetActive(false);
		gController.paused = true;

		time.text = string.Empty;
		score.text = string.Empty;
		if(imperial){
			// -velocity is shown as MPH; metric multiplies by 1.60934, so velocity -50 shows 80
			// KM/H.
			speed.text = Mathf.RoundToInt(-velocity) + " MPH";
		}else{
			speed.text = Mathf.RoundToInt(-velocity * 1.609340f) + " KM/H";
		}

		StartCoroutine(startCount());
		musicCont.loadAudioData();
		musicCont.loadAudioTime();

		// Throws if no object carries the focusTarget tag.
		focusTarget = GameObject.FindGameObjectWithTag("focusTarget").transform;
	}
	public bool gControllerReady = false;
	public Color levelFog;
	/// <summary>
	/// Sets start after two seconds, which gates all the motion in FixedUpdate.
	/// </summary>
	IEnumerator startCount(){
		yield return new WaitForSeconds(2);
		start = true;
		StopCoroutine(startCount());
	}

	public Transform focusTarget;

	void FixedUpdate () {
		// One-shot: disables gController once, then clears the flag.
		if(gControllerReady){
			gController.enabled = false;
			gControllerReady = false;
		}
		if(start){
			// Pitch rises as velocity falls, e.g. velocity -100 with maxVelocity 200 gives 0.7.
			vehicleSound.pitch = 0.2f - velocity/maxVelocity;
			time.text = string.Empty;
			score.text = string.Empty;
			if(imperial){
				speed.text = Mathf.RoundToInt(-velocity) + " MPH";
			}else{
				speed.text = Mathf.RoundToInt(-velocity * 1.609340f) + " KM/H";
			}
			// Starting from 0, the first step computes gravity (100). While that formula exceeds
			// maxAcceleration, steps alternate between it and maxAcceleration.
			if(currentAcceleration <= maxAcceleration){
				// Acceleration eases off as speed builds, e.g. with gravity 100 and maxVelocity
				// 200, at velocity -100 it becomes 50.
				currentAcceleration = (1+(velocity/maxVelocity))*gravity;
			}else{
				currentAcceleration = maxAcceleration;
			}
			velocity -= currentAcceleration * Time.fixedDeltaTime;
			
			// Velocity is negative, so adding velocity/100 moves the scenery toward lower x.
			if(startScenery.transform.localPosition.x > 1f){
				startScenery.transform.localPosition = new Vector3(startScenery.transform.localPosition.x + velocity/100,30.4f, -5f);
			}else{
				if(startScenery.transform.localRotation.z > 0){
					startScenery.transform.Rotate(0, 0,velocity/100,Space.Self);
					if(startScenery.transform.localRotation.z < 10){
						gController.enabled = true;
						gController.paused = false;
						gController.pauseButtonObj.SetActive(true);
					}
					// Lifts the camera by |(|(z-45)/45|-1)|*4 of the rotation's quaternion z, e.g.
					// z = 0.5 adds about 0.044.
					Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y + (Mathf.Abs(Mathf.Abs((startScenery.transform.rotation.z-45)/45)-1)*4), Camera.main.transform.localPosition.z);
				}else{
					startScenery.transform.localRotation = Quaternion.Euler(0, 0, 0);
					startScenery.transform.localPosition = new Vector3(startScenery.transform.localPosition.x + velocity/100,30.4f, -5f);
				}
				
				// Past -150 the intro is over: the scenery and this starter both deactivate.
				if(startScenery.transform.localPosition.x < -150f){
					startScenery.SetActive(false);
					gameObject.SetActive(false);
				}
			}
			foreach(GameObject w in wheels){
				// Spins each wheel about x in proportion to speed, e.g. velocity -100 gives -30
				// degrees per step.
				w.transform.Rotate(velocity/maxVelocity*60, 0, 0);
			}
		}
	}
}
