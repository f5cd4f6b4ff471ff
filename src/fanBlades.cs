/*
 * Turns its object one degree about local Y each physics step.
 */
using UnityEngine;

public class fanBlades : MonoBehaviour 
{
	void FixedUpdate () 
	{
		transform.Rotate (0,1,0, Space.Self);
	}
}
