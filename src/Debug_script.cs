/*
 * Shows on-screen diagnostics and runs developer hotkeys, both gated by Game_GlobalVar debug
 * flags. Start records the data directory and caches the Text components of seven scene objects
 * found by name. Update then writes the build date, a smoothed frame rate, quality, camera, screen
 * and memory figures into them each frame while debug and debugInfo are both set, and writes the
 * kick power whenever debug alone is set. Debug_Keys is static and is called every frame from
 * Game_Controls. On the release of most of F1 to F12 it changes match, team or GUI state held on
 * Soccer and related managers.
 */
using UnityEngine;
using Stores;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Profiling;

public class Debug_script : MonoBehaviour
{
    Text build_text;
    Text frameRate_text, quality_text, camera_text, screen_text, memory_text;
    /// <summary>
    /// Moving average of the frame time, not Unity's raw Time.deltaTime. It starts at zero and
    /// moves 10% toward each new frame time in Update.
    /// </summary>
    float deltaTime = 0.0f;
    Text power_text;

    private void Start()
    {
        Debug_Log.Out("Debug_script.Start: Game_GlobalVar.gameFile = " + Game_GlobalVar.gameFile, e_Debug_Level.LOW, null, Debug_Log_Color.GREEN);

        Game_GlobalVar.gameDirectory = Application.dataPath; // IL2CPP support means that this property is always empty in the constructor and should be used only on the main thread.
        Debug_Log.Out("Debug_script.Start: Game_GlobalVar.gameDirectory = " + Game_GlobalVar.gameDirectory, e_Debug_Level.LOW, null, Debug_Log_Color.GREEN);

        // Each lookup needs an active object with exactly this name and a Text component.
        // GameObject.Find returns null otherwise, and the chained GetComponent call then throws.
        build_text = GameObject.Find("Build_Text").GetComponent<Text>();
        frameRate_text = GameObject.Find("FrameRate_Text").GetComponent<Text>();
        quality_text = GameObject.Find("Quality_Text").GetComponent<Text>();
        camera_text = GameObject.Find("Camera_Text").GetComponent<Text>();
        screen_text = GameObject.Find("Screen_Text").GetComponent<Text>();
        memory_text = GameObject.Find("Memory_Text").GetComponent<Text>();
        power_text = GameObject.Find("Power_Text").GetComponent<Text>();

        DirectoryInfo folder = new DirectoryInfo(Game_GlobalVar.gameDirectory);
        FileInfo[] info = folder.GetFiles("*.*");
        foreach (FileInfo f in info)
        {

        }
    }

    private void Update()
    {
        // The full panel needs both flags, while the kick power line below needs only debug.
        if (Game_GlobalVar.debug && Game_GlobalVar.debugInfo)
        {
            // When buildDateFile is null, the placeholder is shown and the red log repeats on
            // every frame the panel is on.
            if (Soccer.soccer.buildDateFile != null) build_text.text = "Build Date: " + Soccer.soccer.buildDateFile.text;
            else
            {
                build_text.text = "Build Date: ????";
                Debug_Log.Out("Debug_script.Update: Missing Build Date txt file! Is it attached to Soccer gameObject in Editor?", e_Debug_Level.LOW, null, Debug_Log_Color.RED);
            }

            // Weights each new frame at 0.1. Because the average starts at zero, a first frame of
            // 0.016 s gives 0.0016, which reads as 625 fps. It settles toward the true rate over
            // the following frames.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            Game_GlobalVar.frameRate = 1.0f / deltaTime;
            // The format {0:0.} rounds to a whole number and drops the decimal point, so 59.6
            // shows as 60.
            frameRate_text.text = string.Format(" ({0:0.} fps)", Game_GlobalVar.frameRate);

            quality_text.text = "Quality: " + Soccer.saveSettings.setting_DrawQuality;

            // Camera.main is the enabled camera tagged MainCamera. If there is none, this line
            // throws.
            camera_text.text = "Camera: " + Camera.main.name;

            screen_text.text = "Screen DPI: " + Game_GlobalVar.screenDPI + ", width: " + Game_GlobalVar.screenWidth + ", height: " + Game_GlobalVar.screenHeight + " screen size: " + Game_GlobalVar.screenSize_inches + "inches";

            // Byte counts are divided by 1048576 (2^20) to give MB, and GetTotalMemory(false)
            // reads the managed heap without forcing a collection. The SystemInfo sizes are
            // already whole megabytes, so 8192 prints as 8192.00.
            memory_text.text = "Memory Mono: " + (System.GC.GetTotalMemory(false) / 1048576f).ToString("0.00") + "MB" + ", Unity: " + (Profiler.usedHeapSizeLong / 1048576f).ToString("0.00") + "MB" + ", system = " + SystemInfo.systemMemorySize.ToString("0.00") + "MB" + ", graphics = " + SystemInfo.graphicsMemorySize.ToString("0.00") + "MB";
        }

        if (Game_GlobalVar.debug)
        {
            // ballKickPower is updated by Game_Controls while Fire1 is held, once at least two
            // samples exist.
            power_text.text = "Kick Power: " + Game_Controls.ballKickPower;
        }
    }

