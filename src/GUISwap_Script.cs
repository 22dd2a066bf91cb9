/*
 * While the Image is enabled, cycles it through up to three sprites, each shown for time seconds.
 * One pass checks counter 2, then 1, then 0, so a missing later sprite sets counter to 0 and the
 * same pass shows sprite_01 again. Without sprite_03, for example, it alternates between sprite_01
 * and sprite_02.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISwap_Script : MonoBehaviour {
	Image image;
	public Sprite sprite_01;
	public Sprite sprite_02;
	public Sprite sprite_03;
	public GUIMove_Script move;
	public float time = 0.25f;
	float timer;
	int counter;

	// Use this for initialization
	void Start () 
	{
		image = GetComponent<Image>();

		image.color = Game_GlobalVar.ColorDefault;

		move = GetComponent<GUIMove_Script>();
	}
	
	// Update is called once per frame
	void Update () {
		if(image.enabled)
		{
			if(Time.fixedTime >= timer)
			{
				if(counter == 2)
				{
					if(sprite_03 != null)
					{
						counter = 3;
						timer = Time.fixedTime + time;
						image.sprite = sprite_03;
					}
					else
					{
						counter = 0;
					}
				}

				if(counter == 1)
				{
					if(sprite_02 != null)
					{
						counter = 2;
						timer = Time.fixedTime + time;
						image.sprite = sprite_02;
					}
					else
					{
						counter = 0;
					}
				}
			
				if(counter == 0)
				{
					if(sprite_01 != null)
					{
						counter = 1;
						timer = Time.fixedTime + time;
						image.sprite = sprite_01;
					}
					else
					{
						counter = 0;
					}
				}
			
				// Showing sprite_03 leaves counter at 3; resetting it here makes the next expiry
				// start again at sprite_01.
				if(counter >= 3 || counter < 0)
				{
					counter = 0;
				}
			}
		}
	}
}
