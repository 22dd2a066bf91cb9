/*
 * Connects the settings screen's sliders to the persisted settings object and applies their
 * effects to the scene. Init looks up each slider and its header and value texts under the options
 * panel, caches them in static fields, and seeds the sliders from Soccer.saveSettings. The
 * instance OnSlider_ handlers receive slider values, write them into the settings or global state,
 * refresh the value text, and for some settings re-apply scene state. The static SetDrawQuality,
 * SetCamera, SetCameraEffects, SetDrawSurroundings and SetStadium methods share the scene
 * references held on Soccer and call one another: SetStadium and SetCamera() re-run
 * SetDrawQuality, which ends with SetCamera(false) so the chain stops there. Settings reach disk
 * only through the methods that call Save.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All slider, text and parent references are static, so the static Set methods can be called from
/// other code without an instance. The instance methods exist so they can be picked as slider
/// callbacks on a component.
/// </summary>
public class GUI_OnSlider : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance whose Start ran. It stays null until then, and nothing in this class
    /// reads it.
    /// </summary>
    public static GUI_OnSlider gui_onSlider;

    // Slider Parents
    public static Image guiSlider_Content;

    // Sliders

    public static Slider guiSlider_Setting_DrawQuality;
    /// <summary>
    /// Each slider has a pair of texts found as its children: the header shows the localized label
    /// and the value shows the current setting. Init fills both from the scene hierarchy.
    /// </summary>
    public static Text guiSlider_Setting_DrawQuality_TextHeader;
    public static Text guiSlider_Setting_DrawQuality_TextValue;

    /// <summary>
    /// The camera slider selects one of the modes handled in SetCamera: values 1 to 12 pick
    /// specific cameras, and any other value falls back to the low follow camera.
    /// </summary>
    public static Slider guiSlider_Setting_Camera;
    public static Text guiSlider_Setting_Camera_TextHeader;
    public static Text guiSlider_Setting_Camera_TextValue;

    /// <summary>
    /// The color scheme slider holds an integer scheme index. OnSlider_Setting_ColorScheme only
    /// re-applies colors when the integer part changes.
    /// </summary>
    public static Slider guiSlider_Setting_ColorScheme;
    public static Text guiSlider_Setting_ColorScheme_TextHeader;
    public static Text guiSlider_Setting_ColorScheme_TextValue;

    /// <summary>
    /// The language slider carries the g_Localization value cast to an int and then to a float. Its
    /// value text shows the language name, not the number.
    /// </summary>
    public static Slider guiSlider_Setting_Language;
    public static Text guiSlider_Setting_Language_TextHeader;
    public static Text guiSlider_Setting_Language_TextValue;

    // PLAYER

    public static Slider guiSlider_Setting_FlickSensitivity;
    /// <summary>
    /// The flick sensitivity slider works on a tenfold scale of the stored value, so a stored 0.5
    /// sits at slider position 5.
    /// </summary>
    public static Text guiSlider_Setting_FlickSensitivity_TextHeader;
    public static Text guiSlider_Setting_FlickSensitivity_TextValue;

    public static Slider guiSlider_Setting_BallCurl;
    public static Text guiSlider_Setting_BallCurl_TextHeader;
    public static Text guiSlider_Setting_BallCurl_TextValue;

    // MATCH

    public static Slider guiSlider_Setting_MatchLength;
    public static Text guiSlider_Setting_MatchLength_TextHeader;
    public static Text guiSlider_Setting_MatchLength_TextValue;

    public static Slider guiSlider_Setting_SpeedModifier;
    public static Text guiSlider_Setting_SpeedModifier_TextHeader;
    public static Text guiSlider_Setting_SpeedModifier_TextValue;

    public static Slider guiSlider_Setting_PassLength;
    public static Text guiSlider_Setting_PassLength_TextHeader;
    public static Text guiSlider_Setting_PassLength_TextValue;

    /// <summary>
    /// Like the other match sliders except AI practice quality, this slider works on ten times the
    /// stored fraction.
    /// </summary>
    public static Slider guiSlider_Setting_AI_ShootingAccuracy;
    public static Text guiSlider_Setting_AI_ShootingAccuracy_TextHeader;
    public static Text guiSlider_Setting_AI_ShootingAccuracy_TextValue;

    /// <summary>
    /// The AI practice quality slider holds the raw integer quality, with no scaling. The stored
    /// value reaches the opponent team only through OnSlider_Set_AI_PracticeQuality.
    /// </summary>
    public static Slider guiSlider_Setting_AI_PracticeQuality;
    public static Text guiSlider_Setting_AI_PracticeQuality_TextHeader;
    public static Text guiSlider_Setting_AI_PracticeQuality_TextValue;

    // Extra

    public static Slider guiSlider_Setting_Screen_Resolution;
    /// <summary>
    /// Init does not seed the resolution slider from the settings, so it opens at whatever value
    /// the scene gives it. Only OnSlider_Set_Screen_Resolution turns that value into a real screen
    /// size.
    /// </summary>
    public static Text guiSlider_Setting_Screen_Resolution_TextHeader;
    public static Text guiSlider_Setting_Screen_Resolution_TextValue;

    /// <summary>
    /// The stadium slider holds an integer stadium index. Value 1 selects the low-poly stadium
    /// objects in SetStadium, and any other value clears the stadium references.
    /// </summary>
    public static Slider guiSlider_Setting_Stadium;
    public static Text guiSlider_Setting_Stadium_TextHeader;
    public static Text guiSlider_Setting_Stadium_TextValue;

    /// <summary>
    /// The font sliders hold an index from 0 to 13 into the font table in the handlers below. Init
    /// resets them to 0 rather than reading a saved value.
    /// </summary>
    public static Slider guiSlider_Setting_FontPrimary;
    public static Text guiSlider_Setting_FontPrimary_TextHeader;
    public static Text guiSlider_Setting_FontPrimary_TextValue;

    public static Slider guiSlider_Setting_FontSecondary;
    public static Text guiSlider_Setting_FontSecondary_TextHeader;
    public static Text guiSlider_Setting_FontSecondary_TextValue;

    /// <summary>
    /// The depth of field slider picks one of four exclusive effect states, but only when
    /// OnSlider_Set_DepthOfField is invoked. Moving the slider alone only updates its text.
    /// </summary>
    public static Slider guiSlider_Setting_DepthOfField;
    public static Text guiSlider_Setting_DepthOfField_TextHeader;
    public static Text guiSlider_Setting_DepthOfField_TextValue;

    /// <summary>
    /// The swipe type slider writes Game_GlobalVar.swipeType directly. Value 1 is labelled
    /// speed-based, and every other value is labelled distance-based.
    /// </summary>
    public static Slider guiSlider_Setting_SwipeType;
    public static Text guiSlider_Setting_SwipeType_TextHeader;
    public static Text guiSlider_Setting_SwipeType_TextValue;

    /// <summary>
    /// Registers this instance in the static field. The static members below do not depend on it,
    /// so they work even before Start.
    /// </summary>
    private void Start()
    {
        gui_onSlider = this;
    }

    private void Update()
    {
    }

    /// <summary>
    /// This must run after GUI_Manager.gui_Screen_Settings_Options and Soccer.saveSettings are set.
    /// Transform.Find returns null for a missing child, and the chained GetComponent call then
    /// throws, so every child name here must match the scene. Assigning Slider.value clamps it to
    /// the slider's range and raises onValueChanged when the value differs, so wired handlers may
    /// run during Init; their comparisons against the saved value keep them from re-applying scene
    /// changes.
    /// </summary>
    public static void Init()
    {
        // INIT

        guiSlider_Content = GUI_Manager.gui_Screen_Settings_Options.transform.Find("Panel_Mask").transform.Find("Content").GetComponent<Image>();

        guiSlider_Setting_DrawQuality = guiSlider_Content.transform.Find("GUISlider_DrawQuality").GetComponent<Slider>();
        guiSlider_Setting_DrawQuality_TextHeader = guiSlider_Setting_DrawQuality.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_DrawQuality_TextValue = guiSlider_Setting_DrawQuality.transform.Find("Text_Value").GetComponent<Text>();
        // The integer quality tier is cast to float for the slider. The value text on the next
        // line reads the slider back, so it shows the clamped value the slider accepted rather
        // than the raw setting.
        guiSlider_Setting_DrawQuality.value = (float)Soccer.saveSettings.setting_DrawQuality;
        guiSlider_Setting_DrawQuality_TextValue.text = guiSlider_Setting_DrawQuality.value.ToString();
        guiSlider_Setting_DrawQuality_TextHeader.text = Strings.getString("S_Settings_DrawQuality", null);

        guiSlider_Setting_Camera = guiSlider_Content.transform.Find("GUISlider_Camera").GetComponent<Slider>();
        guiSlider_Setting_Camera_TextHeader = guiSlider_Setting_Camera.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_Camera_TextValue = guiSlider_Setting_Camera.transform.Find("Text_Value").GetComponent<Text>();
        // The camera index is seeded the same way as draw quality. The value text reflects the
        // slider after clamping.
        guiSlider_Setting_Camera.value = (float)Soccer.saveSettings.setting_Camera;
        guiSlider_Setting_Camera_TextValue.text = guiSlider_Setting_Camera.value.ToString();
        guiSlider_Setting_Camera_TextHeader.text = Strings.getString("S_Settings_Camera", null);

        guiSlider_Setting_ColorScheme = guiSlider_Content.transform.Find("GUISlider_ColorScheme").GetComponent<Slider>();
        guiSlider_Setting_ColorScheme_TextHeader = guiSlider_Setting_ColorScheme.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_ColorScheme_TextValue = guiSlider_Setting_ColorScheme.transform.Find("Text_Value").GetComponent<Text>();
        // The color scheme index is seeded as a float. Its header uses a localized string like the
        // others.
        guiSlider_Setting_ColorScheme.value = (float)Soccer.saveSettings.setting_ColorScheme;
        guiSlider_Setting_ColorScheme_TextValue.text = guiSlider_Setting_ColorScheme.value.ToString();
        guiSlider_Setting_ColorScheme_TextHeader.text = Strings.getString("S_Settings_ColorScheme", null);

        guiSlider_Setting_Language = guiSlider_Content.transform.Find("GUISlider_Language").GetComponent<Slider>();
        guiSlider_Setting_Language_TextHeader = guiSlider_Setting_Language.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_Language_TextValue = guiSlider_Setting_Language.transform.Find("Text_Value").GetComponent<Text>();
        // The enum goes through int before float because the slider needs a number. The value text
        // is built from the saved enum, not from the slider, so it names the stored language even
        // if the slider clamped the number.
        guiSlider_Setting_Language.value = (float)(int)Soccer.saveSettings.setting_Language;
        guiSlider_Setting_Language_TextValue.text = guiSlider_Setting_Language_TextValue.text = Game_GlobalFunc.convertLanguageToString(Soccer.saveSettings.setting_Language);
        guiSlider_Setting_Language_TextHeader.text = Strings.getString("S_Settings_Language", null);

        guiSlider_Setting_FlickSensitivity = guiSlider_Content.transform.Find("GUISlider_FlickSensitivity").GetComponent<Slider>();
        guiSlider_Setting_FlickSensitivity_TextHeader = guiSlider_Setting_FlickSensitivity.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_FlickSensitivity_TextValue = guiSlider_Setting_FlickSensitivity.transform.Find("Text_Value").GetComponent<Text>();
        // The stored fraction is multiplied by 10 for the slider and divided by 10 again for the
        // text. For example, a stored 0.3 puts the slider at 3 and shows "0.3".
        guiSlider_Setting_FlickSensitivity.value = Soccer.saveSettings.setting_FlickSensitivity * 10.0f;
        guiSlider_Setting_FlickSensitivity_TextValue.text = (guiSlider_Setting_FlickSensitivity.value / 10.0f).ToString();
        guiSlider_Setting_FlickSensitivity_TextHeader.text = Strings.getString("S_Settings_FlickSensitivity", null);

        guiSlider_Setting_BallCurl = guiSlider_Content.transform.Find("GUISlider_BallCurl").GetComponent<Slider>();
        guiSlider_Setting_BallCurl_TextHeader = guiSlider_Setting_BallCurl.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_BallCurl_TextValue = guiSlider_Setting_BallCurl.transform.Find("Text_Value").GetComponent<Text>();
        // Ball curl uses the same tenfold scale: a stored 0.8 gives slider 8 and text "0.8".
        guiSlider_Setting_BallCurl.value = Soccer.saveSettings.setting_BallCurl * 10.0f;
        guiSlider_Setting_BallCurl_TextValue.text = (guiSlider_Setting_BallCurl.value / 10.0f).ToString();
        guiSlider_Setting_BallCurl_TextHeader.text = Strings.getString("S_Settings_BallCurl", null);

        guiSlider_Setting_MatchLength = guiSlider_Content.transform.Find("GUISlider_MatchLength").GetComponent<Slider>();
        guiSlider_Setting_MatchLength_TextHeader = guiSlider_Setting_MatchLength.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_MatchLength_TextValue = guiSlider_Setting_MatchLength.transform.Find("Text_Value").GetComponent<Text>();
        // Match length, speed modifier, pass length and AI shooting accuracy all repeat the ×10 on
        // the slider and ÷10 on the text, which their handlers reverse when writing back.
        guiSlider_Setting_MatchLength.value = Soccer.saveSettings.setting_MatchLength * 10.0f;
        guiSlider_Setting_MatchLength_TextValue.text = (guiSlider_Setting_MatchLength.value / 10.0f).ToString();
        guiSlider_Setting_MatchLength_TextHeader.text = Strings.getString("S_Settings_MatchLength", null);

        guiSlider_Setting_SpeedModifier = guiSlider_Content.transform.Find("GUISlider_SpeedModifier").GetComponent<Slider>();
        guiSlider_Setting_SpeedModifier_TextHeader = guiSlider_Setting_SpeedModifier.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_SpeedModifier_TextValue = guiSlider_Setting_SpeedModifier.transform.Find("Text_Value").GetComponent<Text>();
        guiSlider_Setting_SpeedModifier.value = Soccer.saveSettings.setting_SpeedModifier * 10.0f;
        guiSlider_Setting_SpeedModifier_TextValue.text = (guiSlider_Setting_SpeedModifier.value / 10.0f).ToString();
        guiSlider_Setting_SpeedModifier_TextHeader.text = Strings.getString("S_Settings_SpeedModifier", null);

        guiSlider_Setting_PassLength = guiSlider_Content.transform.Find("GUISlider_PassLength").GetComponent<Slider>();
        guiSlider_Setting_PassLength_TextHeader = guiSlider_Setting_PassLength.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_PassLength_TextValue = guiSlider_Setting_PassLength.transform.Find("Text_Value").GetComponent<Text>();
        guiSlider_Setting_PassLength.value = Soccer.saveSettings.setting_PassLength * 10.0f;
        guiSlider_Setting_PassLength_TextValue.text = (guiSlider_Setting_PassLength.value / 10.0f).ToString();
        guiSlider_Setting_PassLength_TextHeader.text = Strings.getString("S_Settings_PassLength", null);

        guiSlider_Setting_AI_ShootingAccuracy = guiSlider_Content.transform.Find("GUISlider_AI_ShootingAccuracy").GetComponent<Slider>();
        guiSlider_Setting_AI_ShootingAccuracy_TextHeader = guiSlider_Setting_AI_ShootingAccuracy.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_AI_ShootingAccuracy_TextValue = guiSlider_Setting_AI_ShootingAccuracy.transform.Find("Text_Value").GetComponent<Text>();
        guiSlider_Setting_AI_ShootingAccuracy.value = Soccer.saveSettings.setting_AI_ShootingAccuracy * 10.0f;
        guiSlider_Setting_AI_ShootingAccuracy_TextValue.text = (guiSlider_Setting_AI_ShootingAccuracy.value / 10.0f).ToString();
        guiSlider_Setting_AI_ShootingAccuracy_TextHeader.text = Strings.getString("S_Settings_AI_ShootingAccuracy", null);

        guiSlider_Setting_AI_PracticeQuality = guiSlider_Content.transform.Find("GUISlider_AI_PracticeQuality").GetComponent<Slider>();
        guiSlider_Setting_AI_PracticeQuality_TextHeader = guiSlider_Setting_AI_PracticeQuality.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_AI_PracticeQuality_TextValue = guiSlider_Setting_AI_PracticeQuality.transform.Find("Text_Value").GetComponent<Text>();
        // Practice quality is assigned unscaled, so the slider position equals the stored integer.
        guiSlider_Setting_AI_PracticeQuality.value = Soccer.saveSettings.setting_AI_PracticeQuality;
        guiSlider_Setting_AI_PracticeQuality_TextValue.text = guiSlider_Setting_AI_PracticeQuality.value.ToString();
        guiSlider_Setting_AI_PracticeQuality_TextHeader.text = Strings.getString("S_Settings_AI_PracticeQuality", null);

        guiSlider_Setting_Screen_Resolution = guiSlider_Content.transform.Find("GUISlider_Resolution").GetComponent<Slider>();
        guiSlider_Setting_Screen_Resolution_TextHeader = guiSlider_Setting_Screen_Resolution.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_Screen_Resolution_TextValue = guiSlider_Setting_Screen_Resolution.transform.Find("Text_Value").GetComponent<Text>();
        // No value is assigned and no header text is set here, so both the slider and its header
        // keep their scene values. The value text mirrors the current slider position.
        guiSlider_Setting_Screen_Resolution_TextValue.text = guiSlider_Setting_Screen_Resolution.value.ToString();

        guiSlider_Setting_Stadium = guiSlider_Content.transform.Find("GUISlider_Stadium").GetComponent<Slider>();
        guiSlider_Setting_Stadium_TextHeader = guiSlider_Setting_Stadium.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_Stadium_TextValue = guiSlider_Setting_Stadium.transform.Find("Text_Value").GetComponent<Text>();
        // The stadium index is seeded from the settings. The header text is left as authored in
        // the scene.
        guiSlider_Setting_Stadium.value = (float)Soccer.saveSettings.setting_Stadium;
        guiSlider_Setting_Stadium_TextValue.text = guiSlider_Setting_Stadium.value.ToString();

        guiSlider_Setting_FontPrimary = guiSlider_Content.transform.Find("GUISlider_FontPrimary").GetComponent<Slider>();
        guiSlider_Setting_FontPrimary_TextHeader = guiSlider_Setting_FontPrimary.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_FontPrimary_TextValue = guiSlider_Setting_FontPrimary.transform.Find("Text_Value").GetComponent<Text>();
        // Both font sliders are forced to 0 here, the index that the font handlers map to the
        // default fonts. Fonts chosen earlier are not restored by Init.
        guiSlider_Setting_FontPrimary.value = 0.0f;
        guiSlider_Setting_FontPrimary_TextValue.text = guiSlider_Setting_FontPrimary.value.ToString();

        guiSlider_Setting_FontSecondary = guiSlider_Content.transform.Find("GUISlider_FontSecondary").GetComponent<Slider>();
        guiSlider_Setting_FontSecondary_TextHeader = guiSlider_Setting_FontSecondary.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_FontSecondary_TextValue = guiSlider_Setting_FontSecondary.transform.Find("Text_Value").GetComponent<Text>();
        guiSlider_Setting_FontSecondary.value = 0.0f;
        guiSlider_Setting_FontSecondary_TextValue.text = guiSlider_Setting_FontSecondary.value.ToString();

        guiSlider_Setting_DepthOfField = guiSlider_Content.transform.Find("GUISlider_DepthOfField").GetComponent<Slider>();
        guiSlider_Setting_DepthOfField_TextHeader = guiSlider_Setting_DepthOfField.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_DepthOfField_TextValue = guiSlider_Setting_DepthOfField.transform.Find("Text_Value").GetComponent<Text>();
        // Depth of field starts at 0, the state in which OnSlider_Set_DepthOfField turns all three
        // effects off. Init itself does not change any effect.
        guiSlider_Setting_DepthOfField.value = 0.0f;
        guiSlider_Setting_DepthOfField_TextValue.text = guiSlider_Setting_DepthOfField.value.ToString();

        guiSlider_Setting_SwipeType = guiSlider_Content.transform.Find("GUISlider_SwipeType").GetComponent<Slider>();
        guiSlider_Setting_SwipeType_TextHeader = guiSlider_Setting_SwipeType.transform.Find("Text_Header").GetComponent<Text>();
        guiSlider_Setting_SwipeType_TextValue = guiSlider_Setting_SwipeType.transform.Find("Text_Value").GetComponent<Text>();
        guiSlider_Setting_SwipeType.value = 0.0f;
        // The text is written directly because the slider starts at 0, and the handler labels
        // every value other than 1 this way.
        guiSlider_Setting_SwipeType_TextValue.text = "Distance-based";
    }

    #region GENERAL SETTINGS

    /// <summary>
    /// Writes the whole settings object to Save_Settings.path. The per-setting handlers only change
    /// Soccer.saveSettings in memory, so their changes persist only when this or another Save call
    /// runs.
    /// </summary>
    public void OnSlider_Save()
    {
        Soccer.saveSettings.Save(Save_Settings.path);
    }

    // PLAYER

    public void OnSlider_Setting_FlickSensitivity(float value)
    {
        Soccer.saveSettings.setting_FlickSensitivity = value / 10.0f; // convert 0-10 range to 0-1 range
        // The text shows the stored fraction, not the slider position. For example, slider 7
        // stores 0.7 and shows "0.7".
        guiSlider_Setting_FlickSensitivity_TextValue.text = Soccer.saveSettings.setting_FlickSensitivity.ToString();
    }

    public void OnSlider_Setting_BallCurl(float value)
    {
        Soccer.saveSettings.setting_BallCurl = value / 10.0f; // convert 0-10 range to 0-1 range
        // This follows the same pattern as flick sensitivity: the value is stored in memory and
        // not saved here.
        guiSlider_Setting_BallCurl_TextValue.text = Soccer.saveSettings.setting_BallCurl.ToString();
    }

    #endregion

    #region DEVELOPER SETTINGS

    // GENERAL

    public void OnSlider_Setting_ColorScheme(float value)
    {
        // Slider events can repeat with the same value, for example while dragging or when Init
        // seeds the slider. Comparing the truncated value against the saved one means colorScheme
        // runs only on a real change. The text is refreshed either way, so it always matches the
        // stored integer.
        if ((int)value != Soccer.saveSettings.setting_ColorScheme)
        {
            Soccer.saveSettings.setting_ColorScheme = (int)value;
            GUI_Manager.guiScript.colorScheme();
        }

        guiSlider_Setting_ColorScheme_TextValue.text = Soccer.saveSettings.setting_ColorScheme.ToString();
    }

    /// <summary>
    /// This does not update the text itself, because SetDrawQuality ends by syncing both the slider
    /// and its text. Game_Quality.stop is set only when the tier really changes.
    /// </summary>
    public void OnSlider_Setting_DrawQuality(float value)
    {
        if ((int)value != Soccer.saveSettings.setting_DrawQuality)
        {
            Soccer.saveSettings.setting_DrawQuality = (int)value;
            SetDrawQuality();
            Game_Quality.stop = true;
        }
    }

    /// <summary>
    /// Applies a quality tier from the saved setting. Tier 0 or below is the minimum and tier 5 or
    /// above is the maximum, so out-of-range values fall into the edge tiers rather than being
    /// skipped. Each tier sets the same group of scene flags and objects, so switching tiers fully
    /// overwrites the previous one. The method then re-applies the camera and post effects and
    /// re-syncs the slider.
    /// </summary>
    public static void SetDrawQuality()
    {
        // Unity's quality level is applied first, so the per-tier changes below, such as
        // antiAliasing in tiers 4 and 5, override that level's defaults. Tiers 0 to 3 keep
        // whatever antiAliasing the quality level sets.
        QualitySettings.SetQualityLevel(Soccer.saveSettings.setting_DrawQuality, true);

        // MINIMUM - EXTREMELY LOW QUALITY

        if (Soccer.saveSettings.setting_DrawQuality <= 0)
        {
            // Only the minimum tier hides the player meshes, the whole stadium and the goal nets.
            // Every higher tier passes false or true to show them again.
            Soccer.HideAllPlayersMesh(true);
            Soccer.Sun.shadows = LightShadows.None;
            Soccer.Moon.shadows = LightShadows.None;
            Soccer.debugAffectShadows = false;
            Soccer.debugPlayerShadows = false;
            Soccer.fakePlayerShadows = false;
            Team.DrawShortsBoots(false);
            GUI_Manager.guiVignette.enabled = false;
            Soccer.Soccer_Lines_Sprite.sprite = Soccer.soccer.Pitch_Low;
            Soccer.Soccer_Grass_Sprite.color = Game_GlobalVar.GrassColor;
            Soccer.Soccer_Lines_Sprite.color = Game_GlobalVar.LinesColor;
            // The low pitch sprite is drawn at eight times the stored base scale in x and y, with
            // z unchanged. For example, a base of (1, 1, 1) becomes (8, 8, 1). Tiers 2 and up
            // restore the base scale exactly.
            Vector3 pitchLinesScaleNew = new Vector3(Soccer.Soccer_Lines_Sprite_Scale.x * 8.0f, Soccer.Soccer_Lines_Sprite_Scale.y * 8.0f, Soccer.Soccer_Lines_Sprite_Scale.z);
            Soccer.Soccer_Lines_Sprite.transform.localScale = pitchLinesScaleNew;
            Game_GlobalFunc.showStadium(false);
            Soccer.Water_LowPoly.SetActive(false);
            Soccer.Water_LowPoly_Static.SetActive(false);
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_01, false, "Net");
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_02, false, "Net");
            // With both surroundings off, SetDrawSurroundings also deactivates the moving and
            // terrain objects and returns before any material work.
            SetDrawSurroundings(false, false, false);
        }

        // LOW

        else if (Soccer.saveSettings.setting_DrawQuality == 1)
        {
            // The low tier matches the minimum tier except that players, the stadium and the goal
            // nets are shown.
            Soccer.HideAllPlayersMesh(false);
            Soccer.Sun.shadows = LightShadows.None;
            Soccer.Moon.shadows = LightShadows.None;
            Soccer.debugAffectShadows = false;
            Soccer.debugPlayerShadows = false;
            Soccer.fakePlayerShadows = false;
            Team.DrawShortsBoots(false);
            GUI_Manager.guiVignette.enabled = false;
            Soccer.Soccer_Lines_Sprite.sprite = Soccer.soccer.Pitch_Low;
            Soccer.Soccer_Grass_Sprite.color = Game_GlobalVar.GrassColor;
            Soccer.Soccer_Lines_Sprite.color = Game_GlobalVar.LinesColor;
            Vector3 pitchLinesScaleNew = new Vector3(Soccer.Soccer_Lines_Sprite_Scale.x * 8.0f, Soccer.Soccer_Lines_Sprite_Scale.y * 8.0f, Soccer.Soccer_Lines_Sprite_Scale.z);
            Soccer.Soccer_Lines_Sprite.transform.localScale = pitchLinesScaleNew;
            Game_GlobalFunc.showStadium(true);
            Soccer.Water_LowPoly.SetActive(false);
            Soccer.Water_LowPoly_Static.SetActive(false);
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_01, true, "Net");
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_02, true, "Net");
            SetDrawSurroundings(false, false, false);
        }

        // MEDIUM

        else if (Soccer.saveSettings.setting_DrawQuality == 2)
        {
            Soccer.HideAllPlayersMesh(false);
            Soccer.Sun.shadows = LightShadows.None;
            Soccer.Moon.shadows = LightShadows.None;
            Soccer.debugAffectShadows = false;
            Soccer.debugPlayerShadows = false;
            Soccer.fakePlayerShadows = false;
            Team.DrawShortsBoots(false);
            GUI_Manager.guiVignette.enabled = false;
            // From medium upward the pitch uses the high sprite at its base scale. Grass and lines
            // keep their global RGB colors but get alphas of 0.625 and 0.75.
            Soccer.Soccer_Lines_Sprite.sprite = Soccer.soccer.Pitch_High;
            Soccer.Soccer_Grass_Sprite.color = new Color(Game_GlobalVar.GrassColor.r, Game_GlobalVar.GrassColor.g, Game_GlobalVar.GrassColor.b, 0.625f);
            Soccer.Soccer_Lines_Sprite.color = new Color(Game_GlobalVar.LinesColor.r, Game_GlobalVar.LinesColor.g, Game_GlobalVar.LinesColor.b, 0.75f);
            Soccer.Soccer_Lines_Sprite.transform.localScale = Soccer.Soccer_Lines_Sprite_Scale;
            Game_GlobalFunc.showStadium(true);
            Soccer.Water_LowPoly.SetActive(false);
            // Medium turns on the static water and only the first surroundings set, which is
            // textured. The third argument chooses textured materials over the sun-dependent ones.
            Soccer.Water_LowPoly_Static.SetActive(true);
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_01, true, "Net");
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_02, true, "Net");
            SetDrawSurroundings(true, false, true);
        }

        // HIGH

        else if (Soccer.saveSettings.setting_DrawQuality == 3)
        {
            Soccer.HideAllPlayersMesh(false);
            Soccer.Sun.shadows = LightShadows.None;
            Soccer.Moon.shadows = LightShadows.None;
            Soccer.debugAffectShadows = false;
            Soccer.debugPlayerShadows = false;
            // High differs from medium in four ways: fake player shadows, shorts and boots, the
            // vignette, and the second surroundings set are all turned on.
            Soccer.fakePlayerShadows = true;
            Team.DrawShortsBoots(true);
            GUI_Manager.guiVignette.enabled = true;
            Soccer.Soccer_Lines_Sprite.sprite = Soccer.soccer.Pitch_High;
            Soccer.Soccer_Grass_Sprite.color = new Color(Game_GlobalVar.GrassColor.r, Game_GlobalVar.GrassColor.g, Game_GlobalVar.GrassColor.b, 0.625f);
            Soccer.Soccer_Lines_Sprite.color = new Color(Game_GlobalVar.LinesColor.r, Game_GlobalVar.LinesColor.g, Game_GlobalVar.LinesColor.b, 0.75f);
            Soccer.Soccer_Lines_Sprite.transform.localScale = Soccer.Soccer_Lines_Sprite_Scale;
            Game_GlobalFunc.showStadium(true);
            Soccer.Water_LowPoly.SetActive(false);
            Soccer.Water_LowPoly_Static.SetActive(true);
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_01, true, "Net");
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_02, true, "Net");
            SetDrawSurroundings(true, true, true);
        }

        // ULTRA

        else if (Soccer.saveSettings.setting_DrawQuality == 4)
        {
            Soccer.HideAllPlayersMesh(false);
            // Ultra adds hard shadows on both the sun and moon lights, sets debugAffectShadows,
            // and sets antiAliasing to 2 after the quality level has been applied.
            Soccer.Sun.shadows = LightShadows.Hard;
            Soccer.Moon.shadows = LightShadows.Hard;
            Soccer.debugAffectShadows = true;
            Soccer.debugPlayerShadows = false;
            Soccer.fakePlayerShadows = true;
            Team.DrawShortsBoots(true);
            GUI_Manager.guiVignette.enabled = true;
            Soccer.Soccer_Lines_Sprite.sprite = Soccer.soccer.Pitch_High;
            Soccer.Soccer_Grass_Sprite.color = new Color(Game_GlobalVar.GrassColor.r, Game_GlobalVar.GrassColor.g, Game_GlobalVar.GrassColor.b, 0.625f);
            Soccer.Soccer_Lines_Sprite.color = new Color(Game_GlobalVar.LinesColor.r, Game_GlobalVar.LinesColor.g, Game_GlobalVar.LinesColor.b, 0.75f);
            Soccer.Soccer_Lines_Sprite.transform.localScale = Soccer.Soccer_Lines_Sprite_Scale;
            Game_GlobalFunc.showStadium(true);
            Soccer.Water_LowPoly.SetActive(false);
            Soccer.Water_LowPoly_Static.SetActive(true);
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_01, true, "Net");
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_02, true, "Net");
            SetDrawSurroundings(true, true, true);
            QualitySettings.antiAliasing = 2;
        }

        // MAXIMUM

        else if (Soccer.saveSettings.setting_DrawQuality >= 5)
        {
            // Maximum sets debugPlayerShadows and clears fakePlayerShadows. It activates
            // Water_LowPoly instead of the static water, the reverse of tiers 2 to 4, and raises
            // antiAliasing to 4.
            Soccer.HideAllPlayersMesh(false);
            Soccer.Sun.shadows = LightShadows.Hard;
            Soccer.Moon.shadows = LightShadows.Hard;
            Soccer.debugAffectShadows = true;
            Soccer.debugPlayerShadows = true;
            Soccer.fakePlayerShadows = false;
            Team.DrawShortsBoots(true);
            GUI_Manager.guiVignette.enabled = true;
            Soccer.Soccer_Lines_Sprite.sprite = Soccer.soccer.Pitch_High;
            Soccer.Soccer_Grass_Sprite.color = new Color(Game_GlobalVar.GrassColor.r, Game_GlobalVar.GrassColor.g, Game_GlobalVar.GrassColor.b, 0.625f);
            Soccer.Soccer_Lines_Sprite.color = new Color(Game_GlobalVar.LinesColor.r, Game_GlobalVar.LinesColor.g, Game_GlobalVar.LinesColor.b, 0.75f);
            Soccer.Soccer_Lines_Sprite.transform.localScale = Soccer.Soccer_Lines_Sprite_Scale;
            Game_GlobalFunc.showStadium(true);
            Soccer.Water_LowPoly.SetActive(true);
            Soccer.Water_LowPoly_Static.SetActive(false);
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_01, true, "Net");
            Game_GlobalFunc.setChildRenderers(Soccer.Goal_02, true, "Net");
            SetDrawSurroundings(true, true, true);
            QualitySettings.antiAliasing = 4;
        }

        // SetCamera is passed false so it does not call SetDrawQuality again, which would recurse
        // without end. It runs after the tier's showStadium call, so it can hide the stadium
        // sections facing the chosen camera on top of the tier's visibility.
        SetCamera(false);
        SetCameraEffects();

        // Setting the slider raises onValueChanged if the position differs. The handler then finds
        // the value equal to the saved one and does nothing, so this sync cannot re-trigger
        // SetDrawQuality.
        guiSlider_Setting_DrawQuality.value = (float)Soccer.saveSettings.setting_DrawQuality;
        guiSlider_Setting_DrawQuality_TextValue.text = Soccer.saveSettings.setting_DrawQuality.ToString();
    }

    public static void SetCameraEffects()
    {
        // Tiers up to 4 turn off all five post effects. Tier 5 and above turns on only chromatic
        // aberration, sun shafts and tilt shift, and leaves DOF and SSAO as they were. Each effect
        // is null-checked, so any missing one is simply skipped.
        if (Soccer.saveSettings.setting_DrawQuality <= 4)
        {
            if (Soccer.effectChromaticAberration != null)
            {
                Soccer.effectChromaticAberration.enabled = false;
            }

            if (Soccer.effectSunShafts != null)
            {
                Soccer.effectSunShafts.enabled = false;
            }

            if (Soccer.effectTiltShift != null)
            {
                Soccer.effectTiltShift.enabled = false;
            }

            if (Soccer.effectDOF != null)
            {
                Soccer.effectDOF.enabled = false;
            }

            if (Soccer.effectSSAO != null)
            {
                Soccer.effectSSAO.enabled = false;
            }
        } else
        {
            if (Soccer.effectChromaticAberration != null)
            {
                Soccer.effectChromaticAberration.enabled = true;
            }

            if (Soccer.effectSunShafts != null)
            {
                Soccer.effectSunShafts.enabled = true;
            }

            if (Soccer.effectTiltShift != null)
            {
                Soccer.effectTiltShift.enabled = true;
            }
        }

        // Camera.main is the camera tagged MainCamera and is null when none is, so this line needs
        // such a camera in the scene. OnSlider_Set_DepthOfField toggles tilt shift and DOF too, so
        // whichever of the two runs last decides those effects.
        Camera.main.depthTextureMode = DepthTextureMode.None;
    }

    /// <summary>
    /// The first flag drives surroundings_01 along with the moving and terrain objects, the second
    /// drives surroundings_02, and the third chooses the material set. SetActive is called only
    /// when the state differs, which avoids redundant activation calls.
    /// </summary>
    public static void SetDrawSurroundings(bool setActive_01, bool setActive_02, bool setTexture)
    {
        if (Soccer.surroundings_01.activeSelf != setActive_01) Soccer.surroundings_01.SetActive(setActive_01);
        if (Soccer.surroundings_02.activeSelf != setActive_02) Soccer.surroundings_02.SetActive(setActive_02);
        if (Soccer.moving.activeSelf != setActive_01) Soccer.moving.SetActive(setActive_01);
        if (Soccer.terrain.activeSelf != setActive_01) Soccer.terrain.SetActive(setActive_01);

        // When both sets are off, no materials are assigned, so the next call that turns them on
        // picks materials for the current sun color and color scheme.
        if (!setActive_01 && !setActive_02)
        {
            return;
        }

        // Without textures, the material choice depends on the sun color. The NoLight materials
        // are used when the sun is not pure white, and the NoTexture materials when it is, so a
        // sun color change needs another call to update them.
        if (!setTexture)
        {
            // with lighting

            if (Soccer.Sun.color != Color.white)
            {
                Soccer.surroundings_01_renderer.materials = Soccer.surroundings_01_mat_NoLight;
                Soccer.surroundings_02_renderer.materials = Soccer.surroundings_02_mat_NoLight;
            }

            // without lighting

            else
            {
                Soccer.surroundings_01_renderer.materials = Soccer.surroundings_01_mat_NoTexture;
                Soccer.surroundings_02_renderer.materials = Soccer.surroundings_02_mat_NoTexture;
            }

            // moving objects - with lighting

            for (int i = 0; i < Soccer.moving_renderers.Count; i++)
            {
                if (Soccer.Sun.color != Color.white)
                {
                    if (Soccer.moving_renderers[i].material != Soccer.soccer.mat_NoLight)
                    {
                        Soccer.moving_renderers[i].material = Soccer.soccer.mat_NoLight;
                    }
                }
                else
                {
                    if (Soccer.moving_renderers[i].material != Soccer.soccer.mat_NoTexture)
                    {
                        Soccer.moving_renderers[i].material = Soccer.soccer.mat_NoTexture;
                    }
                }
            }

            // terrain - with lighting

            for (int i = 0; i < Soccer.terrain_renderers.Count; i++)
            {
                if (Soccer.Sun.color != Color.white)
                {
                    if (Soccer.terrain_renderers[i].material != Soccer.soccer.mat_NoLight)
                    {
                        Soccer.terrain_renderers[i].material = Soccer.soccer.mat_NoLight;
                    }
                }
                else
                {
                    if (Soccer.terrain_renderers[i].material != Soccer.soccer.mat_NoTexture)
                    {
                        Soccer.terrain_renderers[i].material = Soccer.soccer.mat_NoTexture;
                    }
                }
            }
        }
        else
        {
            // stadiums

            if (GUI_Manager.getColorScheme() == g_ColorScheme.CLEAN)
            {
                Soccer.surroundings_01_renderer.materials = Soccer.surroundings_01_mat_NoTexture;
                Soccer.surroundings_02_renderer.materials = Soccer.surroundings_02_mat_NoTexture;
            } else
            {
                Soccer.surroundings_01_renderer.materials = Soccer.surroundings_01_mat_defaultArray;
                Soccer.surroundings_02_renderer.materials = Soccer.surroundings_02_mat_defaultArray;
            }

            // moving objects - with lighting

            for (int i = 0; i < Soccer.moving_renderers.Count; i++)
            {
                if (GUI_Manager.getColorScheme() == g_ColorScheme.CLEAN)
                {
                    if (Soccer.moving_renderers[i].material != Soccer.soccer.mat_NoTexture)
                    {
                        Soccer.moving_renderers[i].material = Soccer.soccer.mat_NoTexture;
                    }
                }
                else
                {
                    // moving_mat_default and terrain_mat_default are indexed in step with their
                    // renderer lists. They must have at least as many entries, in the same order,
                    // or the wrong material is used or the index goes out of range.
                    if (Soccer.moving_renderers[i].material != Soccer.moving_mat_default[i])
                    {
                        Soccer.moving_renderers[i].material = Soccer.moving_mat_default[i];
                    }
                }
            }

            // terrain - with lighting

            for (int i = 0; i < Soccer.terrain_renderers.Count; i++)
            {
                if (GUI_Manager.getColorScheme() == g_ColorScheme.CLEAN)
                {
                    if (Soccer.terrain_renderers[i].material != Soccer.soccer.mat_NoTexture)
                    {
                        Soccer.terrain_renderers[i].material = Soccer.soccer.mat_NoTexture;
                    }
                }
                else
                {
                    if (Soccer.terrain_renderers[i].material != Soccer.terrain_mat_default[i])
                    {
                        Soccer.terrain_renderers[i].material = Soccer.terrain_mat_default[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// This uses the same change check as the color scheme handler. SetCamera() with its default
    /// argument also re-applies draw quality, which restores stadium sections the previous camera
    /// may have hidden.
    /// </summary>
    public void OnSlider_Setting_Camera(float value)
    {
        if ((int)value != Soccer.saveSettings.setting_Camera)
        {
            Soccer.saveSettings.setting_Camera = (int)value;
            SetCamera();
        }

        guiSlider_Setting_Camera_TextValue.text = Soccer.saveSettings.setting_Camera.ToString();
    }

    /// <summary>
    /// Every camera and follower is disabled and the follow flag cleared first, so exactly one
    /// camera ends up enabled and non-follow modes leave the flag false. When setDrawQuality is
    /// true, the nested SetDrawQuality runs SetCamera(false) and selects the camera once, and this
    /// call then selects it again with the same result.
    /// </summary>
    public static void SetCamera(bool setDrawQuality = true)
    {
        Game_GlobalVar.Camera_Follow = false;

        Soccer.Object_Soccer_Camera.enabled = false;
        Soccer.Camera_Follow_Isometric.enabled = false;
        Soccer.Camera_Follow_Overhead.enabled = false;
        Soccer.Camera_Follow_Side.enabled = false;
        Soccer.Camera_Follow_Behind.enabled = false;
        Soccer.Camera_Follow_Behind_High.enabled = false;
        Soccer.Camera_Isometric.enabled = false;
        Soccer.Camera_Side.enabled = false;
        Soccer.Camera_Behind.enabled = false;
        Soccer.Camera_Corner.enabled = false;
        Soccer.Camera_World.enabled = false;
        Soccer.Camera_Follow_Retro.enabled = false;

        // With setDrawQuality false, as when called from SetDrawQuality, the stadium is not shown
        // again here. The caller's tier has already set stadium visibility.
        if (setDrawQuality)
        {
            Game_GlobalFunc.showStadium(true);
            SetDrawQuality();
        }

        // Follow modes 1, 2, 3, 4, 6 and 12 set the follow flag and pass their own number to
        // SetCameraBounds. Modes 1, 6 and 10 hide the south stadium sections and modes 4 and 5
        // hide the east ones.
        if (Soccer.saveSettings.setting_Camera == 1) // HIGH FOLLOW
        {
            Game_GlobalVar.Camera_Follow = true;
            Soccer.Camera_Follow_Behind_High.enabled = true; SetCameraBounds(1);

            // Each stadium section is null-checked because SetStadium clears these references
            // whenever the stadium setting is not 1. In that case no sections are hidden.
            if (Soccer.Stadium_South_Seating != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Seating, false, null);
            }

            if (Soccer.Stadium_South_Seats != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Seats, false, null);
            }

            if (Soccer.Stadium_South_Roof != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Roof, false, null);
            }

            if (Soccer.Stadium_South_Lights != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Lights, false, null);
            }
        } else if (Soccer.saveSettings.setting_Camera == 2) // ISOMETRIC FOLLOW
        {
            Game_GlobalVar.Camera_Follow = true;
            Soccer.Camera_Follow_Isometric.enabled = true; SetCameraBounds(2);
        } else if (Soccer.saveSettings.setting_Camera == 3) // OVERHEAD FOLLOW
        {
            Game_GlobalVar.Camera_Follow = true;
            Soccer.Camera_Follow_Overhead.enabled = true; SetCameraBounds(3);
        } else if (Soccer.saveSettings.setting_Camera == 4) // SIDE FOLLOW - SIDELINE
        {
            Game_GlobalVar.Camera_Follow = true;
            Soccer.Camera_Follow_Side.enabled = true; SetCameraBounds(4);

            if (Soccer.Stadium_East_Seating != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Seating, false, null);
            }

            if (Soccer.Stadium_East_Seats != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Seats, false, null);
            }

            if (Soccer.Stadium_East_Roof != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Roof, false, null);
            }

            if (Soccer.Stadium_East_Lights != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Lights, false, null);
            }
        } else if (Soccer.saveSettings.setting_Camera == 5) // SIDE FOLLOW - NO MOVE
        {
            // Mode 5 reuses the side follow camera with the follow flag left false and no bounds
            // set.
            Game_GlobalVar.Camera_Follow = false;
            Soccer.Camera_Follow_Side.enabled = true;

            if (Soccer.Stadium_East_Seating != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Seating, false, null);
            }

            if (Soccer.Stadium_East_Seats != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Seats, false, null);
            }

            if (Soccer.Stadium_East_Roof != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Roof, false, null);
            }

            if (Soccer.Stadium_East_Lights != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_East_Lights, false, null);
            }
        } else if (Soccer.saveSettings.setting_Camera == 6) // BEHIND FOLLOW
        {
            Game_GlobalVar.Camera_Follow = true;
            Soccer.Camera_Follow_Behind.enabled = true; SetCameraBounds(6);

            if (Soccer.Stadium_South_Seating != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Seating, false, null);
            }

            if (Soccer.Stadium_South_Seats != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Seats, false, null);
            }

            if (Soccer.Stadium_South_Roof != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Roof, false, null);
            }

            if (Soccer.Stadium_South_Lights != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Lights, false, null);
            }
        } else if (Soccer.saveSettings.setting_Camera == 7) // ISOMETRIC - PITCH
        {
            // Modes 7, 8, 9 and 11 only enable their camera and leave the follow flag false from
            // the reset above.
            Soccer.Camera_Isometric.enabled = true;
        } else if (Soccer.saveSettings.setting_Camera == 8) // SIDE - PITCH
        {
            Soccer.Camera_Side.enabled = true;
        } else if (Soccer.saveSettings.setting_Camera == 9) // BEHIND - PITCH
        {
            Soccer.Camera_Behind.enabled = true;
        } else if (Soccer.saveSettings.setting_Camera == 10) // CORNER - PITCH
        {
            Game_GlobalVar.Camera_Follow = false;
            Soccer.Camera_Corner.enabled = true;

            if (Soccer.Stadium_South_Seating != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Seating, false, null);
            }

            if (Soccer.Stadium_South_Seats != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Seats, false, null);
            }

            if (Soccer.Stadium_South_Roof != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Roof, false, null);
            }

            if (Soccer.Stadium_South_Lights != null)
            {
                Game_GlobalFunc.setChildRenderers(Soccer.Stadium_South_Lights, false, null);
            }
        } else if (Soccer.saveSettings.setting_Camera == 11) // WORLD CAMERA
        {
            Soccer.Camera_World.enabled = true;
        } else if (Soccer.saveSettings.setting_Camera == 12) // RETRO FOLLOW
        {
            Game_GlobalVar.Camera_Follow = true;
            Soccer.Camera_Follow_Retro.enabled = true; SetCameraBounds(12);
        } else // LOW FOLLOW
        {
            // Setting 0, and any value outside 1 to 12, lands here. The low camera's orthographic
            // size comes from one of two stored sizes, depending on the is_iPhoneX check.
            Soccer.Object_Soccer_Camera.enabled = true;

            if (Game_GlobalFunc.is_iPhoneX())
            {
                Soccer.Object_Soccer_Camera.orthographicSize = Soccer.Object_Soccer_Camera_OrthoSize_iPhoneX;
            } else
            {
                Soccer.Object_Soccer_Camera.orthographicSize = Soccer.Object_Soccer_Camera_OrthoSize;
            }
        }

        Camera.main.depthTextureMode = DepthTextureMode.None;
    }

    /// <summary>
    /// Insets the shared follow bounds from the pitch rectangle per camera mode.
    /// Camera_Follow_Bounds is edited field by field in place. For camera 1 with pitchBounds x −50,
    /// y −30, w 100, h 60, the result is x −40, y −5, w 80, h 40, so the top edge moves from 30 to
    /// 35 while the bottom moves in by 25.
    /// </summary>
    public static void SetCameraBounds(int camera = 0)
    {
        if (camera == 1) // BEHIND HIGH FOLLOW
        {
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x + 10.0f;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y + 25.0f;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width - 20.0f;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height - 20.0f;
        } else if (camera == 2) // ISOMETRIC FOLLOW
        {
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x + 10.0f;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y + 10.0f;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width - 20.0f;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height - 20.0f;
        }
        else if (camera == 3) // OVERHEAD FOLLOW
        {
            // The overhead bounds shrink evenly on opposite sides, 15 on each side horizontally
            // (width −30) and 20 each side vertically (height −40), keeping the rectangle
            // centered.
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x + 15.0f;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y + 20.0f;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width - 30.0f;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height - 40.0f;
        }
        else if (camera == 4) // SIDE FOLLOW - SIDELINE
        {
            // The sideline camera keeps the origin and height and only pulls the right edge in by
            // 25.
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width - 25.0f;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height;
        }
        else if (camera == 6) // BEHIND FOLLOW
        {
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x + 5.0f;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y + 5.0f;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width - 10.0f;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height - 20.0f;
        }
        else if (camera == 12) // RETRO FOLLOW
        {
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x + 10f;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y + 15f;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width - 20f;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height - 30f;
        } else
        {
            // Any camera number without its own case, including the default 0, gets the full pitch
            // rectangle.
            Soccer.Camera_Follow_Bounds.x = Football.pitchBounds.x;
            Soccer.Camera_Follow_Bounds.y = Football.pitchBounds.y;
            Soccer.Camera_Follow_Bounds.width = Football.pitchBounds.width;
            Soccer.Camera_Follow_Bounds.height = Football.pitchBounds.height;
        }
    }

    // MATCH

    public void OnSlider_Setting_MatchLength(float value)
    {
        Soccer.saveSettings.setting_MatchLength = value / 10.0f; // convert 0-10 range to 0-1 range
        // The stored value is a fraction of the slider position, so slider 4 stores 0.4 and shows
        // "0.4". It is kept in memory only until a save.
        guiSlider_Setting_MatchLength_TextValue.text = Soccer.saveSettings.setting_MatchLength.ToString();
    }

    public void OnSlider_Setting_SpeedModifier(float value)
    {
        Soccer.saveSettings.setting_SpeedModifier = value / 10.0f; // convert 0-10 range to 0-1 range
        // Speed modifier follows the same scaling, for example slider 12 stores 1.2 if the slider
        // range allows it.
        guiSlider_Setting_SpeedModifier_TextValue.text = Soccer.saveSettings.setting_SpeedModifier.ToString();
    }

    public void OnSlider_Setting_PassLength(float value)
    {
        Soccer.saveSettings.setting_PassLength = value / 10.0f; // convert 0-10 range to 0-1 range
        // Pass length and AI shooting accuracy below use the same slider-over-10 rule.
        guiSlider_Setting_PassLength_TextValue.text = Soccer.saveSettings.setting_PassLength.ToString();
    }

    public void OnSlider_Setting_AI_ShootingAccuracy(float value)
    {
        Soccer.saveSettings.setting_AI_ShootingAccuracy = value / 10.0f; // convert 0-10 range to 0-1 range
        guiSlider_Setting_AI_ShootingAccuracy_TextValue.text = Soccer.saveSettings.setting_AI_ShootingAccuracy.ToString();
    }

    public void OnSlider_Setting_AI_PracticeQuality(float value)
    {
        // The value is truncated to an integer and stored without scaling. It does not reach the
        // opponent team until OnSlider_Set_AI_PracticeQuality runs.
        Soccer.saveSettings.setting_AI_PracticeQuality = (int)value;
        guiSlider_Setting_AI_PracticeQuality_TextValue.text = Soccer.saveSettings.setting_AI_PracticeQuality.ToString();
    }

    public void OnSlider_Set_AI_PracticeQuality()
    {
        // This copies the saved quality onto the opponent team and then writes all settings to
        // disk, so it is the step that both applies and persists this setting.
        Soccer.teamOpponent.quality = (int)Soccer.saveSettings.setting_AI_PracticeQuality;
        OnSlider_Save();
    }

    public static void Set_AI_PracticeQuality_Auto()
    {
        // This re-syncs the slider and text after other code changes the saved quality. Setting
        // the slider may raise onValueChanged, which writes back the same integer.
        guiSlider_Setting_AI_PracticeQuality.value = Soccer.saveSettings.setting_AI_PracticeQuality;
        guiSlider_Setting_AI_PracticeQuality_TextValue.text = Soccer.saveSettings.setting_AI_PracticeQuality.ToString();
    }

    // EXTRA

    public void OnSlider_Setting_Language(float value)
    {
        // This only previews the language name for the slider position. Nothing is stored until
        // OnSlider_Set_Language runs.
        int languageNum = (int)value;
        guiSlider_Setting_Language_TextValue.text = Game_GlobalFunc.convertLanguageToString((g_Localization)languageNum);
    }

    public void OnSlider_Set_Language()
    {
        // Reads the slider, truncates it, stores it as the saved language and saves at once.
        // Header texts set by Init are not re-localized here.
        int languageNum = (int)guiSlider_Setting_Language.value;
        Soccer.saveSettings.setting_Language = (g_Localization)languageNum;
        Soccer.saveSettings.Save(Save_Settings.path);

        guiSlider_Setting_Language_TextValue.text = Game_GlobalFunc.convertLanguageToString(Soccer.saveSettings.setting_Language);
    }

    public void OnSlider_Setting_Screen_Resolution(float value)
    {
        // This shows the raw slider number only. The resolution changes in
        // OnSlider_Set_Screen_Resolution.
        guiSlider_Setting_Screen_Resolution_TextValue.text = value.ToString();
    }

    /// <summary>
    /// Maps the slider to eighths of the starting screen size: position v from 0 to 7 gives (v + 1)
    /// / 8, values at or below 0 give 1/8, and values of 7 or more give full size. Scaling from the
    /// starting size rather than the current one keeps repeated changes from compounding.
    /// </summary>
    public void OnSlider_Set_Screen_Resolution()
    {
        float scaleFactor = 1.0f;
        int value = (int)guiSlider_Setting_Screen_Resolution.value;

        if (value <= 0)
        {
            scaleFactor = 0.125f;
        } else if (value == 1)
        {
            scaleFactor = 0.25f;
        } else if (value == 2)
        {
            scaleFactor = 0.375f;
        } else if (value == 3)
        {
            scaleFactor = 0.5f;
        } else if (value == 4)
        {
            scaleFactor = 0.625f;
        } else if (value == 5)
        {
            scaleFactor = 0.75f;
        } else if (value == 6)
        {
            scaleFactor = 0.875f;
        } else
        {
            scaleFactor = 1.0f;
        }

        // Both dimensions are truncated to int, and fullscreen is requested. For example, 1920 ×
        // 1080 at position 2 gives 0.375, or 720 × 405.
        Screen.SetResolution((int)(Game_GlobalVar.screenWidth_init * scaleFactor), (int)(Game_GlobalVar.screenHeight_init * scaleFactor), true);
    }

    public void OnSlider_Setting_Stadium(float value)
    {
        // The same change check as the other integer sliders keeps SetStadium, which re-applies
        // draw quality and the camera, from running on repeated equal events.
        if ((int)value != Soccer.saveSettings.setting_Stadium)
        {
            Soccer.saveSettings.setting_Stadium = (int)value;
            SetStadium();
        }

        guiSlider_Setting_Stadium_TextValue.text = Soccer.saveSettings.setting_Stadium.ToString();
    }

    /// <summary>
    /// Points the shared Stadium_ references at the low-poly objects for setting 1, and clears all
    /// of them for any other value. SetCamera relies on those references to hide sections, so it
    /// runs after them with its default true, which also re-applies the draw quality tier.
    /// </summary>
    public static void SetStadium()
    {
        if (Soccer.saveSettings.setting_Stadium == 1) // LOWPOLY
        {
            Soccer.Stadium_East_Seating = Soccer.Stadium_LowPoly_East_Seating;
            Soccer.Stadium_North_Seating = Soccer.Stadium_LowPoly_North_Seating;
            Soccer.Stadium_West_Seating = Soccer.Stadium_LowPoly_West_Seating;
            Soccer.Stadium_South_Seating = Soccer.Stadium_LowPoly_South_Seating;
            Soccer.Stadium_East_Seats = Soccer.Stadium_LowPoly_East_Seats;
            Soccer.Stadium_North_Seats = Soccer.Stadium_LowPoly_North_Seats;
            Soccer.Stadium_West_Seats = Soccer.Stadium_LowPoly_West_Seats;
            Soccer.Stadium_South_Seats = Soccer.Stadium_LowPoly_South_Seats;
            Soccer.Stadium_East_Roof = Soccer.Stadium_LowPoly_East_Roof;
            Soccer.Stadium_North_Roof = Soccer.Stadium_LowPoly_North_Roof;
            Soccer.Stadium_West_Roof = Soccer.Stadium_LowPoly_West_Roof;
            Soccer.Stadium_South_Roof = Soccer.Stadium_LowPoly_South_Roof;
            Soccer.Stadium_East_Lights = Soccer.Stadium_LowPoly_East_Lights;
            Soccer.Stadium_North_Lights = Soccer.Stadium_LowPoly_North_Lights;
            Soccer.Stadium_West_Lights = Soccer.Stadium_LowPoly_West_Lights;
            Soccer.Stadium_South_Lights = Soccer.Stadium_LowPoly_South_Lights;
        } else
        {
            Soccer.Stadium_East_Seating = null;
            Soccer.Stadium_North_Seating = null;
            Soccer.Stadium_West_Seating = null;
            Soccer.Stadium_South_Seating = null;
            Soccer.Stadium_East_Seats = null;
            Soccer.Stadium_North_Seats = null;
            Soccer.Stadium_West_Seats = null;
            Soccer.Stadium_South_Seats = null;
            Soccer.Stadium_East_Roof = null;
            Soccer.Stadium_North_Roof = null;
            Soccer.Stadium_West_Roof = null;
            Soccer.Stadium_South_Roof = null;
            Soccer.Stadium_East_Lights = null;
            Soccer.Stadium_North_Lights = null;
            Soccer.Stadium_West_Lights = null;
            Soccer.Stadium_South_Lights = null;
        }

        Game_GlobalFunc.showStadium(true);
        SetCamera();
    }

    public void OnSlider_Setting_FontPrimary(float value)
    {
        // The value text shows the raw index. Fonts go to Game_GlobalVar only and are not written
        // to the saved settings.
        guiSlider_Setting_FontPrimary_TextValue.text = value.ToString();

        // Values are compared exactly as floats. Even indices pick a FontPrimary_ font and odd
        // ones pick the FontSecondary_ font of the same style. Anything below or equal to 0, above
        // 13 or fractional ends on FontPrimary_Default.
        if (value <= 0.0f) // DEFAULT
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
        } else if (value == 1.0f) // DEFAULT2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Default;
        } else if (value == 2.0f) // BLOCKY
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Blocky;
        } else if (value == 3.0f) // BLOCKY2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Blocky;
        } else if (value == 4.0f) // Passy
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Passy;
        } else if (value == 5.0f) // Passy2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Passy;
        } else if (value == 6.0f) // SPORTY
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Sporty;
        } else if (value == 7.0f) // Sporty2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Sporty;
        } else if (value == 8.0f) // PRO
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Pro;
        } else if (value == 9.0f) // Pro2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Pro;
        } else if (value == 10.0f) // JAPAN
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Japan;
        } else if (value == 11.0f) // JAPAN2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Japan;
        } else if (value == 12.0f) // PASTEL
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Pastel;
        } else if (value == 13.0f) // PASTEL2
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontSecondary_Pastel;
        } else
        {
            Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
        }
    }

    public void OnSlider_Setting_FontSecondary(float value)
    {
        // FontSecondary uses the same index table as FontPrimary, so the same position picks the
        // same font for both.
        guiSlider_Setting_FontSecondary_TextValue.text = value.ToString();

        if (value <= 0.0f) // DEFAULT
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Default;
        }
        else if (value == 1.0f) // DEFAULT2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
        }
        else if (value == 2.0f) // BLOCKY
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Blocky;
        }
        else if (value == 3.0f) // BLOCKY2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Blocky;
        }
        else if (value == 4.0f) // Passy
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Passy;
        }
        else if (value == 5.0f) // Passy2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Passy;
        }
        else if (value == 6.0f) // SPORTY
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Sporty;
        }
        else if (value == 7.0f) // Sporty2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Sporty;
        }
        else if (value == 8.0f) // PRO
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Pro;
        }
        else if (value == 9.0f) // Pro2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Pro;
        }
        else if (value == 10.0f) // JAPAN
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Japan;
        }
        else if (value == 11.0f) // JAPAN2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Japan;
        }
        else if (value == 12.0f) // PASTEL
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Pastel;
        }
        else if (value == 13.0f) // PASTEL2
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Pastel;
        }
        else
        {
            Game_GlobalVar.FontSecondary = Game_GlobalVar.FontPrimary_Default;
        }
    }

    public void OnSlider_Setting_DepthOfField(float value)
    {
        // This previews the number only. The effects change in OnSlider_Set_DepthOfField.
        guiSlider_Setting_DepthOfField_TextValue.text = value.ToString();
    }

    public void OnSlider_Set_DepthOfField()
    {
        // Position 1 enables only tilt shift, 2 only the deprecated DOF, and 3 only DOF. Any other
        // value turns all three off, so at most one is ever enabled by this method.
        int value = (int)guiSlider_Setting_DepthOfField.value;

        if (value == 1)
        {
            OnSlider_SetDOF(true, false, false);
        } else if (value == 2)
        {
            OnSlider_SetDOF(false, false, true);
        } else if (value == 3)
        {
            OnSlider_SetDOF(false, true, false);
        } else
        {
            OnSlider_SetDOF(false, false, false);
        }
    }

    /// <summary>
    /// Each effect is assigned only if it exists, so missing components are skipped.
    /// SetCameraEffects can later override tilt shift and DOF when draw quality is re-applied.
    /// </summary>
    public void OnSlider_SetDOF(bool tiltShift, bool DOF, bool DOF_deprecated)
    {
        if (Soccer.effectTiltShift != null)
        {
            Soccer.effectTiltShift.enabled = tiltShift;
        }

        if (Soccer.effectDOF != null)
        {
            Soccer.effectDOF.enabled = DOF;
        }

        if (Soccer.effectDOF_deprecated != null)
        {
            Soccer.effectDOF_deprecated.enabled = DOF_deprecated;
        }
    }

    public void OnSlider_Setting_SwipeType(float value)
    {
        // The label comes from an exact float test against 1. Every other position, including
        // fractional ones, shows distance-based.
        if (value == 1.0f)
        {
            guiSlider_Setting_SwipeType_TextValue.text = "Speed-based";
        } else
        {
            guiSlider_Setting_SwipeType_TextValue.text = "Distance-based";
        }

        // The stored swipe type is the truncated slider value, for example 1.0 gives 1. It goes to
        // Game_GlobalVar only and is not saved.
        Game_GlobalVar.swipeType = (int)value;
    }

    #endregion
}
