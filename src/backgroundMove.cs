/*
 * Slides the object along move in its own space and, when restart is set, loops it: after
 * timeToRestart seconds it stops, waits restartTime seconds (plus one random draw between min and
 * max if randomRestart is on), then returns to its start position with all timers restored. set()
 * saves the starting values that each loop restores.
 */
using UnityEngine;

public class backgroundMove : MonoBehaviour 
{

	public Vector3 move;
	private Vector3 startPos;

	public float timeToRestart;
	private float timeToRestartSave;

	public bool started;
	public bool restart;

	public float restartTime;
	private float restartTimeSave;

	public bool randomRestart;
	private bool randomRestartSave;

	public float min;
	private float minSave;
	public float max;
	private float maxSave;

	public bool resetImmediately;
	private bool hasSet;

	void Awake()
	{

		if (hasSet == false)
			set ();
		else
			reset ();

	}

	void set()
	{
		startPos = transform.localPosition;

		restartTimeSave = restartTime;
		randomRestartSave = randomRestart;

		restartTimeSave = restartTime;
		timeToRestartSave = timeToRestart;

		minSave = min;
		maxSave = max;

		hasSet = true;
	}

	void reset()
	{

		restart = true;
		started = true;

		transform.localPosition = startPos;
		timeToRestart = timeToRestartSave;
		randomRestart = randomRestartSave;
		restartTime = restartTimeSave;

		min = minSave;
		max = maxSave;

	}

	// Update is called once per frame
	void Update () 
	{

		if (started == true)
		{

			transform.Translate (move * Time.deltaTime, Space.Self);

			if (restart == true)
			{
			
				if (timeToRestart > 0)
				{

					timeToRestart -= Time.deltaTime;

				} else {

					started = false;
				
				}
			
			}
		
		}


		//If the restart variable is true and my timer hits 0, start the timer
		if (started == false && restart == true)
		{

			if (resetImmediately == true)
			{

				transform.localPosition = startPos;
				// Cleared and never restored, so only the first wait snaps back early.
				resetImmediately = false;

			}

			if (randomRestart == true)
			{
			
				// Drawn once per wait, since randomRestart is cleared; restartTime 2 with min 1
				// and max 3 waits 3 to 5 seconds.
				restartTime += Random.Range (min, max);
				randomRestart = false;
			
			}

			if (restartTime > 0)
			{
			
				restartTime -= Time.deltaTime;

			}

			else
			{

				restart = true;
				started = true;

				transform.localPosition = startPos;
				// The countdowns used up these values, so the saved copies are put back for the
				// next loop.
				timeToRestart = timeToRestartSave;
				randomRestart = randomRestartSave;
				restartTime = restartTimeSave;

				min = minSave;
				max = maxSave;

			}
		}

	}
}
