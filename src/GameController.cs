/*
 * Runs an endless tunnel-driving game. Awake must run first: it loads the car through gameStart,
 * reads the speed and handling caps from PlayerPrefs and chains two pooled tunnel segments past
 * the level's start tunnel. Each unpaused FixedUpdate speeds the car up and steers it by rotating
 * the world around it. It also spawns random obstacles, counts time, distance and points, and
 * drives the boost effects, whose flags are shared with boost() and the waitToBoostUp coroutine.
 * When speed falls below 5, or hitObstacle is called, an end camera takes over, stats are saved
 * and endGame passes the results to the end-game UI.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.Utility;

public class GameController : MonoBehaviour {
    public int level;
    public GameStarter gameStart;
    /// <summary>
    /// velocity is the speed shown on the speed label in MPH units; runTime is seconds since the
    /// first unpaused fixed step; hitObstacle sets gravity to 0.
    /// </summary>
    public float startvelocity, velocity, gameSpeed, runTime, gravity;
    Material tunnelMat;

    public bool paused;

    /// <summary>
    /// rotateAmount is the smoothed steering value, clamped to plus or minus maxRotateAmount;
    /// currentBoostAmount ramps between 0 and boostAmount while boostUp is set and is added to the
    /// acceleration.
    /// </summary>
    public float rotateSpeed, rotateAmount, maxRotateAmount, boostAmount, currentBoostAmount;
    public bool boostUp;
    /// <summary>
    /// timeAdd grows by 100 before each distance reward, so the first reward is 200 points, then
    /// 300, and so on; boostAdd is the points given per boost tap.
    /// </summary>
    public int timeAdd=100, boostAdd=50;
    public float maxVelocity;
    public float currentAcceleration;
    public float maxAcceleration;
    /// <summary>
    /// Seconds of boost left; boost() sets it to 2 for a normal tap or 7 when the bar fills.
    /// </summary>
    public float boostTimer;
    public GameObject car;
    public ShakeCamera camShake;
    public bool gameEnd;

    public GameObject[] frontWheels, frontWheelsTurn, rearWheels;
    bool turnLeftPushed, turnRightPushed;
    public GameObject[] obstacles;

    /// <summary>
    /// Stored in runTime seconds, so it is compared directly with runTime to time the next
    /// obstacle.
    /// </summary>
    float lastSpawnTime;
    public float minSpawnTime;
    public float sensitivity;
    float startTime;
    bool started;
    public float obsSpeed;
    public float obsRot;
    float randomRot;
    public GameObject spawnedTunnel;
    public Transform carRotatePoint;
    /// <summary>
    /// Euler angles for the car body and the strafe roll of carRotatePoint; carYrot rests at -90.
    /// </summary>
    float carXrot, carYrot, carZrot, carStrafeRot;

    public int currentWheelType;
    public int currentCarType;
    public GameObject wheelPsFL, wheelPsFR, wheelPsRL, wheelPsRR;
    public GameObject currentCar;
    public GameObject boostIncreased;

    public GameObject jetEffect, jetEFfectSparks;

    public int points;
    public UILabel time;
    public UILabel speed;
    public UILabel score;
    public UILabel distanceL;
    public GameObject scoreLabelObject;
    public GameObject[] startTunnel;
    public bool imperial;
    public AudioSource vehicleSound;
    public Color[] highLightColor;
    public Material highLightMaterial;

    /// <summary>
    /// tempTimes is runTime rounded to hundredths; distance is the accumulated distance in the
    /// units shown with "m"; a scenery change fires at each multiple of changeDistance.
    /// </summary>
    public float tempTimes, distance;
    public int changeDistance = 1000;
    public int pointTime;
    public float lastTimeAdd;
    /// <summary>
    /// pointBoost counts lit bar segments from 0 to 10; boost() reads boostBarSprites[pointBoost -
    /// 1], so the array needs at least ten entries.
    /// </summary>
    public int pointBoost;
    public bool extraBoost;
    public UISprite[] boostBarSprites;
    public UIProgressBar boostCountDown;
    /// <summary>
    /// boostTimerCountDown is the time left to tap again before the chain of lit segments resets;
    /// boostTimerStart is the full window, and the progress bar shows their ratio.
    /// </summary>
    public float boostTimerCountDown, boostTimerStart;
    public int boostMultiplier;
    public UILabel boostMultiplierText;

    float lastBoostTime;
    public float extraRotate;
    public ReflectionProbe refProbe;
    public Transform focusTarget;
    public GameObject pauseMenu;
    /// <summary>
    /// Set when a distance multiple triggers a scenery change; startChangeScenery clears it again
    /// in the same step.
    /// </summary>
    public static bool prepareChangeScenery;
    public bool changingScenery;
    public GameObject[] sceneryType;

    /// <summary>
    /// Obstacles spawn only while this is true; it is false from the scenery trigger until
    /// changeLevelType lays new tunnel.
    /// </summary>
    public bool canContinueTunnel;
    public GameObject explosion;
    public GameObject camObject;
    /// <summary>
    /// Set only by hitObstacle. It makes that method run once and stops FixedUpdate from reloading
    /// currentAcceleration after the crash.
    /// </summary>
    public bool obstacleEnd;
    public GameObject endCam;

    public AudioMixerSnapshot snapMain;
    public AudioMixerSnapshot snapBoost;
    public AudioMixerSnapshot snapEnd;
    /// <summary>
    /// Makes the end sequence call endGame a single time.
    /// </summary>
    bool gameHasEnded;
    public Color[] levelFog;
    public Material[] levelSkybox;
    public GameObject nextLevelObs;
    public GameObject startHolder;
    public bool onStartRamp;
    public GameObject skyboxCam;
    public GameObject mainGameUI, endGameUI;
    public GameObject musicCont, pauseButtonObj,tempObstacle;
    public GameObject counter, counterScene;

    public UIToggle bloomToggle, dofToggle;
    public AudioMixerGroup audioGroup;
    public UISlider volumeSlider, effectsSlider;
    public int graphicsInt;
    public UIPopupList graphicsPopup;
    public FxPro fx;
    /// <summary>
    /// While each of these is false, the next settings callback only sets it back to true.
    /// pauseButton clears them before it writes saved values into the widgets, so those writes are
    /// not saved again.
    /// </summary>
    public bool bloomCanChange, dofCanChange, canChangeToggles;

    public GameObject countdown3;
    public GameObject countdown2, countdown1;
    public GameObject cockpit, camFollowObject, camCockpitObject;
    public Transform center;

    /// <summary>
    /// Base x offset of the focus target; FixedUpdate adds the strafe roll and a boost term to it.
    /// </summary>
    float focusTargetPos = 7f;

    void Awake()
    {
        // Reuses an existing object tagged gameCounter, so only one counter exists; endGame calls
        // nextCount on it.
        if (!GameObject.FindGameObjectWithTag("gameCounter"))
        {
            counterScene = Instantiate(counter);
        }
        else
        {
            counterScene = GameObject.FindGameObjectWithTag("gameCounter");
        }


        // The camera mode is reset to follow on every load, so the first changeCamera call
        // switches to cockpit.
        PlayerPrefs.SetString("camType", "follow");
        PlayerPrefs.Save();
        pauseButtonObj.SetActive(false);
        gameStart.loadGame();
        currentCar = gameStart.currentCar;
        currentCarType = gameStart.currentCarType;
        currentWheelType = gameStart.currentWheelType;
       
        // Both caps come from saved integers; velocity / maxVelocity is used throughout as the
        // 0-to-1 speed fraction.
        maxVelocity = PlayerPrefs.GetInt("speed");
        maxRotateAmount = PlayerPrefs.GetInt("handling");
        //make the tunnel before level start    
        jetEffect = currentCar.transform.FindChild("jetEffect").gameObject;
        
        Transform spawnT = null;
        // level is expected to be 0 to 3; it picks the tunnel pool and indexes startTunnel,
        // levelFog and sceneryType.
        switch (level)
        {
            case 0:
                spawnT = PoolManager.Pools["tunnelPool"].Spawn("tunnelObj");
                break;
            case 1:
                spawnT = PoolManager.Pools["tunnelPoolFC"].Spawn("tunnelObjFC");
                break;
            case 2:
                spawnT = PoolManager.Pools["tunnelPoolUC"].Spawn("tunnelObjUC");
                break;
            case 3:
                spawnT = PoolManager.Pools["tunnelPoolDown"].Spawn("tunnelObjDown");
                break;
        }
       
        // Parenting first makes localPosition (400, 0, 0) mean 400 units along the start tunnel's
        // x axis. Re-parenting to the start tunnel's parent keeps that placement, so the segments
        // end up as siblings.
        spawnT.parent = startTunnel[level].transform;
        spawnT.localPosition = new Vector3(400, 0, 0);
        spawnT.parent = startTunnel[level].transform.parent;
        spawnedTunnel = spawnT.gameObject;
        switch (level)
        {
            case 0:
                spawnT = PoolManager.Pools["tunnelPool"].Spawn("tunnelObj");
                break;
            case 1:
                spawnT = PoolManager.Pools["tunnelPoolFC"].Spawn("tunnelObjFC");
                break;
            case 2:
                spawnT = PoolManager.Pools["tunnelPoolUC"].Spawn("tunnelObjUC");
                break;
            case 3:
                spawnT = PoolManager.Pools["tunnelPoolDown"].Spawn("tunnelObjDown");
                break;
        }
       
       
        // The second segment is placed 400 units past the first, and spawnedTunnel ends as the
        // farthest segment, e.g. x 400 then 800 from the start tunnel.
        spawnT.parent = spawnedTunnel.transform;
        spawnT.localPosition = new Vector3(400, 0, 0);
        spawnT.parent = spawnedTunnel.transform.parent;
        spawnedTunnel = spawnT.gameObject;

        // -90 is the resting yaw; the steering lerps below use the same -90 base.
        carYrot = -90;
        rotateAmount = 0;

        vehicleSound = car.GetComponent<AudioSource>();


        // Each flare is the highlight color plus 0.1 per channel, e.g. (0.5, 0.2, 0.8) becomes
        // (0.6, 0.3, 0.9).
        LensFlare tempFlare = jetEffect.transform.GetChild(0).GetComponent<LensFlare>();
        tempFlare.color = highLightMaterial.color + new Color(0.1f,0.1f,0.1f);
        tempFlare = jetEffect.transform.GetChild(1).GetComponent<LensFlare>();
        tempFlare.color = highLightMaterial.color + new Color(0.1f, 0.1f, 0.1f);
        tempFlare = jetEffect.transform.GetChild(2).GetComponent<LensFlare>();
        tempFlare.color = highLightMaterial.color + new Color(0.1f, 0.1f, 0.1f);
        gameStart.gControllerReady = true;
        focusTarget = GameObject.FindGameObjectWithTag("focusTarget").transform;
        Camera.main.GetComponent<FxPro>().VignettingColor = highLightMaterial.color;
    }

    /// <summary>
    /// The running block needs !paused. The scenery slide and the crash sequence run whenever their
    /// flags are set, but Unity calls FixedUpdate only while Time.timeScale is above zero, so a
    /// pause stops them too.
    /// </summary>
    void FixedUpdate()
    {
        if (!paused)
        {
            // The first unpaused step starts the clock, shows the start tunnel and fades in the
            // boost bar.
            if (!started)
            {
                startTime = Time.timeSinceLevelLoad;
                startTunnel[level].SetActive(true);
                started = true;
                boostCountDown.gameObject.SetActive(true);
                Color tempCol = highLightMaterial.color;
                // The bar's fill uses the inverse of the highlight color, e.g. (0.2, 0.6, 1) gives
                // (0.8, 0.4, 0).
                boostCountDown.foregroundWidget.color = new Color(1-tempCol.r,1-tempCol.g,1-tempCol.b,tempCol.a);
                boostCountDown.GetComponent<TweenAlpha>().PlayForward();
            }
            gameSpeed += Time.fixedDeltaTime * 0.001f;
            // Below the cap, velocity gains (acceleration + boost) × step. For example, 20 + 30
            // over a 0.02 s step adds 1. Above the cap, only maxAcceleration is applied and boost
            // is ignored.
            if (velocity < maxVelocity)
            {

                velocity += (currentAcceleration + currentBoostAmount) * Time.fixedDeltaTime;
                if (!obstacleEnd)
                {
                    currentAcceleration = maxAcceleration;
                }
            }
            if (velocity > maxVelocity)
            {

                currentAcceleration = maxAcceleration;
                velocity += (currentAcceleration) * Time.fixedDeltaTime;
            }




            // The per-step x shift used to scroll scenery, the end camera and the camera rig; e.g.
            // velocity 150 gives -1.5.
            obsSpeed = -velocity / 100;
            // On the start ramp the world rotation is pulled back toward zero. Otherwise
            // startHolder and this object turn in opposite directions by obsRot, which makes the
            // tunnel seem to spin around the car.
            if (onStartRamp)
            {
                obsRot = 0;
                transform.rotation = Quaternion.Euler(Mathf.Lerp(transform.rotation.x, 0, Time.deltaTime * 50), 0, 0);
                startHolder.transform.rotation = Quaternion.Euler(Mathf.Lerp(startHolder.transform.rotation.x, 0, Time.deltaTime * 50), 0, 0);
            }
            else
            {

                // For example, rotateAmount 2 at half the cap speed gives 2 × -0.5 × 3 = -3
                // degrees per step.
                obsRot = (rotateAmount) * -(velocity / maxVelocity) * 3;
                startHolder.transform.Rotate(obsRot, 0, 0);
                transform.Rotate(-obsRot, 0, 0);

            }

            // For example, at the cap with full boost the intensity is (1 + 1) / 20 = 0.1.
            camShake.ShakeIntensity = (Mathf.Abs(velocity) / maxVelocity + (currentBoostAmount / boostAmount)) / 20;
            // The skybox camera copies the main camera's pose and field of view, so its background
            // lines up with the view.
            if (skyboxCam.activeInHierarchy && !gameEnd)
            {
                skyboxCam.transform.localPosition = Camera.main.transform.localPosition;
                skyboxCam.transform.localRotation = Camera.main.transform.localRotation;
                skyboxCam.GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
            }


            if (!gameEnd)
            {
                // Field of view is 40 when still and 80 at the cap, plus up to 30 more at full
                // boost, so at most 110.
                Camera.main.fieldOfView = (40 + 40 * (Mathf.Abs(velocity) / maxVelocity)) + ((currentBoostAmount / boostAmount) * 30);

                
                Camera.main.GetComponent<FxPro>().VignettingIntensity = (currentBoostAmount / boostAmount) * 3;
                Camera.main.GetComponent<FxPro>().updateVignett();
            }
            // velocity is shown as MPH or converted by 1.60934, e.g. 100 shows as "161 KM/H".
            if (imperial)
            {
                speed.text = Mathf.RoundToInt(velocity).ToString() + " MPH";
            }
            else
            {
                speed.text = Mathf.RoundToInt(velocity * 1.60934f).ToString() + " KM/H";
            }
        }


        if (!paused && !gameEnd)
        {
            // The tap window drains only outside an extra boost. Once it runs out after the first
            // boostTimerStart seconds, the sound and tween play and the bar resets. Setting the
            // window to exactly 0 keeps the reset from repeating, because that branch needs a
            // nonzero value.
            if (boostTimerCountDown > 0&&!extraBoost)
            {
                boostTimerCountDown-= Time.fixedDeltaTime;
                boostCountDown.value = boostTimerCountDown/boostTimerStart;
                boostCountDown.ForceUpdate();
                
            }
            else if (runTime > boostTimerStart&&boostTimerCountDown!=0&&!extraBoost)
            {
                boostCountDown.GetComponent<AudioSource>().Play();

                TweenAlpha tempTween = boostCountDown.GetComponent<TweenAlpha>();
                tempTween.ResetToBeginning();
                tempTween.PlayForward();
                boostTimerCountDown = 0;
                pointBoost = 0;
                foreach (UISprite t in boostBarSprites)
                {
                    t.spriteName = "Glow";
                    t.color = Color.black;
                }
            }








            // Boost builds at 20 per second, e.g. boostAmount 40 fills in 2 s. When boostTimer
            // runs out, boost stops and the main mixer snapshot returns.
            if (boostUp)
            {
               
                if (currentBoostAmount < (boostAmount))
                {

                    currentBoostAmount += Time.fixedDeltaTime * 20;
                }
                else
                {
                }


                if (boostTimer > 0)
                {
                    boostTimer -= Time.fixedDeltaTime;
                }
                else
                {
                    boostTimer = 0;
                  extraBoost = false;
                    boostUp = false;
                    extraBoost = false;
                    snapMain.TransitionTo(0.5f);

                }
                currentBoostAmount = Mathf.Clamp(currentBoostAmount, 0, boostAmount);
                wheelPsRL.SetActive(true);
                wheelPsRR.SetActive(true);
                jetEffect.SetActive(true);
                LensFlare tempFlare = jetEffect.transform.GetChild(0).GetComponent<LensFlare>();
                // As boost builds, the flares dim from 0.5 to 0, the particle cone narrows from 5
                // to 0 degrees and the jet pitch rises from 0.7 to 2.0.
                tempFlare.brightness = 0.5f - 0.5f * (currentBoostAmount / boostAmount);
                tempFlare = jetEffect.transform.GetChild(1).GetComponent<LensFlare>();
                tempFlare.brightness = 0.5f - 0.5f * (currentBoostAmount / boostAmount);
                tempFlare = jetEffect.transform.GetChild(2).GetComponent<LensFlare>();
                tempFlare.brightness = 0.5f - 0.5f * (currentBoostAmount / boostAmount);
                ParticleSystem.ShapeModule psModule = jetEffect.GetComponent<ParticleSystem>().shape;
                psModule.angle =5-5*(currentBoostAmount / boostAmount);
                jetEffect.GetComponent<AudioSource>().pitch = 0.7f + 1.3f*(currentBoostAmount / boostAmount);

            }
            else
            {
                // Without boost the amount drops by 100 per second and is clamped to boostAmount -
                // 1.
                jetEffect.SetActive(false);

                if (currentBoostAmount > 0)
                {
                    currentBoostAmount -= Time.fixedDeltaTime*100;
                }
                currentBoostAmount = Mathf.Clamp(currentBoostAmount, 0, boostAmount-1f);
            }

            // Nose-up pitch grows with boost and shrinks with speed: full boost from standstill
            // gives 1.1 × 30 = 33 degrees, and at the cap it gives 3 degrees.
            carXrot = (currentBoostAmount / boostAmount) * (1.1f - (velocity / maxVelocity)) * 30;
           
            // A held turn button steers as full tilt to that side would, in place of the device's reading.
            if (turnLeftPushed || turnRightPushed)
            {
                rotateAmount = Mathf.Lerp(rotateAmount, ((turnRightPushed ? 1 : -1) * Time.fixedDeltaTime * rotateSpeed * sensitivity), Time.fixedDeltaTime * 2);
            }
            else if (Input.deviceOrientation == DeviceOrientation.FaceDown)
            {
               
                // Face down, the tilt reading is negated so steering keeps its direction. Each
                // branch moves rotateAmount toward its target at rate 2 × step rather than jumping
                // to it.
                rotateAmount = Mathf.Lerp(rotateAmount, (-Input.acceleration.x * Time.fixedDeltaTime * rotateSpeed * sensitivity), Time.fixedDeltaTime * 2);

               


            }
            else
            {
               
                rotateAmount = Mathf.Lerp(rotateAmount, (Input.acceleration.x * Time.fixedDeltaTime * rotateSpeed * sensitivity), Time.fixedDeltaTime * 2);
              


            }
            // Below speed 10, steering is also scaled by the speed fraction, so a nearly stopped
            // car barely turns.
            rotateAmount = Mathf.Clamp(rotateAmount, -maxRotateAmount, maxRotateAmount);
            if (velocity < 10)
            {
                rotateAmount = rotateAmount * (velocity / maxVelocity);
            }

            // Below 180 and at or above it, steering uses different wheel-smoke thresholds (0.7
            // against 0.5), opposite yaw signs (+30 against -30) and a strafe roll 1 or 15 times
            // rotateAmount. Wheel type 3 shows no wheel smoke.
            if (velocity < 180)
            {
                if (currentWheelType != 3)
                {
                    // Steering right lights the left-side smoke. The rear smoke on the other side
                    // stays on while boosting because the boost block also enables it.
                    if (rotateAmount > 0.7f)
                    {
                        wheelPsFL.SetActive(true);
                        wheelPsFR.SetActive(false);

                        wheelPsRL.SetActive(true);
                        if (!boostUp)
                        {
                            wheelPsRR.SetActive(false);
                        }

                    }
                    else if (rotateAmount < -0.7f)
                    {
                        wheelPsFL.SetActive(false);
                        wheelPsFR.SetActive(true);
                        wheelPsRR.SetActive(true);
                        if (!boostUp)
                        {
                            wheelPsRL.SetActive(false);
                        }
                    }
                    else
                    {
                        wheelPsFL.SetActive(false);
                        wheelPsFR.SetActive(false);
                        if (!boostUp)
                        {
                            wheelPsRR.SetActive(false);
                            wheelPsRL.SetActive(false);
                        }

                    }
                }
                // Each angle closes a tenth of the gap per step at 50 steps a second. The yaw
                // target is -90 + rotateAmount × speed fraction × 30, e.g. 2 × 0.5 × 30 puts it at
                // -60.
                carYrot = Mathf.Lerp(carYrot, -90 + (rotateAmount * (velocity / maxVelocity)) * 30, Time.fixedDeltaTime * 10);
                carZrot = Mathf.Lerp(carZrot, (rotateAmount * (velocity / maxVelocity)) * 5, Time.fixedDeltaTime * 10);
                carStrafeRot = Mathf.Lerp(carStrafeRot, (rotateAmount * (velocity / maxVelocity)), Time.fixedDeltaTime * 10);
                
            }
            else
            {
              
                if (currentWheelType != 3)
                {
                    if (rotateAmount > 0.5f)
                    {



                        wheelPsFL.SetActive(true);
                        wheelPsFR.SetActive(false);

                        wheelPsRL.SetActive(true);
                        if (!boostUp)
                        {
                            wheelPsRR.SetActive(false);
                        }



                    }
                    else if (rotateAmount < -0.5f)
                    {

                        wheelPsFL.SetActive(false);
                        wheelPsFR.SetActive(true);

                        wheelPsRR.SetActive(true);
                        if (!boostUp)
                        {
                            wheelPsRL.SetActive(false);
                        }



                    }
                    else
                    {


                        wheelPsFL.SetActive(false);
                        wheelPsFR.SetActive(false);

                        if (!boostUp)
                        {
                            wheelPsRR.SetActive(false);
                            wheelPsRL.SetActive(false);
                        }


                    }
                }
                else
                {
                    // Above 180, wheel type 3 turns all wheel smoke off.
                    wheelPsFL.SetActive(false);
                    wheelPsFR.SetActive(false);
                    wheelPsRR.SetActive(false);
                    wheelPsRL.SetActive(false);
                }


                carYrot = Mathf.Lerp(carYrot, -90 + (rotateAmount * (velocity / maxVelocity)) * -30, Time.fixedDeltaTime * 10);
                carZrot = Mathf.Lerp(carZrot, (rotateAmount * (velocity / maxVelocity)) * 10, Time.fixedDeltaTime * 10);
                carStrafeRot = Mathf.Lerp(carStrafeRot, (rotateAmount * 15 * (velocity / maxVelocity)), Time.fixedDeltaTime * 10);

            }
            // Wheel type 3 doubles the roll and reverses its direction.
            if (currentWheelType != 3)
            {
                car.transform.localRotation = Quaternion.Euler(carXrot, carYrot, carZrot);
            }
            else
            {
                car.transform.localRotation = Quaternion.Euler(carXrot, carYrot, carZrot*-2);
            }
            if (onStartRamp)
            {
                
                // On the start ramp the strafe roll is held within 10 degrees either way and the
                // world does not spin.
                carStrafeRot = Mathf.Clamp(carStrafeRot, -10f, 10);
                obsRot = 0;
                      
            }

            carRotatePoint.localRotation = Quaternion.Euler(carStrafeRot, 0, 0);
            // The focus target x heads toward 7 + |strafe| + boost / 7, e.g. strafe 5 and boost 35
            // give 17.
            focusTarget.localPosition = Vector3.Lerp(focusTarget.localPosition,new Vector3(focusTargetPos + Mathf.Abs(carStrafeRot) + (currentBoostAmount / 7), 0, 0),Time.deltaTime*15);








            //ending

            if (velocity < 5 && !gameEnd)
            {
                // Falling below speed 5 ends the run without a crash. The end camera takes over,
                // stats are saved, and endTime starts the end-sequence timers.
                gameEnd = true;
                Camera.main.gameObject.SetActive(false);
                endCam.SetActive(true);
                endCam.GetComponent<Camera>().backgroundColor = levelFog[level];
                endCam.GetComponent<LookAtTarget>().target = currentCar.transform;
                snapEnd.TransitionTo(0.3f);
                randomRot = Random.Range(-20f, 20f);
                currentAcceleration = 0;
                updateStats();
                carRotatePoint.rotation = transform.rotation;
                currentCar.GetComponent<Rigidbody>().isKinematic = false;
                endTime = Time.time;
            }



            runTime = Time.timeSinceLevelLoad - startTime;
            // The spawn interval shrinks as speed rises. With minSpawnTime 2, half speed gives 2 ×
            // 1.0 = 2 s and the cap gives 1 s. Each spawn also trims minSpawnTime by one step
            // until it is no longer above 1.1.
            if (runTime - lastSpawnTime > minSpawnTime * (1.5f - velocity / maxVelocity) && canContinueTunnel)
            {
                lastSpawnTime = runTime;
                if (minSpawnTime > 1.1f)
                {
                    minSpawnTime -= Time.fixedDeltaTime;
                }

                // Random.Range with int arguments excludes the upper bound, so obstacles.Length
                // as the bound lets every entry in obstacles be picked.
                int ran = Random.Range(0, obstacles.Length);
                tempObstacle = Instantiate(obstacles[ran], obstacles[ran].transform.position, obstacles[ran].transform.rotation) as GameObject;
                // Each obstacle gets a random roll around the tunnel axis.
                tempObstacle.transform.rotation = Quaternion.Euler(Random.Range(0f, 360f), 180, 180);
                tempObstacle.SetActive(true);
            }


            // Rounds the run time to hundredths, e.g. 12.345 becomes 12.35, and shows two decimals,
            // e.g. "9.5" becomes "9.50" and a whole second "8" becomes "8.00".
            tempTimes = Mathf.RoundToInt(runTime * 100) / 100f;

            string time2 = tempTimes.ToString("0.00");
            // Engine pitch runs from 0.2 when still to 1.2 at the cap.
            vehicleSound.pitch = 0.2f + (velocity / maxVelocity);

            time2 += " SEC.";


            time.text = time2;



            // For example, velocity 100 over a 0.02 s step adds 100 × 0.2777778 × 0.02 × 0.1 ≈
            // 0.056.
            distance += velocity * 0.2777778f * Time.fixedDeltaTime*0.1f;
            distanceL.text = Mathf.RoundToInt(distance).ToString() + "m";
            // The scenery check must stay ahead of the reward check. Every multiple of
            // changeDistance is also a multiple of 100, so the reward sets lastTimeAdd in the same
            // step. That guard then stops the change from repeating while the rounded distance
            // stays on the multiple. tempObstacle must already hold a spawned obstacle.
            if (Mathf.RoundToInt(distance) % changeDistance == 0 && distance > 1&&runTime-lastTimeAdd>4f)
            {
                prepareChangeScenery = true;

                canContinueTunnel = false;
                tempObstacle.SetActive(false);
                startChangeScenery();
            }

            // Awards timeAdd points each 100 units of rounded distance, at most once every 4 s.
            if (Mathf.RoundToInt(distance) % 100 == 0 && distance > 1 && runTime - lastTimeAdd > 4)
            {
                lastTimeAdd = runTime;


                timeAdd += 100;
                addPoints(timeAdd);

            }
            score.text = points.ToString() + " PTS.";


            foreach (GameObject g in frontWheels)
            {
                // At the cap, each wheel spins 90 degrees per fixed step.
                g.transform.Rotate(0, (velocity / maxVelocity) * 90, 0, Space.Self);
            }
            foreach (GameObject g in frontWheelsTurn)
            {
                g.transform.localRotation = Quaternion.Euler(0, rotateAmount * (velocity / maxVelocity) * 45, 0);
            }
            foreach (GameObject g in rearWheels)
            {
                g.transform.Rotate(-(velocity / maxVelocity) * 90, 0, 0, Space.Self);
            }
        }

        if (changingScenery)
        {
            // The new scenery piece slides in from x 547 until it is within 1 unit of the origin,
            // then rotates about z at velocity / 100 per step. On the first step of that turn,
            // while canContinueTunnel is false, fog, skybox and tunnel are switched. It then
            // scrolls away and is disabled past -150.
            if (sceneryType[level].transform.localPosition.x > 1)
            {
                sceneryType[level].transform.localPosition = new Vector3(sceneryType[level].transform.localPosition.x + obsSpeed, sceneryType[level].transform.localPosition.y, sceneryType[level].transform.localPosition.z);
            }
            else
            {
                if (sceneryType[level].transform.localRotation.z > 0)
                {

                    sceneryType[level].transform.Rotate(0, 0, -velocity / 100, Space.Self);
                    if (sceneryType[level].transform.localRotation.z < 10 && !canContinueTunnel)
                    {

                        Camera.main.backgroundColor = levelFog[level];
                        RenderSettings.fogColor = levelFog[level];
                        RenderSettings.skybox = levelSkybox[level];
                        // Level 2 clears only depth and shows the skybox camera behind the scene;
                        // other levels clear to the fog color.
                        if (level == 2)
                        {
                            Camera.main.clearFlags = CameraClearFlags.Depth;
                            skyboxCam.SetActive(true);
                        }
                        else
                        {
                            Camera.main.clearFlags = CameraClearFlags.Color;
                            skyboxCam.SetActive(false);
                        }
                        changeLevelType();
                    }
                    if (Camera.main)
                    {
                        Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y + Mathf.Abs((Mathf.Abs(((sceneryType[level].transform.rotation.z) - 45) / 45) - 1)) * 18, Camera.main.transform.localPosition.z);
                    }
                }
                else
                {
                    sceneryType[level].transform.localRotation = Quaternion.Euler(0, 0, 0);
                    sceneryType[level].transform.localPosition = new Vector3(sceneryType[level].transform.localPosition.x + obsSpeed, sceneryType[level].transform.localPosition.y, sceneryType[level].transform.localPosition.z);

                }
                if (sceneryType[level].transform.localPosition.x < -150)
                {
                    sceneryType[level].SetActive(false);
                    changingScenery = false;
                }
            }



        }






        if (gameEnd && !gameHasEnded)
        {


            
            // The crash view scrolls away at obsSpeed while the car tips toward pitch 90 and the
            // random yaw and roll and sinks toward y -16.
            endCam.transform.position = new Vector3(endCam.transform.position.x + obsSpeed, endCam.transform.position.y, endCam.transform.position.z);
          
            camShake.ShakeIntensity *= 0.1f;
            car.transform.localRotation = Quaternion.Euler(Mathf.Lerp(car.transform.localRotation.eulerAngles.x, 90, Time.fixedDeltaTime * 0.1f), Mathf.Lerp(car.transform.localRotation.eulerAngles.y, randomRot, Time.fixedDeltaTime * 0.1f), Mathf.Lerp(car.transform.localRotation.eulerAngles.z, randomRot, Time.fixedDeltaTime * 0.05f));
            car.transform.localPosition = Vector3.Lerp(car.transform.localPosition, new Vector3(car.transform.localPosition.x, -16, car.transform.localPosition.z), Time.fixedDeltaTime * 0.5f);
            wheelPsFL.SetActive(false);
            wheelPsFR.SetActive(false);
            wheelPsRR.SetActive(false);
            wheelPsRL.SetActive(false);
            if (skyboxCam.activeInHierarchy && endCam.GetComponent<Camera>().clearFlags != CameraClearFlags.Depth)
            {
                endCam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
            }
            // After 1.5 s the end camera zooms in at 50 degrees a second down to 15, and the
            // skybox camera matches it.
            if (endCam.GetComponent<Camera>().fieldOfView > 15 && Time.time - endTime > 1.5f)
            {
                endCam.GetComponent<Camera>().fieldOfView -= Time.deltaTime * 50;
                skyboxCam.GetComponent<Camera>().fieldOfView = endCam.GetComponent<Camera>().fieldOfView;
            }

            // The main snapshot returns after 1 s. After 5 s endGame runs, and gameHasEnded stops
            // the block from repeating.
            if (velocity < -30 || Time.time - endTime > 1)
            {
                snapMain.TransitionTo(2);
            }

            if (velocity < -50 || Time.time - endTime > 5)
            {
                endGame();
                gameHasEnded = true;
            }

            // Each step pushes the car body and the wheels along -x.
            currentCar.GetComponent<Rigidbody>().AddForce(Vector3.left * 7);
            foreach (GameObject g in frontWheelsTurn)
            {
                g.GetComponent<Rigidbody>().AddForce(Vector3.left * 7);
            }
            foreach (GameObject g in rearWheels)
            {
                g.GetComponent<Rigidbody>().AddForce(Vector3.left * 7);
            }

            camObject.transform.position = new Vector3(camObject.transform.position.x + obsSpeed, camObject.transform.position.y, camObject.transform.position.z);
        }



    }

    /// <summary>
    /// Cycles the level 0 to 2 to 3 to 1 and back to 0. It shows that scenery piece and parks it at
    /// x 547, rotated 90 degrees about z, so that FixedUpdate's changingScenery block slides it in.
    /// </summary>
    public void startChangeScenery()
    {
       
        switch (level)
        {
            case 0:
                level = 2;
                break;
            case 1:
                level = 0;
                break;
            case 2:
                level = 3;
                break;
            case 3:
                level = 1;
                break;
        }
        sceneryType[level].SetActive(true);
        for (int i = 0; i < sceneryType.Length-1; i++)
        {
            if (i != level)
            {
                sceneryType[i].SetActive(false);
            }
        }
        sceneryType[level].transform.localPosition = new Vector3(547 + obsSpeed, 30.4f, -5);
        sceneryType[level].transform.localRotation = Quaternion.Euler(0, 0, 90);
        sceneryType[level].transform.localScale = new Vector3(1, 1, 1);
        changingScenery = true;
        prepareChangeScenery = false;
    }

    /// <summary>
    /// Runs once the scenery piece has turned. It re-enables obstacle spawning, moves the level's
    /// start tunnel to x obsSpeed and chains two segments past it, in the same way as Awake. Here
    /// level 2 draws from the space pool.
    /// </summary>
    public void changeLevelType()
    {
        
      
        canContinueTunnel = true;
        startTunnel[level].SetActive(true);
        startTunnel[level].transform.position = new Vector3(obsSpeed, 0, 0);
        Transform spawnT = null;
        switch (level)
        {
            case 0:
                spawnT = PoolManager.Pools["tunnelPool"].Spawn("tunnelObj");
                break;
            case 1:
                spawnT = PoolManager.Pools["tunnelPoolFC"].Spawn("tunnelObjFC");
                break;
            case 2:
                spawnT = PoolManager.Pools["tunnelPoolSpace"].Spawn("tunnelObj_Space");
                break;
            case 3:
                spawnT = PoolManager.Pools["tunnelPoolDown"].Spawn("tunnelObjDown");
                break;
        }

        
        spawnT.parent = startTunnel[level].transform;
        // The first segment is offset by obsSpeed, like the start tunnel.
        spawnT.localPosition = new Vector3(400 + obsSpeed, 0, 0);
        spawnT.parent = startTunnel[level].transform.parent;
        spawnedTunnel = spawnT.gameObject;

        switch (level)
        {
            case 0:
                spawnT = PoolManager.Pools["tunnelPool"].Spawn("tunnelObj");
                break;
            case 1:
                spawnT = PoolManager.Pools["tunnelPoolFC"].Spawn("tunnelObjFC");
                break;
            case 2:
                spawnT = PoolManager.Pools["tunnelPoolSpace"].Spawn("tunnelObj_Space");
                break;
            case 3:
                spawnT = PoolManager.Pools["tunnelPoolDown"].Spawn("tunnelObjDown");
                break;
        }
        
        spawnT.parent = spawnedTunnel.transform;
        spawnT.localPosition = new Vector3(400, 0, 0);
        spawnT.parent = spawnedTunnel.transform.parent;
        spawnedTunnel = spawnT.gameObject;


    }
    /// <summary>
    /// Adds this run's points to the saved credits and keeps the larger of the stored and current
    /// best time and distance.
    /// </summary>
    public void updateStats()
    {

        PlayerPrefs.SetInt("credits", PlayerPrefs.GetInt("credits") + points);
        if (tempTimes > PlayerPrefs.GetFloat("bestTime"))
        {
            PlayerPrefs.SetFloat("bestTime", tempTimes);
        }
        if (Mathf.RoundToInt(distance) > PlayerPrefs.GetInt("distance"))
        {
            PlayerPrefs.SetInt("distance", Mathf.RoundToInt(distance));
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The turn handlers come in press and release pairs; FixedUpdate reads the flags in place of
    /// tilt while either is held.
    /// </summary>
    public void turnLeft()
    {
        turnLeftPushed = true;
    }

    public void stopTurnLeft()
    {
        turnLeftPushed = false;
    }

    public void turnRight()
    {
        turnRightPushed = true;
    }

    public void stopTurnRight()
    {
        turnRightPushed = false;
    }

    /// <summary>
    /// Taps closer than 0.1 s apart, or after the run has ended, are ignored. A tap lights the next
    /// segment if the tap window is still open or the bar is empty. The tenth segment gives a
    /// bigger reward and a 7 s boost. Other taps start a 2 s boost after 0.3 s unless an extra
    /// boost is running. Every accepted tap refills the window and awards boostAdd.
    /// </summary>
    public void boost()
    {
        if (Time.time - lastBoostTime>0.1f && !gameEnd)
        {
           
            if (boostTimerCountDown > 0 || pointBoost==0)
            {
                pointBoost++;
                
                boostBarSprites[pointBoost - 1].color = highLightMaterial.color;
            }
            if (pointBoost == 10)
            {
                AudioSource tempAs = Camera.main.GetComponent<AudioSource>();
                tempAs.pitch = 3;
                tempAs.Play();
                // The multiplier is clamped to at least 1, so a multiplier of 0 adds 50 and a
                // multiplier of 2 adds 100.
                boostAdd += 50*Mathf.Clamp(boostMultiplier,1,1000);
                pointBoost = 0;
                maxVelocity += 50;
                boostIncreased.SetActive(true);
                UITweener tempTween = boostIncreased.GetComponent<TweenAlpha>();
                tempTween.ResetToBeginning();
                tempTween.PlayForward();
                boostMultiplier++;
                boostMultiplierText.text = "X"+boostMultiplier;
              foreach (UISprite t in boostBarSprites)
                {
                    t.spriteName = "Glow";
                    t.color = Color.black;
                }

                
                boostUp = false;
                // Stopping by name stops every wait already running, so none sets boostUp early.
                StopCoroutine("waitToBoostUp");
                  boostTimer = 7f;
               boostTimerCountDown = 0;
                boostCountDown.ForceUpdate();
                extraBoost = true;
                StartCoroutine("waitToBoostUp", 2f);
            }
            else
            {
                // Pitch and volume rise with the count, e.g. the fifth segment plays at pitch 5
                // and volume 0.8.
                AudioSource pointAs = boostBarSprites[pointBoost - 1].GetComponent<AudioSource>();
                pointAs.Play();
                pointAs.pitch = 4 + pointBoost/5f;
                pointAs.volume = 0.3f + pointBoost / 10f;
                if (!extraBoost)
                {
                    boostTimer = 2;
                    StartCoroutine("waitToBoostUp", 0.3f);
                }
                
            }

            boostTimerCountDown = boostTimerStart;
            
            addPoints(boostAdd);
            lastBoostTime = Time.time;
            snapBoost.TransitionTo(15);
        }
    }
    /// <summary>
    /// After the delay it sets boostUp; FixedUpdate then ramps the boost and counts down
    /// boostTimer.
    /// </summary>
    IEnumerator waitToBoostUp(float time)
    {
        yield return new WaitForSeconds(time);

        boostUp = true;
        StopCoroutine(waitToBoostUp(0));
    }

    public void disableBoostText()
    {
        boostIncreased.SetActive(false);
    }


    /// <summary>
    /// Starts far in the future, so the end-sequence checks on Time.time - endTime stay false until
    /// a crash or stall sets it.
    /// </summary>
    float endTime = 10000000f;
    /// <summary>
    /// Runs its body once, guarded by obstacleEnd. It stops the run, detaches the camera rig, car
    /// and wheels and makes them physics-driven. Gravity is turned on only when the level is
    /// neither 0 nor 2.
    /// </summary>
    public void hitObstacle()
    {
        if (!obstacleEnd)
        {
            car.transform.localPosition = new Vector3(car.transform.localPosition.x - 0.5f, car.transform.localPosition.y, car.transform.localPosition.z);
            randomRot = Random.Range(-20f, 20f);
            gameEnd = true;
            currentBoostAmount = 0;
            explosion.SetActive(true);
            explosion.transform.parent = currentCar.transform;
            gravity = 0;
            currentAcceleration = 0;
            velocity = 0;
            camObject.transform.parent = null;
            camObject.GetComponent<ShakeCamera>().enabled = false;
            obstacleEnd = true;
            endTime = Time.time;
            camObject.transform.position = new Vector3(camObject.transform.position.x - 1, camObject.transform.position.y, camObject.transform.position.z + 2);

            Camera.main.gameObject.SetActive(false);
            endCam.SetActive(true);
            endCam.GetComponent<Camera>().backgroundColor = levelFog[level];
            endCam.GetComponent<LookAtTarget>().target = currentCar.transform;
            snapEnd.TransitionTo(0.3f);
            jetEffect.SetActive(false);
            updateStats();
            carRotatePoint.rotation = transform.rotation;
            currentCar.GetComponent<Rigidbody>().isKinematic = false;
            currentCar.transform.parent = null;
            if (level != 0&&level != 2)
            {
                currentCar.GetComponent<Rigidbody>().useGravity = true;
            }
            currentCar.GetComponent<Rigidbody>().isKinematic = false;
            foreach (GameObject g in frontWheelsTurn)
            {
                g.transform.parent = null;
                if (level != 0 && level != 2)
                {
                    g.GetComponent<Rigidbody>().useGravity = true;
                }
                g.GetComponent<Rigidbody>().isKinematic = false;
                g.GetComponent<BoxCollider>().enabled = true;
            }
            foreach (GameObject g in rearWheels)
            {
                g.transform.parent = null;
                if (level != 0 && level != 2)
                {
                    g.GetComponent<Rigidbody>().useGravity = true;
                }
                g.GetComponent<Rigidbody>().isKinematic = false;
                g.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Besides adding the points, it spawns an active copy of the score label showing "+ " and the
    /// amount.
    /// </summary>
    public void addPoints(int point)
    {
        points += point;
       
        GameObject tempScore = Instantiate(scoreLabelObject, scoreLabelObject.transform.position, scoreLabelObject.transform.rotation) as GameObject;
        tempScore.SetActive(true);
        tempScore.transform.GetChild(0).GetComponent<UILabel>().text = "+ " + point;
    }

    public void updateReflectionProbe()
    {
    }
    /// <summary>
    /// Maps the 0-to-1 slider to the mixer value: 0 gives -40, 1 gives 3.
    /// </summary>
    public void updateMusicVolume()
    {
        audioGroup.audioMixer.SetFloat("musicVolume", volumeSlider.value * 43 - 40);
        PlayerPrefs.SetFloat("musicVolume", volumeSlider.value);
        PlayerPrefs.Save();
    }
    public void updateEffectsVolume()
    {
        audioGroup.audioMixer.SetFloat("effectVolume", effectsSlider.value * 43 - 40);
        PlayerPrefs.SetFloat("effectsVolume", effectsSlider.value);
        PlayerPrefs.Save();
    }

    public void loadGraphicsQuality()
    {
        // Maps the saved index 0 to 5 to a popup name; any other value leaves the popup as it is.
        switch (PlayerPrefs.GetInt("quality"))
        {
            case 0:
                graphicsPopup.value = "Fastest";
                break;
            case 1:
                graphicsPopup.value = "Fast";
                break;
            case 2:
                graphicsPopup.value = "Simple";
                break;
            case 3:
                graphicsPopup.value = "Good";
                break;
            case 4:
                graphicsPopup.value = "Beautiful";
                break;
            case 5:
                graphicsPopup.value = "Fantastic";
                break;
        }
    }

    /// <summary>
    /// Maps the popup name to a quality index; an unknown name keeps the previous graphicsInt. When
    /// armed, it also sets bloom at index 3 or above and depth of field at 4 or above, and saves
    /// both.
    /// </summary>
    public void updateGraphicsQuality()
    {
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


        if (canChangeToggles)
        {
            if (graphicsInt >= 3)
            {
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
            if (graphicsInt >= 4)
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
        }
        else
        {
            canChangeToggles = true;
        }
       
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each of these four setters changes one effect flag and calls Init to apply it.
    /// </summary>
    void enableDOF()
    {
        fx.DOFEnabled = true;
        fx.Init(false);
    }

    void disableDOF()
    {
        fx.DOFEnabled = false;
        fx.Init(false);
    }

    void enableBloom()
    {
        fx.BloomEnabled = true;
        fx.Init(false);
    }

    void disableBloom()
    {
        fx.BloomEnabled = false;
        fx.Init(false);
    }

    /// <summary>
    /// Saves the toggle and applies bloom through enableBloom or disableBloom. dofChange below
    /// works the same way for depth of field.
    /// </summary>
    public void bloomChange()
    {
        if (bloomCanChange)
        {
            if (bloomToggle.value)
            {
                PlayerPrefs.SetInt("bloom", 1);
                PlayerPrefs.Save();
                Invoke("enableBloom", 0.01f);

            }
            else
            {
                PlayerPrefs.SetInt("bloom", 0);
                PlayerPrefs.Save();
                Invoke("disableBloom", 0.01f);
            }
        }
        else
        {
            bloomCanChange = true;
        }
    }

    public void dofChange()
    {
        if (dofCanChange)
        {
            if (dofToggle.value)
            {
                PlayerPrefs.SetInt("dof", 1);
                PlayerPrefs.Save();
                Invoke("enableDOF", 0.01f);

            }
            else
            {
                PlayerPrefs.SetInt("dof", 0);
                PlayerPrefs.Save();
                Invoke("disableDOF", 0.01f);
            }
        }
        else
        {
            dofCanChange = true;
        }
    }
    /// <summary>
    /// Pausing sets Time.timeScale to 0, disarms the settings callbacks and loads the saved
    /// settings into the widgets. Resuming hides the menu and starts a countdown: countdown3, then
    /// activate2, activate1 and resumeGame.
    /// </summary>
    public void pauseButton()
    {


        if (paused)
        {
            UITweener tempTween = pauseMenu.GetComponent<UITweener>();
            pauseMenu.SetActive(false);
            tempTween.PlayReverse();

            countdown3.SetActive(true);
            tempTween = countdown3.GetComponent<UITweener>();
            tempTween.ResetToBeginning();
            tempTween.PlayForward();
        }
        else
        {
            UITweener tempTween = pauseMenu.GetComponent<UITweener>();

            paused = true;
            pauseMenu.SetActive(true);
            Time.timeScale = 0f;
            tempTween.PlayForward();
            pauseButtonObj.SetActive(false);
            canChangeToggles = false;
            bloomCanChange = false;
            dofCanChange = false;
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
            switch (PlayerPrefs.GetInt("quality"))
            {
                case 0:
                    graphicsPopup.value = "Fastest";
                    break;
                case 1:
                    graphicsPopup.value = "Fast";
                    break;
                case 2:
                    graphicsPopup.value = "Simple";
                    break;
                case 3:
                    graphicsPopup.value = "Good";
                    break;
                case 4:
                    graphicsPopup.value = "Beautiful";
                    break;
                case 5:
                    graphicsPopup.value = "Fantastic";
                    break;
            }
            volumeSlider.value = PlayerPrefs.GetFloat("musicVolume");
            effectsSlider.value = PlayerPrefs.GetFloat("effectsVolume");
        }
    }



    /// <summary>
    /// activate2 and activate1 advance the resume countdown one stage each by swapping which
    /// countdown object is shown.
    /// </summary>
    public void activate2()
    {
        countdown2.SetActive(true);
        countdown3.SetActive(false);
    }

    public void activate1()
    {
        countdown1.SetActive(true);
        countdown2.SetActive(false);
    }

    /// <summary>
    /// Ends the countdown, unpauses and restores normal time.
    /// </summary>
    public void resumeGame()
    {
        countdown1.SetActive(false);
        paused = false;
        pauseButtonObj.SetActive(true);
        Time.timeScale = 1;
    }

    public void disablePauseMenu()
    {
        pauseMenu.SetActive(false);
    }

    /// <summary>
    /// Switches between the follow view (camera under center, SmoothFollow on, car model shown) and
    /// the cockpit view (camera under the cockpit anchor, car model hidden), and saves the choice.
    /// </summary>
    public void changeCamera()
    {
        if (PlayerPrefs.GetString("camType") == "cockpit")
        {
            Camera.main.transform.parent = center;
            Camera.main.transform.localPosition = new Vector3(0.5f, -15, 0);
            Camera.main.gameObject.GetComponent<SmoothFollow>().enabled = true;
            cockpit.SetActive(false);
            currentCar.SetActive(true);
            PlayerPrefs.SetString("camType", "follow");
            PlayerPrefs.Save();
        }
        else
        {

            Camera.main.gameObject.GetComponent<SmoothFollow>().enabled = false;
            Camera.main.transform.position = camCockpitObject.transform.position;
            Camera.main.transform.localRotation = Quaternion.Euler(0, Camera.main.transform.localEulerAngles.y, 0);
            Camera.main.transform.parent = camCockpitObject.transform;
            cockpit.SetActive(true);
            currentCar.SetActive(false);

            PlayerPrefs.SetString("camType", "cockpit");
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Advances the game counter and hands points, distance and the rounded time to the end-game UI
    /// before showing it.
    /// </summary>
    public void endGame()
    {
        counterScene.GetComponent<gameCounter>().nextCount();
        mainGameUI.SetActive(false);
        endGameUI.GetComponent<endGameController>().score = points;
        endGameUI.GetComponent<endGameController>().distance = distance;
        endGameUI.GetComponent<endGameController>().time = tempTimes;
        endGameUI.SetActive(true);
    }

    public void showAchievementsUI()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }
}
