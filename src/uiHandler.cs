/*
 * On wake, copies highlightMaterial's color onto an attached UILabel, an attached UISprite, or
 * both, whichever exist.
 */
using UnityEngine;

public class uiHandler : MonoBehaviour 
{
	public Material highlightMaterial;

	void Awake ()
	{
		if (GetComponent<UILabel>())
		{
			GetComponent<UILabel>().color = highlightMaterial.color;		
		}

		if (GetComponent<UISprite>())
		{
			GetComponent<UISprite>().color = highlightMaterial.color;		
		}
	}
}
