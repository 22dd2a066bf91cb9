/*
 * Keeps a text panel, an Image with a child Text, in line with global font, colour and string
 * settings, refreshing it at most every 0.1 seconds. Update starts UpdateAndWait whenever
 * canUpdate is set, and only while the canvasGroup is visible if one is assigned. The coroutine
 * clears the flag, applies the localised string, visibility, font, colours, outline and scaled
 * size, then sets the flag again after the wait. Start must run first: it finds the Text, adds an
 * Outline if none is assigned and records the initial font sizes used for scaling.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GUIText_Script : MonoBehaviour {
	[HideInInspector]
	public Image GUIText;
	public CanvasGroup canvasGroup;
	Text gText;
	[HideInInspector]
	public string text;
	[HideInInspector]
	public Outline textOutline;

	public string textString;

	int fontSize_Init;
	int fontSize_Current;
	int fontResizeTextMaxSize_Init;

	public bool useColorScheme;
	public bool useColorSchemeReversed;
	public bool visible = true;
	bool visible_bkg;

	public Color color_bkg = Game_GlobalVar.ColorPrimary;
	public Color color_text = Game_GlobalVar.ColorSecondary;

	bool canUpdate = true;
	
	// Use this for initialization
	void Start () 
	{
		GUIText = GetComponent<Image>();
		gText = GetComponentInChildren<Text>();
		GUIText.enabled = true;

		if(textOutline == null)
		{
			textOutline = gText.gameObject.AddComponent<Outline>();
		}
		textOutline.effectColor = Game_GlobalVar.ColorFontOutline;
		textOutline.effectDistance = new Vector2(2,2);

		fontSize_Init = gText.fontSize;
		fontResizeTextMaxSize_Init = gText.resizeTextMaxSize;
	}

	// Deactivation stops the refresh coroutine mid-wait, so allow a new one on re-enable.
	void OnEnable()
	{
		canUpdate = true;
	}

	
	// Update is called once per frame
    void Update() 
    {
		if(canvasGroup != null)
		{
			if(canvasGroup.alpha > 0 && canUpdate)
	        {
	            StartCoroutine(UpdateAndWait(0.1f));
	        }
		}
		else if(canUpdate) 
		{
			StartCoroutine(UpdateAndWait(0.1f));
		}
    }

	IEnumerator UpdateAndWait(float time)
	{
		canUpdate = false;

		// A textString key takes priority; with an empty key, text keeps whatever value other code
		// assigned.
		if(textString != null && textString != string.Empty)
		{
			text = Strings.getString(textString, null);
		}

		if(gText.text != text)
		{
			// A null or empty string never replaces the displayed text.
			if(text != null && text != string.Empty)
			{
				gText.text = text;
			}
		}

		if(visible)
		{
			if(!gText.enabled)
			{
				gText.enabled = true;

				if(visible_bkg)
				{
					GUIText.enabled = visible;
				}
				else
				{
					GUIText.enabled = false;
				}
			}
		}
		else
		{
			if(gText.enabled)
			{
				gText.enabled = false;

				if(visible_bkg)
				{
					GUIText.enabled = false;
				}
			}
		}

		if(gText != null && gText.font != Game_GlobalVar.FontPrimary)
		{
			gText.font = Game_GlobalVar.FontPrimary;
		}

		if(gText.color != Game_GlobalVar.FontColor)
		{
			gText.color = Game_GlobalVar.FontColor;
		}

		if(Game_GlobalVar.FontOutline)
		{
			if(!textOutline.enabled)
			{
				textOutline.enabled = true;
			}
		}
		else
		{
			if(textOutline.enabled)
			{
				textOutline.enabled = false;
			}
		}

		// Scaling always starts from the initial size, so repeated refreshes don't compound; a
		// size of 25 with multiplier 1.3 gives (int)32.5 = 32.
		fontSize_Current = (int)(fontSize_Init * Game_GlobalVar.FontPrimary_SizeMultiplier);

		if(fontSize_Current != gText.fontSize)
		{
			gText.fontSize = fontSize_Current;

			// For best-fit text, the maximum is raised so the larger size can show; when the size
			// drops, the maximum returns to its initial value.
			if(gText.resizeTextForBestFit)
			{
				if(fontSize_Current > gText.resizeTextMaxSize)
				{
					gText.resizeTextMaxSize = fontSize_Current;
				}
				else if(fontSize_Current < gText.resizeTextMaxSize)
				{
					gText.resizeTextMaxSize = fontResizeTextMaxSize_Init;
				}
			}
		}

		if(useColorScheme)
		{
			if(GUIText.color.a > 0 && GUIText.color != Game_GlobalVar.ColorPrimary)
			{
				GUIText.color = Game_GlobalVar.ColorPrimary;
			}
		}
		else if(useColorSchemeReversed)
		{
			if(GUIText.color.a > 0 && GUIText.color != Game_GlobalVar.ColorSecondary)
			{
				GUIText.color = Game_GlobalVar.ColorSecondary;
			}

			// In reversed mode, fully transparent text is made opaque primary. A background equal
			// to the text colour is switched to tertiary so the two differ.
			if(gText.enabled && gText.color.a == 0)
			{
				Color c = Game_GlobalVar.ColorPrimary;
				c.a = 1;
				gText.color = c;
			}
			else if(GUIText.color == gText.color)
			{
				GUIText.color = Game_GlobalVar.ColorTertiary;
			}
		}
		else
		{
			if(GUIText.color.a > 0 && GUIText.color != color_bkg)
			{
				GUIText.color = color_bkg;
			}
		}

		// A highlight background is applied even at zero alpha, overriding the checks above.
		if(color_bkg == Game_GlobalVar.ColorHighlight)
		{
			GUIText.color = color_bkg;

		}

		yield return new WaitForSeconds (time);
		canUpdate = true;
	}
}
