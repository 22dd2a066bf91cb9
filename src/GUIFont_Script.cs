/*
 * Keeps a Text's font, color, outline and size in line with global settings each frame. Start
 * caches the Text, its editor color, font size and best-fit maximum, adds an Outline if none
 * exists, and finds the parent Image and an optional sibling named Bar. Update swaps the font by
 * name, picks a color from the override flags in a fixed order and passes it through
 * checkFontColors for contrast, applies forceAlpha, toggles the outline and rescales the font
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIFont_Script: MonoBehaviour {
	public Text text;
	public bool useSecondaryFont;
	public bool useSecondaryColor;

	public bool keepColor;
    public bool forceDefaultFontColor;
    public bool forceEditorFontColor;
	Color tempTextColor;

	[HideInInspector]
	public Outline textOutline;
    public bool forceOutline;

    int fontSize_Init;
    int fontSize_Current;
    int fontResizeTextMaxSize_Init;

    Color editorFontColor;

    string text_font_name;
    
    /// <summary>
    /// -1 means no alpha override; any other value is written to the text and, when enabled, the
    /// outline.
    /// </summary>
    public float forceAlpha = -1;
    /// <summary>
    /// Game_GlobalVar.ColorNull marks this override as unset; GUIMessage_Bottom_Script sets it.
    /// </summary>
    public Color forceColor = Game_GlobalVar.ColorNull;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();

        editorFontColor = text.color;

        textOutline = GetComponent<Outline>();

        if (textOutline == null)
        {
            textOutline = text.gameObject.AddComponent<Outline>();
        }

        // With forceOutline the inspector's outline color and distance are kept.
        if (!forceOutline)
        {
            textOutline.effectColor = Game_GlobalVar.ColorFontOutline;
            textOutline.effectDistance = new Vector2(2, 2);
        }

        fontSize_Init = text.fontSize;
        fontResizeTextMaxSize_Init = text.resizeTextMaxSize;

        text_font_name = text.font.name;

        parentImage = transform.parent.GetComponent<Image>();

        if (parentImage != null)
        {
            if (Game_GlobalFunc.containsChildWithName(parentImage.transform, "Bar"))
            {
                barImage = transform.parent.Find("Bar").GetComponent<Image>();
            }

        }
    }

    Image parentImage;
    Image barImage;

    // Update is called once per frame
    void Update ()
    {
        if (!useSecondaryFont) //Use Primary
        {
            // Compares the cached font name so the font is only reassigned when the global choice
            // changes.
            if(text != null && text_font_name != Game_GlobalVar.FontPrimary_Name)
            {
                text.font = Game_GlobalVar.FontPrimary;
                text_font_name = text.font.name;
            }
        }
        else //Use Secondary
        {
            if((text != null) && (text_font_name != Game_GlobalVar.FontSecondary_Name))
            {
                text.font = Game_GlobalVar.FontSecondary;
                text_font_name = text.font.name;
            }
        }

        if (!keepColor)
        {
            // Color precedence: forceColor, then forceDefaultFontColor, then forceEditorFontColor,
            // then the primary or secondary global font color; all but forceColor go through
            // checkFontColors.
            if (forceColor != Game_GlobalVar.ColorNull)
            {
                tempTextColor = forceColor;
            }
            else
            {
                if (forceDefaultFontColor)
                {
                    checkFontColors(Game_GlobalVar.ColorFont);
                }
                else
                {
                    if (forceEditorFontColor)
                    {
                        checkFontColors(editorFontColor);
                    }
                    else
                    {
                        if (!useSecondaryColor)
                        {
                            checkFontColors(Game_GlobalVar.FontColor);
                        }
                        else
                        {
                            checkFontColors(Game_GlobalVar.FontAltColor);
                        }
                    }
                }
            }

			if(text.color != tempTextColor)
            {
				text.color = tempTextColor;
			}
		}

        // Runs after the color step, so this alpha wins over whatever alpha the chosen color
        // carries.
        if (forceAlpha != -1)
        {
            if(text.color.a != forceAlpha)
            {
                tempTextColor = text.color;
                tempTextColor.a = forceAlpha;
                text.color = tempTextColor;
            }
        }

        // Unless forced, the outline is shown only while global outlines are on and the text is
        // not the alt font color.
        if (!forceOutline)
        {
            //Easy way to keep fonts regular if they don't show enough contrast against the background.
            if (Game_GlobalVar.FontOutline && !Game_GlobalFunc.ColorsAreSame(text.color, Game_GlobalVar.ColorFontAlt))
            {
                if (!textOutline.enabled) { textOutline.enabled = true; }
            }
            else
            {
                if (textOutline.enabled) { textOutline.enabled = false; }
            }
        }

        if(forceOutline && !textOutline.enabled)
        {
            textOutline.enabled = true;
        }

        if (textOutline.enabled && forceAlpha != -1)
        {
            if (textOutline.effectColor.a != forceAlpha)
            {
                tempTextColor = textOutline.effectColor;
                tempTextColor.a = forceAlpha;
                textOutline.effectColor = tempTextColor;
            }
        }

        //Secondary font (Small)
        if(!useSecondaryFont)
        {
            // Size is the start size times the global multiplier, truncated; 30 at 1.25 gives 37.
            fontSize_Current = (int)(fontSize_Init * Game_GlobalVar.FontPrimary_SizeMultiplier);
        }
        else
        {
            fontSize_Current = (int)(fontSize_Init * Game_GlobalVar.FontSecondary_SizeMultiplier);
        }

        if (fontSize_Current != text.fontSize)
        {
            text.fontSize = fontSize_Current;
            // For best-fit text the maximum is raised to match a larger size and reset to its
            // start value when the size is smaller.
            if (text.resizeTextForBestFit)
            {
                if (fontSize_Current > text.resizeTextMaxSize)
                {
                    text.resizeTextMaxSize = fontSize_Current;
                }
                else if (fontSize_Current < text.resizeTextMaxSize)
                {
                    text.resizeTextMaxSize = fontResizeTextMaxSize_Init;
                }
            }
        }
    }

    /// <summary>
    /// Sets tempTextColor to the candidate color unless it is similar to the Bar image or, failing
    /// that, the parent image. On a match it picks FontAltColor, or FontColor when the background
    /// already equals FontAltColor, and leaves tempTextColor unchanged when the background equals
    /// both. The Bar check returns first, so the parent is only consulted when no Bar exists or its
    /// color is not similar.
    /// </summary>
    void checkFontColors(Color color)
    {
        if (barImage != null)
        {
            if (Game_GlobalFunc.ColorsAreSimilar(color, barImage.color))
            {
                if (barImage.color != Game_GlobalVar.FontAltColor)
                {
                    tempTextColor = Game_GlobalVar.FontAltColor;
                    return;
                }

                if (barImage.color != Game_GlobalVar.FontColor)
                {
                    tempTextColor = Game_GlobalVar.FontColor;
                    return;
                }

                return;
            }
        }

        if (parentImage != null)
        {
            if (Game_GlobalFunc.ColorsAreSimilar(color, parentImage.color))
            {
                if (parentImage.color != Game_GlobalVar.FontAltColor)
                {
                    tempTextColor = Game_GlobalVar.FontAltColor;
                    return;
                }

                if (parentImage.color != Game_GlobalVar.FontColor)
                {
                    tempTextColor = Game_GlobalVar.FontColor;
                    return;
                }

                return;
            }
        }


        if (tempTextColor != color)
        {
            tempTextColor = color;
        }
    }
}
