/*
 * For debug-only sliders, mirrors Game_GlobalVar.debug each frame: outside debug the slider is
 * made non-interactable and scaled to zero, and in debug it is restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISlider_Script : MonoBehaviour {
	Slider slider;
	public bool debugOnly;

	// Use this for initialization
	void Start () 
	{
		slider = GetComponent<Slider>();
	}


	// Update is called once per frame
	void Update () {
		if(debugOnly)
		{
			if(!Game_GlobalVar.debug && slider.interactable)
			{
				slider.interactable = false;
		 		slider.transform.localScale = Vector3.zero;	
			}
			else if(Game_GlobalVar.debug && !slider.interactable)
			{
				slider.interactable = true;
		 		slider.transform.localScale = Vector3.one;	
			}
		}
	}
}
