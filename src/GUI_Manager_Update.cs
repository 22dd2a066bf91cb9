using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using static Football;
using Ionic.Zip;
using UnityEngine.Networking;
#if UNITY_IOS    
using UnityEngine.Advertisements;
#endif    

public partial class GUI_Manager : MonoBehaviour
{
    #region Update Main
    void Update()
    {
        // Set game paused
        guiScreen_pausePlayers = false;
        // Set game paused whilst on certain GUI Screens
        if (gui_Screen_ChooseTeam.isActiveAndEnabled
        || gui_Screen_Squad.isActiveAndEnabled
        || gui_Screen_Squad_Ratings.isActiveAndEnabled
        || gui_Screen_Tutorial_Buttons.isActiveAndEnabled
        || gui_Screen_Tutorial_Tactics.isActiveAndEnabled
        || gui_Screen_Tutorial_Screens.isActiveAndEnabled
        || gui_Screen_Tutorial_Help.isActiveAndEnabled
        || gui_Screen_Tutorial_NoBkg_ScreenText.isActiveAndEnabled
        || gui_Screen_Player.isActiveAndEnabled
        || gui_Screen_Transfers.isActiveAndEnabled
        || gui_Screen_Tactics.isActiveAndEnabled
        || gui_Screen_Club.isActiveAndEnabled
        || gui_Screen_History.isActiveAndEnabled
        || gui_Screen_Settings_Options.isActiveAndEnabled
        || gui_Screen_Shop.isActiveAndEnabled
        || gui_Screen_Credits.isActiveAndEnabled
        || gui_Screen_Server.isActiveAndEnabled
        || gui_Screen_Ads.isActiveAndEnabled
        || gui_Screen_Fixtures.isActiveAndEnabled
        || gui_Screen_Table.isActiveAndEnabled
        || gui_Screen_Match.isActiveAndEnabled
        || gui_Screen_Match_EndSeason.isActiveAndEnabled
        || gui_Screen_Match_StartSeason.isActiveAndEnabled
        || gui_Screen_Achievement.isActiveAndEnabled
        || guiBarSide.isActiveAndEnabled
        || guiBarSettings.isActiveAndEnabled
        || GUIDialogBox_Restart.isActiveAndEnabled
        || GUIDialogBox_Quit.isActiveAndEnabled
        )
        {
            guiScreen_pausePlayers = true;
            Game_GlobalVar.gameDebugPaused = 0;
        }

        // Override pausing with debug pausing
        if (Game_GlobalVar.gameDebugPaused == 1
        && guiScreen_pausePlayers == false
        )
        {
            guiScreen_pausePlayers = true;
        }

        // Set game paused if needed
        if (guiScreen_pausePlayers != Game_GlobalVar.gamePaused)
        {
            if (guiScreen_pausePlayers == true)
            {
                Game_GlobalVar.gamePaused = true;
            } else
            {
                Game_GlobalVar.gamePaused = false;
                Game_GlobalVar.gameDebugPaused = 0;
            }
        }

        if (gui_Screen_ChooseTeam.isActiveAndEnabled
        || gui_Screen_Squad.isActiveAndEnabled
        || gui_Screen_Squad_Ratings.isActiveAndEnabled
        || gui_Screen_Player.isActiveAndEnabled
        || gui_Screen_Transfers.isActiveAndEnabled
        || gui_Screen_Club.isActiveAndEnabled
        || gui_Screen_History.isActiveAndEnabled
        || gui_Screen_Shop.isActiveAndEnabled
        || gui_Screen_Server.isActiveAndEnabled
        || gui_Screen_Ads.isActiveAndEnabled
        || gui_Screen_Fixtures.isActiveAndEnabled
        || gui_Screen_Table.isActiveAndEnabled
        || gui_Screen_Match.isActiveAndEnabled
        || gui_Screen_Match_EndSeason.isActiveAndEnabled
        || gui_Screen_Match_StartSeason.isActiveAndEnabled
        || gui_Screen_Achievement.isActiveAndEnabled
        )
        {
            // Hide both Pitch and Players
            if (gui_Screen_showingPlayers
            || gui_Screen_showingPitch
            )
            {
                ShowPitchAndPlayers(false);
            }
        } else if (gui_Screen_Tactics.isActiveAndEnabled
        || gui_Screen_Match.isActiveAndEnabled
        )
        {
            // Hide just Players if currently showing
            if (gui_Screen_showingPlayers == true)
            {
                ShowPitchAndPlayers(false);
            }

            // Show the Pitch if not already showing
            if (gui_Screen_showingPitch == false)
            {
                ShowPitchAndPlayers(true);
            }
        } else
        {
            // Show Pitch and Players if not already showing
            if (gui_Screen_showingPlayers == false
            || gui_Screen_showingPitch == false
            )
            {
                ShowPitchAndPlayers(true);
            }
        }

        if (Game_GlobalVar.gamePaused_GUIMove == true)
        {
            Game_GlobalVar.gamePaused = true;
        }

        if (Game_GlobalVar.gamePaused_Override == true)
        {
            Game_GlobalVar.gamePaused = true;
        }

        // Scoreboard
        if (Soccer.State > Game_State.START)
        {
            // Bars
            if (gui_Bar_Player.isActiveAndEnabled
            || guiBarScoreboard.isActiveAndEnabled
            || guiBarTop.isActiveAndEnabled == false
            || guiBarSide.isActiveAndEnabled
            || guiBarSettings.isActiveAndEnabled
            )
            {
                // Don't show help button during match or on settings screen
                if (gui_Button_Help.isActiveAndEnabled)
                {
                    gui_Button_Help.gameObject.SetActive(false);
                    gui_Button_Shop.gameObject.SetActive(false);
                }
            }
            else if (Soccer.State == Game_State.MATCH_OVER_INIT
            || Soccer.State == Game_State.MATCH_OVER
            )
            {
                // Don't show help button during end of match popups
                if (gui_Button_Help.isActiveAndEnabled)
                {
                    gui_Button_Help.gameObject.SetActive(false);
                    gui_Button_Shop.gameObject.SetActive(false);
                }
            }
            else
            {
                if (gui_Button_Help.isActiveAndEnabled == false)
                {
                    gui_Button_Help.gameObject.SetActive(true);
                    gui_Button_Shop.gameObject.SetActive(true);
                }
   
            }

            // Scoreboard Cash
            if (Cash_text_prev != Game_GlobalFunc.Cash_Get())
            {
                Cash_text.text = Game_GlobalFunc.convertToCurrency(Game_GlobalFunc.Cash_Get(), true);
                Cash_text_prev = Game_GlobalFunc.Cash_Get();
            }

            // Bar_Practice
            if (Soccer.State == Game_State.PRACTICE)
            {
                if (gui_Screen_Practice_Choose.isActiveAndEnabled == false
                && gui_Screen_Player.isActiveAndEnabled == false
                && gui_Screen_Tactics.isActiveAndEnabled == false
                )
                {
                    gui_Screen_Practice_Choose.gameObject.SetActive(true);
                    if (Game_GlobalFunc.is_iPhoneX())
                    {
                        gui_Screen_Practice_Choose.rectTransform.anchorMin = gui_Screen_Practice_Choose_AnchorMin_iPhoneX;
                        gui_Screen_Practice_Choose.rectTransform.anchorMax = gui_Screen_Practice_Choose_AnchorMax_iPhoneX;

                    } else
                    {
                        gui_Screen_Practice_Choose.rectTransform.anchorMin = gui_Screen_Practice_Choose_AnchorMin;
                        gui_Screen_Practice_Choose.rectTransform.anchorMax = gui_Screen_Practice_Choose_AnchorMax;
                    }
                }
            }
            else
            {
                if (gui_Screen_Practice_Choose.isActiveAndEnabled == true)
                {
                    gui_Screen_Practice_Choose.gameObject.SetActive(false);
                }
            }

            // Scoreboard
            if (Soccer.State == Game_State.IN_PROGRESS
            || Soccer.State == Game_State.MP_JOIN
            || Soccer.State == Game_State.REPLAY
            )
            {
                if (guiBarScoreboard.isActiveAndEnabled == false)
                {
                    guiBarScoreboard.gameObject.SetActive(true);
                    if (Game_GlobalFunc.is_iPhoneX())
                    {
                        // Shift scoreboard down slightly on notched phones
                        Score_Away_text.rectTransform.anchorMin = 
                            new Vector2(Score_Away_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y_iPhoneX);
                        Score_Away_text.rectTransform.anchorMax = 
                            new Vector2(Score_Away_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y_iPhoneX);

                        Score_Home_text.rectTransform.anchorMin = 
                            new Vector2(Score_Home_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y_iPhoneX);
                        Score_Home_text.rectTransform.anchorMax = 
                            new Vector2(Score_Home_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y_iPhoneX);

                        Score_TeamAway_text.rectTransform.anchorMin = 
                            new Vector2(Score_TeamAway_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y_iPhoneX);
                        Score_TeamAway_text.rectTransform.anchorMax = 
                            new Vector2(Score_TeamAway_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y_iPhoneX);

                        Score_TeamHome_text.rectTransform.anchorMin =
                            new Vector2(Score_TeamHome_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y_iPhoneX);
                        Score_TeamHome_text.rectTransform.anchorMax =
                            new Vector2(Score_TeamHome_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y_iPhoneX);
                    }
                    else
                    {
                        // Default scoreboard position
                        Score_Away_text.rectTransform.anchorMin =
                            new Vector2(Score_Away_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y);
                        Score_Away_text.rectTransform.anchorMax =
                            new Vector2(Score_Away_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y);

                        Score_Home_text.rectTransform.anchorMin =
                            new Vector2(Score_Home_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y);
                        Score_Home_text.rectTransform.anchorMax =
                            new Vector2(Score_Home_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y);

                        Score_TeamAway_text.rectTransform.anchorMin =
                            new Vector2(Score_TeamAway_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y);
                        Score_TeamAway_text.rectTransform.anchorMax =
                            new Vector2(Score_TeamAway_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y);

                        Score_TeamHome_text.rectTransform.anchorMin =
                            new Vector2(Score_TeamHome_text.rectTransform.anchorMin.x, Scoreboard_AnchorMin_y);
                        Score_TeamHome_text.rectTransform.anchorMax =
                            new Vector2(Score_TeamHome_text.rectTransform.anchorMax.x, Scoreboard_AnchorMax_y);
                    }
                }
            }
            else
            {
                if (guiBarScoreboard.isActiveAndEnabled == true)
                {
                    guiBarScoreboard.gameObject.SetActive(false);
                }
            }

            // Show Message_Top, hide if game paused (don't show it unless move bar has finished)
            if (Soccer.State == Game_State.IN_PROGRESS
            || Soccer.State == Game_State.REPLAY
            )
            {
                if (Game_GlobalVar.gamePaused)
                {
                    if (gui_Message_Top.isActiveAndEnabled)
                    {
                        gui_Message_Top.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (gui_Message_Top.isActiveAndEnabled == false
                    && Message_Match_Move.isActiveAndEnabled == false
                    )
                    {
                        gui_Message_Top.gameObject.SetActive(true);
                    }
                    
                    if (gui_Message_Top_MatchBonusCash.current != Soccer.teamPlayer.match_Var.bonus
                    && gui_Message_Top_MatchBonusCash.lerp == false)
                    {
                        Game_GlobalFunc.lerpInit(ref gui_Message_Top_MatchBonusCash, gui_Message_Top_MatchBonusCash.current, Soccer.teamPlayer.match_Var.bonus, Time.fixedTime, Time.fixedTime + 1.0f);
                    }
                    else if (gui_Message_Top_MatchBonusCash.lerp == true)
                    {
                        Game_GlobalFunc.lerpUpdate(ref gui_Message_Top_MatchBonusCash);
                        gui_Message_Top_MatchBonusCash_Text.text = gui_Message_Top_MatchBonusCash.current_int.ToString();
                    }
                    else if (gui_Message_Top_MatchBonusCash.current_int != Soccer.teamPlayer.match_Var.bonus)
                    {
                        gui_Message_Top_MatchBonusCash_Text.text = Soccer.teamPlayer.match_Var.bonus.ToString();
                    }
                }
            }

            // Bar_Player vs Bar_Top
            if (gui_Screen_Player.isActiveAndEnabled)
            {
                // Hide Bar_Top
                if (guiBarTop.isActiveAndEnabled)
                {
                    guiBarTop.gameObject.SetActive(false);
                }

                // Hide Bar_Practice
                if (gui_Screen_Practice_Choose.isActiveAndEnabled)
                {
                    gui_Screen_Practice_Choose.gameObject.SetActive(false);
                }

                // Hide Score
                if (guiBarScoreboard.isActiveAndEnabled)
                {
                    guiBarScoreboard.gameObject.SetActive(false);
                }
            }
            else
            {
                // Show Bar_Top (except during end of match popups)
                if (guiBarTop.isActiveAndEnabled == false
                && Soccer.State != Game_State.SHOW_RATINGS
                && Soccer.State != Game_State.SHOW_RESULTS
                )
                {
                    guiBarTop.gameObject.SetActive(true);
                    guiBarCash.gameObject.SetActive(true);
                }
            }

            // Tactics Choose Box
            if (gui_Screen_Tactics.isActiveAndEnabled)
            {
                // Hide Practice Buttons
                if (gui_Screen_Practice_Choose.isActiveAndEnabled)
                {
                    gui_Screen_Practice_Choose.gameObject.SetActive(false);
                }

                // Hide Score
                if (guiBarScoreboard.isActiveAndEnabled)
                {
                    guiBarScoreboard.gameObject.SetActive(false);
                }

                // Show Choose Box
                if (gui_Screen_Tactics_Choose.isActiveAndEnabled == false)
                {
                    gui_Screen_Tactics_Choose.gameObject.SetActive(true);
                    if (Game_GlobalFunc.is_iPhoneX())
                    {
                        gui_Screen_Tactics_Choose.rectTransform.anchorMin = gui_Screen_Practice_Choose_AnchorMin_iPhoneX;
                        gui_Screen_Tactics_Choose.rectTransform.anchorMax = gui_Screen_Practice_Choose_AnchorMax_iPhoneX;
                    } 
                    else
                    {
                        gui_Screen_Tactics_Choose.rectTransform.anchorMin = gui_Screen_Practice_Choose_AnchorMin;
                        gui_Screen_Tactics_Choose.rectTransform.anchorMax = gui_Screen_Practice_Choose_AnchorMax;
                    }
                }
            }
            else
            {
                if (gui_Screen_Tactics_Choose.isActiveAndEnabled == true)
                {
                    gui_Screen_Tactics_Choose.gameObject.SetActive(false);
                }
            }
        }

        //
        // RowSquadButton Click
        //
        if (gui_Screen_Squad.isActiveAndEnabled
        && RowSquadButton_Click != null
        && RowSquadButton_Clicked == true
        )
        {
            if (gui_Screen_Squad_PlayerSelectRow.Count > 0)
            {
                for (int i = 0; i < gui_Screen_Squad_PlayerSelectRow.Count; i++)
                {
                    Row_Squad_Script row = gui_Screen_Squad_PlayerSelectRow[i].row;

                    if (RowSquadButton_Click.Equals(row))
                    {
                        prevScreen = g_GameState.SQUAD;
                        Soccer.selectedPlayer_init = false;
                        Soccer.selectedPlayer = gui_Screen_Squad_PlayerSelectRow[i].player;
                        Debug_Log.Out("GUI_Manager.Update: Soccer.selectedPlayer = " + Soccer.selectedPlayer.ID, 3, null, Debug_Log_Color.NONE, false);
                        // Clear button state in case we're returning to select a new player
                        RowSquadButton_Click.OnClick_Button_Clear();
                        break;
                    }
                }
            }
        }
        else if (gui_Screen_Transfers.isActiveAndEnabled
        && RowSquadTransfersButton_Click != null
        && RowSquadTransfersButton_Clicked == true
        )
        {
            if (gui_Screen_Transfers_PlayerSelectRow.Count > 0)
            {
                for (int i = 0; i < gui_Screen_Transfers_PlayerSelectRow.Count; i++)
                {
                    Row_Transfers_Script row = gui_Screen_Transfers_PlayerSelectRow[i].row;

                    if (RowSquadTransfersButton_Click.Equals(row))
                    {
                        prevScreen = g_GameState.TRANSFER;
                        Soccer.selectedPlayer_init = false;
                        Soccer.selectedPlayer = gui_Screen_Transfers_PlayerSelectRow[i].player;
                        Debug_Log.Out("GUI_Manager.Update: Soccer.selectedPlayer = " + Soccer.selectedPlayer.ID, 3, null, Debug_Log_Color.NONE, false);
                        // Clear button state in case we're returning to select a new player
                        RowSquadTransfersButton_Click.OnClick_Clear();
                        break;
                    }
                }
            }
        }

        //
        // RowSquadRatingsButton Click
        //
        else if (gui_Screen_Squad_Ratings.IsActive()
        && RowSquadRatingsButton_Click != null
        && RowSquadRatingsButton_Clicked == true
        && Soccer.State != Game_State.SHOW_RATINGS   // Don't allow end of match player selection
        )
        {
            if (gui_Screen_Squad_Ratings_PlayerSelectRow.Count > 0)
            {
                for (int i = 0; i < gui_Screen_Squad_Ratings_PlayerSelectRow.Count; i++)
                {
                    Row_Squad_Ratings_Script row = gui_Screen_Squad_Ratings_PlayerSelectRow[i].row;

                    if (RowSquadRatingsButton_Click.Equals(row))
                    {
                        prevScreen = g_GameState.RATINGS;
                        Soccer.selectedPlayer_init = false;
                        Soccer.selectedPlayer = gui_Screen_Squad_Ratings_PlayerSelectRow[i].player;
                        Debug_Log.Out("GUI_Manager.Update: Soccer.selectedPlayer = " + Soccer.selectedPlayer.ID, 3, null, Debug_Log_Color.NONE, false);
                        // Clear button state in case we're returning to select a new player
                        RowSquadRatingsButton_Click.OnClick_Button_Clear();
                        break;
                    }
                }
            }
        }

        //
        // Show player details if selected
        //
        if (Soccer.selectedPlayer != null
        && Soccer.selectedPlayer.dummy == false
        && Soccer.selectedPlayer_init == false
        )
        {
            // Set flag to ensure the code below only runs once after init
            Soccer.selectedPlayer_init = true;
            
            // Clear screens
            clearScreens(false);

            // Show the player screen
            screen_Player();
        }

        //
        // Squad Screen Row Swap
        //
        if (RowSquadSwapDo == true)
        {
            Member first = gui_Screen_Squad_PlayerSelectRow[RowSquadSwap_From - 1].player;
            Member second = gui_Screen_Squad_PlayerSelectRow[RowSquadSwap_To - 1].player;
            
            // If member1 is reserve and member2 is null -OR- member1 is position and member2 is position, then allow swap
            if (first != null && first.isReservePlayer() && second == null || first != null && second != null)
            {
                Position.swapMembers(first, second);
                Soccer.teamPlayer.assignMemberToPlayers();
            }

            // Reset swap flags
            Row_Squad_Script.OnClick_Swap_Clear();
        }

        //
        // Squad Ratings Screen Row Swap
        //
        else if (RowSquadRatingsSwapDo)
        {
            Member first = gui_Screen_Squad_Ratings_PlayerSelectRow[RowSquadRatingsSwap_From - 1].player;
            Member second = gui_Screen_Squad_Ratings_PlayerSelectRow[RowSquadRatingsSwap_To - 1].player;

            // 2-Way swap (cannot swap player to be nothing)
            if (first != null && second != null)
            {
                Position.swapMembers(first, second, true);
                Soccer.teamPlayer.assignMemberToPlayers(true);
            }

            // Reset swap flags
            Row_Squad_Ratings_Script.OnClick_Swap_Clear();
        }

        //
        // Squad Screen Row Swap Clear
        //
        if (gui_Screen_Squad.isActiveAndEnabled == true
        && RowSquadSwap == false
        && RowSquadSwap_From >= 0            
        )
        {
            Row_Squad_Script.OnClick_Swap_Clear();
        }

        //
        // Squad Screen Row Swap Clear on all other screens
        //
        if (gui_Screen_Squad.isActiveAndEnabled == false
        && RowSquadSwap == true
        )
        {
            Row_Squad_Script.OnClick_Swap_Clear();
        }
        
        //
        // Squad Ratings Screen Row Swap Clear
        //
        if (gui_Screen_Squad_Ratings.isActiveAndEnabled == true
        && RowSquadRatingsSwap == false
        && RowSquadRatingsSwap_From >= 0
        )
        {
            Row_Squad_Ratings_Script.OnClick_Swap_Clear();
        }

        //
        // Squad Ratings Screen Row Swap Clear on all other screens
        //
        if (gui_Screen_Squad_Ratings.isActiveAndEnabled == false
        && RowSquadRatingsSwap == true
        )
        {
            Row_Squad_Ratings_Script.OnClick_Swap_Clear();
        }

        //
        // Tactics Screen Shirt Formation
        //
        Tactic formation;
        if (gui_Screen_Tactics.isActiveAndEnabled
        && Soccer.tactics.TryGetValue(Soccer.saveData.formation, out formation)
        )
        {
            //
            // Check for player move on tactics screen
            //
            if (Game_GlobalVar.selectedObject_init != null
            && Game_GlobalVar.selectedObject != null
            )
            {
                // Cancel drag out of range
                if (Game_GlobalVar.selectedObject_init.name == "Floor"
                || Game_GlobalVar.selectedObject.name == "Floor"
                || Game_GlobalVar.selectedObject_init.name == "Ground_Collision"
                || Game_GlobalVar.selectedObject.name == "Ground_Collision"
                )
                {
                    // Clear dragged object
                    Game_GlobalVar.selectedObject_init = null;
                    Game_GlobalVar.selectedObject = null;
                }     
                // Drag within range
                else if (Game_GlobalVar.selectedObject_init.name == "Tactics_Circle"
                && Game_GlobalVar.selectedObject.name == "Tactics_Circle"
                )
                {
                    // Get shirt objects - in the parent, change down the hierarchy to Tactics_Screen_Pos_Shirt
                    Game_GlobalVar.selectedObject_init = Game_GlobalVar.selectedObject_init.transform.parent.gameObject;
                    Game_GlobalVar.selectedObject = Game_GlobalVar.selectedObject.transform.parent.gameObject;

                    Debug_Log.Out("GUI_Manager.Update: Game_GlobalVar.selectedObject_init = " + Game_GlobalVar.selectedObject_init.name + ", Game_GlobalVar.selectedObject = " + Game_GlobalVar.selectedObject.name, 3, null, Debug_Log_Color.NONE, false);

                    // Get script component from gameobject
                    Tactics_Screen_Pos_Shirt_Script shirt_init = Game_GlobalVar.selectedObject_init.GetComponent<Tactics_Screen_Pos_Shirt_Script>();
                    Tactics_Screen_Pos_Shirt_Script shirt_new = Game_GlobalVar.selectedObject.GetComponent<Tactics_Screen_Pos_Shirt_Script>();

                    // Ensure drag back to starting position returns player to default
                    if (Game_GlobalVar.selectedObject_init == Game_GlobalVar.selectedObject
                    || shirt_init.listNumber == 0
                    )
                    {
                        formation.formation_length_attack[shirt_init.listNumber] = Pitch_Length.NONE;
                        formation.formation_across_attack[shirt_init.listNumber] = Pitch_Across.NONE;
                    } else
                    {
                        // Set the new moved to place
                        formation.formation_length_attack[shirt_init.listNumber] = shirt_new.length;
                        formation.formation_across_attack[shirt_init.listNumber] = shirt_new.across;
                    }

                    // Save changes now
                    Tactic.Save(Tactic.path);
                    
                    // Clear dragged object
                    Game_GlobalVar.selectedObject_init = null;
                    Game_GlobalVar.selectedObject = null;
                }
            }

            //
            // Move player dots around on Tactics screen
            //
            for (int i = 0; i < gui_Tactics_Lines.Length; i++)
            {
                bool found = false;
                ShapeDashed_Script line = gui_Tactics_Lines[i];

                // Hide line until found
                // Set Arrow rotation as well

                // Found new attack spot
                if (formation.formation_length_attack[i] != Pitch_Length.NONE
                && formation.formation_across_attack[i] !=  Pitch_Across.NONE
                )
                {
                    found = true;

                    int shirt_Arrow = 0;
                    Transform parentBG = gui_Tactics_Shirts[0].shirt.transform;

                    for (int j = 0; j < gui_Tactics_Shirts.Count; j++)
                    {
                        Tactics_Screen_Pos_Shirt_Script shirt = gui_Tactics_Shirts[j];

                        if (shirt.length == formation.formation_length_default[i]
                        && shirt.across == formation.formation_across_default[i]
                        )
                        {
                            line.linePointA = shirt.shirt.transform.position;
                            shirt_Arrow = j;
                        }
                        
                        if (shirt.length == formation.formation_length_attack[i]
                        && shirt.across == formation.formation_across_attack[i]
                        )
                        {
                            line.linePointB = shirt.shirt.transform.position;
                            parentBG = shirt.shirt.transform;
                        }
                    }

                    // Arrow position using inverse
                    gui_Tactics_Shirts[shirt_Arrow].Arrow.transform.position = line.linePointB;

                    // Arrow rotation using inverse & atan2
                    Vector3 sub = line.linePointB - line.linePointA;
                    sub = parentBG.transform.InverseTransformDirection(sub);
                    float deg = Mathf.Atan2(sub.y, sub.x) * Mathf.Rad2Deg;
                    if (gui_Tactics_Shirts[shirt_Arrow].visible == true)
                    {
                        gui_Tactics_Shirts[shirt_Arrow].Arrow.enabled = true;
                        gui_Tactics_Shirts[shirt_Arrow].Arrow.transform.rotation = gui_Tactics_Shirts[shirt_Arrow].Arrow_Rot_init * Quaternion.Euler(new Vector3(0, 0, deg - 90));
                    } else
                    {
                        gui_Tactics_Shirts[shirt_Arrow].Arrow.enabled = false;
                        found = false;
                    }    
                } else
                {
                    // Set arrow to hidden
                    for (int j = 0; j < gui_Tactics_Shirts.Count; j++)
                    {
                        Tactics_Screen_Pos_Shirt_Script shirt = gui_Tactics_Shirts[j];

                        if (shirt.length == formation.formation_length_default[i]
                        && shirt.across == formation.formation_across_default[i]
                        )
                        {
                            gui_Tactics_Shirts[j].Arrow.enabled = false;
                        }
                    }
                }

                // Set line visibility
                line.gameObject.SetActive(found);
            }
        } else
        {
            // Hide lines
            foreach (ShapeDashed_Script line in gui_Tactics_Lines)
            {
                if (line != null && line.isActiveAndEnabled)
                {
                    line.gameObject.SetActive(false);
                }
            }
        }

        //
        // SALARIES / INCOME / NEW PLAYERS Screen Value Lerp updates
        //
        if (gui_Screen_Club.isActiveAndEnabled)
        {
            Game_GlobalFunc.lerpUpdate(ref CostsValue_lerp);
            Game_GlobalFunc.lerpUpdate(ref FeesOutValue_lerp);
            Game_GlobalFunc.lerpUpdate(ref IncomeValue_lerp);
            Game_GlobalFunc.lerpUpdate(ref MatchBonusValue_lerp);
            Game_GlobalFunc.lerpUpdate(ref AdBonusValue_lerp);
            Game_GlobalFunc.lerpUpdate(ref FeesInValue_lerp);
            Game_GlobalFunc.lerpUpdate(ref Profit_Value_lerp);
            Game_GlobalFunc.lerpUpdate(ref Total_Value_lerp);

            gui_Screen_Club_CostsValue.text        = Game_GlobalFunc.convertToCurrency((int)CostsValue_lerp.current, true);
            gui_Screen_Club_FeesOutValue.text      = Game_GlobalFunc.convertToCurrency((int)FeesOutValue_lerp.current, true);
            gui_Screen_Club_IncomeValue.text       = Game_GlobalFunc.convertToCurrency((int)IncomeValue_lerp.current, true);
            gui_Screen_Club_MatchBonusValue.text   = Game_GlobalFunc.convertToCurrency((int)MatchBonusValue_lerp.current, true);
            gui_Screen_Club_AdBonusValue.text      = Game_GlobalFunc.convertToCurrency((int)AdBonusValue_lerp.current, true);
            gui_Screen_Club_FeesInValue.text       = Game_GlobalFunc.convertToCurrency((int)FeesInValue_lerp.current, true);
            gui_Screen_Club_Profit_Value.text      = Game_GlobalFunc.convertToCurrency((int)Profit_Value_lerp.current, true);
            gui_Screen_Club_Total_Value.text       = Game_GlobalFunc.convertToCurrency((int)Total_Value_lerp.current, true);
        }

        //
        // Update Bar_BottomEx and Shop Button States as required per screen
        //
        if (Soccer.State == Game_State.IN_PROGRESS
        || Soccer.State == Game_State.REPLAY
        || Soccer.State == Game_State.MATCH_OVER_INIT
        || Soccer.State == Game_State.MATCH_OVER
        || Soccer.State == Game_State.KICK_OFF_WAIT
        || Soccer.State == Game_State.KICK_OFF
        || Soccer.State == Game_State.REPLAY_INIT
        || Soccer.State == Game_State.MATCH_INIT
        )
        {
            // Don't allow match viewing after the match finished or just prior to kick off / after match init
            if (gui_Button_BarBottom_Match.state != g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Match.state = g_ButtonState.DISABLED;
            }

            // Don't allow Transfer viewing during matches
            if (gui_Button_BarBottom_Transfers.state != g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Transfers.state = g_ButtonState.DISABLED;
            }

        }
        else
        {
            // Allow match viewing at all other times
            if (gui_Button_BarBottom_Match.state == g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Match.state = g_ButtonState.DEFAULT;
            }

            // Allow Transfer viewing outside of matches
            if (gui_Button_BarBottom_Transfers.state == g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Transfers.state = g_ButtonState.DEFAULT;
            }
        }

        if (Soccer.State == Game_State.MATCH_OVER_INIT
        || Soccer.State == Game_State.MATCH_OVER
        )
        {
            // Don't allow Squad / Tactics nor Club viewing after the match finished
            if (gui_Button_BarBottom_Squad.state != g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Squad.state = g_ButtonState.DISABLED;
            }

            if (gui_Button_BarBottom_Tactics.state != g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Tactics.state = g_ButtonState.DISABLED;
            }

            if (gui_Button_BarBottom_Club.state != g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Club.state = g_ButtonState.DISABLED;
            }
        }
        else
        {
            // Allow Squad / Tactics and Club viewing at all other times
            if (gui_Button_BarBottom_Squad.state == g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Squad.state = g_ButtonState.DEFAULT;
            }

            if (gui_Button_BarBottom_Tactics.state == g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Tactics.state = g_ButtonState.DEFAULT;
            }

            if (gui_Button_BarBottom_Club.state == g_ButtonState.DISABLED)
            {
                gui_Button_BarBottom_Club.state = g_ButtonState.DEFAULT;
            }
        }

        //
        // Show share buttons only in debug mode
        //
        if (Game_GlobalVar.debug)
        {
            if (gui_Button_Share.isActiveAndEnabled == false)
            {
                gui_Button_Share.gameObject.SetActive(true);
            }
            if (gui_Button_Twitter.isActiveAndEnabled == false)
            {
                gui_Button_Twitter.gameObject.SetActive(true);
                gui_Button_Facebook.gameObject.SetActive(true);
            }
        }
        else
        {
            if (gui_Button_Share.isActiveAndEnabled == true)
            {
                gui_Button_Share.gameObject.SetActive(false);
            }
            if (gui_Button_Twitter.isActiveAndEnabled == true)
            {
                gui_Button_Twitter.gameObject.SetActive(false);
                gui_Button_Facebook.gameObject.SetActive(false);
            }
        }

        // Update messages whilst in the match
        GUIMessage_Bottom_Script.Update();

        //
        // Squad has changed - allow one frame update first
        //
        if (gui_SquadScreen_HasChanged
        && gui_SquadScreen_HasChanged_WaitOneFrame <= 2
        )
        {
            gui_SquadScreen_HasChanged_WaitOneFrame++;
        }

        //
        // Save the players if changed on Squad screen
        //
        if (gui_SquadScreen_HasChanged
        && gui_SquadScreen_HasChanged_WaitOneFrame == 2
        )
        {
            // Sync positions with members required in case anyone became Reserve after a midmatch injury
            Position.syncPositionsWithMembers();

            // Save Player changes immediately - also removes players on substitute bench who contributed a lower score
            Debug_Log.Out("GUI_Manager.screen_Squad: saving on squad screen update", 3, null, Debug_Log_Color.NONE, false);
            Soccer.teamPlayer.Save(Team.path);
            Position.Save(Position.path);
            Soccer.saveData.Save(Save_Data.path);
        }

        // Highlight Button presses
        highlightButtons();

        // Show achievements in the queue
        Achievement_Manager.showAchievementsInQueue();

        // Update the power bar for ball kick
        updatePowerBar_Kick();

        //
        // Debug Canvas
        //

        // Show Debug Canvas if debug info is on in debug mode
        if (Game_GlobalVar.debug 
        && Game_GlobalVar.debugInfo
        && Debug_Canvas.enabled == false
        )
        {
            barSetActive(Debug_Canvas, true);
        }
        // Hide Debug Canvas if debug info is off in debug mode
        else if (Game_GlobalVar.debug
        && Game_GlobalVar.debugInfo == false
        && Debug_Canvas.enabled == true
        )
        {
            barSetActive(Debug_Canvas, false);
        }
        // Hide Debug Canvas if debug flag turned off
        else if (Game_GlobalVar.debug == false
        && Debug_Canvas.enabled == true
        )
        {
            barSetActive(Debug_Canvas, false);
        }
    }
    #endregion
}
