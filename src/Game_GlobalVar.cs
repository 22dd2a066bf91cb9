/*
 * Holds the game's shared mutable state as public static fields: debug switches, colour palettes
 * for several visual themes, fonts, touch gesture flags, game and pause state, ad and in-app
 * purchase status, save-file paths with their Ionic.Zip archive handles, and screen measurements.
 * There is no logic beyond field initializers, which run in declaration order when the type is
 * first touched. A field that copies another, such as ColorPrimary = ColorDefault, therefore
 * depends on its source being declared above it. Any code can read and overwrite these fields
 * directly, and fields without an initializer start as null, zero or false.
 */
using Ionic.Zip;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// Every member is static, so these values live for the whole app domain and are not reset when
/// Unity loads another scene.
/// </summary>
public class Game_GlobalVar {
    public static bool debug = false;
    public static bool testAIPassing = false;
    public static string debugCode = "cheatutd";
    public static string creatorCode = "brarilin";
    /// <summary>
    /// Stays 0 until something measures it, while frameRate_target holds the fixed goal of 30.
    /// </summary>
    public static float frameRate = 0;
    public static int frameRate_target = 30;
    public static bool network = false;
    public static int qualityLevel = 0;
    public static string gameDirectory;
    public static bool debugMessages = true;
    public static int debug_priority = 3;
    public static bool debugInfo = false;
    public static bool playerDebug = false;
    public static string gameFile = "PassPassFootball.unity";
    /// <summary>
    /// Three slots that start as null and stay null until something fills them.
    /// </summary>
    public static string[] buildDateAndNumber = new string[3];
	