    /// <summary>
    /// GetKeyUp is true only on the frame a key is released. Because of the else-if chain, at most
    /// one hotkey acts per frame, and the lowest function key wins.
    /// </summary>
    public static void Debug_Keys()
    {
        if (Game_GlobalVar.debug)
        {
            if (Input.GetKeyUp(KeyCode.F1))
            {
                Team t = Soccer.teamPlayer;
                // Raises the pass combo by one until it reaches
                // Abilities_Manager.Team_OnFire_PassCombo, then wraps to zero on the next press.
                // With a threshold of 5, presses from zero give 1, 2, 3, 4, 5, 0.
                if (t.match_Var.passCombo < Abilities_Manager.Team_OnFire_PassCombo)
                {
                    t.match_Var.passCombo++;
                }
                else
                {
                    t.match_Var.passCombo = 0;
                }
            }
            else if (Input.GetKeyUp(KeyCode.F2))
            {
                // Spawns one floating "+ 100" message over each player of the human team from the
                // pool. The pooled object must carry both GUIExpand_Script and GUIFloat_Script.
                for (int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++)
                {
                    GameObject g = Game_GlobalFunc.getAvailableFromPool(GUI_Manager.Message_Score_Pool, GUI_Manager.Message_Score.gameObject, GUI_Manager.Message_Score_Container.gameObject);
                    g.GetComponent<GUIExpand_Script>().Expand("+ 100", 0f, 0.75f);
                    g.GetComponent<GUIFloat_Script>().Float(Soccer.teamPlayer.match_Var.players[i].transform.position);
                }
            }
            else if (Input.GetKeyUp(KeyCode.F3))
            {
                // One Abilities instance is placed into every member that lacks the ability, so
                // the bonus set below is shared by all of them.
                Abilities aGoldenball = new Abilities();
                Football.Special aGoldenball_Enum = Football.Special.GOLDENBALLS;
                aGoldenball.ability = aGoldenball_Enum;
                float aBonus_for_Match = 0.25f;

                for (int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++)
                {
                    Player p = Soccer.teamPlayer.match_Var.players[i];
                    Member m = p.match_Var.member_MatchOnly;

                    // Holds the 1-based slot that has the golden-balls ability, or 0 when none
                    // does. Searching first means a member that already has it keeps its own slot
                    // and is not given a second copy.
                    int a = 0;
                    if (m.special_01 != null && m.special_01.ability == aGoldenball_Enum)
                    {
                        a = 1;
                    }
                    else if (m.special_02 != null && m.special_02.ability == aGoldenball_Enum)
                    {
                        a = 2;
                    }
                    else if (m.special_03 != null && m.special_03.ability == aGoldenball_Enum)
                    {
                        a = 3;
                    }
                    else if (m.special_04 != null && m.special_04.ability == aGoldenball_Enum)
                    {
                        a = 4;
                    }
                    else if (m.special_05 != null && m.special_05.ability == aGoldenball_Enum)
                    {
                        a = 5;
                    }

                    // A member without the ability gets it in the first slot that is null or NONE.
                    // If slots 1 to 4 are all taken, slot 5 is overwritten whatever it holds.
                    if (a == 0)
                    {
                        if (m.special_01 == null || m.special_01.ability == Football.Special.NONE)
                        {
                            a = 1;
                            m.special_01 = aGoldenball;
                        }
                        else if (m.special_02 == null || m.special_02.ability == Football.Special.NONE)
                        {
                            a = 2;
                            m.special_02 = aGoldenball;
                        }
                        else if (m.special_03 == null || m.special_03.ability == Football.Special.NONE)
                        {
                            a = 3;
                            m.special_03 = aGoldenball;
                        }
                        else if (m.special_04 == null || m.special_04.ability == Football.Special.NONE)
                        {
                            a = 4;
                            m.special_04 = aGoldenball;
                        }
                        else
                        {
                            a = 5;
                            m.special_05 = aGoldenball;
                        }

                        // Runs only when the ability was newly placed. An existing ability keeps
                        // its state apart from the bonus.
                        aGoldenball.initAbility(1);
                    }
                    // Here a is always 1 to 5, because the block above picks a slot whenever none
                    // was found. The 0.25 bonus goes into that slot.
                    if (a == 1)
                    {
                        m.special_01.bonus = aBonus_for_Match;
                    }
                    else if (a == 2)
                    {
                        m.special_02.bonus = aBonus_for_Match;
                    }
                    else if (a == 3)
                    {
                        m.special_03.bonus = aBonus_for_Match;
                    }
                    else if (a == 4)
                    {
                        m.special_04.bonus = aBonus_for_Match;
                    }
                    else if (a == 5)
                    {
                        m.special_05.bonus = aBonus_for_Match;
                    }
                    // After the ability change, the member's attributes are refreshed against the
                    // team, and then its quality, value and starting wage are recomputed.
                    m.updateAtrributes(Soccer.teamPlayer);
                    m.quality = m.getQuality(false);
                    m.value = m.qualityAsValue();
                    m.initWage_Start();
                }

            }
            else if (Input.GetKeyUp(KeyCode.F4))
            {
                // Sets a goal kick-off for the player's team and resets the ball with coordinates
                // 0, 0.
                Soccer.KickOff = Football.KickOff_State.GOAL_PLAYER;
                Soccer.ball.resetBall(0, 0, false);
            }
            else if (Input.GetKeyUp(KeyCode.F5))
            {
                Soccer.dayNightCycleTime = g_DayNightCycle.DEFAULT;
            }
            else if (Input.GetKeyUp(KeyCode.F6)) // halftime
            {
                // At or below 45 the timer jumps to 45, otherwise to 90. For example, 30 becomes
                // 45 and 60 becomes 90, and a second press at exactly 45 stays at 45.
                if (Soccer.matchCurrent.match_timer <= 45f)
                {
                    Soccer.matchCurrent.match_timer = 45f;
                }
                else
                {
                    Soccer.matchCurrent.match_timer = 90f;
                }
            }
            else if (Input.GetKeyUp(KeyCode.F7)) // end season
            {
                // Sets the current match to a 3–2 win for the player, adds 100 goals and 200
                // points, and flags the season to end.
                Soccer.matchCurrent.score_teamPlayer = 3;
                Soccer.matchCurrent.score_teamOpponent = 2;

                Soccer.teamPlayer.goalsScored += 100;
                Soccer.teamPlayer.points += 200;
                Soccer.endSeason = true;
            }
            else if (Input.GetKeyUp(KeyCode.F8))
            {
                int[] a = new int[2];
                for (int i = 0; i < 2; i++)
                {
                    a[i] = i;
                }
            }
            else if (Input.GetKeyUp(KeyCode.F9)) // last gasp
            {
                Achievement_Manager.CompleteAchievement(AchievementID.LAST_GASP);
            }
            else if (Input.GetKeyUp(KeyCode.F10))
            {
                if (Soccer.match_MP != null) Soccer.match_MP.Networkinterpolate_players = !Soccer.match_MP.interpolate_players;
            }
            else if (Input.GetKeyUp(KeyCode.F11))
            {
                // An alpha of at least 0.999 counts as fully faded, so the screen fades in. Any
                // other alpha, including a fade in progress, starts a fade out.
                if (GUI_Manager.gui_Screen_Fade.image.color.a >= 0.999f) GUI_Manager.gui_Screen_Fade.FadeIn(0.5f, 0f, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
                else GUI_Manager.gui_Screen_Fade.FadeOut(0.5f, 0f, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
            }
            else if (Input.GetKeyUp(KeyCode.F12))
            {
                // Sets up a corner for the player's team. Play stops, element 0 of
                // playersByDistance becomes the taker, and the player and ball are moved to the
                // same corner spot. An empty playersByDistance throws here.
                Soccer.matchCurrent.ballInPlay = false;
                Soccer.matchCurrent.deadBall = Football.DeadBall.CORNER;
                Soccer.matchCurrent.restartTeam = Soccer.teamPlayer;
                Soccer.matchCurrent.restartPlayer = Soccer.matchCurrent.restartTeam.match_Var.playersByDistance[0];
                Soccer.soccer.SetPlayerCoords(Soccer.matchCurrent.restartPlayer, -28, 43, 90);
                Soccer.ball.resetBall(-28.5f, 43f, true);
            }
        }
        else
        {

        }
    }
}
