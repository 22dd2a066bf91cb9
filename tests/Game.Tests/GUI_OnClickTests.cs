using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The button handlers called directly, on just the screen objects they use. The objects are kept
// inactive, so no life cycle of theirs runs in another test's frames.
public class GUI_OnClickTests
{
    readonly GUI_OnClick onClick;

    public GUI_OnClickTests()
    {
        onClick = Make<GUI_OnClick>("GUI_OnClick");
        // Debug_Log.Out (missing strings are logged) reads Debug_Log.log.
        if (Debug_Log.log == null)
        {
            Debug_Log.log = Make<Debug_Log>("Debug_Log");
        }
        Soccer.saveSettings.setting_SoundFX = false; // the panels' slide sounds have no audio source here
        Game_GlobalVar.gameContinue = false;
    }

    static T Make<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void ContinueIsConsumedOnceByCheckGameContinue()
    {
        GUI_Manager.gui_Screen_Tutorial_ScreenText_Move = Make<GUIMove_Script>("Screen_Tutorial_ScreenText");
        GUI_Manager.Button_Continue_Tutorial_Move = Make<GUIMove_Script>("Button_Continue_Tutorial");

        Assert.False(GUI_OnClick.checkGameContinue(false, true));

        onClick.OnClick_Continue_Tutorial();
        Assert.True(GUI_OnClick.checkGameContinue(false, true));
        Assert.False(Game_GlobalVar.gameContinue);
        Assert.False(GUI_OnClick.checkGameContinue(false, true));

        // The tutorial text and its Continue button slide out.
        Assert.True(GUI_Manager.Button_Continue_Tutorial_Move.isMoving);
        Assert.False(GUI_Manager.Button_Continue_Tutorial_Move.moveDirection);
        Assert.False(GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.moveDirection);
    }

    [Fact]
    public void LeagueAboveUnlockedTierCannotBeChosen()
    {
        GUI_Manager.gui_Background = Make<Image>("Background");
        GUI_Manager.gui_Screen_ChooseTeam = Make<Image>("Screen_ChooseTeam");
        GUI_Manager.gui_Screen_ChooseTeam_Back = Make<Image>("Screen_ChooseTeam_Back");
        GUI_Manager.gui_Screen_ChooseTeam_Country = Make<Image>("Screen_ChooseTeam_Country");
        GUI_Manager.gui_Screen_ChooseTeam_League = Make<Image>("Screen_ChooseTeam_League");
        GUI_Manager.gui_Screen_ChooseTeam_Team = Make<Image>("Screen_ChooseTeam_Team");
        GUI_Manager.gui_Screen_ChooseTeam_Title = Make<Text>("Screen_ChooseTeam_Title");
        GUI_Manager.gui_Screen_ChooseTeam_scrollBar = Make<Scrollbar>("Screen_ChooseTeam_scrollBar");
        GUI_Manager.gui_Screen_ChooseTeam_scrollRect = Make<ScrollRect>("Screen_ChooseTeam_scrollRect");
        GUI_Manager.gui_Screen_ChooseTeam_Country_Buttons = new GUIButton_Script[0];
        GUI_Manager.gui_Screen_ChooseTeam_Team_Buttons = new GUIButton_Script[0];
        GUI_Manager.gui_Screen_ChooseTeam_League_Buttons = new GUIButton_Script[5];
        for (int i = 0; i < 5; i++)
        {
            GUI_Manager.gui_Screen_ChooseTeam_League_Buttons[i] = Make<GUIButton_Script>("Button_0" + (i + 1));
        }

        // Tiers 3-5 unlocked: the league screen locks tiers 1 and 2.
        Soccer.saveSettings.setting_League_English = 3;
        GUI_Manager.ChosenCountry = s_Country.ENGLAND;
        GUI_Manager.ChosenLeague = 0;
        Soccer.State = Football.Game_State.CHOOSE_LEAGUE;
        GUI_Manager.screen_ChooseTeam();

        onClick.OnClick_ChooseLeague(2);
        Assert.Equal(0, GUI_Manager.ChosenLeague);
        Assert.False(Game_GlobalVar.gameContinue);

        onClick.OnClick_ChooseLeague(3);
        Assert.Equal(3, GUI_Manager.ChosenLeague);
        Assert.True(Game_GlobalVar.gameContinue);
    }
}
