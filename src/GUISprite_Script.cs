/*
 * Switches an Image between its starting sprite and sprite_Blocky according to GUI_Manager's
 * colour scheme, and drives an Outline added at Start. Under BLOCKY or PASSY the outline follows
 * use_outline_when_Blocky. Otherwise it turns on when the image colour is within 0.3 of the parent
 * Image's colour. use_outline forces it on in every case.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISprite_Script : MonoBehaviour {
	Image image;
	Sprite sprite;
	Sprite sprite_Default;
	public Sprite sprite_Blocky;
	Outline outline;
	bool change;
	bool outline_enabled;
	public bool use_outline;
	public bool use_auto_outline = true;
	Image parent_image;
	public bool use_outline_when_Blocky;

	// Use this for initialization
	void Start () 
	{
		image = GetComponent<Image>();
		sprite_Default = image.sprite;
		// Needs a parent transform; if that parent has no Image, the similarity check is skipped.
		parent_image = transform.parent.GetComponent<Image>();

		// The Outline is created only when one of these settings can need it; without it, all
		// outline logic is skipped.
		if(use_outline || (use_auto_outline && use_outline_when_Blocky))
		{
			outline = image.gameObject.AddComponent<Outline>();
			outline.effectColor = Game_GlobalVar.ColorFontOutline;
			outline.effectDistance = new Vector2(2,2);
			outline.enabled = false;
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		g_ColorScheme colorScheme = GUI_Manager.getColorScheme();

		if(colorScheme == g_ColorScheme.BLOCKY || colorScheme == g_ColorScheme.PASSY)
		{
			if(sprite != sprite_Blocky)
			{
				change = true;
				sprite = sprite_Blocky;
			}

			if(use_outline_when_Blocky)
			{
				outline_enabled = true;
			}
			else
			{
				outline_enabled = false;
			}
		}
		else
		{
			if(sprite != sprite_Default)
			{
				change = true;
				sprite = sprite_Default;
			}

			if(outline != null && parent_image != null)
			{
				if(Game_GlobalFunc.ColorsAreSimilar(image.color, parent_image.color, 0.3f))
				{
					outline_enabled = true;
				}
				else
				{
					outline_enabled = false;					
				}
			}
		}

		if(outline != null)
		{
			if(use_outline || outline_enabled)
			{
				outline.enabled = true;
			}
			else
			{
				outline.enabled = false;
			}
		}

		if(change)
		{
			image.sprite = sprite;
		}
	}
}
