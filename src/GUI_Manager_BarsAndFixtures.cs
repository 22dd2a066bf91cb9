/*
 * Drives the menus, HUD bars and pitch display through helpers on GUI_Manager: colour palettes and
 * goal tints, bar visibility, the kick power bar, hiding every screen, and the team-chooser and
 * fixtures screens. Most members read or write shared static state on Soccer, Game_GlobalVar and
 * GUI_Manager's own fields instead of passing values, so the order of calls matters. clearScreens
 * chains screens_Off and sideBars_Off to take the UI down before another screen is opened.
 * screen_ChooseTeam and screen_Fixtures each switch the game state before turning their panels on.
 * The fixtures scroll bar listener and screen_Fixtures map between bar values and week numbers in
 * opposite directions and share weekFixture, so rows are only rebuilt when the week actually
 * changes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GUI_Manager : MonoBehaviour
{
	public static g_ColorScheme getColorScheme()
	{
		// The cast binds before the addition, so the stored setting is turned into the enum first
		// and then shifted by one: a saved value of 0 gives the scheme whose underlying value is
		// 1.
		return (g_ColorScheme)Soccer.saveSettings.setting_ColorScheme + 1;
	}

	/// <summary>
	/// Restores both the UI palette and all eight sky gradient colours (top, mid, horizon and
	/// bottom for day and for night) to their defaults, so a custom scheme leaves nothing behind in
	/// either.
	/// </summary>
	public static void resetColorScheme()
	{
		Game_GlobalVar.ColorPrimary = Game_GlobalVar.ColorDefault;
		Game_GlobalVar.ColorSecondary = Game_GlobalVar.ColorBlack;
		Game_GlobalVar.ColorTertiary = Color.cyan;
		Game_GlobalVar.ColorQuaternary = Color.magenta;
		Game_GlobalVar.ColorQuinary = Color.grey;
		Game_GlobalVar.ColorHighlight = Game_GlobalVar.ColorHighlight_Default;

		Soccer.Camera_Background_Gradient.ColorTopDay = Soccer.Camera_Background_Gradient.ColorTopDay_Default;
		Soccer.Camera_Background_Gradient.ColorMidDay = Soccer.Camera_Background_Gradient.ColorMidDay_Default;
		Soccer.Camera_Background_Gradient.ColorHorizonDay = Soccer.Camera_Background_Gradient.ColorHorizonDay_Default;
		Soccer.Camera_Background_Gradient.ColorBottomDay = Soccer.Camera_Background_Gradient.ColorBottomDay_Default;
		Soccer.Camera_Background_Gradient.ColorTopNight = Soccer.Camera_Background_Gradient.ColorTopNight_Default;
		Soccer.Camera_Background_Gradient.ColorMidNight = Soccer.Camera_Background_Gradient.ColorMidNight_Default;
		Soccer.Camera_Background_Gradient.ColorHorizonNight = Soccer.Camera_Background_Gradient.ColorHorizonNight_Default;
		Soccer.Camera_Background_Gradient.ColorBottomNight = Soccer.Camera_Background_Gradient.ColorBottomNight_Default;
	}

	/// <summary>
	/// Only the primary colour takes the alpha override; Color is a struct, so changing new_Color.a
	/// leaves the caller's argument untouched. With the default alpha of 1 the primary is stored
	/// fully opaque whatever alpha it came in with.
	/// </summary>
	public static void setColorScheme(Color primary, Color secondary, float bgk_alpha = 1f)
	{
		Color new_Color = primary;
		new_Color.a = bgk_alpha;
		Game_GlobalVar.ColorPrimary = new_Color;
		Game_GlobalVar.ColorSecondary = secondary;
	}

	public static void setColorSchemeOther(Color tertiary, Color quaternary, Color quinary)
	{
		Game_GlobalVar.ColorTertiary = tertiary;
		Game_GlobalVar.ColorQuaternary = quaternary;
		Game_GlobalVar.ColorQuinary = quinary;
	}

	public static void setColorSchemeHighlight(Color highlight)
	{
		Game_GlobalVar.ColorHighlight = highlight;
	}

	/// <summary>
	/// Tints both goals' posts and netting from the current global colours, so it must run again
	/// after player colours or the player's pitch half change.
	/// </summary>
	public static void setGoalColor()
	{
		// The outer branch only picks the palette, colour-blind or normal; the inner cases are the
		// same in both.
		if (Soccer.saveSettings.setting_AltPlayerColors)
		{
			// With no player team, such as outside a match, both goals share the neutral goal
			// colour.
			if (Soccer.teamPlayer == null)
			{
				Soccer.Goal_01_Posts.color = Game_GlobalVar.GoalColor;
				Soccer.Goal_01_Netting.color = Game_GlobalVar.GoalColor;
				Soccer.Goal_02_Posts.color = Game_GlobalVar.GoalColor;
				Soccer.Goal_02_Netting.color = Game_GlobalVar.GoalColor;
			}
			else if (Soccer.teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.UP) //UP
			{
				Soccer.Goal_01_Posts.color = 			Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
				Soccer.Goal_01_Netting.color = 			Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
				Soccer.Goal_02_Posts.color = 			Game_GlobalVar.ColorPlayer_ColorBlind;
				Soccer.Goal_02_Netting.color = 			Game_GlobalVar.ColorPlayer_ColorBlind;
			}
			else
			{
				Soccer.Goal_01_Posts.color =			Game_GlobalVar.ColorPlayer_ColorBlind;
				Soccer.Goal_01_Netting.color = 			Game_GlobalVar.ColorPlayer_ColorBlind;
				Soccer.Goal_02_Posts.color = 			Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
				Soccer.Goal_02_Netting.color = 			Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
			}
		}
		else
		{
			if (Soccer.teamPlayer == null)
			{
				Soccer.Goal_01_Posts.color = 			Game_GlobalVar.GoalColor;
				Soccer.Goal_01_Netting.color = 			Game_GlobalVar.GoalColor;
				Soccer.Goal_02_Posts.color = 			Game_GlobalVar.GoalColor;
				Soccer.Goal_02_Netting.color = 			Game_GlobalVar.GoalColor;
			}
			else if (Soccer.teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.UP) //UP
			{
				Soccer.Goal_01_Posts.color = 			Game_GlobalVar.ColorPlayerOpponent;
				Soccer.Goal_01_Netting.color = 			Game_GlobalVar.ColorPlayerOpponent;
				Soccer.Goal_02_Posts.color = 			Game_GlobalVar.ColorPlayer;
				Soccer.Goal_02_Netting.color = 			Game_GlobalVar.ColorPlayer;
			}
			else
			{
				Soccer.Goal_01_Posts.color =			Game_GlobalVar.ColorPlayer;
				Soccer.Goal_01_Netting.color = 			Game_GlobalVar.ColorPlayer;
				Soccer.Goal_02_Posts.color = 			Game_GlobalVar.ColorPlayerOpponent;
				Soccer.Goal_02_Netting.color = 			Game_GlobalVar.ColorPlayerOpponent;
			}
		}
	}

	/// <summary>
	/// Each slot of gui_Tactics_Lines gets a newly instantiated dashed-line prefab, so the array
	/// must already have its length; every call creates a fresh set of objects.
	/// </summary>
	public void init_Tactics_Lines()
	{
		for (int i = 0; i < gui_Tactics_Lines.Length; i++)
		{
			ShapeDashed_Script dashbox = gui_Tactics_Lines[i];
			dashbox = (ShapeDashed_Script)Instantiate(Soccer.soccer.Prefab_ShapeDashed, Vector3.zero, Quaternion.identity);
			dashbox.type = ShapeDashed_Script.shapeType.DASHED_LINE;
			dashbox.color = Color.white;
			dashbox.widthOfLine = 0.2f;
			dashbox.name = "Screen Tactics dashed line " + i;
			gui_Tactics_Lines[i] = dashbox;
		}
	}

	public static void updatePowerBar_Kick()
	{
		if (Soccer.matchCurrent != null)
		{
			// The power is forced to zero while paused (unless the tutorial allows testing
			// controls while paused), when nobody has the ball, or when the holder is not on the
			// player's team.
			if ((Game_GlobalVar.gamePaused && !Tutorial_Manager.tutorial_testControlsWhilstPaused) || Soccer.matchCurrent.playerInPossession == null || Soccer.matchCurrent.playerInPossession.team != Soccer.teamPlayer)
			{
				Game_Controls.ballKickPower = 0;
			}
			else if (Soccer.matchCurrent.playerInPossession != null || Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer) // should always be the player
			{
				// Attaches the power bar to whoever holds the ball so it follows that player on
				// screen.
				GUIBar_Power_Kick.gameObjectAttach = Soccer.matchCurrent.playerInPossession.gameObject;
			}
		}
		// Runs even with no current match, so the bar always shows the latest ballKickPower.
		GUIBar_Power_Kick.currentValue = Game_Controls.ballKickPower;
	}

	public static void barsSetActive(bool active, bool side = false)
	{
		// The cash bar follows the top bar, and only the top bar's state is checked, so if the two
		// differ the cash bar is not corrected on its own.
		if (guiBarTop.isActiveAndEnabled != active)
		{
			guiBarTop.gameObject.SetActive(active);
			guiBarCash.gameObject.SetActive(active);
		}
		if (guiBarBottom.isActiveAndEnabled != active)
		{
			guiBarBottom.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Enables or disables the canvas and, on request, every MonoBehaviour below it, then sets the
	/// active flag of every GameObject in the hierarchy. The bar's own GameObject is included,
	/// because GetComponentsInChildren also returns the component on the root.
	/// </summary>
	public static void barSetActive(Canvas bar, bool active, bool components_active = true)
	{
		bar.enabled = active;
		if (components_active)
		{
			// MonoBehaviors:
			MonoBehaviour[] coms = bar.transform.GetComponentsInChildren<MonoBehaviour>(true);
			for (int i = 0; i < coms.Length; i++)
			{
				if (coms[i].enabled != active)
				{
					coms[i].enabled = active;
				}
			}
		}
		// GUIBar etc.
		Transform[] trans = bar.transform.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < trans.Length; i++)
		{
			if (trans[i].gameObject.activeSelf != active)
			{
				trans[i].gameObject.SetActive(active);
			}
		}
	}

	/// <summary>
	/// Unlike the Canvas overload, this one never changes GameObject active flags; it only toggles
	/// Renderers and MonoBehaviours.
	/// </summary>
	public static void barSetActive(GameObject bar, bool active, bool components_active = true, string ignore01 = null)
	{
		// When hiding, renderers are turned off before the scripts are disabled; when showing,
		// scripts are enabled first and renderers come on last, so the bar is never drawn while
		// its scripts are off.
		if (!active)
		{
			Renderer[] coms_00 = bar.transform.GetComponentsInChildren<Renderer>(true);
			for (int i = 0; i < coms_00.Length; i++)
			{
				if (coms_00[i].enabled)
				{
					coms_00[i].enabled = false;
				}
			}
		}
		// MonoBehaviors:
		if (components_active)
		{
			MonoBehaviour[] coms_01 = bar.transform.GetComponentsInChildren<MonoBehaviour>(true);
			for (int i = 0; i < coms_01.Length; i++)
			{
				// A component's name is its GameObject's name, so ignore01 leaves every
				// MonoBehaviour on objects with that name as they are; with null, nothing is
				// skipped.
				if (coms_01[i].name != ignore01 && coms_01[i].enabled != active)
				{
					coms_01[i].enabled = active;
				}
			}
		}
		if (active)
		{
			Renderer[] coms_02 = bar.transform.GetComponentsInChildren<Renderer>(true);
			for (int i = 0; i < coms_02.Length; i++)
			{
				if (!coms_02[i].enabled)
				{
					coms_02[i].enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Optionally returns the game state to GAME, starts an inner fade, hides every screen, slides
	/// out centred side panels and calls cameraStore with false and zeros.
	/// </summary>
	public static void clearScreens(bool changeState = true)
	{
		if (changeState)
		{
			Game_GlobalFunc.GameState(g_GameState.GAME);
		}
		gui_Screen_Inner_Fade.FadeOutIn(0.5f, 0f, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
		screens_Off();
		sideBars_Off();
		cameraStore(false, 0, 0, 0);
	}

	/// <summary>
	/// Each panel gets a Move call only while its currentSide is CENTER, so panels already moved
	/// off are not sent the call again.
	/// </summary>
	public static void sideBars_Off()
	{
		if (guiBarSide_Move.currentSide == g_ScreenSide.CENTER)
		{
			guiBarSide_Move.Move(false, 0f, 0.5f);
		}
		if (guiBarSettings_Move.currentSide == g_ScreenSide.CENTER)
		{
			guiBarSettings_Move.Move(false, 0f, 0.5f);
		}
		if (gui_Screen_Practice_Type_Move.currentSide == g_ScreenSide.CENTER)
		{
			gui_Screen_Practice_Type_Move.Move(false, 0f, 0.5f);
		}
		if (gui_Screen_Practice_Debug_Move.currentSide == g_ScreenSide.CENTER)
		{
			gui_Screen_Practice_Debug_Move.Move(false, 0f, 0.5f);
		}
	}

	/// <summary>
	/// Hides every screen, dialog, message, button and emoji child in one pass, so a screen opener
	/// can call this and then turn on only what it needs.
	/// </summary>
	public static void screens_Off()
	{
		// All screen child game objects:
		gui_Screen_HideAll.gameObject.SetActive(false);
		gui_Background.gameObject.SetActive(false);
		//Tutorial:
		gui_Screen_Tutorial_Buttons.gameObject.SetActive(false);
		gui_Screen_Tutorial_Screens.gameObject.SetActive(false);
		gui_Screen_Tutorial_Help.gameObject.SetActive(false);
		gui_Screen_Tutorial_Tactics.gameObject.SetActive(false);
		gui_Screen_Tutorial_Squad.gameObject.SetActive(false);
		gui_Screen_Tutorial_ScreenText.gameObject.SetActive(false);
		gui_Screen_Tutorial_Stars.gameObject.SetActive(false);
		gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
		Button_Continue_Tutorial.gameObject.SetActive(false);
		gui_Screen_Practice_Choose.gameObject.SetActive(false);
		gui_Screen_ChooseTeam.gameObject.SetActive(false);
		gui_Screen_ChooseTeam_scrollBar.gameObject.SetActive(false);
		gui_Screen_Fixtures.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Fixtures_scrollBar.gameObject, false);
		gui_Screen_Table.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Table_scrollBar.gameObject, false);
		gui_Screen_Match.gameObject.SetActive(false);
		gui_Screen_Match_EndSeason.gameObject.SetActive(false);
		gui_Screen_Match_StartSeason.gameObject.SetActive(false);
		gui_Screen_Player.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Squad.gameObject, false);
		Game_GlobalFunc.SetActive(gui_Screen_Squad_scrollBar.gameObject, false);
		Game_GlobalFunc.SetActive(gui_Screen_Squad_Ratings.gameObject, false);
		Game_GlobalFunc.SetActive(gui_Screen_Squad_Ratings_scrollBar.gameObject, false);
		Game_GlobalFunc.SetActive(gui_Screen_Transfers.gameObject, false);
		Game_GlobalFunc.SetActive(gui_Screen_Transfers_scrollBar.gameObject, false);
		GUIDialogBox_Transfers.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Tactics_Positions.gameObject, false);
		gui_Screen_Tactics.gameObject.SetActive(false);
		gui_Screen_Tactics_Choose.gameObject.SetActive(false);
		// The tactics background is hidden by its enabled flag, not by its GameObject, so it is
		// only cleared when currently enabled.
		if (gui_Screen_Tactics_Background.enabled) // When using enabled rather than Active
			gui_Screen_Tactics_Background.enabled = false;
		gui_Screen_Club.gameObject.SetActive(false);
		gui_Bar_Formation.gameObject.SetActive(false);
		gui_Screen_History.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_History_scrollBar.gameObject, false);
		gui_Screen_Settings_Options.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Settings_Options_scrollBar.gameObject, false);
		gui_Screen_Shop.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Shop_scrollBar.gameObject, false);
		GUIDialogBox_Purchase.gameObject.SetActive(false);
		gui_Screen_Credits.gameObject.SetActive(false);
		gui_Screen_Achievement.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Screen_Achievement_scrollBar.gameObject, false);
		gui_Screen_Server.gameObject.SetActive(false);
		Message_Scorer.gameObject.SetActive(false);
		Message_Score.gameObject.SetActive(false);
		gui_Message_Top.gameObject.SetActive(false);
		gui_Message_Bottom.gameObject.SetActive(false);
		gui_Screen_Player_Special.gameObject.SetActive(false);
		Message_Wait.gameObject.SetActive(false);
		Message_Warning.gameObject.SetActive(false);
		Message_MP_WifiOnly.gameObject.SetActive(false);
		Message_MP_Wait.gameObject.SetActive(false);
		Message_MP_Join.gameObject.SetActive(false);
		GUIDialogBox_Quit.gameObject.SetActive(false);
		GUIDialogBox_Restart.gameObject.SetActive(false);
		gui_Screen_Ads.gameObject.SetActive(false);
		GUIDialogBox_Ads.gameObject.SetActive(false);
		RateApp_DialogBox.gameObject.SetActive(false);
		Button_Continue.gameObject.SetActive(false);
		Button_Continue_High.gameObject.SetActive(false);
		Game_GlobalFunc.SetActive(gui_Button_Help.gameObject, false);
		Game_GlobalFunc.SetActive(gui_Button_Shop.gameObject, false);
		Emoji_Happy.gameObject.SetActive(false);
		Emoji_Sad.gameObject.SetActive(false);
		Emoji_Shades.gameObject.SetActive(false);
		Emoji_Sunglasses.gameObject.SetActive(false);
		Emoji_Cheeky.gameObject.SetActive(false);
	}

	/// <summary>
	/// Turns off the practice panels, the top, cash and bottom bars (through barsSetActive) and the
	/// side, settings and scoreboard bars.
	/// </summary>
	public static void bars_Off()
	{
		gui_Screen_Practice_Type.gameObject.SetActive(false);
		gui_Screen_Practice_Debug.gameObject.SetActive(false);
		barsSetActive(false, false);
		guiBarSide.gameObject.SetActive(false);
		guiBarSettings.gameObject.SetActive(false);
		guiBarScoreboard.gameObject.SetActive(false);
	}

	public static void Lights(bool active)
	{
		// Shadow types only change when the debug flag is set; the sun and moon objects are
		// toggled in either case.
		if (Soccer.debugAffectShadows)
		{
			if (!active)
			{
				Soccer.Sun.shadows = LightShadows.None;
				Soccer.Moon.shadows = LightShadows.None;
			}
			else
			{
				Soccer.Sun.shadows = LightShadows.Hard;
				Soccer.Moon.shadows = LightShadows.Hard;
			}
		}
		Soccer.dayNightCycle.sun.SetActive(active);
		Soccer.dayNightCycle.moon.SetActive(active);
	}

	/// <summary>
	/// Records what is showing in gui_Screen_showingPlayers and gui_Screen_showingPitch so other
	/// code can read it, then toggles lights and on-pitch players to match.
	/// </summary>
	public static void ShowPitchAndPlayers(bool active)
	{
		gui_Screen_showingPlayers = active;
		Lights(active);
		Soccer.ShowOnPitchPlayers(active);
		// Scenery, terrain and water are only hidden here; showing again does not reactivate them,
		// so that is left to other code.
		if (!active)
		{
			Game_GlobalFunc.showStadium(false);
			Soccer.surroundings_01.SetActive(false);
			Soccer.surroundings_02.SetActive(false);
			Soccer.moving.SetActive(false);
			Soccer.terrain.SetActive(false);
			Soccer.Water_LowPoly.SetActive(false);
			Soccer.Water_LowPoly_Static.SetActive(false);
		}
		// While the tactics screen is open the pitch objects stay on, and showingPitch stays true
		// even when active is false, because that screen draws over the pitch.
		if (gui_Screen_Tactics.isActiveAndEnabled)
		{
			Game_GlobalFunc.SetActive(Soccer.Soccer_Objects.gameObject, true);
			gui_Screen_showingPitch = true;
		}
		else
		{
			Game_GlobalFunc.SetActive(Soccer.Soccer_Objects.gameObject, active);
			gui_Screen_showingPitch = active;
		}
		if (active)
		{
			GUI_OnSlider.SetDrawQuality();
		}
	}

	/// <summary>
	/// Builds one of three steps of team selection depending on Soccer.State: country, league or
	/// team. It first resets all three button sets and hides their panels so only the current step
	/// is visible.
	/// </summary>
	public static void screen_ChooseTeam()
	{
		Game_GlobalFunc.GameState(g_GameState.LEVEL_SELECT);
		gui_Background.gameObject.SetActive(true);
		gui_Screen_ChooseTeam.gameObject.SetActive(true);
		clear_ChooseTeam_Buttons(gui_Screen_ChooseTeam_Country_Buttons);
		clear_ChooseTeam_Buttons(gui_Screen_ChooseTeam_League_Buttons);
		clear_ChooseTeam_Buttons(gui_Screen_ChooseTeam_Team_Buttons);
		gui_Screen_ChooseTeam_Country.gameObject.SetActive(false);
		gui_Screen_ChooseTeam_League.gameObject.SetActive(false);
		gui_Screen_ChooseTeam_Team.gameObject.SetActive(false);
		// Sets the scroll bar back to 1 each time the screen opens.
		gui_Screen_ChooseTeam_scrollBar.value = 1f;
		if (Soccer.State == Football.Game_State.CHOOSE_COUNTRY)
		{
			gui_Screen_ChooseTeam_Title.text = Strings.getString("S_ChooseCountry");
			gui_Screen_ChooseTeam_Country.gameObject.SetActive(true);
			gui_Screen_ChooseTeam_Back.gameObject.SetActive(false);
			gui_Screen_ChooseTeam_scrollRect.enabled = false;
			gui_Screen_ChooseTeam_scrollBar.gameObject.SetActive(false);
		}
		else if (Soccer.State == Football.Game_State.CHOOSE_LEAGUE)
		{
			gui_Screen_ChooseTeam_Title.text = Strings.getString("S_ChooseLeague");
			gui_Screen_ChooseTeam_League.gameObject.SetActive(true);
			gui_Screen_ChooseTeam_Back.gameObject.SetActive(true);
			gui_Screen_ChooseTeam_scrollRect.enabled = false;
			gui_Screen_ChooseTeam_scrollBar.gameObject.SetActive(false);
			// League names are asked for with 1-based numbers, so button 0 shows league 1.
			for (int i = 0; i < gui_Screen_ChooseTeam_League_Buttons.Count(); i++)
			{
				gui_Screen_ChooseTeam_League_Buttons[i].transform.Find("Text").GetComponent<Text>().text = League.getLeagueName(ChosenCountry, i + 1);
			}
			// Only the first five league buttons get a lock state. A league is locked when its
			// number is below the saved setting for that country: with setting_League_English at
			// 3, leagues 1 and 2 are locked and 3 to 5 stay DEFAULT.
			for (int i = 1; i <= 5; i++)
			{
				// Setting DEFAULT first clears locks left from a previously chosen country; a
				// country not in the chain below leaves all five unlocked.
				gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.DEFAULT;
				if (ChosenCountry == s_Country.ENGLAND)
				{
					if (i < Soccer.saveSettings.setting_League_English)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
				else if (ChosenCountry == s_Country.SPAIN)
				{
					if (i < Soccer.saveSettings.setting_League_Spain)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
				else if (ChosenCountry == s_Country.GERMANY)
				{
					if (i < Soccer.saveSettings.setting_League_Germany)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
				else if (ChosenCountry == s_Country.ITALY)
				{
					if (i < Soccer.saveSettings.setting_League_Italy)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
				else if (ChosenCountry == s_Country.FRANCE)
				{
					if (i < Soccer.saveSettings.setting_League_France)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
				else if (ChosenCountry == s_Country.USA)
				{
					if (i < Soccer.saveSettings.setting_League_USA)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
				else if (ChosenCountry == s_Country.CHINA)
				{
					if (i < Soccer.saveSettings.setting_League_China)
					{
						gui_Screen_ChooseTeam_League_Buttons[i - 1].state = g_ButtonState.LOCKED;
					}
				}
			}
		}
		else if (Soccer.State == Football.Game_State.CHOOSE_TEAM)
		{
			gui_Screen_ChooseTeam_Title.text = Strings.getString("S_ChooseTeam");
			gui_Screen_ChooseTeam_Team.gameObject.SetActive(true);
			gui_Screen_ChooseTeam_Back.gameObject.SetActive(true);
			gui_Screen_ChooseTeam_scrollRect.enabled = true;
			gui_Screen_ChooseTeam_scrollBar.gameObject.SetActive(true);
			League league = League.getLeague(ChosenCountry, ChosenLeague);
			// Sorting comes first so that button i lines up with teams[i] in alphabetical order.
			league.sortLeagueAlphabetically();
			for (int i = 0; i < gui_Screen_ChooseTeam_Team_Buttons.Count(); i++)
			{
				// Buttons past the league's team count are hidden, so a smaller league does not
				// show leftover teams.
				if (i >= league.numTeams)
				{
					gui_Screen_ChooseTeam_Team_Buttons[i].gameObject.SetActive(false);
				}
				else
				{
					gui_Screen_ChooseTeam_Team_Buttons[i].gameObject.SetActive(true);
					gui_Screen_ChooseTeam_Team_Buttons[i].transform.Find("Text").GetComponent<Text>().text = league.teams[i].name;
					// The quality star fill is the team's quality divided by
					// Football.maxAttributeWhole.
					gui_Screen_ChooseTeam_Team_Buttons[i].transform.Find("GUIBar_Star_ChooseTeam_Quality").GetComponent<GUIBar_Star_Script>().percent = league.teams[i].quality / Football.maxAttributeWhole;
					Tactic tactic;
					// The formation key is looked up in Soccer.tactics to show that tactic's name.
					Soccer.tactics.TryGetValue(league.teams[i].formation, out tactic);
					gui_Screen_ChooseTeam_Team_Buttons[i].transform.Find("Text_ChooseTeam_Formation").GetComponent<Text>().text = tactic.name;
					gui_Screen_ChooseTeam_Team_Buttons[i].colorScheme.forceColor(league.teams[i].color_A01);
					gui_Screen_ChooseTeam_Team_Buttons[i].fontScript.forceColor = league.teams[i].color_A02;
				}
			}
		}
	}

	/// <summary>
	/// Resets selection highlighting to DEFAULT but keeps the DISABLED, LOCKED and HIDDEN states,
	/// and skips null entries.
	/// </summary>
	public static void clear_ChooseTeam_Buttons(GUIButton_Script[] buttons)
	{
		if (buttons.Length > 0)
		{
			for (int i = 0; i < buttons.Length; i++)
			{
				GUIButton_Script button = buttons[i];
				if (button != null && button.state != g_ButtonState.DISABLED && button.state != g_ButtonState.LOCKED && button.state != g_ButtonState.HIDDEN)
				{
					button.state = g_ButtonState.DEFAULT;
				}
			}
		}
	}

	/// <summary>
	/// Called with update false to open the screen, and with update true by the scroll bar
	/// listener, which skips turning the screen on and resetting the step count. weekNum 0 means
	/// the saved current week.
	/// </summary>
	public static void screen_Fixtures(int weekNum = 0, bool update = false)
	{
		Game_GlobalFunc.GameState(g_GameState.FIXTURES);
		if (!update)
		{
			gui_Background.gameObject.SetActive(true);
			gui_Screen_Fixtures.gameObject.SetActive(true);
			Game_GlobalFunc.SetActive(gui_Screen_Fixtures_scrollBar.gameObject, true);
			// A double round robin has each team play every other team twice, so there are
			// (numTeams - 1) * 2 weeks. For 20 teams that is 38. The listener uses the same count.
			gui_Screen_Fixtures_scrollBar.numberOfSteps = League.NumberOfWeeks(); // Should equal the number of weeks!
		}
		if (weekNum == 0)
		{
			weekFixture = Soccer.saveData.weekNum;
			// Puts the scroll bar on the current week, the inverse of the listener's mapping. With
			// 38 steps the bar snaps to multiples of 1/37, so week 1 gives value 1 and week 20 gives 1 - 19/37.
			gui_Screen_Fixtures_scrollBar.value = (1f - ((weekFixture - 1) * (1f / (gui_Screen_Fixtures_scrollBar.numberOfSteps - 1))));
		}
		else
		{
			// An explicit week leaves the scroll bar where it is, so dragging the bar is not
			// fought by this method.
			weekFixture = weekNum;
		}
		weekFixtureList = Fixtures.weeklyFixtureList(weekFixture);
		gui_Screen_Fixtures_Title.text = Strings.getString("S_Fixtures_Week") + ": " + weekFixture.ToString();
		// With no fixtures for the week, the rows keep whatever they showed before.
		if (weekFixtureList.Count > 0)
		{
			// Rows are indexed from 1 while fixtures are indexed from 0, so row 1 shows
			// weekFixtureList[0]; at most twelve fixtures are shown.
			for (int i = 1; i <= 12; i++)
			{
				Row_Fixture_Script currentRow = gui_Screen_FixturesRow[i];
				if (i <= gui_Screen_FixturesRow.Length && i <= weekFixtureList.Count)
				{
					Fixture currentFixture = weekFixtureList[i - 1];
					currentRow.visible = true;
					currentRow.column_02.text = Team.findTeam(currentFixture.teamHome, false).name;
					// The current week and later weeks have no result yet, so they show the versus
					// text and empty score columns; earlier weeks show the stored goals.
					if (weekFixture >= Soccer.saveData.weekNum)
					{
						currentRow.column_03.text = string.Empty;
						currentRow.column_04.text = Strings.getString("S_Fixtures_Versus");
						currentRow.column_05.text = string.Empty;
					}
					else
					{
						currentRow.column_03.text = currentFixture.goalsScoredHome.ToString();
						currentRow.column_04.text = "-";
						currentRow.column_05.text = currentFixture.goalsScoredAway.ToString();
					}
					currentRow.column_06.text = Team.findTeam(currentFixture.teamAway, false).name;
					if (Soccer.saveData.playerTeam == currentFixture.teamHome || Soccer.saveData.playerTeam == currentFixture.teamAway) // Emphasise player's team matches
					{
						currentRow.highlighted = true;
					}
					else
					{
						currentRow.highlighted = false;
					}
					if (currentRow.moveScript.isRow)
					{
						// The second argument grows by 0.05 per row number, so row 4 passes 0.2
						// and rows are staggered down the list.
						currentRow.moveScript.Move(true, currentRow.rowNumber * 0.05f, 0.25f);
					}
				}
				else if (currentRow != null)
				{
					currentRow.visible = false;
				}
			}
		}
	}

	/// <summary>
	/// Turns a bar value into a week: value 1 gives week 1, and with 38 weeks value 0.5 gives (0.5
	/// * 38 + 1) = 20. Value 0 gives 39, which the clamp brings down to 38.
	/// </summary>
	public void screen_Fixtures_scrollBar_Listener(float value)
	{
		int weeks = League.NumberOfWeeks();
		int week = (int)((1f - value) * weeks + 1f);
		week = Mathf.Clamp(week, 1, weeks);
		// If setting the bar from screen_Fixtures fires this listener, the mapping gives back the
		// same week (for week w below the last, (w - 1) * n / (n - 1) truncates to w - 1), so no
		// second rebuild happens.
		if (week != weekFixture)
		{
			weekFixture = week;
			// Passing update true refreshes the rows without reopening the screen or moving the
			// bar.
			screen_Fixtures(weekFixture, true); // Update
		}
	}
}