    public static bool Camera_Follow = false;
    public static Color ColorDefault = Color.white;
    /// <summary>
    /// A dark grey at 0.2 per channel rather than pure black, while ColorNull below is true black.
    /// </summary>
    public static Color ColorBlack = new Color(0.2f,0.2f,0.2f,1);
    public static Color ColorNull = Color.black;
    /// <summary>
    /// UnityEngine.Color is a struct, so this copies ColorDefault's value when the type
    /// initializes. Later changes to ColorDefault do not reach ColorPrimary, and moving this line
    /// above ColorDefault would copy an all-zero, transparent colour instead.
    /// </summary>
    public static Color ColorPrimary = ColorDefault;
    public static Color ColorSecondary = ColorBlack;
    public static Color ColorTertiary = Color.cyan;
    public static Color ColorQuaternary = Color.magenta;
    public static Color ColorQuinary = Color.grey;
    public static Color ColorSky = Color.cyan;
    public static Color ColorGrass = new Color(0.431f,0.918f,0f,1f);
    public static Color ColorLines = ColorDefault;
    /// <summary>
    /// The _Default and _ColorBlind fields keep fixed alternatives, while ColorPlayer and
    /// ColorPlayerOpponent are the live values and start equal to the defaults.
    /// </summary>
    public static Color ColorPlayer_Default = Color.blue;
    public static Color ColorPlayerOpponent_Default = Color.red;
    public static Color ColorPlayer = Color.blue;
    public static Color ColorPlayerOpponent = Color.red;
    public static Color ColorPlayer_ColorBlind = Color.yellow;
    public static Color ColorPlayerOpponent_ColorBlind = Color.magenta;
    public static Color ColorGK = Color.green;
	public static Color ColorPlayerDebug = Color.yellow;
	/// <summary>
	/// The live highlight and its _Default twin start equal; they are separate copies, so changing
	/// one leaves the other as is.
	/// </summary>
	public static Color ColorHighlight = Color.yellow;
	public static Color ColorHighlight_Default = Color.yellow;
    /// <summary>
    /// Mid grey at half alpha, so disabled items show partly transparent.
    /// </summary>
    public static Color ColorDisabled = new Color(0.5f,0.5f,0.5f,0.5f);
    public static Color ColorYes = Color.green;
    public static Color ColorNo = Color.red;
    public static Color ColorCash = Color.yellow;
    /// <summary>
    /// These colours are given as integer channel values to Game_GlobalFunc.Color, unlike the float
    /// entries built with new Color.
    /// </summary>
    public static Color ColorGold = Game_GlobalFunc.Color(255,215,0,255);
    public static Color ColorSilver = Game_GlobalFunc.Color(148,152,161,255);
    public static Color ColorBronze = Game_GlobalFunc.Color(205,127,50,255);
    public static Color ColorQuality_01 = new Color(0.5f,0.5f,0.5f,1);
    /// <summary>
    /// The same grey as ColorQuality_01 but with alpha 0, so it is fully transparent.
    /// </summary>
    public static Color ColorQuality_01_noAlpha = new Color(0.5f,0.5f,0.5f,0);
    public static Color ColorQuality_02 = new Color(0f,1f,0f,1);
    public static Color ColorQuality_03 = new Color(0,0,1,1);
    public static Color ColorQuality_04 = new Color(0.5f,0,0.5f,1);
    public static Color ColorQuality_05 = new Color(1f,0.5f,0,1);
    public static Color ColorQuality_06 = Game_GlobalFunc.Color(255,235,153,255);
    /// <summary>
    /// Snapshots taken at type initialization. Reassigning ColorQuality_01 to _06 later, for
    /// example to the Pastel quality colours, leaves these holding the startup values.
    /// </summary>
    public static Color ColorQuality_01_init = ColorQuality_01;
    public static Color ColorQuality_02_init = ColorQuality_02;
    public static Color ColorQuality_03_init = ColorQuality_03;
    public static Color ColorQuality_04_init = ColorQuality_04;
    public static Color ColorQuality_05_init = ColorQuality_05;
    public static Color ColorQuality_06_init = ColorQuality_06;
    /// <summary>
    /// From here, colours are grouped by suffix into theme sets: _Default, _White, _Dark, _Clean,
    /// _Grass, _Sport, _Blocky, _Passy, _Japan, _Pastel and _Colorful. The sets differ in which
    /// slots they fill. Only _Clean and _Pastel define player colours, and only _Clean defines an
    /// ambient colour.
    /// </summary>
    public static Color ColorPrimary_Default = Color.red;
    public static Color ColorSecondary_Default = ColorDefault;
    public static Color ColorSun_Default = Game_GlobalFunc.Color(236,207,130,255);
    public static float ColorSunIntensity_Default = 1f;
    public static Color ColorPrimary_White = ColorDefault;
    public static Color ColorSecondary_White = ColorBlack;
    public static Color ColorPrimary_Dark = ColorBlack;
    public static Color ColorSecondary_Dark = new Color(0.6f,0.6f,0.6f,1);
    /// <summary>
    /// Converts byte-scale values inline: 212f/255f ≈ 0.831, 37f/255f ≈ 0.145 and 128f/255f ≈
    /// 0.502.
    /// </summary>
    public static Color ColorSun_Dark = new Color(212f/255f,37f/255f,128f/255f,1);
    public static float ColorSunIntensity_Dark = 0.8f;
    public static Color ColorPrimary_Clean = ColorDefault;
    public static Color ColorSecondary_Clean = Game_GlobalFunc.Color(3,169,244,255);
    public static Color ColorTertiary_Clean = Game_GlobalFunc.Color(2,136,209,255);
    public static Color ColorQuaternary_Clean = Game_GlobalFunc.Color(179,229,252,255);
    public static Color ColorQuinary_Clean = Game_GlobalFunc.Color(139,195,74,255);
	public static Color ColorSun_Clean = Game_GlobalFunc.Color(246,251,255,255);
	public static Color ColorPlayer_Clean = Game_GlobalFunc.Color(5,35,193,255);
	public static Color ColorPlayerOpponent_Clean = Game_GlobalFunc.Color(181,15,19,255);
	public static Color ColorPitch_Clean = Game_GlobalFunc.Color(27,204,146,255);
	public static Color ColorLines_Clean = Game_GlobalFunc.Color(216,255,231,255);
	public static Color ColorAmbient_Clean = Game_GlobalFunc.Color(105,202,255,255);
	public static float ColorAmbientIntensity_Clean = 0.8f;
	public static Color ColorPrimary_Grass = Game_GlobalFunc.Color(181,255,225,255);
	public static Color ColorSecondary_Grass = Game_GlobalFunc.Color(147,229,171,255);
	public static Color ColorTertiary_Grass = Game_GlobalFunc.Color(101,184,145,255);
	public static Color ColorQuaternary_Grass = Game_GlobalFunc.Color(78,135,140,255);
	public static Color ColorQuinary_Grass = Game_GlobalFunc.Color(0,36,27,255);
	public static Color ColorPrimary_Sport = Game_GlobalFunc.Color(196,255,249,255);
	public static Color ColorSecondary_Sport = Game_GlobalFunc.Color(156,234,239,255);
	public static Color ColorTertiary_Sport = Game_GlobalFunc.Color(104,216,214,255);
	public static Color ColorQuaternary_Sport = Game_GlobalFunc.Color(61,204,199,255);
	public static Color ColorQuinary_Sport = Game_GlobalFunc.Color(7,190,184,255);
	public static Color ColorPrimary_Blocky = ColorDefault;
	public static Color ColorSecondary_Blocky = new Color(0f,1f,1f,1f);
	public static Color ColorSun_Blocky = ColorDefault;
	public static float ColorSunIntensity_Blocky = 1.2f;
	public static Color ColorPrimary_Passy = new Color(0,1f,1f,1f);
	public static Color ColorSecondary_Passy = ColorDefault;
	public static Color ColorTertiary_Passy = new Color(0.667f,1f,0,1f);
    /// <summary>
    /// The three-argument Color constructor sets alpha to 1.
    /// </summary>
    public static Color ColorPrimary_Japan = new Color(1f,0.5f,0);
    public static Color ColorSecondary_Japan = ColorDefault;
    public static Color ColorPrimary_Pastel = Game_GlobalFunc.Color(239,239,239,255);
    public static Color ColorSecondary_Pastel = Game_GlobalFunc.Color(121,182,200,255);
    public static Color ColorTertiary_Pastel = Game_GlobalFunc.Color(91,112,117,255);
    public static Color ColorQuaternary_Pastel = Game_GlobalFunc.Color(170,191,112,255);
    public static Color ColorQuinary_Pastel = Game_GlobalFunc.Color(184,159,191,255);
    public static Color ColorSun_Pastel = Game_GlobalFunc.Color(255,167,0,255);
    public static Color ColorPlayer_Pastel = Game_GlobalFunc.Color(117,188,255,255);
    public static Color ColorPlayerOpponent_Pastel = Game_GlobalFunc.Color(214,118,119,255);
    /// <summary>
    /// Several Pastel quality colours repeat Pastel palette values. 02 matches Quaternary_Pastel,
    /// 03 matches Secondary_Pastel and 04 matches Quinary_Pastel, each as its own copy.
    /// </summary>
    public static Color ColorQuality01_Pastel = Game_GlobalFunc.Color(133,144,144,255);
    public static Color ColorQuality02_Pastel = Game_GlobalFunc.Color(170,191,112,255);
    public static Color ColorQuality03_Pastel = Game_GlobalFunc.Color(121,182,200,255);
    public static Color ColorQuality04_Pastel = Game_GlobalFunc.Color(184,159,191,255);
    public static Color ColorQuality05_Pastel = Game_GlobalFunc.Color(255,177,99,255);
    public static Color ColorQuality06_Pastel = Game_GlobalFunc.Color(165,240,240,255);
	public static float ColorAmbientIntensity_Pastel = 0.7f;
	public static Color ColorPrimary_Colorful = Game_GlobalFunc.Color(53,167,255,255);
    public static Color ColorSecondary_Colorful = ColorDefault;
    public static Color ColorTertiary_Colorful = Game_GlobalFunc.Color(107,241,120,255);
    public static Color ColorQuaternary_Colorful = Game_GlobalFunc.Color(255,89,100,255);
    public static Color ColorQuinary_Colorful = Game_GlobalFunc.Color(255,231,76,255);
	/// <summary>
	/// SkyColor starts white, while ColorSky above is cyan; they are distinct fields and do not
	/// track each other.
	/// </summary>
	public static Color SkyColor = ColorDefault;
	public static Color StadiumColor = new Color(0.6f, 0.6f, 0.6f, 1);
    public static Color GrassColor = ColorGrass;
    public static Color LinesColor = ColorDefault;
    public static Color GoalColor = ColorDefault;
    /// <summary>
    /// None of the Font fields has an initializer, so each stays null until a font is assigned. The
    /// _Name strings are likewise null at start.
    /// </summary>
    public static Font font;
    public static Font FontPrimary;
    public static string FontPrimary_Name;
    public static Font FontSecondary;
    public static string FontSecondary_Name;
    public static Font FontPrimary_Default;
    public static Font FontPrimary_Blocky;
    public static Font FontPrimary_Passy;
    public static Font FontPrimary_Sporty;
    public static Font FontPrimary_Pro;
    public static Font FontPrimary_Japan;
    public static Font FontPrimary_Pastel;
    public static Font FontSecondary_Default;
    public static Font FontSecondary_Blocky;
    public static Font FontSecondary_Passy;
    public static Font FontSecondary_Sporty;
    public static Font FontSecondary_Pro;
    public static Font FontSecondary_Japan;
    public static Font FontSecondary_Pastel;
    /// <summary>
    /// A value of 1 leaves font sizes unscaled.
    /// </summary>
    public static float FontPrimary_SizeMultiplier = 1f;
    public static float FontSecondary_SizeMultiplier = 1f;
    public static Color ColorFont = Color.white;
    public static Color ColorFontAlt = ColorBlack;
    /// <summary>
    /// FontColor and FontAltColor start as copies of ColorFont and ColorFontAlt and then change
    /// independently.
    /// </summary>
    public static Color FontColor = ColorFont;
    public static Color FontAltColor = ColorFontAlt;
	public static Color ColorFontOutline = ColorBlack;
	public static bool FontOutline = false;
    /// <summary>
    /// Gesture state starts as "no gesture": type 0, all flags false and no hold time.
    /// </summary>
    public static int swipeType = 0;
    public static bool gestureTap = false;
    public static bool gestureSwipe = false;
    public static bool gestureFlick = false;
	public static float mouseDown_time = 0;
	public static bool gestureHold = false;
	/// <summary>
	/// Both positions start at Vector2.zero until input writes them.
	/// </summary>
	public static Vector2 mouse_Pos;
	public static Vector2 mouse_Pos_init;
    public static bool FakeEvent_GUIMoveExit = false;
    public static string gameName = "Footy Ball: Pass Pass Soccer";
    public static string companyEmail_QA = "qa@studio.example";
    public static string appStoreLink_Android = "Link to Google Play Store";
    public static string appStoreLink_iOS = "Link to Apple App Store";
    /// <summary>
    /// Starts null; there is no object selected until one is assigned.
    /// </summary>
    public static GameObject selectedObject;
    public static GameObject selectedObject_init;
    /// <summary>
    /// Current and previous state both start at NONE, so no transition has been recorded before the
    /// first change.
    /// </summary>
    public static g_GameState currentGameState = g_GameState.NONE;
    public static g_GameState currentGameState_prev = g_GameState.NONE;
    public static bool gamePaused = false;
    public static bool gamePaused_GUIMove = false;
    public static bool gamePaused_Override = false;
    public static bool gameContinue = false;
    /// <summary>
    /// An int, unlike the bool pause flags above it.
    /// </summary>
    public static int gameDebugPaused = 0;
    /// <summary>
    /// Ad status starts with nothing started, watched or unavailable, and zero playing time.
    /// </summary>
    public static bool AdWatched = false;
    public static bool AdStarted = false; 
    public static bool AdUnavailable = false;
    public static float AdPlayingTime = 0;

