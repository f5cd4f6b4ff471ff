/*
 * Holds references to a jet particle object and flare objects.
 */
using UnityEngine;

public class carController : MonoBehaviour {
	public GameObject jetEffectParticles;
	public GameObject[] jetEffectFlares;
}
