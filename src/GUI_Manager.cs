using System.Reflection;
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

    /// <summary>
    /// Fills the scene references of GUI_Manager_SceneReferences.cs. It must run before Soccer's BEGIN_END
    /// (screens_Off/bars_Off) deactivates the screens, as GameObject.Find misses inactive objects,
    /// and before Tutorial_Manager.Start, which reads the tutorial screens.
    /// </summary>
    void Start()
    {
        guiScript = this;

        // Every still unset component or object field is found by its object name (sceneName).
        // The rows' click fields are set by the row scripts.
        foreach (FieldInfo field in typeof(GUI_Manager).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            bool isObject = field.FieldType == typeof(GameObject);
            if ((!isObject && !typeof(Component).IsAssignableFrom(field.FieldType)) || field.GetValue(null) != null
                || field.Name.StartsWith("RowSquad"))
            {
                continue;
            }
            GameObject sceneObject = GameObject.Find(sceneName(field.Name));
            field.SetValue(null, isObject ? (object)sceneObject : sceneObject.GetComponent(field.FieldType));
        }

        // Indexed buttons are the children Button_01, Button_02, ... (as many as the code indexes:
        // leagues 1-5, teams up to the largest league). The shop buttons are found by identifier.
        gui_Screen_ChooseTeam_Country_Buttons = childButtons(gui_Screen_ChooseTeam_Country, 7);
        gui_Screen_ChooseTeam_League_Buttons = childButtons(gui_Screen_ChooseTeam_League, 5);
        gui_Screen_ChooseTeam_Team_Buttons = childButtons(gui_Screen_ChooseTeam_Team, 24);
        gui_Formation_Buttons = gui_Bar_Formation.GetComponentsInChildren<GUIButton_Script>(true);
        gui_Practice_Type_Buttons = gui_Screen_Practice_Type.GetComponentsInChildren<GUIButton_Script>(true);
        gui_Practice_Debug_Buttons = gui_Screen_Practice_Debug.GetComponentsInChildren<GUIButton_Script>(true);

        string[] shopIDs = { "CashMillionTen", "CashMillionHundred", "RemoveAds", "England", "Spain", "Germany", "Italy", "France", "USA", "China" };
        gui_Shop_Buttons = new GUIButton_Script[shopIDs.Length];
        for (int i = 0; i < shopIDs.Length; i++)
        {
            gui_Shop_Buttons[i] = gui_Screen_Shop.transform.Find("Button_" + shopIDs[i]).GetComponent<GUIButton_Script>();
            gui_Shop_Buttons[i].identifier = shopIDs[i];
        }

        // Starting anchors and colours; the notched-screen anchors keep the same values.
        gui_Bar_Player_Text_AnchorMin = gui_Bar_Player_Text_AnchorMin_iPhoneX = gui_Bar_Player_Text.rectTransform.anchorMin;
        gui_Bar_Player_Text_AnchorMax = gui_Bar_Player_Text_AnchorMax_iPhoneX = gui_Bar_Player_Text.rectTransform.anchorMax;
        Message_Tip_AnchorMin = Message_Tip_AnchorMin_iPhoneX = Message_Tip.rectTransform.anchorMin;
        Message_Tip_AnchorMax = Message_Tip_AnchorMax_iPhoneX = Message_Tip.rectTransform.anchorMax;
        gui_Screen_Practice_Choose_AnchorMin = gui_Screen_Practice_Choose_AnchorMin_iPhoneX = gui_Screen_Practice_Choose.rectTransform.anchorMin;
        gui_Screen_Practice_Choose_AnchorMax = gui_Screen_Practice_Choose_AnchorMax_iPhoneX = gui_Screen_Practice_Choose.rectTransform.anchorMax;
        Scoreboard_AnchorMin_y = Scoreboard_AnchorMin_y_iPhoneX = Score_Home_text.rectTransform.anchorMin.y;
        Scoreboard_AnchorMax_y = Scoreboard_AnchorMax_y_iPhoneX = Score_Home_text.rectTransform.anchorMax.y;
        guiVignette_alpha_init = guiVignette.color;
        guiVignette_Morale_alpha_init = guiVignette_Morale_Player.color;

        // One line per slot of the 11-slot tactic arrays.
        gui_Tactics_Lines = new ShapeDashed_Script[11];
        init_Tactics_Lines();

        // The list screens' rows are their children Row_01, Row_02, ..., numbered as their arrays
        // index them (index 0 unused); each row registers itself by rowNumber in its Start.
        for (int i = 1; i < gui_Screen_FixturesRow.Length; i++)
        {
            childRow<Row_Fixture_Script>(gui_Screen_Fixtures, i).rowNumber = i;
        }
        for (int i = 1; i < gui_Screen_TableRow.Length; i++)
        {
            childRow<Row_Table_Script>(gui_Screen_Table, i).rowNumber = i;
        }
        for (int i = 1; i < gui_Row_Squad_List.Length; i++)
        {
            childRow<Row_Squad_Script>(gui_Screen_Squad, i).rowNumber = i;
        }
        for (int i = 1; i < gui_Row_Squad_RatingsList.Length; i++)
        {
            childRow<Row_Squad_Ratings_Script>(gui_Screen_Squad_Ratings, i).rowNumber = i;
        }
        for (int i = 1; i < gui_Row_Transfers_List.Length; i++)
        {
            childRow<Row_Transfers_Script>(gui_Screen_Transfers, i).rowNumber = i;
        }
    }

    /// <summary>
    /// Object name of a field: gui_X is "X", guiBarX is "Bar_X", guiVignetteX is "VignetteX", other
    /// names as they are; a ..._Move or ..._Font component sits on the object without the suffix.
    /// </summary>
    static string sceneName(string field)
    {
        if (field.EndsWith("_Move") || field.EndsWith("_Font"))
        {
            field = field.Substring(0, field.Length - 5);
        }
        if (field.StartsWith("gui_"))
        {
            return field.Substring(4);
        }
        if (field.StartsWith("guiBar"))
        {
            return "Bar_" + field.Substring(6);
        }
        if (field.StartsWith("guiVignette"))
        {
            return field.Substring(3);
        }
        return field;
    }

    static T childRow<T>(Image screen, int number) where T : Component
    {
        return screen.transform.Find("Row_" + number.ToString("00")).GetComponent<T>();
    }

    static GUIButton_Script[] childButtons(Image parent, int count)
    {
        GUIButton_Script[] buttons = new GUIButton_Script[count];
        for (int i = 0; i < count; i++)
        {
            buttons[i] = parent.transform.Find("Button_" + (i + 1).ToString("00")).GetComponent<GUIButton_Script>();
        }
        return buttons;
    }
}
