/*
 * Each frame gives the attached LensFlare a random brightness between min and max, both scaled by
 * distance to the main camera.
 */
using UnityEngine;

public class flareFlicker : MonoBehaviour 
{
	private LensFlare flare;
	public float min;
	public float max;
	public float maxDistance;

	void Awake ()
	{
		flare = gameObject.GetComponent<LensFlare>();
	}

	void Update ()
	{
		// The scale is 1 at the camera, falling linearly to 0 at maxDistance and beyond.
		flare.brightness = Random.Range(min * Mathf.Clamp(1 - (Vector3.Distance(transform.position, Camera.main.transform.position) / maxDistance),  0, 1), max  * Mathf.Clamp(1 - (Vector3.Distance(transform.position, Camera.main.transform.position) / maxDistance), 0, 1));
	}
}
