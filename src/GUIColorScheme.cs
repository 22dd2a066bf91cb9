/*
 * Keeps an Image's color in step with one of five global palette colors, or with a fixed color
 * when no palette slot is selected. Start caches the Image and its editor color and records which
 * slot flag was set first, checking primary, reversed, tertiary, quaternary and quinary in that
 * order. Each frame Update asks determineColor for the color and writes it only when it differs,
 * unless GUIButtonOverride is set. setScheme and forceColor change the selection at run time, and
 * revertColor returns to what Start recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIColorScheme: MonoBehaviour
{
    [HideInInspector]
    public Image image;

    public bool useColorScheme = true;
    public bool useColorSchemeReversed;
    public bool useColorTertiary;
    public bool useColorQuaternary;
    public bool useColorQuinary;
    /// <summary>
    /// Slot captured in Start: 1 to 5 for the flags in priority order, 0 when none was set;
    /// revertColor reads it.
    /// </summary>
    private int init_color;

    private Color color_init;
    /// <summary>
    /// Color returned by determineColor when every slot flag is off; starts as the editor color and
    /// is replaced by forceColor.
    /// </summary>
    private Color color_forced;
    private Color color_temp;

    public bool showBkgWhenTransparent;
    public bool forceSolidBkg;

    [HideInInspector]
    public bool GUIButtonOverride;

	void Start ()
	{
        image = GetComponent<Image>();
        color_init = image.color;
        color_forced = color_init;

        // useColorScheme defaults to true and is checked first, so another slot flag only takes
        // effect when this one is cleared.
        if (useColorScheme)
        {
            init_color = 1;
            return;
        }

        if (useColorSchemeReversed)
        {
            init_color = 2;
            return;
        }

       if (useColorTertiary)
       {
           init_color = 3;
           return;
       }



        if (useColorQuaternary)
        {
            init_color = 4;
            return;
        }

        if (useColorQuinary)
        {
            init_color = 5;
            return;
        }

        init_color = 0;
        return;
	}
	
	void Update ()
	{
        if (GUIButtonOverride)
        {
            return;
        }

        color_temp = determineColor();

        if (image.color != color_temp)
        {
            image.color = color_temp;
        }
	}

    /// <summary>
    /// Returns the palette color for the first enabled flag, in the same order as Start. A fully
    /// transparent color with showBkgWhenTransparent goes through ColorReplaceAlpha with its
    /// default alpha, and any alpha other than 1 with forceSolidBkg is raised to 1, so an alpha of
    /// 0.4 becomes 1. The transparent test comes first, so with both flags set an alpha of 0 takes
    /// that path. With no flag on, color_forced is returned.
    /// </summary>
    public Color determineColor()
    {
        //Choose Scheme Color.
        if (useColorScheme)
        {
            if (Game_GlobalVar.ColorPrimary.a == 0 && showBkgWhenTransparent)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary);
            }

            if (Game_GlobalVar.ColorPrimary.a != 1 && forceSolidBkg)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary, 1);
            }

            return Game_GlobalVar.ColorPrimary;
        }

        if (useColorSchemeReversed)
        {
            if (Game_GlobalVar.ColorSecondary.a == 0 && showBkgWhenTransparent)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorSecondary);
            }

            if (Game_GlobalVar.ColorSecondary.a != 1 && forceSolidBkg)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorSecondary, 1);
            }

            return Game_GlobalVar.ColorSecondary;
        }

        if (useColorTertiary)
        {

            if (Game_GlobalVar.ColorTertiary.a == 0 && showBkgWhenTransparent)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorTertiary);
            }

            if (Game_GlobalVar.ColorTertiary.a != 1 && forceSolidBkg)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorTertiary, 1);
            }

            return Game_GlobalVar.ColorTertiary;
        }

        if (useColorQuaternary) { 
            if (Game_GlobalVar.ColorQuaternary.a == 0 && showBkgWhenTransparent){
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuaternary);
            }

            if (Game_GlobalVar.ColorQuaternary.a != 1 && forceSolidBkg)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuaternary, 1);
            }

            return Game_GlobalVar.ColorQuaternary;
        }

        if (useColorQuinary)
        {
            if (Game_GlobalVar.ColorQuinary.a == 0 && showBkgWhenTransparent)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuinary);
            }

            if (Game_GlobalVar.ColorQuinary.a != 1 && forceSolidBkg)
            {
                return Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuinary, 1);
            }

            return Game_GlobalVar.ColorQuinary;
        }

        return color_forced;
    }

    /// <summary>
    /// Restores the editor color as the fixed color and re-enables only the slot recorded by Start;
    /// if Start recorded 0, all flags stay off and determineColor returns the editor color. Depends
    /// on Start having run, since init_color and color_init are set there.
    /// </summary>
    public void revertColor()
    {
        color_forced = color_init;
        useColorScheme = false;
        useColorSchemeReversed = false;
        useColorTertiary = false;
        useColorQuaternary = false;
        useColorQuinary = false;

        if (init_color == 1)
        {
            useColorScheme = true;
            return;
        }

        if (init_color == 2)
        {
            useColorSchemeReversed = true;
            return;
        }

        if (init_color == 3)
        {
            useColorTertiary = true;
            return;
        }

        if (init_color == 4)
        {
            useColorQuaternary = true;
            return;
        }

        if (init_color == 5)
        {
            useColorQuinary = true;
            return;
        }
    }

    /// <summary>
    /// Clears every slot flag and turns on the one numbered 1 to 5; any other value, such as the 0
    /// passed by forceColor, leaves all flags off so color_forced is used.
    /// </summary>
    public void setScheme(int scheme = 1)
    {
        useColorScheme = false;
        useColorSchemeReversed = false;
        useColorTertiary = false;
        useColorQuaternary = false;
        useColorQuinary = false;

        if (scheme == 1)
        {
            useColorScheme = true;
            return;
        }

        if (scheme == 2)
        {
            useColorSchemeReversed = true;
            return;
        }

        if (scheme == 3)
        {
            useColorTertiary = true;
            return;
        }

        if (scheme == 4)
        {
            useColorQuaternary = true;
            return;
        }

        if (scheme == 5)
        {
            useColorQuinary = true;
            return;
        }
    }

    /// <summary>
    /// Clears the scheme so determineColor reaches color_forced, then stores the color with the
    /// given alpha in place of its own; forceColor(Color.red, 0.5f) yields (1, 0, 0, 0.5).
    /// </summary>
    public void forceColor(Color color, float alpha=1)
    {
        setScheme(0);
        color_forced = new Color(color.r, color.g, color.b, alpha);
    }

}
