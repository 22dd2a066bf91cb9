// Global enums and constant holders shared by the game scripts. Enums saved by name in the XML
// files (s_Country, s_Shirt, AchievementID, g_Localization, g_Nationality) keep their names; where
// the number matters it is written out.

// COUNTRIES //
// NONE is 0 and the countries run 1..7 with no gap: Team.CreatePlayer draws 1..Length-1 and casts
// back. The names are column 0 of the club data.
public enum s_Country {
	NONE = 0,
	ENGLAND = 1,
	SPAIN = 2,
	GERMANY = 3,
	ITALY = 4,
	FRANCE = 5,
	USA = 6,
	CHINA = 7
};

// SHOP PRODUCTS //
public enum s_IAP {
	NONE,
	CASH_10_MILLION,
	CASH_100_MILLION,
	REMOVE_ADS,
	LEAGUES_ENGLAND,
	LEAGUES_SPAIN,
	LEAGUES_GERMANY,
	LEAGUES_ITALY,
	LEAGUES_FRANCE,
	LEAGUES_USA,
	LEAGUES_CHINA,
	RESTORE_PURCHASES
};

// SHOP STATE //
// NONE is 0 and every other value is above it: UnityIAP.ResponseWait returns on IAP_State <= 0.
public enum s_IAP_State {
	NONE = 0,
	RESPONSE_WAITING_INIT,
	RESPONSE_WAITING,
	SUCCESS_CASH_10_MILLION,
	SUCCESS_CASH_100_MILLION,
	SUCCESS_REMOVE_ADS,
	SUCCESS_LEAGUES_ENGLAND,
	SUCCESS_LEAGUES_SPAIN,
	SUCCESS_LEAGUES_GERMANY,
	SUCCESS_LEAGUES_ITALY,
	SUCCESS_LEAGUES_FRANCE,
	SUCCESS_LEAGUES_USA,
	SUCCESS_LEAGUES_CHINA,
	SUCCESS_RESTORE_PURCHASES,
	FAIL_PURCHASING_UNAVAILABLE,
	FAIL_EXISTING_PURCHASE_PENDING,
	FAIL_PRODUCT_UNAVAILABLE,
	FAIL_SIGNATURE_INVALID,
	FAIL_USER_CANCELLED,
	FAIL_PAYMENT_DECLINED,
	FAIL_DUPLICATE_TRANSACTION,
	FAIL_RESTORE_NOT_INITIALIZED,
	FAIL_RESTORE_NOT_SUPPORTED,
	FAIL_NOT_ENOUGH_MONEY,
	FAIL_NOT_ONLINE,
	FAIL_SYSTEM_DOWN,
	FAIL_NOT_IMPLEMENTED,
	FAIL_UNKNOWN
};

// SHIRT PATTERNS //
// Column 5 of the club data (every club uses DEFAULT); saved by name in LEAGUE.xml.
public enum s_Shirt {
	DEFAULT
};

// ACHIEVEMENTS //
// Saved by name in ACHIEVEMENTS.xml.
public enum AchievementID {
	WIN3ROW,
	HATTRICK,
	ON_FIRE,
	SLIDER,
	DRIBBLER,
	CLEAN_SHEETS,
	THROUGH_BALL,
	SAVE,
	TACKLE_AVOIDED,
	SPEED,
	WIN_FROM_BEHIND,
	DIFFERENT_FORMATIONS,
	DEFENDER_SCORES,
	FAR_OUT,
	WALK_IT_IN,
	WIN_THE_LEAGUE,
	INVINCIBLES,
	SIX_POINTER,
	CANT_WIN_ANYTHING_WITH_KIDS,
	SPECIAL_ONE,
	GOLDEN_BOOT,
	GOALS_GALORE,
	BRIGHT_START,
	LAST_GASP,
	JUST_LIKE_BRAZIL,
	IN_THE_OPEN,
	BEND_IT_LIKE_BECKS,
	DOUBLE_CENTURY,
	DADS_ARMY,
	MARQUEE_SIGNING,
	THE_NEW_MESSI
};

