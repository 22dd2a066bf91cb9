/*
 * Part of the GUI_Manager class that holds shared static state for the squad, ratings, transfers,
 * fixtures, table and history screens, keeps the bottom and top bar buttons in step with the
 * visible screen, and shows short timed pop-up messages. highlightButtons checks each button on
 * its own: a button that is disabled, hidden or flashing is left as it is; any other button
 * becomes HIGHLIGHTED when its screen is active and DEFAULT otherwise. The match and wait messages
 * set a localized text, call Move on a panel, then call WaitThenExit. addScoreMessage takes an
 * object from Message_Score_Pool and spaces messages apart in time using scoreMessageTimer and
 * scoreMessageDelay before expanding and floating it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GUI_Manager : MonoBehaviour
{
    /// <summary>
    /// Read by highlightButtons so that the Player screen keeps Squad lit when prevScreen is SQUAD
    /// or RATINGS, and keeps Transfers lit when it is TRANSFER; with the default NONE, neither
    /// stays lit.
    /// </summary>
    public static g_GameState prevScreen = g_GameState.NONE;

    public static bool RowSquadButton_Clicked = false;
    public static bool RowSquadSwap = false;
    public static bool RowSquadSwapDo = false;
    /// <summary>
    /// Both index fields start at -1, which is below any list index.
    /// </summary>
    public static int RowSquadSwap_From = -1;
    public static int RowSquadSwap_To = -1;

    public static bool RowSquadRatingsButton_Clicked = false;
    public static bool RowSquadRatingsSwap = false;
    public static bool RowSquadRatingsSwapDo = false;
    /// <summary>
    /// Same -1 starting value as the squad swap indices above.
    /// </summary>
    public static int RowSquadRatingsSwap_From = -1;
    public static int RowSquadRatingsSwap_To = -1;

    public static bool RowSquadTransfersButton_Clicked = false;

    /// <summary>
    /// Passed to Game_GlobalFunc.getAvailableFromPool together with the Message_Score template and
    /// its container, so score pop-ups come from this list.
    /// </summary>
    public static List<GameObject> Message_Score_Pool = new List<GameObject>();
    public static bool Message_MP_WifiOnly_shown = false;
    public static float Message_MP_Wait_time = 0f;

    private static List<Fixture> weekFixtureList = new List<Fixture>();
    /// <summary>
    /// Fixed at 13 slots, each null until a row script is stored in it.
    /// </summary>
    public static Row_Fixture_Script[] gui_Screen_FixturesRow = new Row_Fixture_Script[13];

    public static List<Team> leagueTable = new List<Team>();
    /// <summary>
    /// Fixed at 25 slots; entries stay null until assigned.
    /// </summary>
    public static Row_Table_Script[] gui_Screen_TableRow = new Row_Table_Script[25];

    public static List<PlayerSelectRow> gui_Screen_Squad_PlayerSelectRow = new List<PlayerSelectRow>();
    /// <summary>
    /// The squad array has 32 slots, while the ratings and transfers arrays below have 31.
    /// </summary>
    public static Row_Squad_Script[] gui_Row_Squad_List = new Row_Squad_Script[32];
    public static float gui_Screen_Squad_ScrollTimer = 0f;

    public static List<PlayerSelectRatingsRow> gui_Screen_Squad_Ratings_PlayerSelectRow = new List<PlayerSelectRatingsRow>();
    public static Row_Squad_Ratings_Script[] gui_Row_Squad_RatingsList = new Row_Squad_Ratings_Script[31];

    public static List<PlayerSelectTransfersRow> gui_Screen_Transfers_PlayerSelectRow = new List<PlayerSelectTransfersRow>();
    public static Row_Transfers_Script[] gui_Row_Transfers_List = new Row_Transfers_Script[31];

    public static List<Tactics_Screen_Pos_Shirt_Script> gui_Tactics_Shirts = new List<Tactics_Screen_Pos_Shirt_Script>();
    public static List<Row_History_Script> gui_Screen_HistoryRow = new List<Row_History_Script>();

    public static List<Image> gui_Screen_Achievement_RowList = new List<Image>();

    /// <summary>
    /// Runs the same four-way rule for each of the seven bar buttons; the squad and transfers
    /// buttons also count the Player screen as their own, depending on prevScreen.
    /// </summary>
    public static void highlightButtons()
    {
        // Disabled, hidden and flashing states take priority, so this method never overrides them;
        // a flashing button stays flashing even while its screen is open.
        if (gui_Button_BarBottom_Match.state != g_ButtonState.DISABLED
            && gui_Button_BarBottom_Match.state != g_ButtonState.HIDDEN
            && gui_Button_BarBottom_Match.state != g_ButtonState.FLASHING)
        {
            if (gui_Screen_Match.isActiveAndEnabled)
            {
                // The state is written only when it differs, so an already highlighted button is
                // left untouched.
                if (gui_Button_BarBottom_Match.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarBottom_Match.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                // Any other state falls back to DEFAULT when the screen is not active, which
                // clears the highlight after leaving the screen.
                gui_Button_BarBottom_Match.state = g_ButtonState.DEFAULT;
            }
        }

        if (gui_Button_BarBottom_Tactics.state != g_ButtonState.DISABLED
            && gui_Button_BarBottom_Tactics.state != g_ButtonState.HIDDEN
            && gui_Button_BarBottom_Tactics.state != g_ButtonState.FLASHING)
        {
            if (gui_Screen_Tactics.isActiveAndEnabled)
            {
                if (gui_Button_BarBottom_Tactics.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarBottom_Tactics.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                gui_Button_BarBottom_Tactics.state = g_ButtonState.DEFAULT;
            }
        }

        if (gui_Button_BarBottom_Squad.state != g_ButtonState.DISABLED 
            && gui_Button_BarBottom_Squad.state != g_ButtonState.HIDDEN
            && gui_Button_BarBottom_Squad.state != g_ButtonState.FLASHING)
        {
            // Squad stays lit on the squad screen, on the ratings screen, and on the Player screen
            // when it was opened from SQUAD or RATINGS.
            if (gui_Screen_Squad.isActiveAndEnabled
                || (gui_Screen_Player.isActiveAndEnabled
                    && (prevScreen == g_GameState.SQUAD || prevScreen == g_GameState.RATINGS))
                || gui_Screen_Squad_Ratings.isActiveAndEnabled)
            {
                if (gui_Button_BarBottom_Squad.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarBottom_Squad.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                gui_Button_BarBottom_Squad.state = g_ButtonState.DEFAULT;
            }
        }

        if (gui_Button_BarBottom_Club.state != g_ButtonState.DISABLED 
            && gui_Button_BarBottom_Club.state != g_ButtonState.HIDDEN
            && gui_Button_BarBottom_Club.state != g_ButtonState.FLASHING)
        {
            if (gui_Screen_Club.isActiveAndEnabled)
            {
                if (gui_Button_BarBottom_Club.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarBottom_Club.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                gui_Button_BarBottom_Club.state = g_ButtonState.DEFAULT;
            }
        }

        if (gui_Button_BarBottom_Transfers.state != g_ButtonState.DISABLED
            && gui_Button_BarBottom_Transfers.state != g_ButtonState.HIDDEN
            && gui_Button_BarBottom_Transfers.state != g_ButtonState.FLASHING)
        {
            // Transfers stays lit on its own screen and on the Player screen when prevScreen is
            // TRANSFER.
            if (gui_Screen_Transfers.isActiveAndEnabled
                || (gui_Screen_Player.isActiveAndEnabled && prevScreen == g_GameState.TRANSFER))
            {
                if (gui_Button_BarBottom_Transfers.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarBottom_Transfers.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                gui_Button_BarBottom_Transfers.state = g_ButtonState.DEFAULT;
            }
        }

        // The top bar buttons follow whether their side or settings panels are active, not a game
        // screen.
        if (gui_Button_BarTop_Side.state != g_ButtonState.DISABLED 
            && gui_Button_BarTop_Side.state != g_ButtonState.HIDDEN
            && gui_Button_BarTop_Side.state != g_ButtonState.FLASHING)
        {
            if (guiBarSide.isActiveAndEnabled)
            {
                if (gui_Button_BarTop_Side.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarTop_Side.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                gui_Button_BarTop_Side.state = g_ButtonState.DEFAULT;
            }
        }

        if (gui_Button_BarTop_Settings.state != g_ButtonState.DISABLED 
            && gui_Button_BarTop_Settings.state != g_ButtonState.HIDDEN
            && gui_Button_BarTop_Settings.state != g_ButtonState.FLASHING)
        {
            if (guiBarSettings.isActiveAndEnabled)
            {
                if (gui_Button_BarTop_Settings.state != g_ButtonState.HIGHLIGHTED)
                {
                    gui_Button_BarTop_Settings.state = g_ButtonState.HIGHLIGHTED;
                }
            }
            else
            {
                gui_Button_BarTop_Settings.state = g_ButtonState.DEFAULT;
            }
        }
    }

    /// <summary>
    /// textString is a key passed to Strings.getString, not display text; with the default empty
    /// key only the wait line is shown, and otherwise the looked-up line is added below it.
    /// </summary>
    public static void message_PleaseWait(string textString = "")
    {      
        if (textString == string.Empty)
        {
            Message_Wait_Text.text = Strings.getString("S_GUI_Wait");
        }
        else
        {
            Message_Wait_Text.text = Strings.getString("S_GUI_Wait") + "\n" + Strings.getString(textString);
        }

        // The static wait panel uses the same Move and then WaitThenExit pairing as the match
        // messages, with an argument of 1f.
        Message_Wait_Move.Move(true, 0f, 0.5f);
        Message_Wait_Move.WaitThenExit(1f);
    }

    public void message_Match_Practice()
    {
        Message_Match_Text.text = Strings.getString("S_Practice");
        Message_Match_Move.Move(true, 0f, 0.5f);
        Message_Match_Move.WaitThenExit(1f);
    }

    /// <summary>
    /// Same as the practice message except that it passes 2f to WaitThenExit, where the kick-off,
    /// half-time and full-time messages pass 1f.
    /// </summary>
    public void message_Match_PracticeGoal()
    {
        Message_Match_Text.text = Strings.getString("S_Goal");
        Message_Match_Move.Move(true, 0f, 0.5f);
        Message_Match_Move.WaitThenExit(2f);
    }

    /// <summary>
    /// Shakes the camera when one is set, shows the goal and score, names the scorer and assister,
    /// then shows an emoji chosen by which side scored.
    /// </summary>
    public void message_Match_Scorer()
    {
        if (Soccer.cameraShake != null)
        {
            Soccer.cameraShake.DoShake(0f, 0f);
        }

        // The score is written home team first. If the player's team is away and the score is
        // opponent 2, player 1, the text reads "2 - 1".
        if (Soccer.matchCurrent.homeTeam == Soccer.teamPlayer)
        {
            Message_Match_Text.text = Strings.getString("S_Goal") + "\n" + Soccer.matchCurrent.score_teamPlayer.ToString()
                + " - " + Soccer.matchCurrent.score_teamOpponent.ToString();
        }
        else
        {
            Message_Match_Text.text = Strings.getString("S_Goal") + "\n" + Soccer.matchCurrent.score_teamOpponent.ToString()
                + " - " + Soccer.matchCurrent.score_teamPlayer.ToString();
        }

        Message_Match_Move.Move(true, 0f, 0.5f);
        Message_Match_Move.WaitThenExit(2f);

        // Both texts are cleared first so names from an earlier goal do not remain when a lookup
        // returns null or empty.
        Message_Assister_Text.text = null;
        Message_Scorer_Text.text = null;

        // getLastScorerSurname is called with true for the scorer and false for the assister.
        Message_Scorer_String = Fixtures.getLastScorerSurname(true);
        Message_Assister_String = Fixtures.getLastScorerSurname(false);

        // The assister line only gets text; only the scorer panel is moved in and out here.
        if (Message_Assister_String != null && Message_Assister_String != string.Empty)
        {
            Message_Assister_Text.text = Strings.getString("S_Message_Assister") + ": " + Message_Assister_String;
        }
        if (Message_Scorer_String != null && Message_Scorer_String != string.Empty)
        {
            Message_Scorer_Text.text = Strings.getString("S_Message_Scorer") + ": " + Message_Scorer_String;
            Message_Scorer_Move.Move(true, 0f, 0.5f);
            Message_Scorer_Move.WaitThenExit(2f);
        }

        // Any kick-off state other than GOAL_PLAYER shows the sad emoji.
        if (Soccer.KickOff == Football.KickOff_State.GOAL_PLAYER)
        {
            // Random.Range with int arguments excludes the upper bound, so this yields 0, 1 or 2:
            // 0 shows happy, 1 shows sunglasses with shades, and 2 shows cheeky with shades.
            int randomEmoji = Random.Range(0, 3);
            if (randomEmoji <= 0)
            {
                Emoji_Happy.move.Move(true, 0f, 0.5f);
                Emoji_Happy.move.WaitThenExit(2f);
            }
            else if (randomEmoji == 1)
            {
                Emoji_Sunglasses.move.Move(true, 0f, 0.5f);
                Emoji_Sunglasses.move.WaitThenExit(2f);
                Emoji_Shades.move.Move(true, 0f, 0.5f);
                Emoji_Shades.move.WaitThenExit(2f);
            }
            else
            {
                Emoji_Cheeky.move.Move(true, 0f, 0.5f);
                Emoji_Cheeky.move.WaitThenExit(2f);
                Emoji_Shades.move.Move(true, 0f, 0.5f);
                Emoji_Shades.move.WaitThenExit(2f);
            }
        }
        else
        {
            Emoji_Sad.move.Move(true, 0f, 0.5f);
            Emoji_Sad.move.WaitThenExit(2f);
        }

    }

    public void message_Match_KickOff()
    {
        Message_Match_Text.text = Strings.getString("S_KickOff");
        Message_Match_Move.Move(true, 0f, 0.5f);
        Message_Match_Move.WaitThenExit(1f);
    }

    public void message_Match_HalfTime()
    {
        Message_HalfTime_Text.text = Strings.getString("S_HalfTime");
        Message_HalfTime_Move.Move(true, 0f, 0.5f);
        Message_HalfTime_Move.WaitThenExit(1f);
    }

    public void message_Match_Over()
    {
        Message_Match_Text.text = Strings.getString("S_FullTime");
        Message_Match_Move.Move(true, 0f, 0.5f);
        Message_Match_Move.WaitThenExit(1f);
    }

    /// <summary>
    /// Messages are only shown when team is null or is the player's team; calls for any other team
    /// do nothing.
    /// </summary>
    public static void addScoreMessage(string text, int score, Vector3 pos, Team team = null, bool up = true, bool left = false)
    {
        float msgDelay = 0f;
        if (team == null || team == Soccer.teamPlayer)
        {
            // Staggers messages that arrive close together. With a delay of 0.25 and three calls
            // at fixedTime 10.0, the first gets delay 0 and sets the timer to 10.25, the second
            // gets 0.25 and sets 10.5, and the third gets 0.5 and sets 10.75.
            if (Time.fixedTime >= scoreMessageTimer)
            {
                msgDelay = 0f;
                scoreMessageTimer = Time.fixedTime + scoreMessageDelay;
            }
            else
            {
                msgDelay = scoreMessageTimer - Time.fixedTime;
                scoreMessageTimer = Time.fixedTime + msgDelay + scoreMessageDelay;
            }

            GameObject obj;
            obj = Game_GlobalFunc.getAvailableFromPool(Message_Score_Pool, Message_Score.gameObject, Message_Score_Container.gameObject);

            // The positive colour is used only when score is non-negative and text is none of the
            // listed negative strings. The comparison is made against localized strings, so text
            // must already be translated.
            if (score >= 0
                && text != Strings.getString("S_Message_Lazy")
                && text != Strings.getString("S_Message_MisPass")
                && text != Strings.getString("S_Message_Missed")
                && text != Strings.getString("S_Message_Conceded")
                && text != Strings.getString("S_Message_Possession")
                && text != Strings.getString("S_Message_OwnGoal")
                && text != Strings.getString("S_Message_ControlBad"))
            {
                obj.transform.Find("Text").GetComponent<Outline>().effectColor = Game_GlobalVar.ColorYes;
                // The score is appended only while the game state is IN_PROGRESS; in any other
                // state only the text is shown.
                if (Soccer.State == Football.Game_State.IN_PROGRESS)
                {
                    // A "+" is added in front of the score here. The negative branch prints the
                    // score as it is, so -5 shows as "-5" and a zero with a negative text shows as
                    // "0".
                    obj.GetComponent<GUIExpand_Script>().Expand(text + "\n +" + score.ToString(), msgDelay, 0.75f);
                }
                else
                {
                    obj.GetComponent<GUIExpand_Script>().Expand(text, msgDelay, 0.75f);
                }
            }
            else
            {
                obj.transform.Find("Text").GetComponent<Outline>().effectColor = Game_GlobalVar.ColorNo;
                if (Soccer.State == Football.Game_State.IN_PROGRESS)
                {
                    obj.GetComponent<GUIExpand_Script>().Expand(text + "\n" + score.ToString(), msgDelay, 0.75f);
                }
                else
                {
                    obj.GetComponent<GUIExpand_Script>().Expand(text, msgDelay, 0.75f);
                }
            }

            // Float is given the same msgDelay as Expand, so the movement starts together with the
            // delayed pop-up.
            obj.GetComponent<GUIFloat_Script>().Float(pos, up, left, msgDelay);
            // Each reused object gets the ball as its fade target again.
            obj.GetComponent<GUIFadeNearObject_Script>().fadeNearThisObject = Soccer.ball.gameObject;
        }
    }

    public static int gui_SquadScreen_HasChanged_WaitOneFrame = 0;
    public static bool gui_SquadScreen_HasChanged = false;

    public static bool guiScreen_pausePlayers = false;

    public static bool gui_Screen_showingPlayers = false;
    public static bool gui_Screen_showingPitch = false;

    /// <summary>
    /// Compared against Time.fixedTime in addScoreMessage; it holds the earliest time the next
    /// score message may appear.
    /// </summary>
    public static float scoreMessageTimer = 0f;
    /// <summary>
    /// The minimum gap, in fixedTime units, between the start times of staggered score messages.
    /// </summary>
    public static float scoreMessageDelay = 0.25f;
}
