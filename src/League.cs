/*
 * Builds the leagues and teams of a new game from CSV club data, keeps the current league's table
 * up to date, saves and loads its team list as XML, and works out league money. LoadAllLeagues
 * fills the shared Soccer.allLeagues list from the base data file. LoadUpdatedLeagues then layers
 * later season files on top, and checkNumTeamsInLeague logs any tier whose stored count differs
 * from a fixed size. During play, updateLeague folds the results in Soccer.currentFixtureList into
 * the team records and saves Soccer.currentLeague to the static path. Save copies the previous
 * save to a backup before writing, and Load falls back to that backup when the main file is
 * missing or cannot be read; the lookups, sorts and money methods all read shared Soccer state,
 * chiefly allLeagues, currentLeague and teamPlayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Ionic.Zip;
using System.IO.Compression;

/// <summary>
/// A league is one country plus one tier number and its team list; the static members act across
/// Soccer.allLeagues, while the instance members use this league's own tier.
/// </summary>
public class League
{
    // static
    public static string saveFile = "LEAGUE.xml";
    /// <summary>
    /// Name the current save is copied to inside the archive before each compressed save, and the
    /// name Load looks for when it falls back in archive mode.
    /// </summary>
    public static string saveFile_backup = "LEAGUE.old";

    /// <summary>
    /// Full paths of the main and backup saves; they are not assigned here, and Load compares its
    /// argument with them to decide whether it is reading the main file or the backup.
    /// </summary>
    public static string path;
    public static string path_backup;
    /// <summary>
    /// Set by every Load call: true only when the path it was given equals path_backup, so after a
    /// fallback it reflects the recursive backup call.
    /// </summary>
    public static bool usingBackup;

    // non-static
    public s_Country country;
    /// <summary>
    /// Tier number; the name, money and count logic handle 1 to 5. It defaults to 0, and
    /// updateLeagueData leaves teams of a tier-0 league where they are.
    /// </summary>
    public int league = 0;
    public string name;
    public string nameString;
    /// <summary>
    /// Set from the row count in LoadAllLeagues and read by Money_Prize and checkNumTeamsInLeague;
    /// it is not recomputed when updateLeagueData later adds or moves teams.
    /// </summary>
    public int numTeams;
    /// <summary>
    /// The roster in load order (or name order after sortLeagueAlphabetically); table order lives
    /// in a separate list built by sortLeague.
    /// </summary>
    public List<Team> teams;

    /// <summary>
    /// Rebuilds Soccer.allLeagues from the base file, and the order of the three steps matters:
    /// base rows first, then later season files that edit or move those teams, then the size check
    /// on the result.
    /// </summary>
    public static void LoadAllLeagues()
    {
        // Row 0 is a header, so the loop starts at 1. Each data row holds country, league id, team
        // id, name, quality, shirt, two RGB colours in columns 6 to 11, three formations in
        // columns 12 to 14 and cash in column 15.
        string[] data = Game_GlobalFunc.parseCSV(Soccer.soccer.clubData_2017);       

        if (data.Length > 0)
        {
            // Clearing first makes a reload replace the leagues instead of appending a second copy
            // of each.
            if (Soccer.allLeagues.Count > 0)
            {
                Soccer.allLeagues.Clear();
            }

            // Starting from NONE and id 0 means the first real data row differs from them and
            // opens a league.
            League tempLeague = null;
            s_Country tempCountry = s_Country.NONE;
            int tempLeagueID = 0;
            s_Country loadCountry;
            int loadLeagueID;
            Team tempTeam;
            int count = 0;
            int totalTeams = 0;
            // One buffer is reused for every league; its contents are copied out when a league is
            // committed.
            List<Team> tempTeams = new List<Team>();

            for (int i = 1; i < data.Length; i++)
            {
                // Rows are split on every comma after trimming, so a team row needs all sixteen
                // columns or an index read below throws.
                string[] line = data[i].Trim().Split(char.Parse(","));

                // A row that throws is logged with its index and skipped while the loop moves on;
                // a team whose fields fail part-way is never added to the buffer.
                try
                {
                    // Rows with an empty first column act as separators that commit the league
                    // gathered so far, so a blank-country row must follow each league, the last
                    // one included, for it to reach allLeagues.
                    if (line[0] != null && line[0] != string.Empty)
                    {
                        loadCountry = Game_GlobalFunc.convertStringToEnum<s_Country>(line[0]);
                        loadLeagueID = int.Parse(line[1]);

                        // A change in either the country or the league id starts a new league, so
                        // the rows of one league must be consecutive; the buffer is emptied here
                        // too.
                        if (tempCountry != loadCountry || tempLeagueID != loadLeagueID)
                        {
                            // league changed
                            tempLeague = new League();

                            // assign new league
                            tempLeague.country = loadCountry;
                            tempLeague.league = loadLeagueID;
                            // The name is the localised text from getLeagueName, for example the
                            // English prefix plus the premier suffix for ENGLAND with 1.
                            tempLeague.name = getLeagueName(loadCountry, loadLeagueID);

                            if (tempTeams.Count > 0)
                            {
                                tempTeams.Clear();
                            }

                            tempCountry = loadCountry;
                            tempLeagueID = loadLeagueID;
                        }

                        // load team info
                        tempTeam = new Team();
                        tempTeam.team = line[2];
                        tempTeam.name = line[3];
                        tempTeam.name_default = line[3];
                        tempTeam.quality = int.Parse(line[4]);
                        // quality_init keeps the loaded value so checkLeague can later log any
                        // drift from it.
                        tempTeam.quality_init = tempTeam.quality;
                        tempTeam.shirt = Game_GlobalFunc.convertStringToEnum<s_Shirt>(line[5]);
                        // Each colour takes red, green and blue from three columns, with alpha
                        // fixed at 255.
                        tempTeam.color_A01 = Game_GlobalFunc.Color(int.Parse(line[6]), int.Parse(line[7]), int.Parse(line[8]), 255);
                        tempTeam.color_A02 = Game_GlobalFunc.Color(int.Parse(line[9]), int.Parse(line[10]), int.Parse(line[11]), 255);
                        tempTeam.formation = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[12]);
                        tempTeam.formation_AI_Atk = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[13]);
                        tempTeam.formation_AI_Def = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[14]);
                        tempTeam.cash = int.Parse(line[15]);

                        tempTeams.Add(tempTeam);

                        // counters
                        count++;
                        // count is per league and resets at each commit; totalTeams runs over the
                        // whole file and only feeds the summary log.
                        totalTeams++;
                    }
                    else
                    {
                        // new league detected, save stats
                        if (tempLeague != null && count > 0)
                        {
                            // assign teams to league
                            tempLeague.numTeams = count;
                            // ToList takes a copy, which matters because the same buffer is
                            // cleared and refilled for the next league; storing tempTeams itself
                            // would leave every league sharing one list.
                            tempLeague.teams = tempTeams.ToList();

                            // add league to overall leagues
                            Soccer.allLeagues.Add(tempLeague);

                            // reset counter
                            count = 0;
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug_Log.Out("League.LoadAllLeagues: error on line = " + i, 4, null, Debug_Log_Color.ORANGE, false);
                    Debug_Log.Out("League.LoadAllLeagues: warning could not be loaded! = " + e.Message, 4, null, Debug_Log_Color.ORANGE, false);
                }
            }

            // Reports leagues committed and team rows parsed; the two can disagree when parsed
            // rows never reach a separator row.
            Debug_Log.Out("League.LoadAllLeagues: number of leagues loaded = " + Soccer.allLeagues.Count + ", number of teams = " + totalTeams, 3, null, Debug_Log_Color.NONE, false);
        }

        // load latest data (if available)
        LoadUpdatedLeagues();

        // Run a quick check
        checkNumTeamsInLeague();

        data = null;
    }

    /// <summary>
    /// The update files are cumulative: a start year of 2019 applies the 2018 file and then the
    /// 2019 one, so the later file's values win. Any start year other than 2018 to 2020 keeps the
    /// base data unchanged.
    /// </summary>
    public static void LoadUpdatedLeagues() // this is used for static data files only (clubData 2018+)
    {
        if (Soccer.saveData.startYear == 2018)
        {
            updateLeagueData(Soccer.soccer.clubData_2018);
        }
        else if (Soccer.saveData.startYear == 2019)
        {
            updateLeagueData(Soccer.soccer.clubData_2018);
            updateLeagueData(Soccer.soccer.clubData_2019);
        }
        else if (Soccer.saveData.startYear == 2020)
        {
            updateLeagueData(Soccer.soccer.clubData_2018);
            updateLeagueData(Soccer.soccer.clubData_2019);
            updateLeagueData(Soccer.soccer.clubData_2020);
        }        
        else
        {
        }
    }

    /// <summary>
    /// Applies one season file on top of the loaded leagues. Existing teams keep every field whose
    /// cell is blank and may move to another tier of the same country, while unknown teams are
    /// created in full. Unlike LoadAllLeagues there is no try/catch, so a bad number propagates to
    /// the caller. Only teams lists change here; numTeams keeps the value set in LoadAllLeagues.
    /// </summary>
    public static void updateLeagueData(TextAsset seasonData)
    {
        if (seasonData != null)
        {
            string[] data = Game_GlobalFunc.parseCSV(seasonData);
            
            if (data.Length > 0)
            {
                for (int i = 1; i < data.Length; i++)
                {
                    // Same column layout as the base file, with row 0 skipped as a header.
                    string[] line = data[i].Trim().Split(char.Parse(","));
                    
                    if (line[0] != null && line[0] != string.Empty)
                    {
                        Team team = Team.findTeam(line[2], false, "League.updateLeagueData");
                        League league = null;

                        if (team != null)
                        {
                            league = Team.findLeague(team.team);
                        }

                        // Both the team and its current league must be found for the edit path; if
                        // either lookup fails the row is treated as a new team.
                        if (team != null && league != null)
                        {
                            // only overwrite certain attributes of existing teams to prevent changes to the team's playing position
                            if (league.league != 0)
                            {
                                // Parsed up front and used below as the destination tier within
                                // the team's current country; the country column is not read for
                                // existing teams. For example, a row with 1 in column 1 for a team
                                // now in ENGLAND 2 moves it to ENGLAND 1.
                                int leagueNum = int.Parse(line[1]);

                                // if line[3] is not empty, update team name
                                if (line[3] != string.Empty)
                                {
                                    team.name = line[3];
                                    team.name_default = line[3];
                                }

                                // if line[4] is not empty, update team quality
                                if (line[4] != string.Empty)
                                {
                                    team.quality = int.Parse(line[4]);
                                    team.quality_init = team.quality;
                                }

                                // if line[5] is not empty, update shirt
                                if (line[5] != string.Empty)
                                {
                                    team.shirt = Game_GlobalFunc.convertStringToEnum<s_Shirt>(line[5]);
                                }

                                // if line[6] is not empty, update color 1
                                if (line[6] != string.Empty)
                                {
                                    // The blank check is on the red column only, so a row that
                                    // fills it must also fill green and blue; the same holds for
                                    // the second colour.
                                    team.color_A01 = Game_GlobalFunc.Color(int.Parse(line[6]), int.Parse(line[7]), int.Parse(line[8]), 255);
                                }

                                // if line[9] is not empty, update color 2
                                if (line[9] != string.Empty)
                                {
                                    team.color_A02 = Game_GlobalFunc.Color(int.Parse(line[9]), int.Parse(line[10]), int.Parse(line[11]), 255);
                                }

                                // if line[12] is not empty, update formation
                                if (line[12] != string.Empty)
                                {
                                    team.formation = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[12]);
                                }

                                // if line[13] is not empty, update formation_AI_Atk
                                if (line[13] != string.Empty)
                                {
                                    team.formation_AI_Atk = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[13]);
                                }

                                // if line[14] is not empty, update formation_AI_Def
                                if (line[14] != string.Empty)
                                {
                                    team.formation_AI_Def = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[14]);
                                }

                                // if line[15] is not empty, update cash
                                if (line[15] != string.Empty)
                                {
                                    team.cash = int.Parse(line[15]);
                                }

                                // remove team from its current league
                                league.teams.Remove(team);

                                // move team to new league
                                League newLeague = getLeague(league.country, leagueNum);

                                // The destination comes from getLeague, which returns null when
                                // the country has no league with that tier number.
                                newLeague.teams.Add(team);
                            }
                        }
                        else
                        {
                            // Add completely new teams to the league
                            team = new Team();
                            // New teams need every column filled, since each cell is parsed
                            // without a blank check; their country and tier come from columns 0
                            // and 1.
                            team.team = line[2];
                            team.name = line[3];
                            team.name_default = line[3];
                            team.quality = int.Parse(line[4]);
                            team.quality_init = team.quality;
                            team.shirt = Game_GlobalFunc.convertStringToEnum<s_Shirt>(line[5]);
                            team.color_A01 = Game_GlobalFunc.Color(int.Parse(line[6]), int.Parse(line[7]), int.Parse(line[8]), 255);
                            team.color_A02 = Game_GlobalFunc.Color(int.Parse(line[9]), int.Parse(line[10]), int.Parse(line[11]), 255);
                            team.formation = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[12]);
                            team.formation_AI_Atk = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[13]);
                            team.formation_AI_Def = Game_GlobalFunc.convertStringToEnum<Football.Formation>(line[14]);
                            team.cash = int.Parse(line[15]);

                            League newLeague = getLeague(Game_GlobalFunc.convertStringToEnum<s_Country>(line[0]), int.Parse(line[1]));

                            newLeague.teams.Add(team);
                        }                        
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Only logs; it compares the stored numTeams, not teams.Count, against a fixed size per
    /// country and tier, for example 20 for ENGLAND 1 and 24 for ENGLAND 2 to 5. Countries other
    /// than the seven listed, and tiers outside 1 to 5, are not checked.
    /// </summary>
    public static void checkNumTeamsInLeague()
    {
        if (Soccer.allLeagues.Count > 0)
        {
            for (int i = 0; i < Soccer.allLeagues.Count; i++)
            {
                League league = Soccer.allLeagues[i];

                if (league.country == s_Country.ENGLAND)
                {
                    if (league.league == 1)
                    {
                        if (league.numTeams != 20)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 20", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 24)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 24", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 24)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 24", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 24)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 24", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 24)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 24", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }
                else if (league.country == s_Country.SPAIN)
                {
                    if (league.league == 1)
                    {
                        if (league.numTeams != 20)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 20", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 22)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 22", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 22)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 22", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 22)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 22", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 22)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 22", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }
                else if (league.country == s_Country.GERMANY)
                {
                    if (league.league == 1)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 20)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 20", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }
                else if (league.country == s_Country.ITALY)
                {
                    if (league.league == 1)
                    {
                        if (league.numTeams != 20)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 20", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 22)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 22", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }
                else if (league.country == s_Country.FRANCE)
                {
                    if (league.league == 1)
                    {
                        if (league.numTeams != 20)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 20", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 20)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 20", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 18)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 18", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 16)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 16", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 16)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 16", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }
                else if (league.country == s_Country.USA)
                {
                    if (league.league == 1)
                    {
                        // USA tiers expect 12, 10, 16, 14 and 8 teams, so the expected sizes do
                        // not shrink steadily with tier.
                        if (league.numTeams != 12)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 12", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 10)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 10", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 16)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 16", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 14)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 14", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 8)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 8", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }
                else if (league.country == s_Country.CHINA)
                {
                    if (league.league == 1)
                    {
                        if (league.numTeams != 16)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 16", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 2)
                    {
                        if (league.numTeams != 16)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 16", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 3)
                    {
                        if (league.numTeams != 12)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 12", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 4)
                    {
                        if (league.numTeams != 12)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 12", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                    if (league.league == 5)
                    {
                        if (league.numTeams != 12)
                        {
                            Debug_Log.Out("League.checkNumTeamsInLeague: Country = " + league.country + ", league = " + league.league + ", numTeams = " + league.numTeams + ", expected = 12", 4, null, Debug_Log_Color.RED, false);
                        }
                    }
                }                
            }
        }
    }    

    /// <summary>
    /// Writes this league's teams list as XML to savePath. The backup is taken before the write so
    /// the previous save survives a failed write. Two separate flags choose the steps:
    /// compressSaveSingleFile picks how the backup is made, and compressSave picks how the XML is
    /// written.
    /// </summary>
    public void Save(string savePath = "")
    {
        Debug_Log.Out("League.Save: path = " + savePath, 3, null, Debug_Log_Color.NONE, false);

        if (Game_GlobalVar.compressSaveSingleFile == false)
        {
            // if file exists and is not empty then copy file to backup file
            if (File.Exists(savePath) && new FileInfo(savePath).Length > 0)
            {
                File.Copy(path, path_backup, true);
            }
        }
        else
        {
            // if file exists and is not empty then copy file to backup file
            if (Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile) && Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, saveFile) > 0)
            {
                Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, saveFile, saveFile_backup);
            }
        }

        // save file
        if (Game_GlobalVar.compressSave == false)
        {
            // The serializer writes the whole List<Team>, and Load reads it back with the same
            // type, so the root type must stay the same on both sides.
            XmlSerializer serializer = new XmlSerializer(typeof(List<Team>));

            // Encoding is important, as <born> etc are not ascii encoded.
            Encoding encoding = Encoding.GetEncoding("UTF-8");

            // false means an existing file is overwritten, not appended to.
            using (var writer = new StreamWriter(savePath, false, encoding))
            {
                serializer.Serialize(writer, teams);
            }
        }
        else
        {
            // The XML is built in memory first so the helper can compress it into the archive.
            MemoryStream ms = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            XmlSerializer x = new XmlSerializer(typeof(List<Team>));

            x.Serialize(writer, teams);

            // Flush pushes the writer's buffered text into the stream, and the seek rewinds it to
            // the start; without both, the helper would read an incomplete or empty stream.
            writer.Flush();
            ms.Seek(0, SeekOrigin.Begin);

            Game_GlobalFunc.Compress(ms, Game_GlobalVar.saveFile, saveFile, savePath);

            ms.Close();
            ms.Dispose();
        }
    }

    /// <summary>
    /// Returns the team list stored at loadPath, falling back once to path_backup. A missing or
    /// unreadable main file is logged and retried through Load(path_backup), and a missing or
    /// unreadable backup yields an empty list, so load failures never throw to the caller. A path
    /// that is neither path nor path_backup skips the missing-file checks and, on error, returns an
    /// empty list directly, because only the main path retries.
    /// </summary>
    public static List<Team> Load(string loadPath = "")
    {
        Debug_Log.Out("League.Load: path = " + loadPath, 3, null, Debug_Log_Color.NONE, false);
        // Recorded before any reading, so the flag holds even when reading later fails.
        if (loadPath == path_backup)
        {
            usingBackup = true;
        }
        else
        {
            usingBackup = false;
        }

        try
        {
            if (Game_GlobalVar.compressSaveSingleFile == false)
            {
                if (loadPath == path && !File.Exists(path))
                {
                    Debug_Log.Out("League.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE, false);
                    return Load(path_backup);
                }
                else if (loadPath == path_backup && !File.Exists(path_backup))
                {
                    Debug_Log.Out("League.Load: backup is missing!", 4, null, Debug_Log_Color.RED, false);
                    return new List<Team>();
                }
            }
            else
            {
                // In archive mode, existence means the saveFile or saveFile_backup entry is
                // present in Game_GlobalVar.saveFile rather than a file on disk.
                if (loadPath == path && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile))
                {
                    Debug_Log.Out("League.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE, false);
                    return Load(path_backup);
                }
                else if (loadPath == path_backup && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup))
                {
                    Debug_Log.Out("League.Load: backup is missing!", 4, null, Debug_Log_Color.RED, false);
                    return new List<Team>();
                }
            }

            if (Game_GlobalVar.compressSave == false)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<Team>));

                using (FileStream stream = new FileStream(loadPath, FileMode.Open))
                {
                    // The using closes the stream on return or on throw; the as cast gives null
                    // rather than throwing when the result is not a List<Team>.
                    return serializer.Deserialize(stream) as List<Team>;
                }
            }
            else
            {
                XmlSerializer x = new XmlSerializer(typeof(List<Team>));
                MemoryStream ms = new MemoryStream();
                // The helper fills ms, and the seek rewinds it so deserialization starts at the
                // first byte.
                Game_GlobalFunc.Extract(ms, Game_GlobalVar.saveFile, saveFile, loadPath);
                ms.Seek(0, SeekOrigin.Begin);
                List<Team> load = x.Deserialize(ms) as List<Team>;

                ms.Close();
                ms.Dispose();

                return load;
            }
        }
        catch (Exception e)
        {
            Debug_Log.Out("League.Load: warning could not be loaded! = " + e.Message, 4, null, Debug_Log_Color.ORANGE, false);

            // Only a failure on the main path retries; a failure on any other path ends with an
            // empty list, so when path and path_backup differ the recursion is at most one level
            // deep.
            if (loadPath == path)
            {
                Debug_Log.Out("League.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE, false);
                return Load(path_backup);
            }
            else
            {
                Debug_Log.Out("League.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED, false);
                return new List<Team>();
            }
        }
    }

    /// <summary>
    /// Linear search over every team of every league; returns the first league holding a team with
    /// that id, or null.
    /// </summary>
    public static League findLeague(string team)
    {
        for (int i = 0; i < Soccer.allLeagues.Count; i++)
        {
            League league = Soccer.allLeagues[i];

            for (int j = 0; j < league.teams.Count; j++)
            {
                Team checkTeam = league.teams[j];

                if (checkTeam.team == team)
                {
                    return league;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first league matching both country and tier, or null when none does.
    /// </summary>
    public static League getLeague(s_Country country, int league)
    {
        for (int i = 0; i < Soccer.allLeagues.Count; i++)
        {
            League checkLeague = Soccer.allLeagues[i];

            if (checkLeague.country == country && checkLeague.league == league)
            {
                return checkLeague;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds "country tier" from localised strings. An unknown country leaves the prefix empty, so
    /// the result starts with a space; a tier outside 1 to 5 returns the country text alone; both
    /// unknown gives an empty string.
    /// </summary>
    public static string getLeagueName(s_Country country, int league)
    {
        string tempString = string.Empty;

        if (country == s_Country.ENGLAND)
        {
            tempString = Strings.getString("S_League_English");
        }
        else if (country == s_Country.SPAIN)
        {
            tempString = Strings.getString("S_League_Spanish");
        }
        else if (country == s_Country.GERMANY)
        {
            tempString = Strings.getString("S_League_German");
        }
        else if (country == s_Country.ITALY)
        {
            tempString = Strings.getString("S_League_Italian");
        }
        else if (country == s_Country.FRANCE)
        {
            tempString = Strings.getString("S_League_French");
        }
        else if (country == s_Country.USA)
        {
            tempString = Strings.getString("S_League_USA");
        }
        else if (country == s_Country.CHINA)
        {
            tempString = Strings.getString("S_League_Chinese");
        }

        if (league == 1)
        {
            tempString = tempString + " " + Strings.getString("S_League_Premier");
        }
        else if (league == 2)
        {
            tempString = tempString + " " + Strings.getString("S_League_Champ");
        }
        else if (league == 3)
        {
            tempString = tempString + " " + Strings.getString("S_League_Division1");
        }
        else if (league == 4)
        {
            tempString = tempString + " " + Strings.getString("S_League_Division2");
        }
        else if (league == 5)
        {
            tempString = tempString + " " + Strings.getString("S_League_Division3");
        }

        return tempString;
    }

    /// <summary>
    /// Counts the country's leagues with tier 1 to 5; tier 0 and any other number are left out.
    /// </summary>
    public static int numLeaguesInCountry(s_Country country)
    {
        int tempInt = 0;

        for (int i = 0; i < Soccer.allLeagues.Count; i++)
        {
            League checkLeague = Soccer.allLeagues[i];

            if (checkLeague.country == country && checkLeague.league >= 1 && checkLeague.league <= 5)
            {
                tempInt++;
            }
        }

        return tempInt;
    }

    /// <summary>
    /// Replaces the current league's entry for the player's team id with the Soccer.teamPlayer
    /// object itself, so from then on the table and the player's team are one object. Only the
    /// first match is replaced, and nothing happens when the team is absent.
    /// </summary>
    public static void assignTeamToLeague()
    {
        for (int i = 0; i < Soccer.currentLeague.teams.Count; i++)
        {
            Team checkTeam = Soccer.currentLeague.teams[i];

            if (checkTeam.team == Soccer.teamPlayer.team)
            {
                Soccer.currentLeague.teams[i] = Soccer.teamPlayer;
                break;
            }
        }
    }

    /// <summary>
    /// Applies every fixture in Soccer.currentFixtureList to the team records, then saves. Each
    /// call adds all fixtures again, so it must run exactly once per set of results. Order: swap
    /// the player's team object into the league, log quality drift, apply results, save, then
    /// compare played with weekNum.
    /// </summary>
    public static void updateLeague()
    {
        assignTeamToLeague();
        checkLeague();

        if (Soccer.currentFixtureList.Count > 0)
        {
            for (int i = 0; i < Soccer.currentFixtureList.Count; i++)
            {
                Fixture tempFixture = Soccer.currentFixtureList[i];

                // find the team off the global table
                Team tempTeamHome = Team.findTeam(tempFixture.teamHome, false, string.Empty);
                Team tempTeamAway = Team.findTeam(tempFixture.teamAway, false, string.Empty);

                if (tempTeamHome.team == Soccer.teamPlayer.team || tempTeamAway.team == Soccer.teamPlayer.team)
                {
                    Debug_Log.Out("League.updateLeague: player team played = " + Soccer.teamPlayer.played, 3, null, Debug_Log_Color.NONE, false);
                }

                if (tempTeamHome == null || tempTeamAway == null)
                {
                    Debug_Log.Out("League.updateLeague: Warning! tempTeamHome is null or tempTeamAway is null!!!", 4, null, Debug_Log_Color.RED, false);
                }

                // update league

                // home
                tempTeamHome.played++;
                // Goal difference is recomputed from the running totals rather than accumulated:
                // 10 scored and 7 conceded, then a 2-1 win, gives 12, 8 and +4.
                tempTeamHome.goalsScored = tempTeamHome.goalsScored + tempFixture.goalsScoredHome;
                tempTeamHome.goalsConceded = tempTeamHome.goalsConceded + tempFixture.goalsScoredAway;
                tempTeamHome.goalDifference = tempTeamHome.goalsScored - tempTeamHome.goalsConceded;

                // Win 3 points, draw 1, loss 0. With a 2-1 home win the home side gets won + 1 and
                // 3 points; the away branch below gives the away side lost + 1 and no points.
                if (tempFixture.goalsScoredHome > tempFixture.goalsScoredAway)
                {
                    tempTeamHome.won++;
                    tempTeamHome.points = tempTeamHome.points + 3;

                    if (tempTeamHome.team == Soccer.teamPlayer.team)
                    {
                        Soccer.analytics.matches_won++;
                        // For the player's team a win advances the WIN3ROW counter and a draw or
                        // loss resets it, so the counter tracks consecutive wins.
                        Achievement_Manager.updateAchievementCounter(AchievementID.WIN3ROW, false, true);
                    }
                }
                else if (tempFixture.goalsScoredHome == tempFixture.goalsScoredAway)
                {
                    tempTeamHome.drawn++;
                    tempTeamHome.points = tempTeamHome.points + 1;

                    if (tempTeamHome.team == Soccer.teamPlayer.team)
                    {
                        Soccer.analytics.matches_draw++;
                        Achievement_Manager.resetAchievementCounter(AchievementID.WIN3ROW, false);
                    }
                }
                else
                {
                    tempTeamHome.lost++;

                    if (tempTeamHome.team == Soccer.teamPlayer.team)
                    {
                        Soccer.analytics.matches_lost++;
                        Achievement_Manager.resetAchievementCounter(AchievementID.WIN3ROW, false);
                    }
                }

                // away
                tempTeamAway.played++;
                // Mirrors the home update with the two goal counts swapped.
                tempTeamAway.goalsScored = tempTeamAway.goalsScored + tempFixture.goalsScoredAway;
                tempTeamAway.goalsConceded = tempTeamAway.goalsConceded + tempFixture.goalsScoredHome;
                tempTeamAway.goalDifference = tempTeamAway.goalsScored - tempTeamAway.goalsConceded;

                if (tempFixture.goalsScoredAway > tempFixture.goalsScoredHome)
                {
                    tempTeamAway.won++;
                    tempTeamAway.points = tempTeamAway.points + 3;

                    if (tempTeamAway.team == Soccer.teamPlayer.team)
                    {
                        Soccer.analytics.matches_won++;
                        Achievement_Manager.updateAchievementCounter(AchievementID.WIN3ROW, false, true);
                    }
                }
                else if (tempFixture.goalsScoredAway == tempFixture.goalsScoredHome)
                {
                    tempTeamAway.drawn++;
                    tempTeamAway.points = tempTeamAway.points + 1;

                    if (tempTeamAway.team == Soccer.teamPlayer.team)
                    {
                        Soccer.analytics.matches_draw++;
                        Achievement_Manager.resetAchievementCounter(AchievementID.WIN3ROW, false);
                    }
                }
                else
                {
                    tempTeamAway.lost++;

                    if (tempTeamAway.team == Soccer.teamPlayer.team)
                    {
                        Soccer.analytics.matches_lost++;
                        Achievement_Manager.resetAchievementCounter(AchievementID.WIN3ROW, false);
                    }
                }

                // metrics
                if (tempTeamHome.team == Soccer.teamPlayer.team || tempTeamAway.team == Soccer.teamPlayer.team)
                {
                    // Checked before the increment, so OnFirstMatchCompleted fires only when the
                    // counter goes from 0 to 1.
                    if (Soccer.analytics.matches_completed == 0)
                    {
                        Soccer.soccer.AnalyticsUnity.OnFirstMatchCompleted();
                    }

                    Soccer.analytics.matches_completed++;
                }
            }

            // Saved to the static main path, and only when the fixture list was not empty.
            Soccer.currentLeague.Save(path);
        }

        // After the update the player's played count should equal weekNum; a mismatch is only
        // reported through OutPause, nothing is corrected.
        if (Soccer.teamPlayer.played != Soccer.saveData.weekNum)
        {
            Debug_Log.OutPause("League.updateLeague: Warning! played matches = " + Soccer.teamPlayer.played + ", not matching week number! = " + Soccer.saveData.weekNum, 5, null, Debug_Log_Color.RED);
        }
    }

    /// <summary>
    /// Writes a sorted copy of the league's teams into GUI_Manager.leagueTable and leaves
    /// league.teams in its own order. Ranking runs on points high to low, then goal difference,
    /// then goals scored, then name A to Z; two teams on 40 points with +5 and +8 put the +8 team
    /// higher.
    /// </summary>
    public static void sortLeague(League league)
    {
        GUI_Manager.leagueTable = league.teams.ToList();
        if (GUI_Manager.leagueTable.Count > 0)
        {
            GUI_Manager.leagueTable.Sort(delegate (Team x, Team y)
            {
                // Comparing y to x gives descending order for the numeric keys; the name step
                // compares x to y, so names are ascending.
                int value = y.points.CompareTo(x.points);

                if (value == 0) value = y.goalDifference.CompareTo(x.goalDifference);
                if (value == 0) value = y.goalsScored.CompareTo(x.goalsScored);
                if (value == 0) value = x.name.ToString().CompareTo(y.name.ToString());

                return value;
            });
        }
    }

    /// <summary>
    /// Returns the 1-based rank of the team in the current league's sorted table, or 0 when it is
    /// not there; with no argument it ranks the player's team. It always sorts
    /// Soccer.currentLeague, so a team from another league gets 0, and each call overwrites
    /// GUI_Manager.leagueTable.
    /// </summary>
    public static int getTeamPosition(Team team = null)
    {
        if (team == null)
        {
            team = Soccer.teamPlayer;
        }

        sortLeague(Soccer.currentLeague);

        if (GUI_Manager.leagueTable.Count > 0)
        {
            for (int i = 0; i < GUI_Manager.leagueTable.Count; i++)
            {
                // Matches by reference or by id, so a separate object with the same id still finds
                // its row.
                if (team == GUI_Manager.leagueTable[i] || team.team == GUI_Manager.leagueTable[i].team)
                {
                    return i + 1;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Sorts this league's own teams list in place by name, unlike sortLeague and
    /// sortLeagueByQuality, which work on copies.
    /// </summary>
    public void sortLeagueAlphabetically()
    {
        if (teams.Count > 0)
        {
            teams.Sort(delegate (Team x, Team y)
            {
                int value = 0;
                value = x.name.ToString().CompareTo(y.name.ToString());

                return value;
            });
        }
    }

    /// <summary>
    /// Returns a sorted copy and leaves league.teams unchanged. Quality runs high to low by default
    /// and low to high when descending is false; ties are broken by name A to Z in both cases.
    /// </summary>
    public static List<Team> sortLeagueByQuality(League league, bool descending = true)
    {
        List<Team> leagueTable2 = league.teams.ToList();

        if (leagueTable2.Count > 0)
        {
            leagueTable2.Sort(delegate (Team x, Team y)
            {
                int value = 0;

                if (descending == true)
                {
                    value = y.quality.CompareTo(x.quality);
                }
                else
                {
                    value = x.quality.CompareTo(y.quality);
                }

                if (value == 0) value = x.name.ToString().CompareTo(y.name.ToString());

                return value;
            });
        }

        return leagueTable2;
    }

    public static int NumberOfWeeks()
    {
        // The league comes from the player team id in the save data, not from
        // Soccer.currentLeague. With 19 teams the formula gives (18 + 1) * 2 = 38, the same as for
        // 20.
        League league = findLeague(Soccer.saveData.playerTeam);

        // This is a double round-robin of (n - 1) * 2 weeks, for example 20 teams give 38 weeks;
        // an odd count has a bye round more in each half. It throws if the player's team is in no
        // league.
        int value = (league.teams.Count - 1 + league.teams.Count % 2) * 2;
        return value;
    }

    /// <summary>
    /// Logs each team in the current league, other than the player's, whose quality differs from
    /// quality_init; it only logs and changes nothing.
    /// </summary>
    public static void checkLeague()
    {
        if (Soccer.currentLeague.teams.Count > 0)
        {
            for (int i = 0; i < Soccer.currentLeague.teams.Count(); i++)
            {
                if (Soccer.currentLeague.teams[i].team != Soccer.teamPlayer.team)
                {
                    if (Soccer.currentLeague.teams[i].quality_init != Soccer.currentLeague.teams[i].quality)
                    {
                        Debug_Log.Out("League.checkLeague: Warning! Team: " + Soccer.currentLeague.teams[i].team + ", quality init = " + Soccer.currentLeague.teams[i].quality_init + ", qual = " + Soccer.currentLeague.teams[i].quality + ", are different!", 4, null, Debug_Log_Color.RED, false);
                    }
                }
            }
        }
    }

    // NON-STATIC
    public int Money_League(int Bonus)
    {
        // Scales an amount by the country and tier of Soccer.currentLeague, not of this instance.
        // The five European countries pay in full, USA and CHINA scale by tier, and any other
        // country gets 0 plus a warning. For example, 1,000,000 in USA tier 3 becomes 1,000,000 ×
        // 26/30, truncated by the int cast to 866,666.
        int Value = 0;

        if (Soccer.currentLeague.country == s_Country.ENGLAND || Soccer.currentLeague.country == s_Country.SPAIN || Soccer.currentLeague.country == s_Country.GERMANY || Soccer.currentLeague.country == s_Country.ITALY || Soccer.currentLeague.country == s_Country.FRANCE)
        {
            Value = Bonus;
        }
        else if (Soccer.currentLeague.country == s_Country.USA || Soccer.currentLeague.country == s_Country.CHINA) 
        {
            // Tiers 1 and 2 both pay 0.8, so 1,000,000 becomes 800,000; a tier at or below 1
            // follows tier 1, and one at or above 5 follows tier 5.
            if (Soccer.currentLeague.league <= 1) // same as 1 (easier to read)
            {
                Value = (int)((float)Bonus * 0.8f);
            }
            else if (Soccer.currentLeague.league == 2)
            {
                Value = (int)((float)Bonus * 0.8f);
            }
            else if (Soccer.currentLeague.league == 3)
            {
                Value = (int)((float)Bonus * (26f/30f));
            }
            else if (Soccer.currentLeague.league == 4)
            {
                Value = (int)((float)Bonus * (25f/30f));
            }
            else if (Soccer.currentLeague.league >= 5) // same as 5 (easier to read)
            {
                Value = (int)((float)Bonus * (24f/28f));
            }
        }
        else
        {
            Debug_Log.Out("League.Money_League: Warning!!! Country not recognised = " + Soccer.currentLeague.country, 5, null, Debug_Log_Color.RED, false);
        }

        return Value;
    }

    public int Money_Prize(int position)
    {
        // Pays the tier's base amount once per place from the bottom, (numTeams - position + 1):
        // first of 20 in tier 1 gets 20 × 1,000,000 = 20,000,000 and last gets 1,000,000.
        // Positions past numTeams give zero or less, and tiers outside 1 to 5 give 0. Tier and
        // numTeams come from this league, but scaling uses Soccer.currentLeague.
        int Value = 0;

        if (league == 1)
        {
            Value = (numTeams - position + 1) * 1000000;
        }
        else if (league == 2)
        {
            Value = (numTeams - position + 1) * 100000;
        }
        else if (league == 3)
        {
            Value = (numTeams - position + 1) * 50000;
        }
        else if (league == 4)
        {
            Value = (numTeams - position + 1) * 10000;
        }
        else if (league == 5)
        {
            Value = (numTeams - position + 1) * 1000;
        }

        // Adjust for other leagues
        Value = Soccer.currentLeague.Money_League(Value);

        return Value;
    }

    public int Money_TV()
    {
        // A fixed amount per tier, scaled by the current league's country and tier; tier 1 in USA
        // gives 20,000,000 × 0.8 = 16,000,000, and a tier outside 1 to 5 gives 0.
        int Value = 0;

        if (league == 1)
        {
            Value = 20000000;
        }
        else if (league == 2)
        {
            Value = 1000000;
        }
        else if (league == 3)
        {
            Value = 100000;
        }
        else if (league == 4)
        {
            Value = 20000;
        }
        else if (league == 5)
        {
            Value = 5000;
        }

        // Adjust for other leagues
        Value = Soccer.currentLeague.Money_League(Value);

        return Value;
    }

    public float LeagueCombo()
    {
        // Multiplier per tier, from 10 for tier 1 down to 0.02 for tier 5, and 1.0 for any other
        // tier; unlike the money methods it is not passed through Money_League, so the country
        // does not affect it.
        float Value = 1.0f;

        if (league == 1)
        {
            Value = 10.0f;
        }
        else if (league == 2)
        {
            Value = 2.0f;
        }
        else if (league == 3)
        {
            Value = 1.0f;
        }
        else if (league == 4)
        {
            Value = 0.2f;
        }
        else if (league == 5)
        {
            Value = 0.02f;
        }

        return Value;
    }
}
