/*
 * Applies the player's chosen colour scheme to the whole interface and the match scene in one
 * pass. colorScheme first clears the previous scheme, then sets the primary and secondary colours
 * for the chosen g_ColorScheme and paints the top, bottom, side and scoreboard bars and their
 * text. Next it reverts every bar button and restores the default player, quality and
 * ambient-light values. It then runs a second branch on the same scheme that picks fonts, sky,
 * grass, line and goal colours, the sun, and scheme-specific button looks. Last, it caches the
 * font names, recolours the goals, rebuilds the meshes of active players on both teams and
 * reapplies the draw-quality setting.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GUI_Manager : MonoBehaviour
{
/// <summary>
/// Can be called again at any time to switch schemes. Each step reads the global colours written by
/// the steps before it, so the order of the steps below matters.
/// </summary>
public void colorScheme()
{
// Clears whatever the previous scheme left behind before any new value is written.
resetColorScheme();
// The scheme is read once into a local variable and reused by both branch chains below, so both
// chains always act on the same value.
g_ColorScheme action = getColorScheme();
// First chain: picks the primary and secondary colours through setColorScheme. Some schemes also
// pass extra colours through setColorSchemeOther or a highlight colour.
if(action == g_ColorScheme.WHITE)
{
// WHITE and PRO pass identical arguments here. They differ only in the font and colour choices
// made in the second chain.
setColorScheme(Game_GlobalVar.ColorPrimary_White,Game_GlobalVar.ColorSecondary_White,0f);
}
else if(action == g_ColorScheme.DARK)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Dark,Game_GlobalVar.ColorSecondary_Dark,1f);
}
else if(action == g_ColorScheme.CLEAN)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Clean,Game_GlobalVar.ColorSecondary_Clean,1f);
// CLEAN, GRASS, SPORT, PASTEL and COLORFUL are the schemes that supply tertiary, quaternary and
// quinary colours.
setColorSchemeOther(Game_GlobalVar.ColorTertiary_Clean,Game_GlobalVar.ColorQuaternary_Clean,Game_GlobalVar.ColorQuinary_Clean);
// CLEAN reuses its quinary colour as the highlight.
setColorSchemeHighlight(Game_GlobalVar.ColorQuinary_Clean);
}
else if(action == g_ColorScheme.GRASS)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Grass,Game_GlobalVar.ColorSecondary_Grass,1f);
setColorSchemeOther(Game_GlobalVar.ColorTertiary_Grass,Game_GlobalVar.ColorQuaternary_Grass,Game_GlobalVar.ColorQuinary_Grass);
}
else if(action == g_ColorScheme.SPORT)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Sport,Game_GlobalVar.ColorSecondary_Sport,1f);
setColorSchemeOther(Game_GlobalVar.ColorTertiary_Sport,Game_GlobalVar.ColorQuaternary_Sport,Game_GlobalVar.ColorQuinary_Sport);
}
else if(action == g_ColorScheme.SPORT_NO_BKG_INVERSE)
{
// Uses the same colours as SPORT, but with 0 as the third argument and without the extra colours.
setColorScheme(Game_GlobalVar.ColorPrimary_Sport,Game_GlobalVar.ColorSecondary_Sport,0f);
}
else if(action == g_ColorScheme.PRO)
{
setColorScheme(Game_GlobalVar.ColorPrimary_White,Game_GlobalVar.ColorSecondary_White,0f);
}
else if(action == g_ColorScheme.BLOCKY)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Blocky,Game_GlobalVar.ColorSecondary_Blocky,1f);
}
else if(action == g_ColorScheme.PASSY)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Passy,Game_GlobalVar.ColorSecondary_Passy,1f);
}
else if(action == g_ColorScheme.JAPAN)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Japan,Game_GlobalVar.ColorSecondary_Japan,1f);
// JAPAN's highlight reads the unsuffixed ColorQuaternary, not a JAPAN-specific colour.
setColorSchemeHighlight(Game_GlobalVar.ColorQuaternary);
}
else if(action == g_ColorScheme.PASTEL)
{
setColorScheme(Game_GlobalVar.ColorPrimary_Pastel,Game_GlobalVar.ColorSecondary_Pastel,1f);
setColorSchemeOther(Game_GlobalVar.ColorTertiary_Pastel,Game_GlobalVar.ColorQuaternary_Pastel,Game_GlobalVar.ColorQuinary_Pastel);
}
else if(action == g_ColorScheme.COLORFUL)
{
// COLORFUL is the only scheme that sets extra colours while passing 0 as the third argument.
setColorScheme(Game_GlobalVar.ColorPrimary_Colorful,Game_GlobalVar.ColorSecondary_Colorful,0f);
setColorSchemeOther(Game_GlobalVar.ColorTertiary_Colorful,Game_GlobalVar.ColorQuaternary_Colorful,Game_GlobalVar.ColorQuinary_Colorful);
}
else if(Soccer.saveData.playerTeam != null && action == g_ColorScheme.TEAM)
{
// Takes colours A01 and A02 from the player's own team. The team is looked up twice, once for each
// colour. This branch runs only when a player team is saved; otherwise TEAM falls through to the
// default colours below.
setColorScheme(Team.findTeam(Soccer.saveData.playerTeam,false,string.Empty).color_A01,Team.findTeam(Soccer.saveData.playerTeam,false,string.Empty).color_A02,1f);
}
else if(Soccer.saveData.playerTeam != null && action == g_ColorScheme.TEAM_TRANSPARENT)
{
// Same as TEAM, but with 0 as the third argument.
setColorScheme(Team.findTeam(Soccer.saveData.playerTeam,false,string.Empty).color_A01,Team.findTeam(Soccer.saveData.playerTeam,false,string.Empty).color_A02,0f);
}
else
{
// The fallback writes the globals directly instead of calling setColorScheme. A TEAM or
// TEAM_TRANSPARENT scheme with no saved player team also ends up here.
Game_GlobalVar.ColorPrimary = Game_GlobalVar.ColorPrimary_Default;
Game_GlobalVar.ColorSecondary = Game_GlobalVar.ColorSecondary_Default;
}
// Paints the bars and texts from the globals just set. Scheme branches further down may overwrite
// some of these, such as guiBarTop and guiBarBottom, and the later write wins.
guiBarTop.color = Game_GlobalVar.ColorPrimary;
Cash_text.color = Game_GlobalVar.ColorSecondary;
guiBarBottom.color = Game_GlobalVar.ColorPrimary;
// The side and settings bars, the practice panels and the formation and player bars all use a
// primary colour passed through ColorReplaceAlpha with the same 0.6 and 1 arguments.
guiBarSide.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary,0.6f,1f);
guiBarSettings.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary,0.6f,1f);
guiBarScoreboard.color = Game_GlobalVar.ColorPrimary;
Score_Away_text.color = Game_GlobalVar.ColorSecondary;
Score_Home_text.color = Game_GlobalVar.ColorSecondary;
Score_TeamAway_text.color = Game_GlobalVar.ColorSecondary;
Score_TeamHome_text.color = Game_GlobalVar.ColorSecondary;
Time_played_text.color = Game_GlobalVar.ColorSecondary;
gui_Screen_Practice_Type.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary,0.6f,1f);
gui_Screen_Practice_Debug.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary,0.6f,1f);
gui_Bar_Formation.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary,0.6f,1f);
gui_Bar_Player.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary,0.6f,1f);
gui_Bar_Player_Text.color = Game_GlobalVar.ColorSecondary;


// Every top and bottom bar button is reverted first. A scheme that sets no button looks therefore
// leaves them reverted, and a scheme that does set them starts from a known state.
gui_Button_BarTop_Side.colorScheme.revertColor();
gui_Button_BarTop_Settings.colorScheme.revertColor();
gui_Button_Help.colorScheme.revertColor();
gui_Button_Shop.colorScheme.revertColor();

gui_Button_BarBottom_Match.colorScheme.revertColor();
gui_Button_BarBottom_Tactics.colorScheme.revertColor();
gui_Button_BarBottom_Squad.colorScheme.revertColor();
gui_Button_BarBottom_Club.colorScheme.revertColor();
gui_Button_BarBottom_Transfers.colorScheme.revertColor();

// Resets the scale shared by the button script class before any scheme-specific work.
GUIButton_Script.setScale(1f);

//squad stuff
gui_Screen_Squad.GetComponent<GUIColorScheme>().revertColor();

	// These player, quality and ambient values go back to their initial values on every call. Only
	// CLEAN and PASTEL override some of them below, so all other schemes keep the defaults.
	Game_GlobalVar.ColorPlayer = Game_GlobalVar.ColorPlayer_Default;
	Game_GlobalVar.ColorPlayerOpponent = Game_GlobalVar.ColorPlayerOpponent_Default;
	
	// The six quality colours are replaced as a set. Only PASTEL changes them later.
	Game_GlobalVar.ColorQuality_01 = Game_GlobalVar.ColorQuality_01_init;
	Game_GlobalVar.ColorQuality_02 = Game_GlobalVar.ColorQuality_02_init;
	Game_GlobalVar.ColorQuality_03 = Game_GlobalVar.ColorQuality_03_init;
	Game_GlobalVar.ColorQuality_04 = Game_GlobalVar.ColorQuality_04_init;
	Game_GlobalVar.ColorQuality_05 = Game_GlobalVar.ColorQuality_05_init;
	Game_GlobalVar.ColorQuality_06 = Game_GlobalVar.ColorQuality_06_init;
	
	// Ambient light is restored from the values Soccer stored at start, so a previous CLEAN or
	// PASTEL lighting setup does not carry over.
	RenderSettings.ambientLight = Soccer.Light_Ambient_init;
	RenderSettings.ambientIntensity = Soccer.Light_AmbientIntensity_init;

// Second chain: fonts, size multipliers, outline, world colours, sun and, for some schemes, button
// schemes and the camera gradient. The schemes are tested in a different order than in the first
// chain, but each value maps to only one branch.
if(action == g_ColorScheme.BLOCKY)
{

	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Blocky;
	// BLOCKY, PASSY and PRO scale the primary font by 1.25, and PASTEL scales the secondary font
	// by 1.25. All other font multipliers are reset to 1.
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1.25f;
	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = true;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Blocky;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	// BLOCKY and PASSY use ColorYes for the grass instead of a grass colour.
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorYes;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Blocky;
	// PASSY also uses these BLOCKY sun values.
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Blocky;
}
else if(action == g_ColorScheme.PASSY)
{

	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Passy;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1.25f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = true;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Passy;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorSky;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorYes;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Blocky;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Blocky;
}
else if(action == g_ColorScheme.WHITE)
{


	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;
}
else if(action == g_ColorScheme.DARK)
{


	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorSecondary_Dark;
	// DARK takes its sky from its own secondary colour and its grass from the GRASS secondary
	// colour.
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorSecondary_Grass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Dark;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Dark;
}
else if(action == g_ColorScheme.CLEAN)
{
	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	// CLEAN is the only scheme whose alternate font colour comes from a scheme colour.
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorTertiary_Clean;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorTertiary_Sport;
	// CLEAN is the only scheme that sets its own pitch and line colours, and it uses ColorNo for
	// the goals. Its sky uses the SPORT tertiary colour.
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorPitch_Clean;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorLines_Clean;	
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorNo;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorDefault;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;


	//GUI Stuff
	guiBarTop.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorSecondary_Clean,0.6f,1f);
	// The integer passed to setScheme selects a button look. Side and settings use 3 here, help
	// and shop use 4, and every bottom bar button uses 1.
	gui_Button_BarTop_Side.colorScheme.setScheme(3);
	gui_Button_BarTop_Settings.colorScheme.setScheme(3);
	gui_Button_Help.colorScheme.setScheme(4);
	gui_Button_Shop.colorScheme.setScheme(4);
	
	// Overrides the bottom bar colour painted earlier, using the CLEAN primary colour.
	guiBarBottom.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary_Clean,0.6f,1f);
	gui_Button_BarBottom_Match.colorScheme.setScheme(1);
	gui_Button_BarBottom_Tactics.colorScheme.setScheme(1);
	gui_Button_BarBottom_Squad.colorScheme.setScheme(1);
	gui_Button_BarBottom_Club.colorScheme.setScheme(1);
	gui_Button_BarBottom_Transfers.colorScheme.setScheme(1);
	

	// Overrides the player colours that were reset to defaults earlier in this call.
	Game_GlobalVar.ColorPlayer = Game_GlobalVar.ColorPlayer_Clean;
	Game_GlobalVar.ColorPlayerOpponent = Game_GlobalVar.ColorPlayerOpponent_Clean;
	
	// Replaces both the ambient colour and the intensity restored earlier.
	RenderSettings.ambientLight = Game_GlobalVar.ColorAmbient_Clean;
	RenderSettings.ambientIntensity = Game_GlobalVar.ColorAmbientIntensity_Clean;
}
else if(action == g_ColorScheme.GRASS)
{
	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorTertiary_Grass;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorQuaternary_Grass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;

	//GUI
	gui_Button_BarTop_Side.colorScheme.setScheme(1);
	gui_Button_BarTop_Settings.colorScheme.setScheme(1);
	gui_Button_Help.colorScheme.setScheme(2);
	gui_Button_Shop.colorScheme.setScheme(2);
	// GRASS reads the unsuffixed ColorQuinary for the bottom bar, while SPORT uses
	// ColorQuinary_Sport. Both use the same button layout.
	guiBarBottom.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuinary,0.6f,1f);
	gui_Button_BarBottom_Match.colorScheme.setScheme(5);
	gui_Button_BarBottom_Tactics.colorScheme.setScheme(5);
	gui_Button_BarBottom_Squad.colorScheme.setScheme(5);
	gui_Button_BarBottom_Club.colorScheme.setScheme(5);
	gui_Button_BarBottom_Transfers.colorScheme.setScheme(5);
}
else if(action == g_ColorScheme.SPORT)
{
	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Sporty;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Sporty;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorTertiary_Sport;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorQuaternary_Sport;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;

	//GUI
	gui_Button_BarTop_Side.colorScheme.setScheme(1);
	gui_Button_BarTop_Settings.colorScheme.setScheme(1);
	gui_Button_Help.colorScheme.setScheme(2);
	gui_Button_Shop.colorScheme.setScheme(2);
	// SPORT uses the same button layout as GRASS: 1 for side and settings, 2 for help and shop,
	// and 5 along the bottom.
	guiBarBottom.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuinary_Sport,0.6f,1f);
	gui_Button_BarBottom_Match.colorScheme.setScheme(5);
	gui_Button_BarBottom_Tactics.colorScheme.setScheme(5);
	gui_Button_BarBottom_Squad.colorScheme.setScheme(5);
	gui_Button_BarBottom_Club.colorScheme.setScheme(5);
	gui_Button_BarBottom_Transfers.colorScheme.setScheme(5);
}
else if(action == g_ColorScheme.SPORT_NO_BKG_INVERSE)
{
	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Sporty;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Sporty;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorSky;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;
}
else if(action == g_ColorScheme.PRO)
{

	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Pro;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1.25f;

	// PRO swaps the main and alternate font colours compared with the other schemes.
	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFontAlt;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFont;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Pro;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;
}
else if(action == g_ColorScheme.JAPAN)
{

	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Japan;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Japan;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorSky;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;
}
else if(action == g_ColorScheme.PASTEL)
{

	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Pastel;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	// PASTEL draws its main font in its own tertiary colour and uses ColorFont as the alternate
	// colour.
	Game_GlobalVar.FontColor = Game_GlobalVar.ColorTertiary_Pastel;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFont;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Pastel;
	// Only PASTEL enlarges the secondary font.
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1.25f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorQuaternary_Pastel;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Pastel;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;

	//camera bkg colors
	Soccer.Camera_Background_Gradient.ColorTopDay = Game_GlobalFunc.Color(176,171,141,255);
	// Within this method, only PASTEL and COLORFUL write the camera background gradient. They set
	// the day and night values for the top, middle, horizon and bottom as 0–255 channel values.
	Soccer.Camera_Background_Gradient.ColorMidDay = Game_GlobalFunc.Color(138,196,181,255);
	Soccer.Camera_Background_Gradient.ColorHorizonDay = Game_GlobalFunc.Color(47,186,179,255);
	Soccer.Camera_Background_Gradient.ColorBottomDay = Game_GlobalFunc.Color(41,168,157,255);
	Soccer.Camera_Background_Gradient.ColorTopNight = Game_GlobalFunc.Color(59,81,32,255);
	Soccer.Camera_Background_Gradient.ColorMidNight = Game_GlobalFunc.Color(84,42,126,255);
	Soccer.Camera_Background_Gradient.ColorHorizonNight = Game_GlobalFunc.Color(106,49,152,255);
	Soccer.Camera_Background_Gradient.ColorBottomNight = Game_GlobalFunc.Color(109,46,137,255);


	//GUI
	guiBarTop.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary_Pastel,0.6f,1f);
	// All PASTEL buttons use look 1. Both bars are recoloured from the PASTEL primary colour.
	gui_Button_BarTop_Side.colorScheme.setScheme(1);
	gui_Button_BarTop_Settings.colorScheme.setScheme(1);
	gui_Button_Help.colorScheme.setScheme(1);
	gui_Button_Shop.colorScheme.setScheme(1);
	
	guiBarBottom.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary_Pastel,0.6f,1f);
	gui_Button_BarBottom_Match.colorScheme.setScheme(1);
	gui_Button_BarBottom_Tactics.colorScheme.setScheme(1);
	gui_Button_BarBottom_Squad.colorScheme.setScheme(1);
	gui_Button_BarBottom_Club.colorScheme.setScheme(1);
	gui_Button_BarBottom_Transfers.colorScheme.setScheme(1);
	

	// PASTEL replaces the player colours and all six quality colours reset earlier.
	Game_GlobalVar.ColorPlayer = Game_GlobalVar.ColorPlayer_Pastel;
	Game_GlobalVar.ColorPlayerOpponent = Game_GlobalVar.ColorPlayerOpponent_Pastel;
	
	Game_GlobalVar.ColorQuality_01 = Game_GlobalVar.ColorQuality01_Pastel;
	Game_GlobalVar.ColorQuality_02 = Game_GlobalVar.ColorQuality02_Pastel;
	Game_GlobalVar.ColorQuality_03 = Game_GlobalVar.ColorQuality03_Pastel;
	Game_GlobalVar.ColorQuality_04 = Game_GlobalVar.ColorQuality04_Pastel;
	Game_GlobalVar.ColorQuality_05 = Game_GlobalVar.ColorQuality05_Pastel;
	Game_GlobalVar.ColorQuality_06 = Game_GlobalVar.ColorQuality06_Pastel;
	
	// Only the intensity changes here, so the ambient colour keeps the initial value restored
	// earlier in this call.
	RenderSettings.ambientIntensity = Game_GlobalVar.ColorAmbientIntensity_Pastel;
}
else if(action == g_ColorScheme.COLORFUL)
{

	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Pro;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Pro;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;

	//camera bkg colors
	Soccer.Camera_Background_Gradient.ColorTopDay = Game_GlobalFunc.Color(191,229,191,255);
	Soccer.Camera_Background_Gradient.ColorMidDay = Game_GlobalFunc.Color(191,230,203,255);
	Soccer.Camera_Background_Gradient.ColorHorizonDay = Game_GlobalFunc.Color(191,230,203,255);
	Soccer.Camera_Background_Gradient.ColorBottomDay = Game_GlobalFunc.Color(190,226,188,255);
	Soccer.Camera_Background_Gradient.ColorTopNight = Game_GlobalFunc.Color(50,51,97,255);
	Soccer.Camera_Background_Gradient.ColorMidNight = Game_GlobalFunc.Color(60,72,126,255);
	Soccer.Camera_Background_Gradient.ColorHorizonNight = Game_GlobalFunc.Color(70,153,138,255);
	Soccer.Camera_Background_Gradient.ColorBottomNight = Game_GlobalFunc.Color(76,179,154,255);

	//GUI
	gui_Button_BarTop_Side.colorScheme.setScheme(2);
	gui_Button_BarTop_Settings.colorScheme.setScheme(3);
	gui_Button_Help.colorScheme.setScheme(4);
	gui_Button_Shop.colorScheme.setScheme(5);
	
	guiBarBottom.color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorQuinary_Colorful,0.6f,1f);
	// COLORFUL gives each bottom button its own look. Match and Tactics get a forced colour with 1
	// as the second argument, and the rest use schemes 3 to 5. The top buttons use 2 to 5 in turn.
	gui_Button_BarBottom_Match.colorScheme.forceColor(Game_GlobalVar.ColorPrimary_Colorful,1f);
	gui_Button_BarBottom_Tactics.colorScheme.forceColor(Game_GlobalVar.ColorDefault,1f);
	gui_Button_BarBottom_Squad.colorScheme.setScheme(3);
	gui_Button_BarBottom_Club.colorScheme.setScheme(4);
	gui_Button_BarBottom_Transfers.colorScheme.setScheme(5);
}
else if(action == g_ColorScheme.TEAM || action == g_ColorScheme.TEAM_TRANSPARENT)
{
	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorSky;
	
	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
	Game_GlobalVar.FontOutline = true;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	// Both TEAM variants end with a default sky and grass and an outlined font.
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;

	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;
}
else
{
	//fonts fun
	Game_GlobalVar.FontPrimary = Game_GlobalVar.FontPrimary_Default;
	Game_GlobalVar.FontPrimary_SizeMultiplier = 1f;

	Game_GlobalVar.FontColor = Game_GlobalVar.ColorFont;
	Game_GlobalVar.FontAltColor = Game_GlobalVar.ColorFontAlt;
Game_GlobalVar.FontOutline = false;

	Game_GlobalVar.FontSecondary = Game_GlobalVar.FontSecondary_Default;
	Game_GlobalVar.FontSecondary_SizeMultiplier = 1f;

	//set global colors
	Game_GlobalVar.SkyColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GrassColor = Game_GlobalVar.ColorGrass;
	Game_GlobalVar.LinesColor = Game_GlobalVar.ColorDefault;
	Game_GlobalVar.GoalColor = Game_GlobalVar.ColorDefault;
	
	//sun color
	Soccer.Sun.color = Game_GlobalVar.ColorSun_Default;
	Soccer.Sun.intensity = Game_GlobalVar.ColorSunIntensity_Default;
}
// Every branch above sets both fonts, so the names cached here always match the fonts just chosen.
// Reading name throws if the selected font reference is null.
Game_GlobalVar.FontPrimary_Name = Game_GlobalVar.FontPrimary.name;
Game_GlobalVar.FontSecondary_Name = Game_GlobalVar.FontSecondary.name;
// Runs after GoalColor has been set by the branches above.
setGoalColor();

// Rebuilds the scheme mesh for each player of the home side, so the new colours show without
// restarting the match. The team may be null outside a match, and then it is skipped.
if(Soccer.teamPlayer != null)
{
	// The players array itself is not null-checked. Its null entries and inactive players are
	// skipped.
	for(int i = 0; i<Soccer.teamPlayer.match_Var.players.Length;i++)
	{	
	
		Player player = Soccer.teamPlayer.match_Var.players[i];
		if(player != null)
		{
			// Players that are disabled or inactive in the hierarchy are skipped.
			if(player.isActiveAndEnabled)
			{
				player.useSchemeMesh();
			}
		}
	}
}
		
// Applies the same mesh refresh to the opponent side.
if(Soccer.teamOpponent != null)
{
	for(int i = 0; i<Soccer.teamOpponent.match_Var.players.Length;i++)
	{
	
		Player player = Soccer.teamOpponent.match_Var.players[i];
		if(player != null)
		{
			if(player.isActiveAndEnabled)
			{
				player.useSchemeMesh();
			}
		}
	}
}

//settings combo!
if(GUI_OnSlider.guiSlider_Setting_DrawQuality != null)
{
	// Reapplies the draw-quality setting once its slider exists. Before that, the step is skipped.
	GUI_OnSlider.SetDrawQuality();
}
}
}
