/*
 * Turns on the assigned mask only from the second Update, while the scrollbar is active. It can
 * slowly scroll down and reset to the top on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIScrollbar : MonoBehaviour {
	Scrollbar scrollBar;
	public RectMask2D mask;
	bool waitFrame;

	public bool autoScroll;
	public bool autoReset = true;

	// Use this for initialization
	void Start () 
	{
		scrollBar = GetComponent<Scrollbar>();
	}

	void Update()
	{
		if(mask != null)
		{
			if(scrollBar.isActiveAndEnabled && !mask.enabled && waitFrame)
			{
				mask.enabled = true;
			}
		}

		if(!waitFrame)
		{
			waitFrame = true;
		}

		if(autoScroll)
		{
			if(scrollBar.value > 0)
			{
				// Over the 0 to 1 range, this rate takes a full scroll about 60 seconds.
				scrollBar.value -= (Time.deltaTime / 60);
			}
		}
	}

	void OnEnable()
	{
		if(scrollBar != null)
		{
			if(autoReset)
			{
				scrollBar.value = 1f;
			}
		}
	}
}
