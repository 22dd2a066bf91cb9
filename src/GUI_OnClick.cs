using UnityEngine;

/// <summary>
/// Button handlers wired to the scene's UI buttons. Each handler calls the existing screen, state or
/// save code and does no more.
/// </summary>
public class GUI_OnClick : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static GUI_OnClick gui_onClick;

    private void Start()
    {
        gui_onClick = this;
    }

    /// <summary>
    /// Consumes a Continue press: true once after a Continue button was pressed, clearing
    /// Game_GlobalVar.gameContinue. With slideOut the tutorial text panel and its Continue button
    /// slide out, as the tutorial steps wait for the panel to close. The first argument is not
    /// read (every caller passes false).
    /// </summary>
    public static bool checkGameContinue(bool unused, bool slideOut)
    {
        if (!Game_GlobalVar.gameContinue)
        {
            return false;
        }
        Game_GlobalVar.gameContinue = false;
        if (slideOut)
        {
            GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.Move(false, 0f, 0.5f);
            GUI_Manager.Button_Continue_Tutorial_Move.Move(false, 0f, 0.5f);
        }
        return true;
    }

    // Continue buttons. The match flow waits for the pressed button to have slid out.

    public void OnClick_Continue()
    {
        Game_GlobalVar.gameContinue = true;
        GUI_Manager.Button_Continue_Move.Move(false, 0f, 0.5f);
    }

    public void OnClick_Continue_High()
    {
        Game_GlobalVar.gameContinue = true;
        GUI_Manager.Button_Continue_High_Move.Move(false, 0f, 0.5f);
    }

    public void OnClick_Continue_Tutorial()
    {
        Game_GlobalVar.gameContinue = true;
    }

    // Choose-team screen; Soccer.Update's CHOOSE_* states act on the choice and open the next step.

    /// <summary>
    /// country is the s_Country value (1-7).
    /// </summary>
    public void OnClick_ChooseCountry(int country)
    {
        GUI_Manager.ChosenCountry = (s_Country)country;
        Game_GlobalVar.gameContinue = true;
    }

    /// <summary>
    /// league is the tier (1-5). A league that screen_ChooseTeam locked (above the country's
    /// unlocked tier) cannot be chosen.
    /// </summary>
    public void OnClick_ChooseLeague(int league)
    {
        if (GUI_Manager.gui_Screen_ChooseTeam_League_Buttons[league - 1].state == g_ButtonState.LOCKED)
        {
            return;
        }
        GUI_Manager.ChosenLeague = league;
        Game_GlobalVar.gameContinue = true;
    }

    /// <summary>
    /// team is the button number (1-based), i.e. the 1-based index into the alphabetically sorted
    /// league teams.
    /// </summary>
    public void OnClick_ChooseTeam(int team)
    {
        GUI_Manager.ChosenTeam = team;
        Game_GlobalVar.gameContinue = true;
    }

    /// <summary>
    /// Steps back team -> league -> country.
    /// </summary>
    public void OnClick_ChooseTeamBack()
    {
        if (Soccer.State == Football.Game_State.CHOOSE_TEAM)
        {
            GUI_Manager.ChosenTeam = 0;
            GUI_Manager.ChosenLeague = 0;
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.CHOOSE_LEAGUE);
        }
        else if (Soccer.State == Football.Game_State.CHOOSE_LEAGUE)
        {
            GUI_Manager.ChosenLeague = 0;
            GUI_Manager.ChosenCountry = s_Country.NONE;
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.CHOOSE_COUNTRY);
        }
        GUI_Manager.screen_ChooseTeam();
    }

    public void OnClick_ChooseTeamShop_Back()
    {
        GUI_Manager.clearScreens(false);
        GUI_Manager.screen_ChooseTeam();
    }

    // Side bars. The top-bar buttons pass true and so open or close the bar.

    public void OnClick_SettingsMenu(bool open)
    {
        slideBar(GUI_Manager.guiBarSettings_Move, open);
    }

    public void OnClick_SideMenu(bool open)
    {
        slideBar(GUI_Manager.guiBarSide_Move, open);
    }

    // open slides a bar that is off screen in; a bar on screen slides out.
    static void slideBar(GUIMove_Script bar, bool open)
    {
        if (open && bar.currentSide != g_ScreenSide.CENTER)
        {
            bar.Move(true, 0f, 0.5f);
        }
        else if (bar.currentSide == g_ScreenSide.CENTER)
        {
            bar.Move(false, 0f, 0.5f);
        }
    }

    // Screens. Those whose screen method does not clear the others get clearScreens(false) first.

    /// <summary>
    /// Next match, or the end-of-season screen once the season is over (the test of
    /// Soccer.MatchOver).
    /// </summary>
    public void OnClick_Match()
    {
        if (Soccer.saveData.weekNum > Soccer.fixtures.fixtureList[Soccer.fixtures.fixtureList.Count - 1].weekNum || Soccer.endSeason)
        {
            GUI_Manager.screen_Match_EndSeason();
        }
        else
        {
            GUI_Manager.screen_Match();
        }
    }

    /// <summary>
    /// Play the match shown by screen_Match (Soccer.nextFixture).
    /// </summary>
    public void OnClick_PlayMatch()
    {
        GUI_Manager.clearScreens(true);
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_OVER);
    }

    public void OnClick_EndSeason()
    {
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.END_SEASON_INIT);
    }

    public void OnClick_StartSeason()
    {
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_INIT);
    }

    public void OnClick_Fixtures()
    {
        GUI_Manager.clearScreens(false);
        GUI_Manager.screen_Fixtures();
    }

    public void OnClick_Table()
    {
        GUI_Manager.clearScreens(false);
        GUI_Manager.screen_Table();
    }

    public void OnClick_Results()
    {
        GUI_Manager.screen_Results();
    }

    public void OnClick_Achievements()
    {
        GUI_Manager.clearScreens(false);
        GUI_Manager.screen_Achievement();
    }

    public void OnClick_Squad()
    {
        GUI_Manager.screen_Squad();
    }

    public void OnClick_Ratings()
    {
        GUI_Manager.screen_Squad_Ratings();
    }

    public void OnClick_Transfers()
    {
        GUI_Manager.screen_Transfers();
    }

    public void OnClick_Tactics()
    {
        GUI_Manager.screen_Tactics();
    }

    public void OnClick_Club()
    {
        GUI_Manager.screen_Club();
    }

    public void OnClick_History()
    {
        GUI_Manager.screen_History();
    }

    public void OnClick_Settings_Options()
    {
        GUI_Manager.clearScreens(false);
        GUI_Manager.screen_Settings_Options();
    }

    public void OnClick_Shop()
    {
        GUI_Manager.screen_Shop();
    }

    public void OnClick_Credits()
    {
        GUI_Manager.clearScreens(false);
        GUI_Manager.screen_Credits();
    }

    /// <summary>
    /// Back / close: from the player screen to the screen it was opened from, otherwise as the
    /// device back key.
    /// </summary>
    public void OnClick_Back()
    {
        Soccer.BackButton();
    }

    // Practice and formation

    public void OnClick_Practice_Choose()
    {
        GUI_Manager.gui_Screen_Practice_Type_Move.Move(true, 0f, 0.5f);
    }

    /// <summary>
    /// type is the Football.Match_Type value; Apply_Practice starts it.
    /// </summary>
    public void OnClick_PracticeType(int type)
    {
        Soccer.saveData.practiceType = (Football.Match_Type)type;
        GUI_Manager.clear_Practice_Buttons();
    }

    public void OnClick_Apply_Practice()
    {
        GUI_Manager.Apply_Practice();
    }

    public void OnClick_Formation_Choose()
    {
        GUI_Manager.gui_Bar_Formation.gameObject.SetActive(!GUI_Manager.gui_Bar_Formation.isActiveAndEnabled);
    }

    /// <summary>
    /// formation is the Football.Formation value.
    /// </summary>
    public void OnClick_Formation(int formation)
    {
        Soccer.saveData.formation = (Football.Formation)formation;
        GUI_Manager.clear_Formation_Buttons();
        Soccer.saveData.Save(Save_Data.path);
    }

    /// <summary>
    /// sortBy is the Football.Player_SortBy value.
    /// </summary>
    public void OnClick_Transfers_Sort(int sortBy)
    {
        Soccer.sort_TransferList = (Football.Player_SortBy)sortBy;
        GUI_Manager.screen_Transfers();
    }

    /// <summary>
    /// Player-screen transfer bar: sells the shown member when he is in the player's club, buys
    /// him otherwise (as the bar's text says, GUI_Manager.screen_Player). A completed deal is
    /// saved and the screen it came from is shown again.
    /// </summary>
    public void OnClick_Bar_Player_Transfer()
    {
        Member member = Soccer.selectedPlayer;
        bool done;

        if (Team.findTeam(member.team) == Soccer.teamPlayer)
        {
            done = Transfers.sellPlayer(member);
        }
        else
        {
            done = Transfers.buyPlayer(member);
        }

        if (done)
        {
            Soccer.teamPlayer.Save(Team.path);
            Transfers.Save(Transfers.path);
            Soccer.saveData.Save(Save_Data.path);
            Soccer.BackButton();
        }
    }

    // Settings-bar toggles

    public void OnClick_Music()
    {
        Soccer.saveSettings.setting_Music = !Soccer.saveSettings.setting_Music;
        GUI_Manager.guiBarSettings_Music.state = Soccer.saveSettings.setting_Music ? g_ButtonState.ON : g_ButtonState.OFF;
        Soccer.saveSettings.Save(Save_Settings.path);
    }

    public void OnClick_SoundFX()
    {
        Soccer.saveSettings.setting_SoundFX = !Soccer.saveSettings.setting_SoundFX;
        GUI_Manager.guiBarSettings_SFX.state = Soccer.saveSettings.setting_SoundFX ? g_ButtonState.ON : g_ButtonState.OFF;
        Soccer.saveSettings.Save(Save_Settings.path);
    }

    public void OnClick_AltPlayerColors()
    {
        Soccer.saveSettings.setting_AltPlayerColors = !Soccer.saveSettings.setting_AltPlayerColors;
        GUI_Manager.guiBarSettings_AltPlayerColors.state = Soccer.saveSettings.setting_AltPlayerColors ? g_ButtonState.ON : g_ButtonState.OFF;
        GUI_Manager.setGoalColor();
        Soccer.saveSettings.Save(Save_Settings.path);
    }

    // Shop: UnityIAP.ResponseWait makes the purchase on the next frame.

    /// <summary>
    /// product is the s_IAP value.
    /// </summary>
    public void OnClick_Shop_Buy(int product)
    {
        Soccer.selectedIAP = (s_IAP)product;
        Game_GlobalVar.IAP_State = s_IAP_State.RESPONSE_WAITING_INIT;
    }

    public void OnClick_Shop_Restore()
    {
        Soccer.selectedIAP = s_IAP.RESTORE_PURCHASES;
        Game_GlobalVar.IAP_State = s_IAP_State.RESPONSE_WAITING_INIT;
    }

    // Dialogs

    public void OnClick_Restart()
    {
        GUI_Manager.GUIDialogBox_Restart.gameObject.SetActive(true);
    }

    public void OnClick_Restart_Yes()
    {
        Soccer.Restart();
    }

    public void OnClick_Restart_No()
    {
        GUI_Manager.GUIDialogBox_Restart.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the app, as Yes does on a device; OnApplicationQuit saves first.
    /// </summary>
    public void OnClick_Quit_Yes()
    {
        Application.Quit();
    }

    public void OnClick_Quit_No()
    {
        GUI_Manager.GUIDialogBox_Quit_Move.Move(false, 0f, 0.5f);
    }

    /// <summary>
    /// Rate-app dialog: ask again with the next build. The rate button also calls Rate_App.Open
    /// and then OnClick_RateApp_Never.
    /// </summary>
    public void OnClick_RateApp_Later()
    {
        Soccer.saveSettings.rate_buildNumber = Soccer.saveData.buildNumber;
        Soccer.saveSettings.Save(Save_Settings.path);
        GUI_Manager.RateApp_DialogBox_Move.Move(false, 0f, 0.5f);
    }

    public void OnClick_RateApp_Never()
    {
        Soccer.saveSettings.rate_Never = true;
        Soccer.saveSettings.Save(Save_Settings.path);
        GUI_Manager.RateApp_DialogBox_Move.Move(false, 0f, 0.5f);
    }

    // Multiplayer

    public void OnClick_MP_Host()
    {
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_HOST_INIT);
    }

    public void OnClick_MP_Join()
    {
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_JOIN_INIT);
    }

    public void OnClick_MP_Quit()
    {
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MP_QUIT);
    }

    // Club names: writes every club's current name to the club-name file, where they can be edited.

    public void OnClick_ExportClubNames()
    {
        Save_EditClubName.export_AllClubName();
    }
}
