/*
 * Holds the game's screen references (images, texts, buttons, bars, moves, fades, scroll bars) and
 * a few choice and layout values as static fields that any script can read through the class name.
 * The ability icon sprites are the only instance fields, so a scene supplies them per object, and
 * guiScript gives static code a way back to that object. In the host's scene 1, Scene.Blank fills
 * exactly those instance Sprite fields, because its reflection asks for instance fields only, and
 * Scene.Serialized likewise skips every static field here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references and screen state. Start (GUI_Manager.cs) fills the component fields from the
/// scene objects named after them; the icon sprites are set in the inspector.
/// </summary>
public partial class GUI_Manager : MonoBehaviour
{
    /// <summary>
    /// Being static, this belongs to the class rather than to any object, so its value survives
    /// when a scene load destroys the roots; it is null until first assigned.
    /// </summary>
    public static GUI_Manager guiScript;

    // Ability icons, read through guiScript by Abilities.getAbilityIcon.
    public Sprite icon_Attribute_Goalkeeping, icon_Attribute_Tackling, icon_Attribute_Passing, icon_Attribute_Shooting,
        icon_Attribute_Strength, icon_Attribute_Dribbling, icon_Attribute_Skill, icon_Attribute_Speed;
    /// <summary>
    /// The host's Scene.Blank sets each public instance Sprite field to a new Sprite named after
    /// the field, so for example icon_Abilities_Cash gets a sprite named "icon_Abilities_Cash".
    /// </summary>
    public Sprite icon_Abilities_Cash, icon_Abilities_Player, icon_Abilities_Age, icon_Abilities_Ball, icon_Abilities_Fire;
    /// <summary>
    /// The Blocky set matches the plain set field for field, with eight attribute icons and five
    /// ability icons in each.
    /// </summary>
    public Sprite iconBlocky_Attribute_Goalkeeping, iconBlocky_Attribute_Tackling, iconBlocky_Attribute_Passing, iconBlocky_Attribute_Shooting,
        iconBlocky_Attribute_Strength, iconBlocky_Attribute_Dribbling, iconBlocky_Attribute_Skill, iconBlocky_Attribute_Speed;
    public Sprite iconBlocky_Abilities_Cash, iconBlocky_Abilities_Player, iconBlocky_Abilities_Age, iconBlocky_Abilities_Ball, iconBlocky_Abilities_Fire;

    // Bars
    public static Image gui_Bar_Formation, gui_Bar_Player, gui_Bar_Player_Name, gui_Bar_Player_Quality,
        guiBarBottom, guiBarCash, guiBarScoreboard, guiBarSettings, guiBarSide, guiBarTop;
    /// <summary>
    /// None of these static fields get a value from the host's object set-up, since
    /// Scene.Serialized and Scene.Blank read instance fields only; references start null and value
    /// types start at zero.
    /// </summary>
    public static GUIBar_Star_Script gui_BarStar_Away, gui_BarStar_Home, gui_BarStar_Squad, gui_BarStar_SquadRatings, gui_BarStar_Player_Quality;
    public static GUIButton_Script gui_Bar_Player_Transfer, guiBarSettings_AltPlayerColors, guiBarSettings_Music, guiBarSettings_SFX;
    /// <summary>
    /// The normal and _iPhoneX anchor pairs are kept side by side; as Vector2 values they are (0,
    /// 0) until assigned, not null.
    /// </summary>
    public static Vector2 gui_Bar_Player_Text_AnchorMax, gui_Bar_Player_Text_AnchorMax_iPhoneX, gui_Bar_Player_Text_AnchorMin, gui_Bar_Player_Text_AnchorMin_iPhoneX;
    public static GUIMove_Script guiBarSettings_Move, guiBarSide_Move;
    public static Text gui_Bar_Player_Text;

    // Buttons
    public static GUIButton_Script gui_Button_BarBottom_Club, gui_Button_BarBottom_Match, gui_Button_BarBottom_Squad,
        gui_Button_BarBottom_Tactics, gui_Button_BarBottom_Transfers, gui_Button_BarTop_Settings, gui_Button_BarTop_Side,
        gui_Button_Facebook, gui_Button_Help, gui_Button_Share, gui_Button_Shop, gui_Button_Twitter;

    // Messages and dialogs
    public static Image Button_Continue, Button_Continue_High, Button_Continue_Tutorial, gui_Message_Bottom, gui_Message_Top,
        GUIDialogBox_Ads, GUIDialogBox_Purchase, GUIDialogBox_Quit, GUIDialogBox_Restart, GUIDialogBox_Transfers,
        Message_Achievement, Message_HalfTime, Message_Match, Message_NoClear, Message_Score, Message_Scorer, Message_Tip,
        Message_Wait, Message_Warning, Message_MP_Join, Message_MP_Wait, Message_MP_WifiOnly, Message_NoClear_Cash,
        Message_Score_Container, RateApp_DialogBox;
    /// <summary>
    /// Scene.Frame in the host tests Message_Match_Move for null every frame, so it does nothing
    /// for the match message until this static is filled, and from then on it sets callbackOnExit
    /// to true each frame.
    /// </summary>
    public static GUIMove_Script Button_Continue_High_Move, Button_Continue_Move, Button_Continue_Tutorial_Move,
        GUIDialogBox_Purchase_Move, GUIDialogBox_Quit_Move, Message_Achievement_Move, Message_HalfTime_Move, Message_Match_Move,
        Message_MP_Join_Move, Message_MP_Wait_Move, Message_MP_WifiOnly_Move, Message_NoClear_Cash_Move, Message_NoClear_Move,
        Message_Scorer_Move, Message_Tip_Move, Message_Wait_Move, Message_Warning_Move, RateApp_DialogBox_Move;
    public static Text gui_Message_Bottom_Text, gui_Message_Top_MatchBonusCash_Text, Message_Achievement_Text_01,
        Message_Achievement_Text_02, Message_Achievement_Text_03, Message_Assister_Text, Message_HalfTime_Text, Message_Match_Text,
        Message_NoClear_Cash_Text, Message_NoClear_Cash_TextCash, Message_NoClear_Text, Message_Scorer_Text, Message_Tip_Text_01,
        Message_Tip_Text_02, Message_Wait_Text, Message_Warning_Text;
    public static GUISwap_Script Emoji_Cheeky, Emoji_Happy, Emoji_Sad, Emoji_Shades, Emoji_Sunglasses;
    public static Vector2 Message_Tip_AnchorMax, Message_Tip_AnchorMin, Message_Tip_AnchorMax_iPhoneX, Message_Tip_AnchorMin_iPhoneX;
    /// <summary>
    /// These two strings default to null rather than "", since the empty-string fill of
    /// Scene.Serialized applies to instance fields only.
    /// </summary>
    public static string Message_Assister_String, Message_Scorer_String;
    public static GameObject Button_Continue_Screen;
    public static ParticleSystem gui_Message_Bottom_ParticleSystem;
    public static GUIFont_Script gui_Message_Bottom_Text_Font;
    public static Game_GlobalFunc.Lerp gui_Message_Top_MatchBonusCash;

    // Scoreboard
    public static Text Cash_text, Score_Away_text, Score_Home_text, Score_TeamAway_text, Score_TeamHome_text, Time_played_text;
    /// <summary>
    /// Only the y components of the scoreboard anchors are kept, as floats, with the same normal
    /// and _iPhoneX split that the Vector2 anchor pairs use.
    /// </summary>
    public static float Scoreboard_AnchorMax_y, Scoreboard_AnchorMax_y_iPhoneX, Scoreboard_AnchorMin_y, Scoreboard_AnchorMin_y_iPhoneX;
    /// <summary>
    /// A static int, so it starts at 0 and keeps its value across scene loads until it is written
    /// again.
    /// </summary>
    public static int Cash_text_prev;

    // Vignettes
    public static RawImage guiVignette, guiVignette_Morale_Opponent, guiVignette_Morale_Player;
    /// <summary>
    /// As static Color fields these start as (0, 0, 0, 0), fully transparent, until assigned.
    /// </summary>
    public static Color guiVignette_alpha_init, guiVignette_Morale_alpha_init;

    // Choose-team screen
    public static Image gui_Screen_ChooseTeam, gui_Screen_ChooseTeam_Back, gui_Screen_ChooseTeam_Country, gui_Screen_ChooseTeam_League,
        gui_Screen_ChooseTeam_Team, gui_Screen_ChooseTeamShop_Back;
    /// <summary>
    /// Static arrays are not turned into empty arrays by Scene.Serialized, so they stay null until
    /// assigned, and a foreach over one before that throws a NullReferenceException.
    /// </summary>
    public static GUIButton_Script[] gui_Screen_ChooseTeam_Country_Buttons, gui_Screen_ChooseTeam_League_Buttons, gui_Screen_ChooseTeam_Team_Buttons;
    public static Text gui_Screen_ChooseTeam_Title;
    public static Scrollbar gui_Screen_ChooseTeam_scrollBar;
    public static ScrollRect gui_Screen_ChooseTeam_scrollRect;

    // Match and season screens
    public static Text gui_Screen_Match_Away, gui_Screen_Match_Away_Formation, gui_Screen_Match_Home, gui_Screen_Match_Home_Formation,
        gui_Screen_Match_VS, gui_Screen_Match_Week;
    public static Image gui_Screen_Match, gui_Screen_Match_AwayShirt, gui_Screen_Match_EndSeason, gui_Screen_Match_HomeShirt, gui_Screen_Match_StartSeason;
    public static Shirt gui_Screen_Match_AwayShirt_Pattern, gui_Screen_Match_HomeShirt_Pattern;
    public static GUIMove_Script gui_Screen_Match_EndSeason_Button_Move, gui_Screen_Match_StartSeason_Button_Move;
    /// <summary>
    /// Scene.Frame gives every GUIMessageScrollList_Script whose TextToInstantiate is null the
    /// host's template Text, so these lists have a line template once a frame has run.
    /// </summary>
    public static GUIMessageScrollList_Script gui_Screen_Match_EndSeason_MessageScrollList, gui_Screen_Match_StartSeason_MessageScrollList;

    // Player screen
    public static Text gui_Screen_Player_Age_Text, gui_Screen_Player_App_Text, gui_Screen_Player_Asst_Text, gui_Screen_Player_AvR_Text,
        gui_Screen_Player_Club_Text, gui_Screen_Player_Goals_Text, gui_Screen_Player_MoM_Text, gui_Screen_Player_Name_Text,
        gui_Screen_Player_Quality_Text, gui_Screen_Player_Shirt_Text, gui_Screen_Player_SquadStatus_Text, gui_Screen_Player_Value_Text,
        gui_Screen_Player_Wage_Text;
    public static Image gui_Screen_Player, gui_Screen_Player_FinishEdit, gui_Screen_Player_Shirt, gui_Screen_Player_Special,
        gui_Screen_Player_Special01_Bkg, gui_Screen_Player_Special02_Bkg, gui_Screen_Player_Special03_Bkg, gui_Screen_Player_Special04_Bkg,
        gui_Screen_Player_Special05_Bkg;
    public static GUIBar_Script gui_Screen_Player_Dribbling, gui_Screen_Player_Goalkeeping, gui_Screen_Player_Passing, gui_Screen_Player_Shooting,
        gui_Screen_Player_Skill, gui_Screen_Player_Speed, gui_Screen_Player_Strength, gui_Screen_Player_Tackling;
    public static GUIArrow_Script gui_Screen_Player_Dribbling_Arrow, gui_Screen_Player_Goalkeeping_Arrow, gui_Screen_Player_Passing_Arrow,
        gui_Screen_Player_Shooting_Arrow, gui_Screen_Player_Skill_Arrow, gui_Screen_Player_Speed_Arrow, gui_Screen_Player_Strength_Arrow,
        gui_Screen_Player_Tackling_Arrow;
    public static GUIButton_Script gui_Screen_Player_Special01_Button, gui_Screen_Player_Special02_Button, gui_Screen_Player_Special03_Button,
        gui_Screen_Player_Special04_Button, gui_Screen_Player_Special05_Button;
    public static Image gui_Screen_Player_Special01_Icon, gui_Screen_Player_Special02_Icon, gui_Screen_Player_Special03_Icon,
        gui_Screen_Player_Special04_Icon, gui_Screen_Player_Special05_Icon;
    /// <summary>
    /// The player screen's name fields are InputField components, unlike the Text fields beside
    /// them, so they carry editable text.
    /// </summary>
    public static InputField gui_Screen_Player_FirstName, gui_Screen_Player_Surname;
    public static GUIBar_Star_Script gui_Screen_Player_Potential;
    public static Shirt gui_Screen_Player_Shirt_Pattern;

    // Club screen
    public static Text gui_Screen_Club_AdBonusValue, gui_Screen_Club_CostsValue, gui_Screen_Club_FeesInValue, gui_Screen_Club_FeesOutValue,
        gui_Screen_Club_IncomeValue, gui_Screen_Club_MatchBonusValue, gui_Screen_Club_Profit_Value, gui_Screen_Club_Total_Value;
    public static GUIMove_Script gui_Screen_Club_AdBonus_Move, gui_Screen_Club_Costs_Move, gui_Screen_Club_FeesIn_Move, gui_Screen_Club_FeesOut_Move,
        gui_Screen_Club_Income_Move, gui_Screen_Club_MatchBonus_Move, gui_Screen_Club_Profit_Move, gui_Screen_Club_Total_Move;
    public static Image gui_Screen_Club;
    public static Game_GlobalFunc.Lerp AdBonusValue_lerp, CostsValue_lerp, FeesInValue_lerp, FeesOutValue_lerp, IncomeValue_lerp,
        MatchBonusValue_lerp, Profit_Value_lerp, Total_Value_lerp;

    // Practice and tactics
    public static Image gui_Screen_Practice_Choose, gui_Screen_Practice_Debug, gui_Screen_Practice_Type, gui_Screen_Tactics,
        gui_Screen_Tactics_Background, gui_Screen_Tactics_Choose, gui_Screen_Tactics_Positions;
    public static Vector2 gui_Screen_Practice_Choose_AnchorMax, gui_Screen_Practice_Choose_AnchorMax_iPhoneX,
        gui_Screen_Practice_Choose_AnchorMin, gui_Screen_Practice_Choose_AnchorMin_iPhoneX;
    /// <summary>
    /// Like the other static button arrays, these are null rather than empty until assigned.
    /// </summary>
    public static GUIButton_Script[] gui_Formation_Buttons, gui_Practice_Debug_Buttons, gui_Practice_Type_Buttons;
    public static GUIButton_Script gui_Screen_Practice_Choose_Button, gui_Screen_Tactics_Choose_Button;
    public static GUIMove_Script gui_Screen_Practice_Debug_Move, gui_Screen_Practice_Type_Move;
    /// <summary>
    /// An array of dashed-line scripts for the tactics screen; it is null until assigned, for the
    /// same reason as the button arrays.
    /// </summary>
    public static ShapeDashed_Script[] gui_Tactics_Lines;

    // Shop screen
    public static Text gui_Screen_Shop_Text_Price_CashMillionHundred, gui_Screen_Shop_Text_Price_CashMillionTen,
        gui_Screen_Shop_Text_Price_PurchaseChina, gui_Screen_Shop_Text_Price_PurchaseEngland, gui_Screen_Shop_Text_Price_PurchaseFrance,
        gui_Screen_Shop_Text_Price_PurchaseGermany, gui_Screen_Shop_Text_Price_PurchaseItaly, gui_Screen_Shop_Text_Price_PurchaseSpain,
        gui_Screen_Shop_Text_Price_PurchaseUSA, gui_Screen_Shop_Text_Price_RemoveAds;
    public static GUIFont_Script gui_Screen_Shop_Text_Price_CashMillionHundred_Font, gui_Screen_Shop_Text_Price_CashMillionTen_Font,
        gui_Screen_Shop_Text_Price_PurchaseChina_Font, gui_Screen_Shop_Text_Price_PurchaseEngland_Font, gui_Screen_Shop_Text_Price_PurchaseFrance_Font,
        gui_Screen_Shop_Text_Price_PurchaseGermany_Font, gui_Screen_Shop_Text_Price_PurchaseItaly_Font, gui_Screen_Shop_Text_Price_PurchaseSpain_Font,
        gui_Screen_Shop_Text_Price_PurchaseUSA_Font, gui_Screen_Shop_Text_Price_RemoveAds_Font;
    public static Image gui_Screen_Shop;
    public static Scrollbar gui_Screen_Shop_scrollBar;

    // Tutorial overlay
    public static Image gui_Screen_Tutorial_Buttons, gui_Screen_Tutorial_Buttons_Match, gui_Screen_Tutorial_Buttons_Practice,
        gui_Screen_Tutorial_Buttons_Practice_iPhoneX, gui_Screen_Tutorial_Buttons_Settings, gui_Screen_Tutorial_Buttons_Tactics,
        gui_Screen_Tutorial_Buttons_Tactics_iPhoneX, gui_Screen_Tutorial_Help, gui_Screen_Tutorial_NoBkg_ScreenText, gui_Screen_Tutorial_Screens,
        gui_Screen_Tutorial_ScreenText, gui_Screen_Tutorial_Squad, gui_Screen_Tutorial_Squad_SwapButton, gui_Screen_Tutorial_Stars,
        gui_Screen_Tutorial_Tactics, gui_Screen_Tutorial_Tactics_Circle, gui_Screen_Tutorial_Tactics_Shirt;
    public static GUIMove_Script gui_Screen_Tutorial_NoBkg_ScreenText_Move, gui_Screen_Tutorial_ScreenText_Move, gui_Screen_Tutorial_Stars_Move;
    public static Text gui_Screen_Tutorial_NoBkg_Text, gui_Screen_Tutorial_Text;

    // Other screens, fades and scroll bars
    public static Image gui_Screen_Achievement, gui_Screen_Ads, gui_Screen_Credits, gui_Screen_Fixtures, gui_Screen_History, gui_Screen_Server,
        gui_Screen_Squad, gui_Screen_Table, gui_Screen_Transfers, gui_Screen_Settings_Options, gui_Screen_Squad_Ratings;
    public static Scrollbar gui_Screen_Achievement_scrollBar, gui_Screen_Fixtures_scrollBar, gui_Screen_History_scrollBar,
        gui_Screen_Settings_Options_scrollBar, gui_Screen_Squad_Ratings_scrollBar, gui_Screen_Squad_scrollBar, gui_Screen_Table_scrollBar,
        gui_Screen_Transfers_scrollBar;
    public static Text gui_Screen_Achievement_Text_Completed, gui_Screen_Credits_Text, gui_Screen_Fixtures_Title, gui_Screen_Squad_Ratings_Title,
        gui_Screen_Squad_SubsRemaining, gui_Screen_Squad_Title, gui_Screen_Table_Title;
    /// <summary>
    /// The three fades are separate objects, so one can run without changing the others.
    /// </summary>
    public static GUIFade_Script gui_Screen_Ads_Fade, gui_Screen_Fade, gui_Screen_Inner_Fade;
    public static Image gui_Screen_Achievement_Row, gui_Screen_HideAll;
    public static Row_History_Script gui_Screen_History_RowPrefab;

    // Other state and objects
    /// <summary>
    /// Choices on the choose-team screen: league tier 1-5 and 1-based team index (alphabetical), 0 = none.
    /// </summary>
    public static s_Country ChosenCountry;
    /// <summary>
    /// Both ints start at 0 as statics, which is the "none" value described above, so a fresh run
    /// begins with no league and no team chosen.
    /// </summary>
    public static int ChosenLeague, ChosenTeam;
    /// <summary>
    /// Week shown on the fixtures screen.
    /// </summary>
    public static int weekFixture;
    /// <summary>
    /// Static references like the rest; being static, they can outlive a destroyed scene object.
    /// </summary>
    public static Image gui_Background, GUI_Indicator_Ads, gui_Symbol_Replay;
    public static Canvas Debug_Canvas, GUI_Overlay;
    public static GUIBar_Power_Script GUIBar_Power_Kick;
    /// <summary>
    /// The row last clicked, set by the row scripts (not scene lookups).
    /// </summary>
    public static Row_Squad_Script RowSquadButton_Click;
    /// <summary>
    /// Like RowSquadButton_Click, this is set by its row script; each of the three fields holds
    /// only the last clicked row of its own kind, so they change independently.
    /// </summary>
    public static Row_Squad_Ratings_Script RowSquadRatingsButton_Click;
    public static Row_Transfers_Script RowSquadTransfersButton_Click;
    /// <summary>
    /// Null until assigned, like the other static button arrays.
    /// </summary>
    public static GUIButton_Script[] gui_Shop_Buttons;
}
