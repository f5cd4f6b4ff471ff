/*
 * Declares a component whose Start and Update contain no statements.
 */
using UnityEngine;

public class wooshScript : MonoBehaviour
{

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
