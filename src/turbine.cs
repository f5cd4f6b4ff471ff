using UnityEngine;

/// <summary>
/// Spins about local Y at 1000 degrees per second of physics time.
/// </summary>
public class turbine : MonoBehaviour {

	void FixedUpdate () 
	{
		transform.Rotate (0,Time.fixedDeltaTime * 1000,0, Space.Self);
	}
}
