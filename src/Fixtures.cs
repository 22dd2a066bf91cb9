/*
 * Builds, stores and queries a season of league fixtures. GenerateFixtures produces a single round
 * robin of team-index pairs. InitFixtureList shuffles the league's teams onto those indices, adds
 * a mirrored second half with home and away swapped, sorts by week and saves. Save and Load write
 * and read the list as XML, either as plain files or inside a compressed save archive, and keep a
 * backup copy that Load falls back to when the main file is missing or unreadable. The remaining
 * methods work on the static Soccer.fixtures and Soccer.nextFixture: they filter by week, copy in
 * match results and record scorers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Linq;
using UnityEngine;
using Ionic.Zip;

[System.Serializable]
public class Fixtures
{
    /// <summary>
    /// Entry names used inside the compressed save archive; in plain-file mode, the static path and
    /// path_backup are used instead.
    /// </summary>
    public static string saveFile = "FIXTURES.xml";
    public static string saveFile_backup = "FIXTURES.old";
    /// <summary>
    /// Main and backup file paths. Load compares its argument against these two to decide whether
    /// to fall back to the backup.
    /// </summary>
    public static string path;
    public static string path_backup;

    /// <summary>
    /// Not set by the constructor, so a Fixtures created with new, such as the one Load returns
    /// when both copies fail, has a null list until InitFixtureList or deserialization fills it.
    /// </summary>
    public List<Fixture> fixtureList;
    /// <summary>
    /// Set by every Load call to whether the path asked for was the backup.
    /// </summary>
    public static bool usingBackup;

    public Fixtures()
    {
    }

    /// <summary>
    /// Round-robin index pairs from the last GenerateFixtures call, indexed by round and then by
    /// match.
    /// </summary>
    private static FixtureMatch[][] fixtureArray;

	/// <summary>
	/// Circle-method round robin: teams-1 rounds of teams/2 matches for an even count. For 4
	/// teams: 3 rounds of 2. An odd count has teams rounds, with one team out of each.
	/// </summary>
	public static FixtureMatch[][] GenerateFixtures(int teams) 
	{
		// An odd count gets one empty slot; the team drawn against it sits out that round.
		int slots = teams + teams % 2;
		// bye is 1 for an odd count and 0 for an even one; it is also how many matches are skipped
		// at the start of each round.
		int bye = slots - teams;
		int rounds = slots - 1;
		// For 5 teams: slots 6, bye 1, rounds 5, matchesPerRound 2.
		int matchesPerRound = teams / 2;
		FixtureMatch[][] firstHalfFixtures = new FixtureMatch[rounds][];
		for ( int round = 0; round < rounds; round++ )
		{
			firstHalfFixtures[round] = new FixtureMatch[matchesPerRound];
		}

		for ( int round = 0; round < rounds; round++ )
		{
			// Starting at bye drops match 0, which pairs a team with the fixed last slot; for an
			// odd count that slot holds no team, so its partner sits out the round.
			for ( int match = bye; match < slots / 2; match++ )
			{
				// All slots but the last rotate through positions 0..slots-2; home and away sit
				// opposite each other on the circle.
				int home = (round + match) % (slots - 1);
				int away = (slots - 1 - match + round) % (slots - 1);
				// Last team stays in the same place while the others
				// rotate around it.
				if ( match == 0 )
				{
					// Match 0 would pair a slot with itself, because home and away both equal
					// round % (slots - 1); this replaces its away side with the fixed last slot.
					away = slots - 1;
				}
				// Subtracting bye makes the stored matches start at 0 when match 0 was skipped.
				firstHalfFixtures[round][match - bye].home = home;
				firstHalfFixtures[round][match - bye].away = away;
			}
		}

		FixtureMatch[][] newFirstHalfFixtures = new FixtureMatch[rounds][];
		for ( int round = 0; round < rounds; round++ )
		{
			newFirstHalfFixtures[round] = new FixtureMatch[matchesPerRound];
		}

		// Interleaves rounds from the first and second halves of the rotation. With 3 rounds, the
		// order becomes 0, 2, 1; with 5, it becomes 0, 3, 1, 4, 2. Each round is used once,
		// because evenindex covers the first half and oddindex the rest.
		int evenindex = 0;
		int oddindex = slots / 2;

		for ( int i = 0; i < firstHalfFixtures.Length; i++ )
		{
			if (i % 2 == 0)	{
				newFirstHalfFixtures[i] = firstHalfFixtures[evenindex++];
			} else {
				newFirstHalfFixtures[i] = firstHalfFixtures[oddindex++];
			}
		}
		firstHalfFixtures = newFirstHalfFixtures;

        // Flip the venue of the first game in every 2nd round to make
        // sure that the last team doesn't always play away in the
        // first game
        for ( int i = 0; i < firstHalfFixtures.Length; i++ )
		{
			// Traced for 4 teams, the result is week 1: 0-3, 1-2; week 2: 3-2, 0-1; week 3: 1-3,
			// 2-0, where the flip turned 2-3 into 3-2.
			if (i % 2 == 1) {
                firstHalfFixtures[i][0] = flip(firstHalfFixtures[i][0]);				
            }
		}

        return firstHalfFixtures;
    }
    /// <summary>
    /// Returns a new pair with the sides swapped; the argument is not modified.
    /// </summary>
    private static FixtureMatch flip(FixtureMatch match)
    {
        FixtureMatch flippedMatch = new FixtureMatch();
        flippedMatch.home = match.away;
        flippedMatch.away = match.home;
		return flippedMatch;
    }

	/// <summary>
	/// Orders fixtures by week and then by home team, so each week's matches sit together in the
	/// list.
	/// </summary>
	private static Comparison<Fixture> fixtureComparison = delegate(Fixture x, Fixture y)
	{
		int returnValue = x.weekNum.CompareTo(y.weekNum);
		if (returnValue == 0)
			returnValue = x.teamHome.CompareTo(y.teamHome);
		return returnValue;
	};

	/// <summary>
	/// Replaces Soccer.fixtures.fixtureList with a full double round robin for the current league
	/// and saves it to path. Nothing is built or saved when there is no current league or it has no
	/// teams, but the list is still reset to empty.
	/// </summary>
	public static void InitFixtureList ()
	{
		Soccer.fixtures.fixtureList = new List<Fixture>();
		List<Team> tempTeamList;
		List<Team> teamList = new List<Team>();

		// Reset Player Team stats if still assigned to competition
		if (Soccer.teamPlayer != null)
		{
			Soccer.teamPlayer.played = 0;
			Soccer.teamPlayer.won = 0;
			Soccer.teamPlayer.drawn = 0;
			Soccer.teamPlayer.lost = 0;
			Soccer.teamPlayer.goalsScored = 0;
			Soccer.teamPlayer.goalsConceded = 0;
			Soccer.teamPlayer.goalDifference = 0;
			Soccer.teamPlayer.points = 0;
			
			// Check if Player Team still available
			League.assignTeamToLeague();
		}

		if (Soccer.currentLeague != null) 
		{
			if(Soccer.currentLeague.teams.Count > 0)
			{
				tempTeamList = Soccer.currentLeague.teams.ToList();
				
				// The index pairs are generated for the full team count before shuffling, so every
				// index from 0 to count - 1 maps to a team in teamList.
				fixtureArray = GenerateFixtures(tempTeamList.Count);
				List<Team> tempTeamList2 = new List<Team>(tempTeamList);
				Team tempTeam;
				// Picks teams at random without replacement, so teamList is a shuffled copy of the
				// league and each team's stats are reset once. This gives a different schedule for
				// each new season.
				for (int i=0; i < tempTeamList.Count; i++)
				{
					if(tempTeamList2.Count > 0)
					{
						tempTeam = tempTeamList2[UnityEngine.Random.Range(0, tempTeamList2.Count)];
						tempTeam.played = 0;
						tempTeam.won = 0;
						tempTeam.drawn = 0;
						tempTeam.lost = 0;
						tempTeam.goalsScored = 0;
						tempTeam.goalsConceded = 0;
						tempTeam.goalDifference = 0;
						tempTeam.points = 0;
						teamList.Add(tempTeam);
						tempTeamList2.Remove(tempTeam);
					}
				}
				
				// Team matchups loop
				int weeknum = 0;
				// Weeks are numbered from 1; for 4 teams, the first half covers weeks 1-3 and the
				// second half weeks 4-6.
				int rounds = fixtureArray.Length;
				int matchesPerRound = tempTeamList.Count / 2;
				for ( int round = 0; round < rounds; round++ )
				{
					weeknum++;
					for ( int match = 0; match < matchesPerRound; match++ )
					{
						Fixture tempFixture;
						tempFixture = new Fixture();
						tempFixture.weekNum = weeknum;
						tempFixture.goalsScoredHome = 0;
						tempFixture.goalsScoredAway = 0;
						
						// The generated indices refer to positions in the shuffled teamList, not
						// in the league's own order.
						tempFixture.teamHome = teamList[fixtureArray[round][match].home].team;
						tempFixture.teamAway = teamList[fixtureArray[round][match].away].team;
						tempFixture.scorers = new List<Scorers>();
						Soccer.fixtures.fixtureList.Add(tempFixture);
					}
				}
				
				// Second half: weeknum carries on from the first half, and each pairing repeats
				// with the venues swapped, so every pair of teams meets once at each ground.
				for ( int round = 0; round < rounds; round++ )
				{
					weeknum++;
					for ( int match = 0; match < matchesPerRound; match++ )
					{
						Fixture tempFixture;
						tempFixture = new Fixture();
						tempFixture.weekNum = weeknum;
						tempFixture.goalsScoredHome = 0;
						tempFixture.goalsScoredAway = 0;
						
						tempFixture.teamHome = teamList[fixtureArray[round][match].away].team;
						tempFixture.teamAway = teamList[fixtureArray[round][match].home].team;
						tempFixture.scorers = new List<Scorers>();
						Soccer.fixtures.fixtureList.Add(tempFixture);
					}
				}
				
				// Both halves are appended in week order already; the sort also orders each week's
				// matches by home team.
				Soccer.fixtures.fixtureList.Sort(fixtureComparison);
				
				Soccer.fixtures.Save(path);
			}
		}
	}

	/// <summary>
	/// Before writing, the current copy is backed up: the file at path is copied over path_backup
	/// in plain-file mode, or the archive entry is copied to the backup entry in single-file mode.
	/// The list is then serialized either straight to savePath or, when compressSave is set,
	/// through memory into the archive.
	/// </summary>
	public void Save(string savePath = "")
    {
		Debug_Log.Out ("Fixtures.Save: path = "+savePath);
        if (!Game_GlobalVar.compressSaveSingleFile)
        {
            // The backup is made only when the file at savePath exists and is non-empty, so an
            // empty save never overwrites the backup.
            if (File.Exists(savePath) && new FileInfo(savePath).Length > 0)
            {
                File.Copy(path, path_backup, true);
            }
        }
        else
        {
            if (Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile) && Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, saveFile) > 0)
            {
                Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, saveFile, saveFile_backup);
            }
        }

		// compressSave is a separate flag from compressSaveSingleFile: the first chooses how the
		// XML is written, and the second chooses how the backup is made.
		if (!Game_GlobalVar.compressSave)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Fixtures));
            Encoding encoding = Encoding.GetEncoding("UTF-8");
            using (StreamWriter sw = new StreamWriter(savePath, false, encoding)) 
            {
                serializer.Serialize(sw, this);
            }
        }
        else
        {
            MemoryStream mStream = new MemoryStream();
            XmlTextWriter xmltextwriter = new XmlTextWriter(mStream, Encoding.UTF8);
            xmltextwriter.Formatting = Formatting.Indented;
            XmlSerializer formatter = new XmlSerializer(typeof(Fixtures));
            formatter.Serialize(xmltextwriter, this);
            xmltextwriter.Flush();
            // Rewinds the stream after the flush so that Compress reads the XML from its start.
            mStream.Seek( 0, SeekOrigin.Begin );
            Game_GlobalFunc.Compress(mStream, Game_GlobalVar.saveFile, saveFile, savePath);
            mStream.Close();
            mStream.Dispose();
        }
    }

    /// <summary>
    /// The reader rejects DTDs and resolves no external resources.
    /// </summary>
    private static XmlReaderSettings safeReaderSettings()
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return settings;
    }

    /// <summary>
    /// The fallback goes at most one level deep. A missing or unreadable main file loads
    /// path_backup, while a missing or unreadable backup returns a new Fixtures with a null
    /// fixtureList. A path that matches neither path nor path_backup skips the existence checks
    /// and, on any exception, also returns a new Fixtures.
    /// </summary>
    public static Fixtures Load(string loadPath = "")
    {
        Debug_Log.Out("Fixtures.Load: path = " + loadPath);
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
            // Check if save file path exists before continuing
            if (!Game_GlobalVar.compressSaveSingleFile)
            {
                if (loadPath == path && !File.Exists(path))
                {
                    Debug_Log.Out("Fixtures.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
                    return Load(path_backup);
                }
                else if (loadPath == path_backup && !File.Exists(path_backup))
                {
                    Debug_Log.Out("Fixtures.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
                    return new Fixtures();
                }
            }
            else
            {
                // In single-file mode, existence is checked as entries inside the archive, not as
                // files on disk.
                if (loadPath == path && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile))
                {
                    Debug_Log.Out("Fixtures.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
                    return Load(path_backup);
                }
                else if (loadPath == path_backup && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup))
                {
                    Debug_Log.Out("Fixtures.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
                    return new Fixtures();
                }
            }

            // Load path exists, try to open and read it
            if (!Game_GlobalVar.compressSave)
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Fixtures));
                using(FileStream rd = new FileStream(loadPath, FileMode.Open))
                using(XmlReader xr = XmlReader.Create(rd, safeReaderSettings()))
                {
                    return deserializer.Deserialize(xr) as Fixtures;
                }
            }
            else
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Fixtures));
                MemoryStream mStream = new MemoryStream();
                // Extracts the archive entry into memory, then rewinds the stream so that the XML
                // reader starts at the beginning.
                Game_GlobalFunc.Extract(mStream, Game_GlobalVar.saveFile, saveFile, loadPath);
                mStream.Seek( 0, SeekOrigin.Begin );
                Fixtures fi;
                using (XmlReader xr = XmlReader.Create(mStream, safeReaderSettings()))
                {
                    fi = deserializer.Deserialize(xr) as Fixtures;
                }
                mStream.Close();
                mStream.Dispose();
                return fi;
            }
        }
        catch (Exception e)
        {
            Debug_Log.Out("Fixtures.Load: warning could not be loaded! = " + e.Message, 4, null, Debug_Log_Color.ORANGE);
            // Any exception while reading the main file, such as malformed XML, triggers the same
            // backup retry as a missing file.
            if (loadPath == path)
            {
                Debug_Log.Out("Fixtures.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.RED);
                return Load(path_backup);
            }
            else
            {
                Debug_Log.Out("Fixtures.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
                return new Fixtures();
            }
        }
    }
		
	/// <summary>
	/// Returns the fixtures of one week in list order; an unknown week gives an empty list, not
	/// null.
	/// </summary>
	public static List<Fixture> weeklyFixtureList (int weekNum)
	{
		List<Fixture> tempFixtureList = new List<Fixture>();
		if (Soccer.fixtures.fixtureList.Count > 0) {			
			for (int i = 0; i < Soccer.fixtures.fixtureList.Count; i++) {
				Fixture tempFixture = Soccer.fixtures.fixtureList [i];

				if (tempFixture.weekNum == weekNum) {
					
					tempFixtureList.Add (tempFixture);
				}					
			}						
		}
		return tempFixtureList;
	}
			
	/// <summary>
	/// Copies the scores from Soccer.currentFixtureList into the master list for the current save
	/// week, matching fixtures by both home and away team. Fixtures with no match in the current
	/// list keep their old scores.
	/// </summary>
	public static void updateFixtures ()
	{		
		if (Soccer.fixtures.fixtureList.Count > 0) {			
			for (int i = 0; i < Soccer.fixtures.fixtureList.Count; i++) {
				Fixture tempFixture = Soccer.fixtures.fixtureList [i];
				if (tempFixture.weekNum == Soccer.saveData.weekNum) {
					for (int j = 0; j < Soccer.currentFixtureList.Count; j++) {
						Fixture tempFixture2 = Soccer.currentFixtureList [j];
						if (tempFixture.teamAway == tempFixture2.teamAway && tempFixture.teamHome == tempFixture2.teamHome) {								
							tempFixture.goalsScoredAway = tempFixture2.goalsScoredAway;
							tempFixture.goalsScoredHome = tempFixture2.goalsScoredHome;
							// Writing the entry back keeps the list updated whether Fixture is a
							// value type or a reference type.
							Soccer.fixtures.fixtureList [i] = tempFixture;
						}
					}
				}
			}						
		}
	}	
	
	/// <summary>
	/// Appends a goal to Soccer.nextFixture, except in the practice states. A scorer ID is recorded
	/// only for members of the player's team; opposing, null or memberless scorers are stored as 0,
	/// so player-team achievements and the mascot check run only for the player's side.
	/// </summary>
	public static void storeScorer (Player player, Player assist = null, int match_time_override = 0, bool walkedIn = false)
	{
		Debug_Log.Out ("Fixtures.storeScorer: Goal! Soccer.ballDistance = " + Soccer.ballDistance + ", Soccer.ballDistanceForward = " + Soccer.ballDistanceForward + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos ());
		if (Soccer.State != Football.Game_State.PRACTICE_INIT && Soccer.State != Football.Game_State.PRACTICE) {			
			Scorers tempScorers;
			tempScorers = new Scorers ();
			if (player != null) {
				if (player.match_Var.member_MatchOnly != null) {
					if (player.team == Soccer.teamPlayer) {
						tempScorers.ID_scorer = player.match_Var.member_MatchOnly.ID;
						// getGoals counts earlier goals before this one is added, so 2 previous
						// goals make this the third.
						if (getGoals (player.match_Var.member_MatchOnly) >= 2) {
							Achievement_Manager.CompleteAchievement(AchievementID.HATTRICK);
						}
						if (player.match_Var.pitchPosition.lengthways == Football.Pitch_Length.D) {
							Achievement_Manager.CompleteAchievement(AchievementID.DEFENDER_SCORES);
						}
						// Both distance checks read Soccer.ballDistance as it stands when this is
						// called.
						if (Soccer.ballDistance >= 25) {
							Achievement_Manager.CompleteAchievement(AchievementID.FAR_OUT);
						}
						if (Soccer.ballDistance <= 5) {
							Achievement_Manager.CompleteAchievement(AchievementID.WALK_IT_IN);
							Debug_Log.Out ("Fixtures.storeScorer: AchievementID.WALK_IT_IN was scored from close range:" + Soccer.ballDistance);
						}
						Abilities_Manager.checkMascotScored (player);
					} else {
						tempScorers.ID_scorer = 0;
					}
				} else {
					tempScorers.ID_scorer = 0;
				}
			} else {
				tempScorers.ID_scorer = 0;
			}

			if (assist != null) {
				if (assist.match_Var.member_MatchOnly != null) {
					tempScorers.ID_assister = assist.match_Var.member_MatchOnly.ID;
				} else {
					tempScorers.ID_assister = 0;
				}
			} else {
				tempScorers.ID_assister = 0;
			}

			// A time override of 0 means "not given", so the current match time is used.
			if (match_time_override == 0) {
				tempScorers.time = Soccer.matchCurrent.match_time;
			} else {
				tempScorers.time = match_time_override;
			}

			Soccer.nextFixture.scorers.Add (tempScorers);		
		}
	}

	/// <summary>
	/// Looks up the scorer, or with false the assister, of the newest goal. Returns null when there
	/// are no goals or no member is found for the stored ID; otherwise it returns whatever
	/// getNameSurname gives, which may be empty.
	/// </summary>
	public static string getLastScorerSurname (bool scorer = true)
	{
		string string_surname = null;
		if (Soccer.nextFixture.scorers != null) {
			if (Soccer.nextFixture.scorers.Count > 0) {
				Member tempMember;

				Scorers tempScorers = Soccer.nextFixture.scorers [Soccer.nextFixture.scorers.Count - 1];
				if (scorer) {
					tempMember = Member.findMember (tempScorers.ID_scorer);
				} else {
					tempMember = Member.findMember (tempScorers.ID_assister);
				}
				if (tempMember != null) {
					string_surname = tempMember.getNameSurname ();									
					if (string_surname != null && string_surname != string.Empty) {
						return string_surname;
					}
				}
			}
		}
		return string_surname;
	}

	/// <summary>
	/// Counts the goals in Soccer.nextFixture whose scorer ID resolves through Member.findMember to
	/// this exact member.
	/// </summary>
	public static int getGoals (Member member)
	{
		int goals = 0; 
		if (Soccer.nextFixture.scorers.Count > 0) {
			for (int i = 0; i < Soccer.nextFixture.scorers.Count; i++) {
				if (member == Member.findMember (Soccer.nextFixture.scorers [i].ID_scorer)) {
					goals++;
				}
			}
		}
		return goals;
	}
}
