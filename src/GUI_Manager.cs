using UnityEngine;
using UnityEngine.UI;

public partial class GUI_Manager : MonoBehaviour
{
    /// <summary>
    /// Runs in Awake so the overlays exist and hold their colours before any Start or fade call
    /// uses them; every GameObject.Find here throws if the named object is missing or inactive.
    /// </summary>
    void Awake()
    {
        gui_Screen_HideAll = GameObject.Find("Screen_HideAll").GetComponent<Image>();
        gui_Screen_HideAll.enabled = true;

        gui_Screen_Fade = GameObject.Find("Screen_Fade").GetComponent<GUIFade_Script>();
        gui_Screen_Fade.image = gui_Screen_Fade.GetComponent<Image>();
        gui_Screen_Fade.image.enabled = true;
        // Stored colour is the inspector-set tint, so later fades can restore or scale from it.
        gui_Screen_Fade.color = gui_Screen_Fade.image.color;

        gui_Screen_Inner_Fade = GameObject.Find("Screen_Inner_Fade").GetComponent<GUIFade_Script>();
        gui_Screen_Inner_Fade.image = gui_Screen_Inner_Fade.GetComponent<Image>();
        // Inner and advert overlays start hidden; only the full cover and main fade show at
        // launch.
        gui_Screen_Inner_Fade.image.enabled = false;
        gui_Screen_Inner_Fade.color = gui_Screen_Inner_Fade.image.color;

        gui_Screen_Ads_Fade = GameObject.Find("Screen_Ads_Fade").GetComponent<GUIFade_Script>();
        gui_Screen_Ads_Fade.image = gui_Screen_Ads_Fade.GetComponent<Image>();
        gui_Screen_Ads_Fade.image.enabled = false;
        gui_Screen_Ads_Fade.color = gui_Screen_Ads_Fade.image.color;
    }
}
