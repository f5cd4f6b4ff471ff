using UnityEngine;

public class afterBurner : MonoBehaviour 
{

	public GameController gc;
	public Animator anim;

	// Use this for initialization
	void Awake () 
	{

		gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();

		anim = gameObject.GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () 
	{
			
		// Feeds the fraction of boost left to afterBurn; for example, 25 of 100 gives 0.25.
		anim.SetFloat ("afterBurn", gc.currentBoostAmount / gc.boostAmount);
	
	}

}