    /// <summary>
    /// Purchase state starts at NONE with a zero response timer.
    /// </summary>
    public static s_IAP_State IAP_State = s_IAP_State.NONE;
    public static float IAP_ReponseTimer = 0;
    public static bool IAP_ReloadShopScreen = false;
    /// <summary>
    /// Paths are null until assigned.
    /// </summary>
    public static string save_path;
    public static string save_path_keep;
    public static string download_path;
    public static bool compressSave = true;
    /// <summary>
    /// Archive handles start as null. The game save and the settings file each have a handle, a
    /// path, a backup path, an in-use flag and a message flag.
    /// </summary>
    public static ZipFile saveFile;
    public static string saveFile_path;
    public static string saveFile_path_backup;
    public static bool zipFileInUse = false;
    public static bool zipFileInUse_Message = false;
    public static ZipFile saveSettingsFile;
    public static string saveSettingsFile_path;
    public static string saveSettingsFile_path_backup;
    public static bool zipFileSettingsInUse = false;
    public static bool zipFileSettingsInUse_Message = false;
    public static bool compressSaveSingleFile = true;
    /// <summary>
    /// The primary files use .sav and the backups .old, with the same base name.
    /// </summary>
    public static string saveFileName = "SAVE_GAME.sav";
    public static string saveFileName_backup = "SAVE_GAME.old";
    public static string saveSettingsFileName = "SAVE_SETTINGS.sav";
    public static string saveSettingsFileName_backup = "SAVE_SETTINGS.old";
    public static string saveSettingsFile_password = "!1357924680!";
    /// <summary>
    /// All screen metrics start at zero. The _init and _ref variants sit beside the live width and
    /// height, so a zero value here means nothing has measured the screen yet.
    /// </summary>
    public static float screenDPI = 0f;
    public static SystemLanguage language_system;
    public static int screenWidth = 0;
    public static int screenHeight = 0;
    public static int screenWidth_init = 0;
    public static int screenHeight_init = 0;
    public static int screenWidth_ref = 0;
    public static int screenHeight_ref = 0;
    public static float screenWidth_inches = 0f;
    public static float screenHeight_inches = 0f;
    public static float screenSize_inches = 0f;
    public static float screenHeightWidth_Ratio = 0f;
    public static float screenHeightWidth_Ratio_ref = 0f;
	public static int frustumWidth = 0;
	public static int frustumHeight = 0;
	public static bool screenBlur = false;
}