// GUI BUTTONS //
// UNHIDE lasts one frame, then becomes DEFAULT.
public enum g_ButtonState {
	DEFAULT,
	DISABLED,
	FLASHING,
	HIDDEN,
	HIGHLIGHTED,
	HIGHLIGHTED_BORDER,
	LOCKED,
	OFF,
	ON,
	UNHIDE
};

// GUI SCREENS //
public enum g_GameState {
	NONE,
	GAME,
	LEVEL_SELECT,
	FIXTURES,
	TABLE,
	ACHIEVEMENT,
	SQUAD,
	RATINGS,
	TRANSFER,
	MATCH,
	PLAYER,
	TACTICS,
	CLUB,
	HISTORY,
	OPTIONS,
	SHOP,
	CREDITS
};

// GUI COLOUR SCHEMES //
// The saved slider value N is the scheme N + 1 (GUI_Manager.getColorScheme), so WHITE is 1 and
// the order is part of the settings save.
public enum g_ColorScheme {
	WHITE = 1,
	DARK,
	CLEAN,
	GRASS,
	SPORT,
	SPORT_NO_BKG_INVERSE,
	PRO,
	BLOCKY,
	PASSY,
	JAPAN,
	PASTEL,
	COLORFUL,
	TEAM,
	TEAM_TRANSPARENT
};

// GUI MOVE SIDES //
public enum g_ScreenSide {
	LEFT,
	RIGHT,
	TOP,
	BOTTOM,
	CENTER
};

// TUTORIALS //
// READY and END are the idle states.
public enum g_TutorialState {
	READY,
	START,
	IN_PROGRESS,
	IN_PROGRESS_PART02,
	IN_PROGRESS_PART03,
	PAUSED,
	FINISH,
	END
};

// LANGUAGES //
// The number is the column of the strings table (column 0 is the key): ENGLISH is column 1 and
// the 21 languages fill columns 1..21.
public enum g_Localization {
	ENGLISH = 1,
	SPANISH,
	GERMAN,
	ITALIAN,
	FRENCH,
	PORTUGUESE,
	DUTCH,
	SWEDISH,
	DANISH,
	NORWEGIAN,
	FINNISH,
	POLISH,
	TURKISH,
	RUSSIAN,
	ARABIC,
	JAPANESE,
	KOREAN,
	CHINESE_SIMPLIFIED,
	CHINESE_TRADITIONAL,
	INDONESIAN,
	THAI
};

// NATIONALITIES //
// Saved by name in SQUAD.xml.
public enum g_Nationality {
	ENG,
	ESP,
	GER,
	ITA,
	FRA,
	USA,
	CHN
};

// DAY AND NIGHT CLOCK MODES //
public enum g_DayNightCycle {
	NONE,
	DEFAULT,
	PRACTICE,
	MATCH_INIT,
	IN_PROGRESS
};

// LOG COLOURS //
public enum Debug_Log_Color {
	NONE,
	GREEN,
	LIME,
	YELLOW,
	ORANGE,
	RED
};

// LOG PRIORITIES //
// Plain ints, passed as the priority of Debug_Log.Out (see Debug_Log.cs).
public static class e_Debug_Level {
	public const int LOW = -1;
	public const int MID = 2;
	public const int HIGH = 9;
	public const int FORCE = 99;
};

// CAMERA MODES //
// Compared with the int Save_Settings.setting_Camera (modes 0-12, GUI_OnSlider.SetCamera).
public static class e_Camera {
	// No mode is named RIGHT in the settings; taken as mode 4, the sideline follow camera, which
	// sees the pitch side-on from the right touchline. Game_Controls leaves its swipes out of the
	// camera-yaw rotation that the other views get.
	public const int RIGHT = 4;
};
