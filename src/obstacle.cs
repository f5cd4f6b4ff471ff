using UnityEngine;

/// <summary>
/// Moves a spawned obstacle toward the car with the tunnel and ends the run when it touches the car.
/// </summary>
public class obstacle : MonoBehaviour 
{

	public GameController gc;

	// How far behind the car an obstacle goes before it is destroyed.
	public float behindCar = 50;

	void Awake () 
	{

		gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();

	}

	void FixedUpdate () 
	{

		if (!gc.paused && !gc.gameEnd)
		{
			// obsSpeed is negative, so the obstacle comes toward the car; it rolls with the tunnel holder.
			transform.position = new Vector3 (transform.position.x + gc.obsSpeed, transform.position.y, transform.position.z);
			transform.Rotate (gc.obsRot, 0, 0, Space.World);
		}

		if (transform.position.x < gc.car.transform.position.x - behindCar)
		{
			Destroy (gameObject);
		}

	}

	void OnTriggerEnter (Collider other)
	{

		if (other.gameObject == gc.currentCar)
		{
			gc.hitObstacle ();
		}

	}

}
