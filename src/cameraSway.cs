/*
 * Sways the object around its starting local position along an ellipse: sine on x, cosine on y at
 * 0.7 times the intensity.
 */
using UnityEngine;

public class cameraSway : MonoBehaviour 
{

	private Vector3 startPos;
	public float speed = 1;
	public float intensity = 1;

	void Awake()
	{

		startPos = transform.localPosition;

	}
	
	// Update is called once per frame
	void Update () 
	{
		
		transform.localPosition = new Vector3 (startPos.x + Mathf.Sin (Time.timeSinceLevelLoad * speed) * intensity, startPos.y + Mathf.Cos (Time.timeSinceLevelLoad * speed) * intensity * .7f, startPos.z);
	}

}
