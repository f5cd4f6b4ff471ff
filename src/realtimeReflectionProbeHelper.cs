/*
 * Each frame sets the object to the main camera's x and z, with y equal to 2.45 minus the camera's
 * y.
 */
using UnityEngine;

public class realtimeReflectionProbeHelper : MonoBehaviour 
{
	private Transform cameraA;

	void Awake () 
	{
		cameraA = Camera.main.transform;
	}

	void Update ()
	{
		transform.position = new Vector3 (cameraA.position.x, 1 - (cameraA.position.y - 1.45f), cameraA.position.z);
	}
}
