/*
 * Fills the league table, fixtures, achievements, squad, ratings, transfer list and match-day
 * screens of the static GUI from the shared Soccer game state, plus the end-of-season and
 * start-of-season message screens. Most screen methods switch the game state or hide other screens
 * with clearScreens, activate the background and their panel, and then walk a fixed array of
 * prebuilt row scripts whose index 0 is not used. Each row is filled from one data item, and rows
 * with no item are hidden. The squad, ratings and transfer screens also rebuild a PlayerSelect
 * list that pairs each row with its player, or with none. The achievement screen instead
 * instantiates its rows once and reuses them. The season screens book prize money, wage costs and
 * TV money into the save data only once, guarded by received flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// GUI Manager
public partial class GUI_Manager : MonoBehaviour
{

    /// <summary>
    /// Shows last week's results: with weekNum 5 it lists week 4's fixtures. Rows 1 to 12 of
    /// gui_Screen_FixturesRow are filled in order, with row i taking fixture i-1, and rows past the
    /// end of the list are hidden. If the week has no fixtures, the title is still updated but the
    /// rows are left as they were.
    /// </summary>
    public static void screen_Results()
    {
        clearScreens(true);

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Fixtures.gameObject.SetActive(true);

        weekFixture = Soccer.saveData.weekNum - 1; // Previous weeks fixtures to display
        weekFixtureList = Fixtures.weeklyFixtureList(weekFixture);
        gui_Screen_Fixtures_Title.text = Strings.getString("S_Fixtures_Week") + ": " + weekFixture.ToString();

        if (weekFixtureList.Count > 0)
        {
            for (int i = 1; i <= 12; i++)
            {
                Row_Fixture_Script row = gui_Screen_FixturesRow[i];

                if (i <= gui_Screen_FixturesRow.Length && i <= weekFixtureList.Count)
                {
                    Fixture f = weekFixtureList[i - 1];
                    row.visible = true;
                    row.column_02.text = Team.findTeam(f.teamHome).name; // Home Team Name
                    row.column_03.text = f.goalsScoredHome.ToString(); // Home Team Goals
                    row.column_04.text = "-";
                    row.column_05.text = f.goalsScoredAway.ToString(); // Away Team Goals
                    row.column_06.text = Team.findTeam(f.teamAway).name; // Away Team Name

                    // Any fixture the player's team plays in, home or away, is highlighted. Every
                    // other row has the flag cleared so that a highlight from an earlier visit
                    // does not carry over.
                    if (Soccer.saveData.playerTeam == f.teamHome || Soccer.saveData.playerTeam == f.teamAway)
                    {
                        row.highlighted = true;
                    }
                    else
                    {
                        row.highlighted = false;
                    }

                    // Rows with a move script slide in staggered by row number: the second
                    // argument is rowNumber times 0.05, so row 4 gets 0.2 and row 10 gets 0.5.
                    if (row.moveScript.isRow)
                    {
                        row.moveScript.Move(true, row.rowNumber * 0.05f, 0.25f);
                    }
                }
                else
                {
                    if (row != null)
                    {
                        row.visible = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the current league table after League.sortLeague, up to 24 rows. Unlike the results
    /// screen, it sets the TABLE game state but does not call clearScreens. The position column is
    /// just the loop index i, so the numbering follows whatever order leagueTable holds after the
    /// sort call.
    /// </summary>
    public static void screen_Table()
    {
        Game_GlobalFunc.GameState(g_GameState.TABLE);

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Table.gameObject.SetActive(true);

        Game_GlobalFunc.SetActive(gui_Screen_Table_scrollBar.gameObject, true);

        gui_Screen_Table_Title.text = Soccer.currentLeague.name;

        // A scroll value of 0 is moved to 1 on entry. Any other value is kept, so a position the
        // user scrolled to survives reopening the screen.
        if (gui_Screen_Table_scrollBar.value == 0)
        {
            gui_Screen_Table_scrollBar.value = 1;
        }

        League.sortLeague(Soccer.currentLeague);

        if (leagueTable.Count > 0)
        {
            for (int i = 1; i <= 24; i++)
            {
                Row_Table_Script row = gui_Screen_TableRow[i];

                if (i <= gui_Screen_TableRow.Length && i <= leagueTable.Count)
                {
                    Team t = leagueTable[i - 1];
                    row.visible = true;
                    row.gameObject.SetActive(true);
                    row.column_01.text = i.ToString();
                    row.column_02.text = t.name;
                    row.column_03.text = t.played.ToString();
                    row.column_04.text = t.won.ToString();
                    row.column_05.text = t.drawn.ToString();
                    row.column_06.text = t.lost.ToString();
                    row.column_07.text = t.goalsScored.ToString();
                    row.column_08.text = t.goalsConceded.ToString();
                    row.column_09.text = t.goalDifference.ToString();
                    row.column_10.text = t.points.ToString();

                    // Only the player's own team is highlighted. Every other row is cleared
                    // explicitly so that stale highlights from a previous visit disappear.
                    if (Soccer.saveData.playerTeam == t.team)
                    {
                        row.highlighted = true;
                    }
                    else
                    {
                        row.highlighted = false;
                    }

                    if (row.moveScript.isRow)
                    {
                        row.moveScript.Move(true, row.rowNumber * 0.05f, 0.25f);
                    }
                }
                else
                {
                    if (row != null)
                    {
                        row.visible = false;
                    }
                }
            }
        }
    }
    public void screen_Table_scrollBar_Listener(float value)
    {
    }

    /// <summary>
    /// Lists every achievement with its completion count and a completed total. Row images are
    /// instantiated only on the first visit, when gui_Screen_Achievement_RowList is empty, and are
    /// reused afterwards. Row list index i is paired with achievementListData index i.
    /// </summary>
    public static void screen_Achievement()
    {
        Game_GlobalFunc.GameState(g_GameState.ACHIEVEMENT);

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Achievement.gameObject.SetActive(true);

        Game_GlobalFunc.SetActive(gui_Screen_Achievement_scrollBar.gameObject, true);

        int countComplete = 0;

        // The RowList.Count == 0 test makes the build happen once. Later calls only refresh the
        // text and alpha on the existing rows.
        if (Achievement_Manager.achievementListData.Count > 0 && gui_Screen_Achievement_RowList.Count == 0)
        {
            Vector2 rowPos = Vector2.zero;
            Image thisImage;

            Image content = gui_Screen_Achievement.transform.Find("Panel_Mask").transform.Find("Content").GetComponent<Image>();

            for (int i = 0; i < Achievement_Manager.achievementListData.Count; i++)
            {
                // Rows are stacked downward 62 units apart, starting at -250: row 0 sits at y
                // -250, row 1 at -312 and row 3 at -436.
                rowPos = new Vector2(0, (-250 + (i * (-62))));
                thisImage = (Image)Instantiate(gui_Screen_Achievement_Row, Vector3.zero, gui_Screen_Achievement.transform.rotation);
                // SetParent with worldPositionStays false keeps the prefab's local layout under
                // Panel_Mask/Content, so the anchoredPosition set next is relative to Content.
                thisImage.transform.SetParent(content.transform, false);
                thisImage.rectTransform.anchoredPosition = rowPos;

                // The count text starts blank and is only filled for achievements completed at
                // least once.
                thisImage.transform.Find("Text_03").GetComponent<Text>().text = string.Empty;

                gui_Screen_Achievement_RowList.Add(thisImage);
            }
        }

        if (gui_Screen_Achievement_RowList.Count > 0)
        {
            for (int i = 0; i < Achievement_Manager.achievementListData.Count; i++)
            {
                AchievementData achievementData = Achievement_Manager.achievementListData[i];

                int achIndex = Achievement_Manager.findAchievementIndex(achievementData.ID);

                // An ID that is missing from Soccer.achievements stops the loop with break. That
                // row and every row after it keep whatever they showed before, and they are not
                // counted as completed.
                if (achIndex < 0)
                {
                    Debug_Log.Out("GUI_Manager.screen_Achievement: ID = " + achievementData.ID + " cannot be found!!!", 3, null, Debug_Log_Color.RED);
                    break;
                }
                else
                {
                    // achievementListData supplies names and descriptions, while
                    // Soccer.achievements.achievementList holds progress. findAchievementIndex
                    // maps between them by ID, so the two lists need not share an order.
                    Achievement achievement = Soccer.achievements.achievementList[achIndex];

                    // Rows with a count of zero or less are dimmed to half alpha. Completed rows
                    // are drawn at full alpha, counted, and show their count, for example x3.
                    if (achievement.times_completed <= 0)
                    {
                        gui_Screen_Achievement_RowList[i].GetComponent<CanvasGroup>().alpha = 0.5f;
                    }
                    else
                    {
                        countComplete++;
                        gui_Screen_Achievement_RowList[i].GetComponent<CanvasGroup>().alpha = 1f;
                        gui_Screen_Achievement_RowList[i].transform.Find("Text_03").GetComponent<Text>().text = "x" + achievement.times_completed.ToString();
                    }

                    gui_Screen_Achievement_RowList[i].transform.Find("Text_01").GetComponent<Text>().text = Strings.getString(Achievement_Manager.achievementListData[i].name);
                    gui_Screen_Achievement_RowList[i].transform.Find("Text_02").GetComponent<Text>().text = Strings.getString(Achievement_Manager.achievementListData[i].desc);
                }
            }
        }

        // Shows, for example, Completed: 5 / 20. The total is the full data count even if the loop
        // above stopped early.
        gui_Screen_Achievement_Text_Completed.text = Strings.getString("S_Achieve_Completed") + ": " + countComplete.ToString() + " / " + Achievement_Manager.achievementListData.Count.ToString();
    }

    /// <summary>
    /// Shows the player's squad in lineup order. It recomputes team quality and sorts the squad,
    /// keeping whether the sort changed anything. It then pads the squad with null members so that
    /// no substitute sits in the first 11 entries and no reserve sits in entries 11 to 16. After
    /// RemoveDummyPlayers, it fills one row per squad entry. Every non-null row, filled or hidden,
    /// gets a PlayerSelectRow entry, so select list index k corresponds to row k+1.
    /// </summary>
    public static void screen_Squad()
    {
        Game_GlobalFunc.GameState(g_GameState.SQUAD);

        clearScreens();

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Squad.gameObject.SetActive(true);
        gui_Screen_Squad_scrollBar.gameObject.SetActive(true);

        gui_Screen_Squad_Title.text = Soccer.teamPlayer.name;

        // As on the table screen, a scroll value of 0 is reset to 1 and any other value is kept.
        if (gui_Screen_Squad_scrollBar.value == 0)
        {
            gui_Screen_Squad_scrollBar.value = 1;
        }

        // The select list is rebuilt from scratch on each visit, so entries from a previous visit
        // are not mixed with this one's.
        if (gui_Screen_Squad_PlayerSelectRow.Count > 0)
        {
            gui_Screen_Squad_PlayerSelectRow.Clear();
        }

        Soccer.teamPlayer.getQuality(false);
        // Team quality is divided by Football.maxAttributeWhole to fill the star bar; a quality
        // equal to that maximum gives a full bar.
        gui_BarStar_Squad.percent = Soccer.teamPlayer.quality / Football.maxAttributeWhole;

        // The bool from sortSquad is checked at the end of this method to reset the wait counter
        // and possibly show the saving message.
        gui_SquadScreen_HasChanged = Soccer.teamPlayer.sortSquad();

        if (Soccer.teamPlayer.squad.Count > 0)
        {
            // squad.Count is re-read on each pass, so inserted entries extend the loop. An
            // insertion at i pushes the current player to i+1, where it is checked again.
            for (int i = 0; i < Soccer.teamPlayer.squad.Count; i++)
            {
                Member player = Soccer.teamPlayer.squad[i];

                // Add some null players into possible positions for formations if the subs start too early
                if (i < 11 && player.subs == true)
                {
                    // Trace with 9 starters: at i=9 a sub is found, so a null starter goes in at
                    // 9. The sub moves to 10 and gets another null. At i=11 the sub is finally in
                    // the sub section. Each inserted starter is also written into
                    // Soccer.positionsList at the same index.
                    Member nullMember = Team.CreatePlayerNull();
                    nullMember.subs = false;
                    Soccer.positionsList[i].member = nullMember;
                    Soccer.positionsList[i].memberID = nullMember.ID;
                    Soccer.teamPlayer.squad.Insert(i, nullMember);
                }
                // Add some null players in case there are not enough subs
                else if (i >= 11 && i < 17 && player.isReservePlayer() == true)
                {
                    // Likewise, while i is 11 to 16, a reserve found there gets a null sub
                    // inserted ahead of it. This fills up to six sub slots before the reserves
                    // begin.
                    Member nullMember = Team.CreatePlayerNull();
                    nullMember.subs = true;
                    Soccer.teamPlayer.squad.Insert(i, nullMember);
                }
            }

            // All players are reserves
            if (Soccer.teamPlayer.NumberReserves() <= 0)
            {
                // RemoveDummyPlayers gets true when NumberReserves reports none and false
                // otherwise; which entries it removes is decided inside that method.
                Soccer.teamPlayer.RemoveDummyPlayers(true);
            }
            else
            {
                Soccer.teamPlayer.RemoveDummyPlayers(false);
            }

            // column walks the squad list. Every filled row advances it by one, so row i shows
            // squad entry i-1.
            int column = 0;

            for (int i = 1; i < gui_Row_Squad_List.Length; i++)
            {
                PlayerSelectRow pSelRow = new PlayerSelectRow();
                Row_Squad_Script row = gui_Row_Squad_List[i];

                if (column < Soccer.teamPlayer.squad.Count)
                {
                    Member player = Soccer.teamPlayer.squad[column];

                    // Dummy entries show only the name and the formation slot, drawn in the
                    // disabled colour, with no star bar, status text or numeric columns.
                    if (player.dummy == true)
                    {
                        row.visible = true;
                        row.gameObject.SetActive(true);
                        row.column_01.text = string.Empty;
                        row.column_02.text = player.getName();
                        row.column_03.text = string.Empty;
                        row.column_04.text = string.Empty;
                        row.column_05.text = string.Empty;
                        row.column_06.text = string.Empty;
                        row.column_07.text = string.Empty;
                        row.status.enabled = false;
                        row.status_text.text = string.Empty;

                        // Rows 1 to 11 are the starter slots, and getPositionInFormation receives
                        // the zero-based slot 0 to 10. Later rows get no formation label.
                        if (i <= 11)
                        {
                            row.formation_text.text = Football.getPositionInFormation((i - 1));
                        }
                        else
                        {
                            row.formation_text.text = string.Empty;
                        }

                        row.overrideColor = Game_GlobalVar.ColorDisabled;
                        row.starBar_visible = false;

                        // Swap and mouse-over flags are cleared on every fill so that state left
                        // from a previous visit is not shown.
                        row.swapFrom = false;
                        row.swapTo = false;

                        row.mouseOver = false;

                        pSelRow.player = player;
                        pSelRow.row = row;
                        gui_Screen_Squad_PlayerSelectRow.Add(pSelRow);

                        column++;
                        continue;
                    }
                    else
                    {
                        row.column_01.text = player.squadNum.ToString();
                        row.column_02.text = player.getName().ToUpper();
                        row.column_03.text = Football.getPositionShort(player.position_primary);
                        row.column_04.text = Game_GlobalFunc.convertToCurrency(player.value, false, false).ToString();
                        row.column_05.text = player.ageYears.ToString();
                        row.column_06.text = player.average_rating.ToString("0.00");
                        row.column_07.text = "(" + player.quality.ToString() + ")";

                        row.bar_star.percent = player.quality / Football.maxAttributeWhole;

                        row.status_text.text = Football.getMorale(player);

                        if (i <= 11)
                        {
                            row.formation_text.text = Football.getPositionInFormation((i - 1));
                        }
                        else
                        {
                            row.formation_text.text = string.Empty;
                        }

                        // The progress widget compares current quality (newValue) against
                        // quality_start (oldValue).
                        row.progress.newValue = player.quality;
                        row.progress.oldValue = player.quality_start;

                        if (row.moveScript.isRow)
                        {
                            row.moveScript.Move(true, row.rowNumber * 0.05f, 0.25f);
                        }

                        // The numeric quality text is filled but then disabled, leaving the star
                        // bar as the visible measure of quality.
                        row.column_07.enabled = false;
                        row.visible = true;
                        row.gameObject.SetActive(true);
                        row.starBar_visible = true;

                        row.swapFrom = false;
                        row.swapTo = false;

                        row.overrideColor = Football.getQualityColor(player, true);

                        row.mouseOver = false;

                        pSelRow.player = player;
                        pSelRow.row = row;
                        gui_Screen_Squad_PlayerSelectRow.Add(pSelRow);

                        column++;
                        continue;
                    }
                }
                else
                {
                    // Rows past the end of the squad are hidden but still added with a null
                    // player, which keeps select list positions aligned with rows.
                    if (row != null)
                    {
                        row.visible = false;
                        row.starBar_visible = false;

                        pSelRow.player = null;
                        pSelRow.row = row;
                        gui_Screen_Squad_PlayerSelectRow.Add(pSelRow);
                    }
                }
            }
        }

        // When the sort changed the squad, gui_SquadScreen_HasChanged_WaitOneFrame is reset to 0.
        // The saving message only appears when the tutorial_squad setting is on.
        if (gui_SquadScreen_HasChanged == true)
        {
            gui_SquadScreen_HasChanged_WaitOneFrame = 0;

            if (Soccer.saveSettings.tutorial_squad == true)
            {
                message_PleaseWait("S_GUI_Saving"); // Saving... Please wait...
            }
        }
    }
    public void screen_Squad_scrollBar_Listener(float value)
    {
    }

    /// <summary>
    /// Shows match ratings for the player's team. Unlike the squad screen, it calls
    /// getQuality(true) and sortSquad(true) and does no padding. Each of rows 1 to 17 takes the
    /// next squad member that is not a reserve, not a dummy and, unless showSubbed is true, not
    /// subbed off. Rows after 17 are hidden by the second loop.
    /// </summary>
    public static void screen_Squad_Ratings(bool showSubbed = false)
    {
        Game_GlobalFunc.GameState(g_GameState.RATINGS);

        clearScreens();

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Squad_Ratings.gameObject.SetActive(true);
        gui_Screen_Squad_Ratings_scrollBar.gameObject.SetActive(true);

        gui_Screen_Squad_Ratings_Title.text = Soccer.teamPlayer.name;
        gui_Screen_Squad_SubsRemaining.text = Strings.getString("S_SubsRemaining") + ": " + Soccer.SubsRemaining.ToString();

        if (gui_Screen_Squad_Ratings_scrollBar.value == 0)
        {
            gui_Screen_Squad_Ratings_scrollBar.value = 1;
        }

        if (gui_Screen_Squad_Ratings_PlayerSelectRow.Count > 0)
        {
            gui_Screen_Squad_Ratings_PlayerSelectRow.Clear();
        }

        Soccer.teamPlayer.getQuality(true);
        gui_BarStar_SquadRatings.percent = Soccer.teamPlayer.quality / Football.maxAttributeWhole;

        Soccer.teamPlayer.sortSquad(true);

        if (Soccer.teamPlayer.squad.Count > 0)
        {
            // Players
            int column = 0;
            // i is zero-based here, so row i+1 lines up with the row numbering the other screens
            // use.
            for (int i = 0; i <= 16; i++)
            {
                PlayerSelectRatingsRow pSelRow = new PlayerSelectRatingsRow();
                Row_Squad_Ratings_Script row = gui_Row_Squad_RatingsList[i + 1];

                // Each row starts hidden and is only made visible if the inner search finds a
                // player for it.
                row.visible = false;
                row.starBar_visible = false;

                // The search resumes at column, the squad index after the last shown player, so
                // each player appears at most once. Every skipped player adds pSelRow to the list
                // again for the same row, so the list can hold more entries than there are rows.
                for (int j = column; j < Soccer.teamPlayer.squad.Count; j++)
                {
                    Member player = Soccer.teamPlayer.squad[j];

                    if (row != null && player.isReservePlayer() == true)
                    {
                        pSelRow.row = row;
                        gui_Screen_Squad_Ratings_PlayerSelectRow.Add(pSelRow);
                        continue;
                    }
                    else if (row != null && showSubbed == false && player.match_Var.subbed == true)
                    {
                        pSelRow.row = row;
                        gui_Screen_Squad_Ratings_PlayerSelectRow.Add(pSelRow);
                        continue;
                    }
                    // Dummy player
                    else if (row != null && player.dummy == true)
                    {
                        pSelRow.row = row;
                        gui_Screen_Squad_Ratings_PlayerSelectRow.Add(pSelRow);
                        continue;
                    }
                    else
                    {
                        row.visible = true;
                        row.starBar_visible = true;

                        row.column_01.text = player.squadNum.ToString();
                        row.column_02.text = player.getName().ToUpper();
                        row.column_03.text = Football.getPositionShort(player.position_primary);
                        row.column_04.text = Fixtures.getGoals(player).ToString();
                        row.column_05.text = player.match_Var.match_rating.ToString();
                        row.column_06.text = "(" + player.quality.ToString() + ")";

                        row.bar_star.percent = player.quality / Football.maxAttributeWhole;

                        row.status_text.text = Football.getMorale(player);

                        // Formation labels go only to the first 11 rows, i 0 to 10, using i
                        // directly since it is already zero-based.
                        if (i <= 10)
                        {
                            row.formation_text.text = Football.getPositionInFormation(i);
                        }
                        else
                        {
                            row.formation_text.text = string.Empty;
                        }

                        // The man of the match is found by reference equality with
                        // Soccer.matchCurrent.manOfMatch and is the only highlighted row.
                        if (Soccer.matchCurrent.manOfMatch == player)
                        {
                            row.highlighted = true;
                        }
                        else
                        {
                            row.highlighted = false;
                        }

                        if (row.moveScript.isRow)
                        {
                            row.moveScript.Move(true, row.rowNumber * 0.05f, 0.25f);
                        }

                        row.column_06.enabled = false;

                        pSelRow.player = player;
                        pSelRow.row = row;
                        gui_Screen_Squad_Ratings_PlayerSelectRow.Add(pSelRow);

                        // Setting column to j+1 and breaking moves on to the next row. If the
                        // search runs out of players, the remaining rows stay hidden.
                        column = j + 1;
                        break;
                    }
                }
            }

            // Subs
            for (int i = 17; i < gui_Row_Squad_RatingsList.Length - 1; i++)
            {
                // Rows 18 up to the last index of gui_Row_Squad_RatingsList are always hidden here
                // and added with no player.
                PlayerSelectRatingsRow pSelRow = new PlayerSelectRatingsRow();
                Row_Squad_Ratings_Script row = gui_Row_Squad_RatingsList[i + 1];

                if (row != null)
                {
                    row.visible = false;
                    row.starBar_visible = false;

                    pSelRow.row = row;
                    gui_Screen_Squad_Ratings_PlayerSelectRow.Add(pSelRow);
                }
            }
        }
    }

    /// <summary>
    /// Shows the transfer list sorted by the saved choice in Soccer.sort_TransferList, falling back
    /// to the week added when that is NONE. Rows from 1 upward take transferList entries in order,
    /// and unused rows are hidden. With an empty transfer list, every row is hidden and the select
    /// list stays empty.
    /// </summary>
    public static void screen_Transfers()
    {
        Game_GlobalFunc.GameState(g_GameState.TRANSFER);

        clearScreens();

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Transfers.gameObject.SetActive(true);
        gui_Screen_Transfers_scrollBar.gameObject.SetActive(true);

        if (gui_Screen_Transfers_PlayerSelectRow.Count > 0)
        {
            gui_Screen_Transfers_PlayerSelectRow.Clear();
        }

        // Default sort
        if (Soccer.sort_TransferList == Football.Player_SortBy.NONE)
        {
            // Transfers.sort is given WEEK, but sort_TransferList itself is not changed here, so
            // the stored choice stays NONE.
            Transfers.sort(Football.Player_SortBy.WEEK);
        }
        else
        {
            Transfers.sort(Soccer.sort_TransferList);
        }

        if (Soccer.transferList.Count > 0)
        {
            // Iteration starts at 1 because index 0 of gui_Row_Transfers_List is not used; row i
            // shows transferList[i-1].
            for (int i = 1; i < gui_Row_Transfers_List.Length; i++)
            {
                PlayerSelectTransfersRow pSelRow = new PlayerSelectTransfersRow();
                Row_Transfers_Script row = gui_Row_Transfers_List[i];

                if (i <= Soccer.transferList.Count)
                {
                    Member player = Soccer.transferList[i - 1];

                    row.visible = true;
                    row.gameObject.SetActive(true);
                    row.starBar_visible = true;

                    row.column_week.text = player.transfer_weekAdded.ToString();
                    row.column_01.text = Team.findTeam(player.team).name;
                    row.column_02.text = player.getName().ToUpper();
                    // The position column uses the enum name from ToString, while the squad
                    // screens use Football.getPositionShort.
                    row.column_03.text = player.position_primary.ToString();
                    row.column_04.text = player.ageYears.ToString();
                    row.column_05.text = Game_GlobalFunc.convertToCurrency(player.value, false, false).ToString();
                    row.column_06.text = "(" + player.quality.ToString() + ")";

                    row.bar_star.percent = player.quality / Football.maxAttributeWhole;

                    if (row.moveScript.isRow)
                    {
                        row.moveScript.Move(true, row.rowNumber * 0.05f, 0.25f);
                    }

                    // As on the squad screen, the quality number is filled and then hidden, so the
                    // star bar carries quality.
                    row.column_06.enabled = false;
                    row.overrideColor = Football.getQualityColor(player, true);

                    pSelRow.player = player;
                    pSelRow.row = row;
                    gui_Screen_Transfers_PlayerSelectRow.Add(pSelRow);
                }
                else
                {
                    if (row != null)
                    {
                        row.visible = false;
                        row.starBar_visible = false;

                        pSelRow.row = row;
                        gui_Screen_Transfers_PlayerSelectRow.Add(pSelRow);
                    }
                }
            }
        }
        else
        {
            // Hidden rows are not added to the select list in this branch, so it stays empty after
            // the Clear above.
            for (int i = 1; i < gui_Row_Transfers_List.Length; i++)
            {
                Row_Transfers_Script row = gui_Row_Transfers_List[i];
                row.visible = false;
            }
        }
    }
    public void screen_Transfers_scrollBar_Listener(float value)
    {
    }


    /// <summary>
    /// Shows the player's next match. It finds the first fixture of the current week, not the
    /// previous week as on the results screen, in which Soccer.teamPlayer plays, and stores it in
    /// Soccer.nextFixture. It then fills home and away names, kit colours, formations and quality
    /// bars. If no fixture involves the player's team, nextFixture and the labels keep their
    /// previous values.
    /// </summary>
    public static void screen_Match()
    {
        Game_GlobalFunc.GameState(g_GameState.MATCH);

        clearScreens();

        gui_Background.gameObject.SetActive(true);
        gui_Screen_Match.gameObject.SetActive(true);

        gui_Screen_Match_Week.text = Strings.getString("S_Match_NextMatch") + " - " + Strings.getString("S_Fixtures_Week") + ": " + Soccer.saveData.weekNum.ToString();

        List<Fixture> fixtureList = Fixtures.weeklyFixtureList(Soccer.saveData.weekNum);

        if (fixtureList.Count > 0)
        {
            for (int i = 0; i < fixtureList.Count; i++)
            {
                Fixture f = fixtureList[i];

                // The fixture is matched on Soccer.teamPlayer.team, while the panel highlight
                // below compares against saveData.playerTeam instead.
                if (f.teamHome == Soccer.teamPlayer.team || f.teamAway == Soccer.teamPlayer.team)
                {
                    Soccer.nextFixture = f;
                    Team teamTemp;
                    Tactic t;

                    // Team Home
                    teamTemp = Team.findTeam(f.teamHome);
                    gui_Screen_Match_Home.text = teamTemp.name;

                    if (f.teamHome == Soccer.saveData.playerTeam)
                    {
                        // The player's side gets the highlight colour, and the opponent's panel
                        // gets the primary colour with alpha 0.25.
                        gui_Screen_Match_Home.transform.parent.GetComponent<Image>().color = Game_GlobalVar.ColorHighlight;
                    }
                    else
                    {
                        gui_Screen_Match_Home.transform.parent.GetComponent<Image>().color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary, 0.25f);
                    }

                    // Team Home Colours
                    gui_Screen_Match_HomeShirt.color = teamTemp.color_A01;
                    gui_Screen_Match_HomeShirt_Pattern.color = teamTemp.color_A02;
                    gui_Screen_Match_HomeShirt_Pattern.shirt_type = teamTemp.shirt;

                    // Team Home Formation
                    if (teamTemp == Soccer.teamPlayer)
                    {
                        // The player's team shows the formation chosen in save data; any other
                        // team shows its own formation field. The same rule is repeated for the
                        // away side.
                        Soccer.tactics.TryGetValue(Soccer.saveData.formation, out t);
                    }
                    else
                    {
                        Soccer.tactics.TryGetValue(teamTemp.formation, out t);
                    }

                    gui_Screen_Match_Home_Formation.text = t.name;

                    gui_Screen_Match_VS.text = Strings.getString("S_Fixtures_Versus");

                    // Team Away
                    teamTemp = Team.findTeam(f.teamAway);
                    gui_Screen_Match_Away.text = teamTemp.name;

                    if (f.teamAway == Soccer.saveData.playerTeam)
                    {
                        gui_Screen_Match_Away.transform.parent.GetComponent<Image>().color = Game_GlobalVar.ColorHighlight;
                    }
                    else
                    {
                        gui_Screen_Match_Away.transform.parent.GetComponent<Image>().color = Game_GlobalFunc.ColorReplaceAlpha(Game_GlobalVar.ColorPrimary, 0.25f);
                    }

                    // Team Away Colours
                    gui_Screen_Match_AwayShirt.color = teamTemp.color_A01;
                    gui_Screen_Match_AwayShirt_Pattern.color = teamTemp.color_A02;
                    gui_Screen_Match_AwayShirt_Pattern.shirt_type = teamTemp.shirt;

                    // Team Away Formation
                    if (teamTemp == Soccer.teamPlayer)
                    {
                        Soccer.tactics.TryGetValue(Soccer.saveData.formation, out t);
                    }
                    else
                    {
                        Soccer.tactics.TryGetValue(teamTemp.formation, out t);
                    }

                    gui_Screen_Match_Away_Formation.text = t.name;

                    // Only the player's team has its quality recomputed; the opponent's stored
                    // quality is used as is, and both are scaled by maxAttributeWhole.
                    Soccer.teamPlayer.getQuality(false);

                    gui_BarStar_Home.percent = Team.findTeam(f.teamHome).quality / Football.maxAttributeWhole;
                    gui_BarStar_Away.percent = Team.findTeam(f.teamAway).quality / Football.maxAttributeWhole;

                    // break stops at the first matching fixture, so any later fixture involving
                    // the same team this week is ignored.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the end-of-season message list (season notice, prize money for the final position and
    /// the remaining wage bill) and records country title achievements. The messages and
    /// achievement checks run on every call. The money is booked only once per season, because
    /// moneyPrize_Received guards the income, the costs and the save.
    /// </summary>
    public static void screen_Match_EndSeason()
    {
        clearScreens(true);

        gui_Screen_Match_EndSeason.gameObject.SetActive(true);
        gui_Screen_Match_EndSeason_Button_Move.Move(true, 0, 0.5f);

        gui_Screen_Match_EndSeason_MessageScrollList.ClearStrings();

        // Notice Season ends
        gui_Screen_Match_EndSeason_MessageScrollList.AddString(Strings.getString("S_Message_EndSeason") + ": " + Soccer.saveData.seasonYear.ToString());

        // Adds a one-space entry as a spacer between the season notice and the money lines.
        gui_Screen_Match_EndSeason_MessageScrollList.AddString(" ");

        // Money Prize by league position
        int pos = League.getTeamPosition();
        // Soccer.moneyPrize is set on every call; the text shows the position with its ordinal
        // suffix, for example 2 plus getOrdinalSuffix(2). The amount is only added to the accounts
        // in the guarded block below.
        Soccer.moneyPrize = Soccer.currentLeague.Money_Prize(pos);
        gui_Screen_Match_EndSeason_MessageScrollList.AddString(Strings.getString("S_Message_PrizeMoney_01") + " " + pos + Game_GlobalFunc.getOrdinalSuffix(pos) + " " + Strings.getString("S_Message_PrizeMoney_02") + ": " + Game_GlobalFunc.convertToCurrency(Soccer.moneyPrize, true, true));

        // Wage costs
        int tempRemainingWeeks = 52 - (Soccer.saveData.weekNum - 1);
        // Wages are charged for the weeks left in a 52-week year. At weekNum 39 that is 52 - 38 =
        // 14 weeks, so a weekly wage of 10,000 gives costs of 140,000.
        int tempWage = Soccer.teamPlayer.WeeklyWage();
        int tempCosts = tempWage * tempRemainingWeeks;
        Debug_Log.Out("GUI_Manager.screen_Match_EndSeason: tempRemainingWeeks = " + tempRemainingWeeks + ", tempWage = " + tempWage + ", tempCosts = " + tempCosts, 3, null, Debug_Log_Color.NONE);
        gui_Screen_Match_EndSeason_MessageScrollList.AddString(Strings.getString("S_Message_EndWage_01") + ": " + Game_GlobalFunc.convertToCurrency(tempCosts, true, true));

        // EndSeason Achievements
        if (pos == 1 && Soccer.currentLeague.league <= 1)
        {
            // Only first place with a league value of 1 or below counts. The else-if chain sets at
            // most one flag, for the current league's country, and only if that flag was not
            // already set.
            if (Soccer.currentLeague.country == s_Country.ENGLAND && Soccer.achievements.Won_England == false)
            {
                Soccer.achievements.Won_England = true;
            }
            else if (Soccer.currentLeague.country == s_Country.SPAIN && Soccer.achievements.Won_Spain == false)
            {
                Soccer.achievements.Won_Spain = true;
            }
            else if (Soccer.currentLeague.country == s_Country.GERMANY && Soccer.achievements.Won_Germany == false)
            {
                Soccer.achievements.Won_Germany = true;
            }
            else if (Soccer.currentLeague.country == s_Country.ITALY && Soccer.achievements.Won_Italy == false)
            {
                Soccer.achievements.Won_Italy = true;
            }
            else if (Soccer.currentLeague.country == s_Country.FRANCE && Soccer.achievements.Won_France == false)
            {
                Soccer.achievements.Won_France = true;
            }
            else if (Soccer.currentLeague.country == s_Country.USA && Soccer.achievements.Won_USA == false)
            {
                Soccer.achievements.Won_USA = true;
            }
            else if (Soccer.currentLeague.country == s_Country.CHINA && Soccer.achievements.Won_China == false)
            {
                Soccer.achievements.Won_China = true;
            }

            // Counts the seven country flags. Titles in four or more different countries complete
            // SPECIAL_ONE, and all flags are then cleared, so the next award needs four more
            // country titles.
            int CompleteCount = 0;
            if (Soccer.achievements.Won_England == true) { CompleteCount++; }
            if (Soccer.achievements.Won_Spain == true) { CompleteCount++; }
            if (Soccer.achievements.Won_Germany == true) { CompleteCount++; }
            if (Soccer.achievements.Won_Italy == true) { CompleteCount++; }
            if (Soccer.achievements.Won_France == true) { CompleteCount++; }
            if (Soccer.achievements.Won_USA == true) { CompleteCount++; }
            if (Soccer.achievements.Won_China == true) { CompleteCount++; }

            if (CompleteCount >= 4)
            {
                Achievement_Manager.CompleteAchievement(AchievementID.SPECIAL_ONE, false, false);

                Soccer.achievements.Won_England = false;
                Soccer.achievements.Won_Spain = false;
                Soccer.achievements.Won_Germany = false;
                Soccer.achievements.Won_Italy = false;
                Soccer.achievements.Won_France = false;
                Soccer.achievements.Won_USA = false;
                Soccer.achievements.Won_China = false;
            }

            // The achievement file is saved whenever a qualifying title is reached, whether or not
            // any flag changed on this call.
            Achievement_Manager.Save(Achievement_Manager.path);
        }

        // Runs once per season even if the screen is shown again. The prize is added to
        // weekly_Income and to cash, and the remaining-weeks wages go to weekly_Costs and are
        // subtracted from cash. Both save files are then written.
        if (Soccer.saveData.moneyPrize_Received == false)
        {
            Soccer.saveData.moneyPrize_Received = true;
            Soccer.saveData.weekly_Income += Soccer.moneyPrize;
            Game_GlobalFunc.Cash(Soccer.moneyPrize, "End of Season Prize Money");

            // EndSeason Wage costs, remaining weeks x player wage
            Soccer.saveData.weekly_Costs += tempCosts;
            Game_GlobalFunc.Cash(-tempCosts, "End of Season Costs");

            Soccer.saveData.Save(Save_Data.path);
            Soccer.saveSettings.Save(Save_Settings.path);

            // A finish in the top three also calls Rate_App.AskForRating, again only on the first
            // showing.
            if (pos <= 3)
            {
                Rate_App.AskForRating();
            }
        }
    }
    /// <summary>
    /// Shows the start-of-season notice and the league's TV money. Soccer.moneyTV is recalculated
    /// and displayed on every call, but moneyTV_Received makes sure it is added to weekly_Income
    /// and cash only once.
    /// </summary>
    public static void screen_Match_StartSeason()
    {
        clearScreens(true);

        gui_Screen_Match_StartSeason.gameObject.SetActive(true);
        gui_Screen_Match_StartSeason_Button_Move.Move(true, 0, 0.5f);

        gui_Screen_Match_StartSeason_MessageScrollList.ClearStrings();

        // Notice Season starts
        gui_Screen_Match_StartSeason_MessageScrollList.AddString(Strings.getString("S_Message_StartSeason") + ": " + Soccer.saveData.seasonYear.ToString());

        gui_Screen_Match_StartSeason_MessageScrollList.AddString(" ");

        // TV Money
        Soccer.moneyTV = Soccer.currentLeague.Money_TV();

        gui_Screen_Match_StartSeason_MessageScrollList.AddString(Strings.getString("S_Message_TVMoney_01") + ": " + Game_GlobalFunc.convertToCurrency(Soccer.moneyTV, true, true) + " " + Strings.getString("S_Message_TVMoney_02"));

        if (Soccer.saveData.moneyTV_Received == false)
        {
            Soccer.saveData.moneyTV_Received = true;
            Soccer.saveData.weekly_Income += Soccer.moneyTV;
            Game_GlobalFunc.Cash(Soccer.moneyTV, "Start of Season TV Money");
        }
    }
}
