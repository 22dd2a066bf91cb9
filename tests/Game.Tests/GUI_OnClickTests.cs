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
}
