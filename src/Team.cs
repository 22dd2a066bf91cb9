/*
 * Keeps one club's saved record, season totals and squad of Member records, and drives that club's
 * side of a live match through the shared Soccer state. The squad is saved as an XML list, either
 * as a loose file or compressed into a single archive. A backup is taken before each write, and
 * Load falls back to it when the main copy is missing or will not parse. Static factories generate
 * members from a target quality, rolling age, potential, nationality, secondary positions and
 * abilities. Season methods turn match ratings into attribute growth or decline. For a match, Init
 * must run first, because it binds match_Var to one of two sets of static player arrays that
 * InProgress, assignControlledPlayer and the sort methods then read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Fields marked XmlIgnore, squad among them, stay out of any XML serialization of a Team. The
/// squad is written on its own by Save as a plain List of Member and read back by Load.
/// </summary>
[Serializable]
public class Team
{
	// for sorting during match, so don't have to create a new one every call
	static Comparison<Player> sortPlayerByDistance_Compare = delegate(Player a, Player b) {
		return a.match_Var.distanceFromBall.CompareTo(b.match_Var.distanceFromBall);
	};

	/// <summary>
	/// Sorts by descending z, so the player furthest up the pitch comes first.
	/// sortPlayerByFurthestForward uses it for a team in the UP half, which attacks towards
	/// positive z.
	/// </summary>
	static Comparison<Player> sortPlayerByFurthestForward_Up_Compare = delegate(Player a, Player b) {
		return b.transform.position.z.CompareTo(a.transform.position.z);
	};
	
	/// <summary>
	/// Sorts by ascending z for a team in the DOWN half, so again the most advanced player comes
	/// first.
	/// </summary>
	static Comparison<Player> sortPlayerByFurthestForward_Down_Compare = delegate(Player a, Player b) {
		return a.transform.position.z.CompareTo(b.transform.position.z);
	};

	/// <summary>
	/// Full paths of the squad file and its backup. Load compares its argument with these to tell
	/// whether it is reading the main copy or the backup, and Save copies the first over the
	/// second.
	/// </summary>
	public static string path;
	public static string path_backup;
	/// <summary>
	/// Entry names inside the single compressed archive, used in place of the paths when
	/// compressSaveSingleFile is on.
	/// </summary>
	public static string saveFile = "SQUAD.xml";
	public static string saveFile_backup = "SQUAD.old";
	/// <summary>
	/// Every Load call sets this: it is true only when the argument equals path_backup. After a
	/// fallback it therefore reports that the squad came from the backup.
	/// </summary>
	public static bool usingBackup = false;
	
	/// <summary>
	/// Identifier that findTeam and findLeague match on. CreatePlayer copies it into each new
	/// member's team field.
	/// </summary>
	public string team;

	public string name;
	public string name_default;

	/// <summary>
	/// Whole-number squad strength. Member qualities generated from it are clamped to 1..30, and
	/// getQuality overwrites it with the floored lineup average.
	/// </summary>
	public int quality;
	public int quality_init;

	public s_Shirt shirt;

	public Color color_A01;
	public Color color_A02;

	public Football.Formation formation;
	/// <summary>
	/// Formations the AI opponent switches to in InProgress: the first when it has the ball away
	/// from its own end, the second when it is without the ball away from the far end. formation is
	/// used between the two.
	/// </summary>
	public Football.Formation formation_AI_Atk = Football.Formation.FOUR_TWO_FOUR;
	public Football.Formation formation_AI_Def = Football.Formation.FOUR_TWO_FOUR;

	[XmlIgnore]
	public List<Member> squad = new List<Member>();

// current season stats
	
	public int cash;
	public int played;
	public int won;
	public int drawn;
	public int lost;
	public int goalsScored;
	public int goalsConceded;
	public int goalDifference;
	public int points;

	public int morale;
	public int morale_match;
	
// current match stats

	[XmlIgnore]
	public Team_Match_Var match_Var = new Team_Match_Var();

	/// <summary>
	/// Fixed buffers for the eleven players of each side. Init points a team's match_Var at the
	/// player set when it is Soccer.teamPlayer and at the opponent set otherwise. Whichever Team
	/// object plays a side therefore reuses the same arrays.
	/// </summary>
	[XmlIgnore]
	public static Player[] TeamPlayer_list = new Player[11];
	[XmlIgnore]
	public static Player[] TeamPlayer_ByDistance_list = new Player[11];
	[XmlIgnore]
	public static MP_Object[] TeamPlayer_MPObjects_list = new MP_Object[11];
	[XmlIgnore]
	public static Player[] TeamOpponent_list = new Player[11];
	[XmlIgnore]
	public static Player[] TeamOpponent_ByDistance_list = new Player[11];
	[XmlIgnore]
	public static MP_Object[] TeamOpponent_MPObjects_list = new MP_Object[11];

	// player selection

	[XmlIgnore]
	private float suitability;
	[XmlIgnore]
	private float tempSuitability;
	[XmlIgnore]
	public float suitability_prev = 1000.0f;
	[XmlIgnore]
	private int bestPlayerSuitability;
	[XmlIgnore]
	public int bestPlayerSuitability_Prev = -1;
	
	// update squad order

	[XmlIgnore]
	private List<Member> screenFirstEleven = new List<Member>();
	[XmlIgnore]
	private List<Member> screenRestSquad = new List<Member>();
	[XmlIgnore]
	private List<int> screenFirstEleven_init = new List<int>();
	[XmlIgnore]
	private List<int> screenRestSquad_init = new List<int>();

	// sort players
	
	[XmlIgnore]
	private List<Player> sortPlayerByFurthestForward_List = new List<Player>();
	[XmlIgnore]
	private Player[] sortPlayerByFurthestForward_Array = new Player[11]; // used when sorting, use this as its faster that using the List

	[XmlIgnore]
	private static Member member_Copy = new Member(); // used for temporarily storing stats and editing before copying back
	
	/// <summary>
	/// A public parameterless constructor is what XmlSerializer needs to rebuild a Team. All set-up
	/// lives in field initializers and Init.
	/// </summary>
	public Team()
	{
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// assign Player data
		// initialise match variables
		if(this == Soccer.teamPlayer)
		{
			// The player's club always takes the TeamPlayer arrays and any other team takes the
			// opponent arrays. Init must therefore run after Soccer.teamPlayer is set, and before
			// any method that reads match_Var.players.
			match_Var.players = TeamPlayer_list;
			match_Var.playersByDistance = TeamPlayer_ByDistance_list;
			match_Var.MPObjects = TeamPlayer_MPObjects_list;
		}
		else
		{
			match_Var.players = TeamOpponent_list;
			match_Var.playersByDistance = TeamOpponent_ByDistance_list;
			match_Var.MPObjects = TeamOpponent_MPObjects_list;
		}

		// playersByFurthestForward is the list owned by sortPlayerByFurthestForward. Clearing it
		// here empties that list until the next sort refills it.
		if(match_Var.playersByFurthestForward != null && match_Var.playersByFurthestForward.Count > 0)
		{
			match_Var.playersByFurthestForward.Clear();
		}
		
		// Pressing starts at one player. InProgress raises it to at most two and compares
		// numPlayersPressing_Timer with the match clock in seconds, so zero lets the first check
		// run at once.
		match_Var.numPlayersPressing_default = 1;
		match_Var.numPlayersPressing = 1;
		match_Var.numPlayersPressing_Timer = 0;
		match_Var.timeNoPossession = 0; // track when team has lost possession
		match_Var.widthMultiplier = 1.0f;
		match_Var.lengthMultiplier = 1.0f;
		match_Var.minLength = 1.0f; // lowest player length
		match_Var.maxLength = 1.0f; // highest player length
		match_Var.ballOnPitchPercentage = 0;
		match_Var.lastManPosition = 0;
		match_Var.lastManPosition_BallKicked = 0;
		match_Var.lastMan = null;
		match_Var.bonus = 0;
		match_Var.bonus_notAdjusted = 0;
		
		// Per-match tallies restart at zero for every match. They are kept on match_Var and not in
		// the saved season fields.
		match_Var.passTotal = 0;
		match_Var.throughBallTotal = 0;
		match_Var.passCombo = 0;
		match_Var.MisPassTotal = 0;
		match_Var.tackleTotal = 0;
		match_Var.tackleMissedTotal = 0;
		match_Var.goalTotal = 0;
		match_Var.saveTotal = 0;
		match_Var.goalConcededTotal = 0;
		match_Var.lostPossessionTotal = 0;
		match_Var.tackleAvoidedTotal = 0;
		match_Var.dribbleTotal = 0;
		match_Var.lostControlTotal = 0;
		match_Var.misControlTotal = 0;
		match_Var.speedTotal = 0;
		match_Var.lazyTotal = 0;
		match_Var.goalOwnTotal = 0;
		match_Var.cleanSheetTotal = 0;
		
		match_Var.brokeCombo = true;
		match_Var.prev_ComboCount = 0;
		
		// The morale vignette starts again from GUI_Manager's initial alpha, with its fade
		// progress and timer cleared.
		match_Var.VignetteMoraleColor = GUI_Manager.guiVignette_Morale_alpha_init;
		match_Var.VignetteMoraleColor_Percent = 0;
		match_Var.VignetteMoraleColor_Alpha = 0;
		match_Var.VignetteMoraleColor_Timer = 0;
		
		match_Var.abilityMorale = null;
	}
	
	/// <summary>
	/// Before writing, the squad file at path is copied over path_backup, but only when the file at
	/// savePath exists and holds data. In archive mode the saveFile entry is copied to the
	/// saveFile_backup entry when that entry exists and is non-empty. An empty earlier write never
	/// replaces the backup.
	/// </summary>
	public void Save(string savePath = "")
	{
		Debug_Log.Out("Team.Save: path = " + savePath, 3);

		if (!Game_GlobalVar.compressSaveSingleFile)
		{
			if (File.Exists(savePath) && new FileInfo(savePath).Length > 0)
			{
				File.Copy(path, path_backup, true);
			}
		}
		else
		{
			if (Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, Team.saveFile) && Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, Team.saveFile) > 0)
			{
				Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, Team.saveFile, Team.saveFile_backup);
			}
		}
		
		// compressSave chooses between a plain UTF-8 XML file at savePath and an indented XML
		// image built in memory. That image goes to Game_GlobalFunc.Compress under the
		// Team.saveFile entry.
		if (!Game_GlobalVar.compressSave)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));
			Encoding encoder = Encoding.GetEncoding("UTF-8");
			using (StreamWriter writer = new StreamWriter(savePath, false, encoder))
			{
				serializer.Serialize(writer, squad);
			}
		}
		else
		{
			MemoryStream dataCompress = new MemoryStream();
			
			XmlTextWriter writer = new XmlTextWriter(dataCompress, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			
			XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));
			serializer.Serialize(writer, squad);
			writer.Flush();
			
			// Rewinds the memory stream after serializing, so Compress reads the XML from its
			// start and not from where the writer stopped.
			dataCompress.Seek(0, SeekOrigin.Begin);
			
			Game_GlobalFunc.Compress(dataCompress, Game_GlobalVar.saveFile, Team.saveFile, savePath);
			
			dataCompress.Close();
			dataCompress.Dispose();
		}
	}
	
	/// <summary>
	/// Returns the saved squad and falls back at most once. A missing or unreadable main file makes
	/// it call itself with path_backup; a missing or unreadable backup yields an empty list instead
	/// of an exception. A failure on any other path also ends with an empty list, because only path
	/// retries.
	/// </summary>
	public static List<Member> Load(string loadPath = "")
	{
		Debug_Log.Out("Team.Load: path = " + loadPath, 3);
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
			// The existence check depends on storage. Loose files use File.Exists; the single
			// archive is searched for the saveFile or saveFile_backup entry.
			if (!Game_GlobalVar.compressSaveSingleFile)
			{
				if (loadPath == path && !File.Exists(path))
				{
					Debug_Log.Out("Team.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load(path_backup);
				}
				else if (loadPath == path_backup && !File.Exists(path_backup))
				{
					Debug_Log.Out("Team.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					return new List<Member>();
				}
			}
			else
			{
				if (loadPath == path && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, Team.saveFile))
				{
					Debug_Log.Out("Team.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load(path_backup);
				}
				else if (loadPath == path_backup && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, Team.saveFile_backup))
				{
					Debug_Log.Out("Team.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					return new List<Member>();
				}
			}
			
			if (!Game_GlobalVar.compressSave)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));
				// FileMode.Open throws when the file is absent. That lands in the catch below,
				// which covers any path the checks above did not test.
				using (FileStream stream = new FileStream(loadPath, FileMode.Open))
				{
					List<Member> tempSquad = serializer.Deserialize(stream) as List<Member>;
					return tempSquad;
				}
			}
			else
			{
				XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));
				
				// Extract
				MemoryStream dataExtract = new MemoryStream();
				
				// Extract fills dataExtract from the archive, and the stream is rewound before
				// deserializing, for the same reason Save rewinds before compressing.
				Game_GlobalFunc.Extract(dataExtract, Game_GlobalVar.saveFile, Team.saveFile, loadPath);
				
				dataExtract.Seek(0, SeekOrigin.Begin);
				
				List<Member> tempSquad = serializer.Deserialize(dataExtract) as List<Member>;

				dataExtract.Close();
				dataExtract.Dispose();

				return tempSquad;
			}
		}
		catch (Exception ex)
		{
			// Parse errors end up here as well, so a corrupted main file is retried from the
			// backup just as a missing one is.
			Debug_Log.Out("Team.Load: warning could not be loaded! = " + ex.Message, 4, null, Debug_Log_Color.ORANGE);
			if (loadPath == path)
			{
				Debug_Log.Out("Team.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load(path_backup);
			}
			else
			{
				Debug_Log.Out("Team.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
				return new List<Member>();
			}
		}
	}

	/// <summary>
	/// Per-tick match update. Only the opponent runs the formation AI. Both sides then get target
	/// positions, the ball's pitch share, the last-man position, pressing changes, the own-half
	/// flag and the on-fire check.
	/// </summary>
	public void InProgress()
	{
		if(this == Soccer.teamOpponent)
		{
			// AI
			// change formation to suit situation (attack/defense)
			if(Soccer.matchCurrent.teamInPossession == this)
			{
				// For an UP team the test is ball z above -pitchBounds.y * 0.5, mirrored for DOWN.
				// The attacking formation takes over once the ball is that far from the team's own
				// end. AssignFormation runs only when the formation actually changes, not on every
				// tick.
				if((match_Var.pitchHalf == Football.Pitch_Half.UP && Soccer.ball.getPos().z > -Football.pitchBounds.y * 0.5f) ||
				   (match_Var.pitchHalf == Football.Pitch_Half.DOWN && Soccer.ball.getPos().z < Football.pitchBounds.y * 0.5f))
				{
					if(match_Var.formation != formation_AI_Atk)
					{
						match_Var.formation = formation_AI_Atk;
						AssignFormation(formation_AI_Atk, match_Var.pitchHalf);
					}
				}
				else
				{
					if(match_Var.formation != formation)
					{
						match_Var.formation = formation;
						AssignFormation(formation, match_Var.pitchHalf);
					}
				}
			}
			else if((match_Var.pitchHalf == Football.Pitch_Half.UP && Soccer.ball.getPos().z < Football.pitchBounds.y * 0.5f) ||
					(match_Var.pitchHalf == Football.Pitch_Half.DOWN && Soccer.ball.getPos().z > -Football.pitchBounds.y * 0.5f))
			{
				if(match_Var.formation != formation_AI_Def)
				{
					match_Var.formation = formation_AI_Def;
					AssignFormation(formation_AI_Def, match_Var.pitchHalf);
				}
			}
			else
			{
				if(match_Var.formation != formation)
				{
					match_Var.formation = formation;
					AssignFormation(formation, match_Var.pitchHalf);
				}
			}
		}

		Soccer.set_playerPos_target(this);
		
		match_Var.ballOnPitchPercentage = Soccer.ballOnPitchPercentage(this);
		Soccer.getLastManPosition();

		if(Soccer.matchCurrent.ballInPlay)
		{
			if(Soccer.State == Football.Game_State.PRACTICE || Soccer.State == Football.Game_State.IN_PROGRESS)
			{
				// Pressing changes only once the match clock passes numPlayersPressing_Timer. When
				// a team-mate holds the ball, the count drops back to the default. Otherwise it
				// rises by one, capped at two: after 1 s without a holder while still the
				// possession team, after 3 s when not, or when ballOnPitchPercentage is below
				// 0.35. These push the timer 1, 2 or 1.5 s ahead. Example: from one, three seconds
				// out of possession gives two until the clock passes +2 s.
				if(Soccer.matchCurrent.match_timer_secs >= match_Var.numPlayersPressing_Timer)
				{
					// AI pressing and player control in and out of possession
					if(Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == this)
					{
						if(match_Var.numPlayersPressing != match_Var.numPlayersPressing_default)
						{
							match_Var.numPlayersPressing = match_Var.numPlayersPressing_default;
							match_Var.numPlayersPressing_Timer = 0.0f;
						}
					}
					else
					{
						if(Soccer.matchCurrent.teamInPossession == this && match_Var.timeNoPossession >= 1.0f && match_Var.numPlayersPressing < 2)
						{
							if(match_Var.numPlayersPressing <= match_Var.numPlayersPressing_default + 1)
							{
								match_Var.timeNoPossession = 0.0f;
								match_Var.numPlayersPressing++;
								match_Var.numPlayersPressing_Timer = Soccer.matchCurrent.match_timer_secs + 1.0f;
							}
						}
						else if(Soccer.matchCurrent.teamInPossession != this && match_Var.timeNoPossession >= 3.0f && match_Var.numPlayersPressing < 2)
						{
							if(match_Var.numPlayersPressing <= match_Var.numPlayersPressing_default + 1)
							{
								match_Var.timeNoPossession = 0.0f;
								match_Var.numPlayersPressing++;
								match_Var.numPlayersPressing_Timer = Soccer.matchCurrent.match_timer_secs + 2.0f;
							}
						}
						else if(match_Var.ballOnPitchPercentage < 0.35f && match_Var.numPlayersPressing < 2) // is the ball on their side of the pitch
						{
							match_Var.numPlayersPressing++;
							match_Var.numPlayersPressing_Timer = Soccer.matchCurrent.match_timer_secs + 1.5f;
						}
					}
				}
			}
		}

		match_Var.allPlayersInOwnHalf = checkAllPlayersInOwnHalf();
		
		Abilities_Manager.Check_Team_OnFire(this);
	}
	
	/// <summary>
	/// Create the team squad.
	/// </summary>
	public void CreateTeamSquad()
	{
		// Replaces any existing squad and Soccer.positionsList with a fresh 20-member squad.
		// Starter qualities come from NumbersWhichAverage(11, min, max, quality), with min and max
		// at quality ∓3 clamped to 1..30. Quality 20 gives 17 and 23; quality 2 gives 1 and 5.
		if(squad.Count > 0) squad.Clear();
		if(Soccer.positionsList.Count > 0) Soccer.positionsList.Clear();
		
		Tactic tempTactic;
		// The lineup comes from the tactic for the current formation. Index i-1 of its default
		// length and across arrays gives both the starter's primary position and the slot stored
		// in positionsList.
		Soccer.tactics.TryGetValue(formation, out tempTactic);
		
		float tempQual = 0;
		int randomChance = 0;
		bool youth = false;
		
		int minSkew = quality - 3;
		minSkew = Mathf.Clamp(minSkew, 1, 30);
		int maxSkew = quality + 3;
		maxSkew = Mathf.Clamp(maxSkew, 1, 30);
		float[] rValues = Game_GlobalFunc.NumbersWhichAverage(11, minSkew, maxSkew, quality);

		for(int i = 1; i <= 20; i++)
		{
			Member tempPlayer = new Member();
			Position tempPosition = new Position();

			if(i <= 11) // starting eleven
			{
				tempQual = rValues[i-1];

				tempPlayer = Team.CreatePlayer(Tactic.getFormationPosition(tempTactic.formation_length_default[i-1], tempTactic.formation_across_default[i-1]), tempQual, youth);
				tempPlayer.squadNum = i;
				squad.Add(tempPlayer);
				
				tempPosition.memberID = tempPlayer.ID;
				tempPosition.member = tempPlayer;
				tempPosition.pitchPosition.lengthways = tempTactic.formation_length_default[i-1];
				tempPosition.pitchPosition.across = tempTactic.formation_across_default[i-1];
				Soccer.positionsList.Add(tempPosition);
			}
			else if(i == 12) // first sub, always GK
			{
				// Squad number 12 is always a bench goalkeeper. For quality 20 the Gaussian is
				// called with 15 and 17, and the result is clamped to 1..30.
				tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.25f), (int)(quality - quality * 0.15f), "player based on Team Quality");
				tempQual = Mathf.Clamp(tempQual, 1, 30);

				tempPlayer = Team.CreatePlayer(Football.Position.GK, tempQual, youth);
				tempPlayer.subs = true;
				tempPlayer.squadNum = i;
				squad.Add(tempPlayer);
			}
			else if(i == 18) // alternative GK
			{
				// Number 18 is a second, weaker goalkeeper flagged as youth. For quality 20 the
				// bounds are 13 and 15.
				tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.35f), (int)(quality - quality * 0.25f), "player based on Team Quality");
				tempQual = Mathf.Clamp(tempQual, 1, 30);

				youth = true;

				tempPlayer = Team.CreatePlayer(Football.Position.GK, tempQual, youth);
				tempPlayer.squadNum = i;
				squad.Add(tempPlayer);
			}
			else // reserves
			{
				// Numbers 13 to 17 are substitutes whose quality band is picked by Range(0,5). 0
				// gives 95–100 percent of team quality, 1 gives 90–95, 2 gives 75–90, and 3 or 4
				// (two chances in five) give 60–80 percent as youth.
				if(i >= 13 && i <= 17)
				{
					randomChance = UnityEngine.Random.Range(0, 5);
					if(randomChance <= 0)
					{
						tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.05f), (int)(quality - quality * 0.0f), "player based on Team Quality");
						tempQual = Mathf.Clamp(tempQual, 1, 30);
					}
					else if(randomChance == 1)
					{
						tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.10f), (int)(quality - quality * 0.05f), "player based on Team Quality");
						tempQual = Mathf.Clamp(tempQual, 1, 30);
					}
					else if(randomChance == 2)
					{
						tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.25f), (int)(quality - quality * 0.10f), "player based on Team Quality");
						tempQual = Mathf.Clamp(tempQual, 1, 30);
					}
					else if(randomChance >= 3)
					{
						tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.40f), (int)(quality - quality * 0.20f), "player based on Team Quality");
						tempQual = Mathf.Clamp(tempQual, 1, 30);

						youth = true;
					}
				}
				else
				{
					// Numbers 19 and 20 are youth reserves rolled between 50 and 70 percent of
					// team quality.
					tempQual = Game_GlobalFunc.RandomGaussian((int)(quality - quality * 0.50f), (int)(quality - quality * 0.30f), "player based on Team Quality");
					tempQual = Mathf.Clamp(tempQual, 1, 30);

					youth = true;
				}

				// startPos 1 skips the first Position value, and randomPosition then maps its
				// pooled bucket only to outfield positions.
				Football.Position randPos = Team.randomPosition(1);

				tempPlayer = Team.CreatePlayer(randPos, tempQual, youth);

				// Only 13 to 17 carry the subs flag; 18, 19 and 20 stay off the bench.
				if(i <= 17)
				{
					tempPlayer.subs = true;
				}
				tempPlayer.squadNum = i;
				squad.Add(tempPlayer);
			}
		}
	}
	
	/// <summary>
	/// Creates player based on Parameters.
	/// </summary>
	/// <returns>The player.</returns>
	/// <param name="pos">Pos.</param>
	/// <param name="qual">Qual.</param>
	/// <param name="youth">If set to <c>true</c> youth.</param>
	/// <param name="team">Team.</param>
	/// <param name="maxPotential">Max potential.</param>
	public static Member CreatePlayer(Football.Position pos, float qual, bool youth, Team team = null, float maxPotential = 0, bool abilties = true, int qualBoost = 0, float potentialBoost = 0, bool onTransferList = false)
	{
		// Each call takes the next Soccer.saveData.squadID, so generated members get increasing
		// IDs. team defaults to the player's club and supplies the identifier, the nationality
		// lookup and the youth potential ceiling.
		Member tempPlayer = new Member();
		tempPlayer.positions_secondary = new List<Football.Position>();

		if (team == null)
		{
			team = Soccer.teamPlayer;
		}

		Soccer.saveData.squadID++;
		tempPlayer.ID = Soccer.saveData.squadID;

		tempPlayer.team = team.team;
		tempPlayer.position_primary = pos;

		if (onTransferList) tempPlayer.transfer_Listed = true;

		// generate date of birth

		//9125 = 25 years
		//10220 = 28 years
		//10950 = 30 years
		//11315 = 31 years
		//12045 = 33 years
		//12410 = 34 years
		//13140 = 36 years
		//14235 = 39 years

		//6205 = 17 years
		//7300 = 20 years
		//8030 = 22 years
		//8395 = 23 years
		//9125 = 25 years

		if (!youth)
		{
			// Range on ints excludes the top, so r runs 0–999 and 0–750 covers 751 of 1000 draws.
			// Most non-youths are 22–30 years old and the rest 28–36. Youths split the same way
			// into 17–22 and 15–19.
			int r = UnityEngine.Random.Range(0, 1000);

			if (r <= 750)
			{
				tempPlayer.dob = Soccer.saveData.gameDate.AddDays(-UnityEngine.Random.Range(8030, 10950));
			}
			else
			{
				tempPlayer.dob = Soccer.saveData.gameDate.AddDays(-UnityEngine.Random.Range(10220, 13140));
			}
		}
		else
		{
			int r = UnityEngine.Random.Range(0, 1000);
			
			if (r <= 750)
			{
				tempPlayer.dob = Soccer.saveData.gameDate.AddDays(-UnityEngine.Random.Range(6205, 8030));
			}
			else
			{
				tempPlayer.dob = Soccer.saveData.gameDate.AddDays(-UnityEngine.Random.Range(5475, 6935));
			}
		}
		
		// age keeps the exact span from the game date. ageYears is the whole-year age that every
		// threshold below compares against.
		tempPlayer.age = Soccer.saveData.gameDate.Subtract(tempPlayer.dob);
		tempPlayer.ageYears = Game_GlobalFunc.calcAge(tempPlayer.dob);

		// set quality
		// under 21's, fluctuate quality
		if (tempPlayer.ageYears <= 21)
		{
			if (youth)
			{
				// A youth's quality is lowered by RandomGaussian(0, (21 - age) * 1000) / 1000. At
				// 18 the Gaussian gets 0 and 3000, so younger players can lose more. The result is
				// floored at 1.
				tempPlayer.quality = qual - (Game_GlobalFunc.RandomGaussian(0, (21 - tempPlayer.ageYears) * 1000) / 1000.0f);
			}

			if (tempPlayer.quality < 1)
			{
				tempPlayer.quality = 1;
			}
		}
		else
		{
			tempPlayer.quality = qual;
		}
		
		// reach maturity
		tempPlayer.age_mature = Game_GlobalFunc.RandomGaussian(17, 24, "CreatePlayer_Ages");

		// reach peak
		tempPlayer.age_peak = Game_GlobalFunc.RandomGaussian(tempPlayer.age_mature + 1, 28, "CreatePlayer_Ages");

		// begin decline
		tempPlayer.age_decline = Game_GlobalFunc.RandomGaussian(tempPlayer.age_peak + 1, 36, "CreatePlayer_Ages");

		// mature ability (effects age_mature value calculated above)
		if (tempPlayer.haveAbility(Football.Special.MATURE))
		{
			// MATURE moves maturity earlier by its bonus fraction, truncated: a bonus of 0.2 on
			// age 20 gives 20 - 4 = 16.
			tempPlayer.age_mature = tempPlayer.age_mature - (int)(tempPlayer.age_mature * tempPlayer.getAbilityBonus(Football.Special.MATURE));
		}

		// ageless ability (effects age_decline value calculated above)
		if (tempPlayer.haveAbility(Football.Special.AGELESS))
		{
			// AGELESS pushes decline later in the same way: 0.1 on 33 gives 33 + 3 = 36.
			tempPlayer.age_decline = tempPlayer.age_decline + (int)(tempPlayer.age_decline * tempPlayer.getAbilityBonus(Football.Special.AGELESS));
		}

		// retirement
		if (tempPlayer.age_decline < 32)
		{
			// Players who start declining before 32 retire between 32 and 35. Later decliners
			// retire between one and five years after their decline age.
			tempPlayer.age_retire = Game_GlobalFunc.RandomGaussian(32, 35, "CreatePlayer_Ages");
		}
		else
		{
			tempPlayer.age_retire = Game_GlobalFunc.RandomGaussian(tempPlayer.age_decline + 1, tempPlayer.age_decline + 5, "CreatePlayer_Ages");
		}

		// potential
		string tempMaturity = string.Empty;
		float tempPotentialBoost = 0;

		// A player already past decline age gets potential equal to quality. If transfer-listed
		// and under quality 27, he also gains an integer boost of 0–2, then
		// decliningPotentialWithAge runs for the years past decline.
		if (tempPlayer.ageYears >= tempPlayer.age_decline)
		{
			tempPlayer.potential = tempPlayer.quality;
			if (tempPlayer.transfer_Listed && tempPlayer.quality < 27)
			{
				float tempTransferListBoost = UnityEngine.Random.Range(0, 3);
				Debug_Log.Out("Team.CreatePlayer: tempPlayer.ID = " + tempPlayer.ID + ", tempPlayer.ageYears = " + tempPlayer.ageYears + ", tempPlayer.age_decline = " + tempPlayer.age_decline + ", tempPlayer.quality (before boost) = " + tempPlayer.quality + ", tempTransferListBoost = " + tempTransferListBoost, 2, null, Debug_Log_Color.YELLOW);
				tempPlayer.quality = tempPlayer.quality + tempTransferListBoost;
			}
			tempPlayer.decliningPotentialWithAge(tempPlayer.ageYears - tempPlayer.age_decline);
			tempMaturity = "Decline";
		}
		else
		{
			float tempPotential_low = 0;
			float tempPotential_max = 0;

			tempPotentialBoost = potentialBoost;
			
			// Otherwise potential lies between quality and a cap: +0.5 at peak, +3 once mature,
			// and team quality + 3 for the young. The youth cap is raised to quality + 1 whenever
			// it does not exceed quality. Every cap also adds potentialBoost.
			if (tempPlayer.ageYears >= tempPlayer.age_peak)
			{
				tempPotential_low = tempPlayer.quality;
				tempPotential_max = tempPlayer.quality + 0.5f + tempPotentialBoost;
				tempMaturity = "Peak";
			}
			else if (tempPlayer.ageYears >= tempPlayer.age_mature)
			{
				tempPotential_low = tempPlayer.quality;
				tempPotential_max = tempPlayer.quality + 3 + tempPotentialBoost;
				tempMaturity = "Mature";
			}
			else
			{
				tempPotential_low = tempPlayer.quality;
				tempPotential_max = team.quality + 3 + tempPotentialBoost;
				tempMaturity = "Youth";

				if (tempPotential_low >= tempPotential_max)
				{
					tempPotential_max = tempPotential_low + 1;
				}
			}

			// A RandomSkew roll over 0–1000, biased by the PotentialPlayers setting, places
			// potential in the range. Example: a mature player of quality 12 with no boost has
			// 12–15; a roll of 400 gives 12 + 0.4 × 3 = 13.2.
			int random_value = Game_GlobalFunc.RandomSkew(0, 1000, Game.game.gameSettings.PotentialPlayers);
			float random_percentage = random_value / 1000.0f;

			tempPlayer.potential = tempPotential_low + random_percentage * (tempPotential_max - tempPotential_low);

			if(tempPlayer.quality > tempPlayer.potential)
			{
				tempPlayer.potential = tempPlayer.quality;
			}
			
			Debug_Log.Out("Team.CreatePlayer: tempPlayer.quality = " + tempPlayer.quality + ", tempPlayer.potential = " + tempPlayer.potential + ", team.quality = " + team.quality + ", tempPotential_low = " + tempPotential_low + ", tempPotential_max = " + tempPotential_max + ", maturity = " + tempMaturity, 2);
		}
		
		// A positive maxPotential caps the result. Potential is then clamped to
		// 1..Football.maxAttribute and recorded as potential_init.
		if(maxPotential > 0 && tempPlayer.potential > maxPotential)
		{
			tempPlayer.potential = maxPotential;
		}
		
		tempPlayer.potential = Mathf.Clamp(tempPlayer.potential, 1, Football.maxAttribute);

		tempPlayer.potential_init = tempPlayer.potential;

		// nationality, forename, surname
		s_Country tempCountry = League.findLeague(team.team).country;
		// Nationality follows the country of the league that holds team.team, and the name IDs are
		// drawn from that country's tables; other countries use the ENG tables. Range(1, 71)
		// yields suffixes 1000001 to 1000070.
		if(tempCountry == s_Country.SPAIN)
		{
			tempPlayer.nationality = g_Nationality.ESP;
			tempPlayer.nameFirstID = "S_NameFirst_ESP_" + (1000000 + UnityEngine.Random.Range(1, 71)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_ESP_" + (1000000 + UnityEngine.Random.Range(1, 151)).ToString();
		}
		else if(tempCountry == s_Country.GERMANY)
		{
			tempPlayer.nationality = g_Nationality.GER;
			tempPlayer.nameFirstID = "S_NameFirst_GER_" + (1000000 + UnityEngine.Random.Range(1, 81)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_GER_" + (1000000 + UnityEngine.Random.Range(1, 241)).ToString();
		}
		else if(tempCountry == s_Country.ITALY)
		{
			tempPlayer.nationality = g_Nationality.ITA;
			tempPlayer.nameFirstID = "S_NameFirst_ITA_" + (1000000 + UnityEngine.Random.Range(1, 101)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_ITA_" + (1000000 + UnityEngine.Random.Range(1, 201)).ToString();
		}
		else if(tempCountry == s_Country.FRANCE)
		{
			tempPlayer.nationality = g_Nationality.FRA;
			tempPlayer.nameFirstID = "S_NameFirst_FRA_" + (1000000 + UnityEngine.Random.Range(1, 111)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_FRA_" + (1000000 + UnityEngine.Random.Range(1, 151)).ToString();
		}
		else if(tempCountry == s_Country.USA)
		{
			tempPlayer.nationality = g_Nationality.USA;
			tempPlayer.nameFirstID = "S_NameFirst_USA_" + (1000000 + UnityEngine.Random.Range(1, 81)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_USA_" + (1000000 + UnityEngine.Random.Range(1, 101)).ToString();
		}
		else if(tempCountry == s_Country.CHINA)
		{
			tempPlayer.nationality = g_Nationality.CHN;
			tempPlayer.nameFirstID = "S_NameFirst_CHN_" + (1000000 + UnityEngine.Random.Range(1, 151)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_CHN_" + (1000000 + UnityEngine.Random.Range(1, 201)).ToString();
		}
		else
		{
			tempPlayer.nationality = g_Nationality.ENG;
			tempPlayer.nameFirstID = "S_NameFirst_ENG_" + (1000000 + UnityEngine.Random.Range(1, 86)).ToString();
			tempPlayer.nameSurnameID = "S_NameSurname_ENG_" + (1000000 + UnityEngine.Random.Range(1, 261)).ToString();
		}

		// secondary positions

		if(	pos == Football.Position.GK)
		{
		}
		else if(pos == Football.Position.LB)
		{
			// Secondary positions are rolled separately for each primary position, and goalkeepers
			// get none. Nested rolls run only after the outer roll passes, so a left back gains
			// RWB only if both RandomRoll(40) and RandomRoll(25) pass.
			if(Game_GlobalFunc.RandomRoll(40))
			{
				tempPlayer.positions_secondary.Add(Football.Position.RB);
				if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RWB);
				if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.RM);
			}
			if(Game_GlobalFunc.RandomRoll(40)) tempPlayer.positions_secondary.Add(Football.Position.LWB);
			if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			if(Game_GlobalFunc.RandomRoll(5)) tempPlayer.positions_secondary.Add(Football.Position.DM);
		}
		else if(pos == Football.Position.RB)
		{
			if(Game_GlobalFunc.RandomRoll(40))
			{
				tempPlayer.positions_secondary.Add(Football.Position.LB);
				if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LWB);
				if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			}
			if(Game_GlobalFunc.RandomRoll(40)) tempPlayer.positions_secondary.Add(Football.Position.RWB);
			if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.RM);
			if(Game_GlobalFunc.RandomRoll(5)) tempPlayer.positions_secondary.Add(Football.Position.DM);
		}
		else if(pos == Football.Position.CB)
		{
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LB);
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RB);
			if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.DM);
			if(Game_GlobalFunc.RandomRoll(5)) tempPlayer.positions_secondary.Add(Football.Position.CM);
		}
		else if(pos == Football.Position.LWB)
		{
			if(Game_GlobalFunc.RandomRoll(40))
			{
				tempPlayer.positions_secondary.Add(Football.Position.RWB);
				if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RB);
				if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.RM);
			}
			if(Game_GlobalFunc.RandomRoll(40)) tempPlayer.positions_secondary.Add(Football.Position.LB);
			if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			if(Game_GlobalFunc.RandomRoll(5)) tempPlayer.positions_secondary.Add(Football.Position.DM);
		}
		else if(pos == Football.Position.RWB)
		{
			if(Game_GlobalFunc.RandomRoll(40))
			{
				tempPlayer.positions_secondary.Add(Football.Position.LWB);
				if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LB);
				if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			}
			if(Game_GlobalFunc.RandomRoll(40)) tempPlayer.positions_secondary.Add(Football.Position.RB);
			if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.RM);
			if(Game_GlobalFunc.RandomRoll(5)) tempPlayer.positions_secondary.Add(Football.Position.DM);
		}
		else if(pos == Football.Position.DM)
		{
			if(Game_GlobalFunc.RandomRoll(75))
			{
				tempPlayer.positions_secondary.Add(Football.Position.CM);
				if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.AM);
			}
		}
		else if(pos == Football.Position.CM)
		{
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.DM);
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.AM);
			if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.RM);
		}
		else if(pos == Football.Position.LM)
		{
			if(Game_GlobalFunc.RandomRoll(40))
			{
				tempPlayer.positions_secondary.Add(Football.Position.RM);
				if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.RWB);
				if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.RW);
			}
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LWB);
			if(Game_GlobalFunc.RandomRoll(50)) tempPlayer.positions_secondary.Add(Football.Position.LW);
		}
		else if(pos == Football.Position.RM)
		{
			if(Game_GlobalFunc.RandomRoll(40))
			{
				tempPlayer.positions_secondary.Add(Football.Position.LM);
				if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.LWB);
				if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.LW);
			}
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RWB);
			if(Game_GlobalFunc.RandomRoll(50)) tempPlayer.positions_secondary.Add(Football.Position.RW);
		}
		else if(pos == Football.Position.AM)
		{
			if(Game_GlobalFunc.RandomRoll(75)) tempPlayer.positions_secondary.Add(Football.Position.CM);
			if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.CF);
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LW);
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RW);
		}
		else if(pos == Football.Position.LW)
		{
			if(Game_GlobalFunc.RandomRoll(50))
			{
				tempPlayer.positions_secondary.Add(Football.Position.RW);
				if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RM);
			}
			if(Game_GlobalFunc.RandomRoll(50)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			if(Game_GlobalFunc.RandomRoll(50)) tempPlayer.positions_secondary.Add(Football.Position.AM);
			if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.CF);
		}
		else if(pos == Football.Position.RW)
		{
			if(Game_GlobalFunc.RandomRoll(50))
			{
				tempPlayer.positions_secondary.Add(Football.Position.LW);
				if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LM);
			}
			if(Game_GlobalFunc.RandomRoll(50)) tempPlayer.positions_secondary.Add(Football.Position.RM);
			if(Game_GlobalFunc.RandomRoll(50)) tempPlayer.positions_secondary.Add(Football.Position.AM);
			if(Game_GlobalFunc.RandomRoll(15)) tempPlayer.positions_secondary.Add(Football.Position.CF);
		}
		else if(pos == Football.Position.CF)
		{
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.AM);
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.LW);
			if(Game_GlobalFunc.RandomRoll(25)) tempPlayer.positions_secondary.Add(Football.Position.RW);
			if(Game_GlobalFunc.RandomRoll(10)) tempPlayer.positions_secondary.Add(Football.Position.CM);
		}

		// set attributes
		tempPlayer.setAttributesFromQuality();
		// Recomputing quality from the attributes just set tests them against quality. A mismatch
		// is only logged, because quality is re-derived from attributes at the end anyway.
		if(tempPlayer.quality != tempPlayer.getQuality(false))
		{
			Debug_Log.Out("Team.CreatePlayer: WARNING! ID = " + tempPlayer.ID + ", tempPlayer.quality = " + tempPlayer.quality + ", tempPlayer.getQuality() = " + tempPlayer.getQuality(false) + ", do not match!", 3, null, Debug_Log_Color.ORANGE);
		} // end if

		// generate abilites
		if (abilties)
		{
			float qualityDifference = 0;
			float qualityDifferenceMax = 0;
			int abilityGenerateChance = 0;
			
			// qualityDifferenceMax is the larger of quality and potential above team quality,
			// after qualBoost (and potentialBoost for potential) is taken off. Boosts added for
			// transfers therefore do not also raise the ability odds. Example: quality 14,
			// potential 17, team 15, no boosts gives max(-1, 2) = 2.
			qualityDifference = tempPlayer.quality - team.quality;
			qualityDifference -= qualBoost;
			
			qualityDifferenceMax = qualityDifference;
			
			qualityDifference = tempPlayer.potential - team.quality;
			qualityDifference -= (qualBoost + tempPotentialBoost);
			
			if (qualityDifference > qualityDifferenceMax) qualityDifferenceMax = qualityDifference;

			int num_abilities = 0;
			
			// Range(1, 10000) yields 1–9999, and the first matching band sets the threshold. For a
			// difference of 2 the >= 1 band applies: one ability on 8000 or more, then each of
			// four more rolls adds one on 6000 or more. That allows at most five abilities.
			abilityGenerateChance = UnityEngine.Random.Range(1, 10000);
			
			if (qualityDifferenceMax <= -3 && abilityGenerateChance >= 9500)
			{
				num_abilities = 1;
			}
			else if (qualityDifferenceMax < -1 && abilityGenerateChance >= 9000)
			{
				num_abilities = 1;
			}
			else if (qualityDifferenceMax < 1 && abilityGenerateChance >= 8500)
			{
				num_abilities = 1;
			}
			else if (qualityDifferenceMax >= 1 && abilityGenerateChance >= 8000)
			{
				num_abilities = 1;
			}
			else if (qualityDifferenceMax >= 3 && abilityGenerateChance >= 7500)
			{
				num_abilities = 1;
			}
			
			if (num_abilities >= 1)
			{
				for (int i = 0; i < 4; i++)
				{
					abilityGenerateChance = UnityEngine.Random.Range(1, 10000);
					if (qualityDifferenceMax <= -3 && abilityGenerateChance >= 9500)
					{
						num_abilities += 1;
					}
					else if (qualityDifferenceMax < -1 && abilityGenerateChance >= 9000)
					{
						num_abilities += 1;
					}
					else if (qualityDifferenceMax < 1 && abilityGenerateChance >= 8000)
					{
						num_abilities += 1;
					}
					else if (qualityDifferenceMax >= 1 && abilityGenerateChance >= 6000)
					{
						num_abilities += 1;
					}
					else if (qualityDifferenceMax >= 3 && abilityGenerateChance >= 4000)
					{
						num_abilities += 1;
					}
				}
			}
			
			if (num_abilities >= 1)
			{
				for (int i = 0; i < num_abilities; i++)
				{
					// generateAbility runs once per ability and is given the total count each
					// time.
					tempPlayer.generateAbility(num_abilities);
				}
			}
		}
		// end if abilties
		
		// versatile ability used for secondary_positions
		if(tempPlayer.haveAbility(Football.Special.VERSATILE))
		{
			// VERSATILE adds 3 to 5 more secondary positions that are not already held.
			int amount = UnityEngine.Random.Range(3, 6);
			AddSecondaryPositions(tempPlayer, amount);
		}

		// update all attribs cause of any abilities
		tempPlayer.updateAtrributes(null);

		// assiage quality from attributes
		tempPlayer.quality = tempPlayer.getQuality(false);
		
		// assign value
		tempPlayer.value = tempPlayer.qualityAsValue();

		// Quality and value now reflect the attributes after abilities, so they can differ from
		// the qual argument.
		return tempPlayer;
	}

	/// <summary>
	/// Creates a player for the transfer list, taken from a random team.
	/// </summary>
	/// <returns>The player.</returns>
	/// <param name="weekNum">Week number.</param>
	public static Member CreatePlayer(int weekNum = -1)
	{
		// Builds one transfer-list member modelled on a random club other than the player's own.
		// The club comes from a league chosen near the player's country and division.
		Member tempPlayer = new Member();
		int random = 0;
		Football.Position tempPosition = Football.Position.GK;
		int tempQual = 0;
		bool youth = false;
		League tempLeague = new League();
		int tempCountry = 0;
		Team tempTeam = new Team();
		int qualBoost = 0;

		tempPosition = randomPosition(0);

		// Range(0,100)+1 gives 1–100, so TransferChance_Youth acts as a percentage.
		random = UnityEngine.Random.Range(0, 100) + 1;
		if(random <= Game.game.gameSettings.TransferChance_Youth)
		{
			youth = true;
		}

		tempLeague = League.findLeague(Soccer.teamPlayer.team);
		// The country roll runs from 1 to the number of s_Country values minus 1, skewed towards
		// the country of the player's league.
		tempCountry = Game_GlobalFunc.RandomSkew(1, System.Enum.GetValues(typeof(s_Country)).Length - 1, (int)tempLeague.country, string.Empty, 0);

		// The league number is rolled with a skew towards the player's division. With 50,000,000
		// or more cash, up to three rolls are made, stopping at the first that is numerically at
		// or below the player's division. Otherwise two rolls are made, stopping at one at or
		// below for divisions 1–2 or exactly equal for lower ones. The last roll is used either
		// way.
		if(Game_GlobalFunc.Cash_Get() >= 50000000)
		{
			for(int i = 0; i < 3; i++)
			{
				random = Game_GlobalFunc.RandomSkew(1, League.numLeaguesInCountry(tempLeague.country), tempLeague.league, "Weekly Transfer List League", 1);
				if(random <= tempLeague.league)
				{
					break;
				}
			}
		}
		else
		{
			for(int i = 0; i < 2; i++)
			{
				random = Game_GlobalFunc.RandomSkew(1, League.numLeaguesInCountry(tempLeague.country), tempLeague.league, "Weekly Transfer List League", 1);
				if(tempLeague.league <= 2)
				{
					if(random <= tempLeague.league)
					{
						break;
					}
				}
				else if(random == tempLeague.league)
				{
					break;
				}
			}
		}

		tempLeague = League.getLeague((s_Country)tempCountry, random);

		random = UnityEngine.Random.Range(0, tempLeague.teams.Count);
		tempTeam = tempLeague.teams[random];
		// Re-rolls until the chosen club is not Soccer.teamPlayer.
		while(tempTeam == Soccer.teamPlayer)
		{
			random = UnityEngine.Random.Range(0, tempLeague.teams.Count);
			tempTeam = tempLeague.teams[random];
		}

		if(!youth)
		{
			// Non-youth quality is rolled around the club's quality ±10 percent, youth at 75–90
			// percent. With club quality 20 the bounds are 18 and 22, or 15 and 18.
			tempQual = Game_GlobalFunc.RandomGaussian((int)(tempTeam.quality - tempTeam.quality * 0.1f), (int)(tempTeam.quality + tempTeam.quality * 0.1f), "player based on Team Quality");
		}
		else
		{
			tempQual = Game_GlobalFunc.RandomGaussian((int)(tempTeam.quality - tempTeam.quality * 0.25f), (int)(tempTeam.quality - tempTeam.quality * 0.1f), "player based on Team Quality");
		}

		// qualBoost is 1 in the top division. Above 50,000,000 cash it becomes cash / 50,000,000
		// clamped to 1..3 and replaces that value; 120,000,000 gives 2. It is added to quality and
		// passed on, so CreatePlayer can discount it when rolling abilities.
		if(Soccer.saveData.league <= 1)
		{
			qualBoost = 1;
		}

		if(Game_GlobalFunc.Cash_Get() > 50000000)
		{
			qualBoost = Mathf.Abs(Game_GlobalFunc.Cash_Get() / 50000000);
			qualBoost = Mathf.Clamp(qualBoost, 1, 3);
		}

		tempQual += qualBoost;
		tempQual = Mathf.Clamp(tempQual, 1, 30);

		if(Soccer.saveData.league <= 1)
		{
			// Top-division listings also get a potentialBoost of 0.5, and every listing is flagged
			// transfer-listed.
			tempPlayer = CreatePlayer(tempPosition, tempQual, youth, tempTeam, 0, true, qualBoost, 0.5f, true);
		}
		else
		{
			tempPlayer = CreatePlayer(tempPosition, tempQual, youth, tempTeam, 0, true, qualBoost, 0, true);
		}

		// A passed week number stamps transfer_weekAdded as 0; the default stamps the current save
		// week. Each listing lasts 2 to 4 weeks.
		if(weekNum != -1)
		{
			tempPlayer.transfer_weekAdded = 0;
		}
		else
		{
			tempPlayer.transfer_weekAdded = Soccer.saveData.weekNum;
		}

		tempPlayer.transfer_weeksLeft = UnityEngine.Random.Range(2, 5);

		return tempPlayer;
	}

	/// <summary>
	/// Creates a youth player with a random position.
	/// </summary>
	/// <returns>The player.</returns>
	/// <param name="qual">Qual.</param>
	/// <param name="potentialSameAsQual">If set to <c>true</c> potential is capped at quality and no abilities are generated.</param>
	public static Member CreatePlayer(float qual, bool potentialSameAsQual = true)
	{
		// Uses randomPosition(0), so goalkeepers can come up. Without potentialSameAsQual, the
		// full youth potential and ability rolls of the main CreatePlayer apply.
		Football.Position pos = randomPosition(0);

		if(potentialSameAsQual)
		{
			return CreatePlayer(pos, qual, true, null, qual, false);
		}

		return CreatePlayer(pos, qual, true);
	}

	/// <summary>
	/// Creates an empty placeholder player.
	/// </summary>
	/// <returns>The player.</returns>
	public static Member CreatePlayerNull()
	{
		Member tempPlayer = new Member();

		// Placeholders take IDs counting down from Soccer.saveData.nullID. The dummy flag is what
		// NumberValidPlayers, CheckForDummyPlayers and RemoveDummyPlayers test.
		Soccer.saveData.nullID--;
		tempPlayer.ID = Soccer.saveData.nullID;
		tempPlayer.nameFirstID = "S_NameFirst_NULL";
		tempPlayer.position_primary = Football.Position.NONE;
		tempPlayer.dummy = true;

		return tempPlayer;
	}

	/// <summary>
	/// Creates random primary player position.
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="startPos">Start position.</param>
	public static Football.Position randomPosition(int startPos = 0)
	{
		// Range on ints excludes the top. With N Position values the draw covers startPos to N+2,
		// and the four values from N-1 upwards form a pooled bucket mapped to GK, CB, CM or CF.
		// This makes those four more likely than the rest and keeps the last enum value from being
		// returned as is.
		Football.Position pos = (Football.Position)UnityEngine.Random.Range(startPos, System.Enum.GetValues(typeof(Football.Position)).Length - 1 + 4);
		// 4 is just a hack to weight the "select all" positions
		
		if((int)pos >= System.Enum.GetValues(typeof(Football.Position)).Length - 1) // select all positions
		{
			int random = 0;
			if(startPos == 1) // GK not required
			{
				// With startPos 1 the bucket maps only to CB, CM or CF.
				random = UnityEngine.Random.Range(1, 4);
			}
			else
			{
				random = UnityEngine.Random.Range(0, 4);
			}
			
			if(random <= 0)
			{
				pos = Football.Position.GK;
			}
			else if(random == 1)
			{
				pos = Football.Position.CB;
			}
			else if(random == 2)
			{
				pos = Football.Position.CM;
			}
			else if(random >= 3)
			{
				pos = Football.Position.CF;
			}
		}
		
		return pos;
	}

	public static void PromoteYouth()
	{
		Member tempMember;
		// Adds up to five youths to the player's club, filling towards a squad of 25. With 22
		// members there are 3 open slots, and RandomGaussian(0, 3) decides how many arrive.
		int numPositionsToFill = 25 - Soccer.teamPlayer.squad.Count();
		int numOfYouth = 0;
		int youthChance = 0;
		int tempQual = 0;

		if(numPositionsToFill > 5)
		{
			numPositionsToFill = 5;
		}
		
		numOfYouth = Game_GlobalFunc.RandomGaussian(0, numPositionsToFill);
		
		for(int i = 0; i < numOfYouth; i++)
		{
			// Range(0,4) picks each youth's band: 85–95, 75–85, 65–75 or 55–65 percent of club
			// quality, clamped to 1..30 before the youth is created.
			youthChance = UnityEngine.Random.Range(0, 4);
			if(youthChance <= 0)
			{
				tempQual = Game_GlobalFunc.RandomGaussian((int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.15f), (int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.05f), "player based on Team Quality");
				tempQual = Mathf.Clamp(tempQual, 1, 30);
			}
			else if(youthChance == 1)
			{
				tempQual = Game_GlobalFunc.RandomGaussian((int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.25f), (int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.15f), "player based on Team Quality");
				tempQual = Mathf.Clamp(tempQual, 1, 30);
			}
			else if(youthChance == 2)
			{
				tempQual = Game_GlobalFunc.RandomGaussian((int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.35f), (int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.25f), "player based on Team Quality");
				tempQual = Mathf.Clamp(tempQual, 1, 30);
			}
			else if(youthChance >= 3)
			{
				tempQual = Game_GlobalFunc.RandomGaussian((int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.45f), (int)(Soccer.teamPlayer.quality - Soccer.teamPlayer.quality * 0.35f), "player based on Team Quality");
			}
		
			tempQual = Mathf.Clamp(tempQual, 1, 30);
			
			tempMember = Team.CreatePlayer(tempQual, false);
			
			// The member's season baseline starts at promotion. He joins with the lowest free
			// squad number as a non-sub, and a message is queued for the start-of-season screen.
			tempMember.initQuality_Start();
			
			tempMember.team = Soccer.teamPlayer.team;
			tempMember.squadNum = tempMember.lowestSquadNumAvailable();
			tempMember.subs = false;
			
			Soccer.teamPlayer.squad.Add(tempMember);

			GUI_Manager.gui_Screen_Match_StartSeason_MessageScrollList.AddString(tempMember.getName() + " " + Strings.getString("S_Transfers_Youth"));
		}
	}

	public static void AddSecondaryPositions(Member member, int number)
	{
		// Candidates are every Position value except the last two, minus the primary and existing
		// secondaries. Up to number of them are drawn without repetition, so fewer are added when
		// candidates run out.
		List<Football.Position> list = new List<Football.Position>();
		for(int i = 0; i < System.Enum.GetNames(typeof(Football.Position)).Length - 2; i++)
		{
			list.Add((Football.Position)i);
		}

		// remove primary position from list
		list.Remove(member.position_primary);

		// remove secondary positions from list
		if(member.positions_secondary.Count > 0)
		{
			for(int i = 0; i < member.positions_secondary.Count; i++)
			{
				list.Remove(member.positions_secondary[i]);
			}
		}

		// add secondary positions
		int r;
		for(int i = 0; i < number && list.Count > 0; i++)
		{
			r = UnityEngine.Random.Range(0, list.Count);
			member.positions_secondary.Add(list[r]);
			list.RemoveAt(r);
		}
	}

	/// <summary>
	/// Finds the team using the supplied team name.
	/// </summary>
	/// <returns>The team.</returns>
	/// <param name="team">Team.</param>
	public static Team findTeam(string team, bool getOrigPlayerTeam = false, string from = "")
	{
		// Unless getOrigPlayerTeam is set, the player's club resolves to Soccer.teamPlayer instead
		// of the entry held in a league's list. With it set, the league's own entry is returned. A
		// miss returns null, logged in orange when called from League.updateLeagueData and in red
		// otherwise.
		if(!getOrigPlayerTeam && Soccer.teamPlayer != null && team == Soccer.teamPlayer.team)
		{
			return Soccer.teamPlayer;
		}

		for(int l1 = 0; l1 < Soccer.allLeagues.Count; l1++)
		{
			League tempLeague = Soccer.allLeagues[l1];

			for(int l2 = 0; l2 < tempLeague.teams.Count; l2++)
			{
				Team tempTeam = tempLeague.teams[l2];

				if(tempTeam.team == team)
				{
					return tempTeam;
				}
			}
		}

		if(from == "League.updateLeagueData")
		{
			Debug_Log.Out("Team.findTeam: Unable to find team: " + team, 3, null, Debug_Log_Color.ORANGE);
		}
		else
		{
			Debug_Log.Out("Team.findTeam: Unable to find team: " + team, 3, null, Debug_Log_Color.RED);
		}
		return null;
	}

	public Team getOpposingTeam()
	{
		// Any team that is not Soccer.teamPlayer, even one outside the current match, gets
		// Soccer.teamPlayer back.
		if(this == Soccer.teamPlayer)
		{
			return Soccer.teamOpponent;
		}
		else
		{
			return Soccer.teamPlayer;
		}
	}

	public static League findLeague(string team)
	{
		// Linear search through every league's team list for a matching identifier; absent teams
		// give null and a red log.
		for(int l1 = 0; l1 < Soccer.allLeagues.Count; l1++)
		{
			League tempLeague = Soccer.allLeagues[l1];
			
			for(int l2 = 0; l2 < tempLeague.teams.Count; l2++)
			{
				Team tempTeam = tempLeague.teams[l2];
				
				if(tempTeam.team == team)
				{
					return tempLeague;
				}
			}
		}
		
		Debug_Log.Out("Team.findLeague: Unable to find league for team: " + team, 3, null, Debug_Log_Color.RED);
		return null;
	}
	
	public static int findLeagueNumber(string team)
	{
		// Returns the division number, or 0 when the team is in no league.
		League tempLeague = findLeague(team);
		if (tempLeague != null)
		{
			return tempLeague.league;
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the team's overall squad quality.
	/// </summary>
	/// <param name="matchTeam">If set to <c>true</c> use Match Only squad.</param>
	public void getQuality(bool matchTeam = false)
	{
		// Sets quality rather than returning it. It sums member quality over the chosen positions
		// list, counts empty slots as zero, divides by the slot count and floors. Example: eleven
		// slots with ten members totalling 150 give 150 / 11 = 13.6, stored as 13.
		float tempStrength = 0;
		float tempQuality = 0;
		List<Position> positions;
		if(matchTeam)
		{
			positions = Soccer.positionsList_MatchOnly;
		}
		else
		{
			positions = Soccer.positionsList;
		}
		
		if(positions.Count > 0)
		{
			for(int p = 0; p < positions.Count; p++)
			{
				if(positions[p].member != null)
					tempQuality += positions[p].member.quality;
			}
		}
		
		tempStrength = tempQuality / positions.Count;
		
		quality = Mathf.FloorToInt(tempStrength);
	}
	
	public bool sortSquad(bool matchOnly = false)
	{
		// sort squad by position (position list order), then subs last

		bool hasChanged = false;
		List<Position> positionsList;
		if(!matchOnly)
		{
			positionsList = Soccer.positionsList;
		}
		else
		{
			positionsList = Soccer.positionsList_MatchOnly;
		}
		
		// Members already in the lineup are left out of the rest by reference, not by ID.
		if(positionsList.Count > 0)
		{
			if(screenFirstEleven.Count > 0) screenFirstEleven.Clear();
			for(int i = 0; i < positionsList.Count; i++)
			{
				screenFirstEleven.Add(positionsList[i].member);
			}
		}
		
		if(squad.Count > 0)
		{
			if(screenRestSquad.Count > 0) screenRestSquad.Clear();
			for(int i = 0; i < squad.Count; i++)
			{
				if(!screenFirstEleven.Contains(squad[i]))
				{
					screenRestSquad.Add(squad[i]);
				}
			}
		}

		if(screenRestSquad.Count > 0)
		{
			// The rest are ordered by the lengthways and then across value of their own position.
			// Next, outside a match subs go before non-subs; in a match the unsubbed go before the
			// subbed, and bench before others. Primary position, squad number and ID break any
			// remaining ties.
			screenRestSquad.Sort(delegate(Member x, Member y) {
				// lengthways
				if(x.ID == y.ID && x.ID == 1000000)
				{
					Debug_Log.Out("Team.sortSquad: comparing NULLs...", 3, null, Debug_Log_Color.NONE);
				}
				
				int r;

				r = Position.findPosition(x, matchOnly).lengthways.CompareTo(Position.findPosition(y, matchOnly).lengthways);
				if(r == 0)
				{
					r = Position.findPosition(x, matchOnly).across.CompareTo(Position.findPosition(y, matchOnly).across);
				}
				if(r == 0)
				{
					if(!matchOnly)
					{
						r = y.subs.CompareTo(x.subs);
					}
					else
					{
						if(x.match_Var.subbed || y.match_Var.subbed)
						{
							r = x.match_Var.subbed.CompareTo(y.match_Var.subbed);
						}
						else
						{
							r = y.match_Var.onBench.CompareTo(x.match_Var.onBench);
						}
					}
				}
				if (r == 0)
				{
					r = x.position_primary.CompareTo(y.position_primary);
				}
				if(r == 0)
				{
					r = x.squadNum.CompareTo(y.squadNum);
				}
				if (r == 0)
				{
					r = x.ID.CompareTo(y.ID);
				}
				return r;
			});
		}
		
		// now reconstruct squad list
		
		if(squad.Count > 0) squad.Clear();
		
		if(screenFirstEleven.Count > 0)
		{
			for(int i = 0; i < screenFirstEleven.Count; i++)
			{
				squad.Add(screenFirstEleven[i]);
			}
		}
		
		if(screenRestSquad.Count > 0)
		{
			for(int i = 0; i < screenRestSquad.Count; i++)
			{
				squad.Add(screenRestSquad[i]);
			}
		}
		
		// save members for player list - compare against the previous list

		if(screenFirstEleven.Count != screenFirstEleven_init.Count)
		{
			hasChanged = true;
		}
		else if(screenRestSquad.Count != screenRestSquad_init.Count)
		{
			hasChanged = true;
		}
		else
		{
			if(screenFirstEleven.Count > 0)
			{
				for(int i = 0; i < screenFirstEleven.Count; i++)
				{
					if(screenFirstEleven[i].ID != screenFirstEleven_init[i])
					{
						hasChanged = true;
						break;
					}
				}
			}
			
			if(screenRestSquad.Count > 0)
			{
				for(int i = 0; i < screenRestSquad.Count; i++)
				{
					if(screenRestSquad[i].ID != screenRestSquad_init[i])
					{
						hasChanged = true;
						break;
					}
				}
			}
		}
		
		if(hasChanged)
		{
			// On a change the cached ID lists are rebuilt from the new order, so the next call
			// compares against it.
			if(screenFirstEleven_init.Count > 0) screenFirstEleven_init.Clear();
			if(screenRestSquad_init.Count > 0) screenRestSquad_init.Clear();

			for(int i = 0; i < positionsList.Count; i++)
			{
				screenFirstEleven_init.Add(screenFirstEleven[i].ID);
			}
			
			if(squad.Count > 11)
			{
				for(int i = 11; i < squad.Count; i++)
				{
					screenRestSquad_init.Add(squad[i].ID);
				}
			}

			Debug_Log.Out("Team.sortSquad: squad list has changed!", 3, null, Debug_Log_Color.NONE);
			return true;
		}
		else
		{
			Debug_Log.Out("Team.sortSquad: squad list has not changed", 3, null, Debug_Log_Color.NONE);
		}
		return false;
	}
	
	public void initPlayers()
	{
		// Links each match Player to this team, stores its array index, puts it on the pitch and
		// names its transform by side with a 1-based number. Pitch slots are cleared to NONE until
		// AssignFormation fills them.
		Vector3 tempPos = Vector3.zero;

		for(int i = 0; i < match_Var.players.Length; i++)
		{
			match_Var.players[i].team = this;
			match_Var.players[i].match_Var.pitchPosition.lengthways = Football.Pitch_Length.NONE;
			match_Var.players[i].match_Var.pitchPosition.across = Football.Pitch_Across.NONE;
			match_Var.players[i].match_Var.index = i;
			match_Var.players[i].match_Var.onPitch = true;
			if(match_Var.players[i].team == Soccer.teamPlayer)
				match_Var.players[i].transform.name = "TeamPlayer " + (i + 1);
			else
				match_Var.players[i].transform.name = "TeamOpponent " + (i + 1);

			match_Var.players[i].showPlayer(true);
		}
	}
	
	public void AssignFormation(Football.Formation formation, Football.Pitch_Half half)
	{
		match_Var.pitchHalf = half; // used for choosing proper formation mirrors when assigning pitch positions

		Debug_Log.Out("Team.AssignFormation: Team = " + name + ", formation = " + formation.ToString() + ", half = " + half.ToString(), 2, null, Debug_Log_Color.NONE);

		// The enum loop only confirms that formation is a defined value other than NONE. It then
		// sets lengthways and across slots from the tactic, giving player i slot i of the tactic
		// arrays.
		Football.Formation[] formations = (Football.Formation[])(System.Enum.GetValues(typeof(Football.Formation)));
		for(int i = 0; i < System.Enum.GetNames(typeof(Football.Formation)).Length; i++)
		{
			Football.Formation tempForm = formations[i];
			if(formation == Football.Formation.NONE) break;
			if(formation == tempForm)
			{
				AssignPlayerPositions(formation);
				AssignPlayerPitch(formation);
				break;
			}
		}

		// For the player's club the new slots are written back into Soccer.positionsList and
		// saved.
		if(this == Soccer.teamPlayer)
		{
			updatePlayerMember();
		}
	}
	
	/// <summary>
	/// Assigns the play positions.
	/// </summary>
	/// <param name="formation">Team formation.</param>
	public void AssignPlayerPositions(Football.Formation formation)
	{
		Tactic tempTactic;
		// A formation with no tactic entry leaves every slot unchanged; the same holds in
		// AssignPlayerPitch.
		if(Soccer.tactics.TryGetValue(formation, out tempTactic))
		{
			for(int ai = 0; ai < match_Var.players.Length; ai++)
			{
				// set default positions
				match_Var.players[ai].match_Var.pitchPosition.lengthways = tempTactic.formation_length_default[ai];
			}
		}
	}
	
	/// <summary>
	/// Assigns the play pitch.
	/// </summary>
	/// <param name="formation">Team formation.</param>
	public void AssignPlayerPitch(Football.Formation formation)
	{
		Tactic tempTactic;
		if(Soccer.tactics.TryGetValue(formation, out tempTactic))
		{
			for(int ai = 0; ai < match_Var.players.Length; ai++)
			{
				// set default positions
				match_Var.players[ai].match_Var.pitchPosition.across = tempTactic.formation_across_default[ai];
			}
		}
	}
	
	public static void updatePlayerMember()
	{
		// Copies each match player's pitchPosition into positionsList at the same index, which
		// relies on positionsList having at least as many entries as players. Position.Save runs
		// even when nothing was copied.
		if(Soccer.teamPlayer != null && Soccer.teamPlayer.match_Var.players.Length > 0 && Soccer.positionsList.Count > 0)
		{
			for(int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++)
			{
				Player tempPlayer = Soccer.teamPlayer.match_Var.players[i];

				Soccer.positionsList[i].pitchPosition = tempPlayer.match_Var.pitchPosition;
			}
		}
		
		Position.Save(Position.path);
	}

	/// <summary>
	/// Assigns the member to players.
	/// Creates the MatchOnly members when the match is starting.
	/// </summary>
	public void assignMemberToPlayers(bool matchOnly = false)
	{
		// member data used for the match only

		if(!matchOnly)
		{
			// Outside matchOnly mode the match-only list is rebuilt as new Position entries that
			// share their members with positionsList.
			Soccer.positionsList_MatchOnly = new List<Position>();
			for(int i = 0; i < Soccer.positionsList.Count; i++)
			{
				Position tempPosition = new Position();
				tempPosition.member = Soccer.positionsList[i].member; // reference to member, so allows direct editing through player which will reflect back to original member
				tempPosition.memberID = Soccer.positionsList[i].memberID;
				tempPosition.pitchPosition = Soccer.positionsList[i].pitchPosition; // copy position information
				Soccer.positionsList_MatchOnly.Add(tempPosition);
			}
		}

		if(match_Var.players.Length > 0 && Soccer.positionsList_MatchOnly.Count > 0)
		{
			for(int i = 0; i < match_Var.players.Length; i++)
			{
				Player tempPlayer;
				tempPlayer = match_Var.players[i];

				// Only the player's club maps match players to members, by index. Opponents have
				// no member, so member abilities such as WIDE_BOY are skipped for them.
				if(this == Soccer.teamPlayer)
				{
					tempPlayer.match_Var.member_MatchOnly = Soccer.positionsList_MatchOnly[i].member;
				}
				else
				{
					tempPlayer.match_Var.member_MatchOnly = null;
				}

				tempPlayer.match_Var.inPositionModifier = tempPlayer.getInPositionModifier();

				// Scale is reset first, so an earlier widening never carries over; a WIDE_BOY
				// bonus of 0.15 gives an x scale of 1.15.
				tempPlayer.transform.localScale = Vector3.one;
				if(tempPlayer.match_Var.member_MatchOnly != null && tempPlayer.match_Var.member_MatchOnly.haveAbility(Football.Special.WIDE_BOY))
				{
					float widthScale = 1.0f + tempPlayer.match_Var.member_MatchOnly.getAbilityBonus(Football.Special.WIDE_BOY);
					tempPlayer.transform.localScale = new Vector3(1.0f * widthScale, 1.0f, 1.0f);
				}
			}
		}
	}

	public void assignControlledPlayer()
	{
		// Works on local copies of the side's control fields: the main ones for Soccer.teamPlayer,
		// the _Client ones otherwise. They are written back at the end. The early return for a
		// drag or swipe skips both that write-back and the network sync.
		Player tempPlayerControl;
		float tempPlayerControlTimer;

		if(this == Soccer.teamPlayer)
		{
			tempPlayerControl = Soccer.matchCurrent.playerControl;
			tempPlayerControlTimer = Soccer.matchCurrent.playerControlTimer;
		}
		else
		{
			tempPlayerControl = Soccer.matchCurrent.playerControl_Client;
			tempPlayerControlTimer = Soccer.matchCurrent.playerControlTimer_Client;
		}

		// Control is cleared outside PRACTICE and IN_PROGRESS, when the controlled player has left
		// the pitch, or while a team-mate holds the ball. An incoming pass receiver takes control
		// once the change timer has run out.
		if(Soccer.State != Football.Game_State.PRACTICE && Soccer.State != Football.Game_State.IN_PROGRESS)
 		{
			if(tempPlayerControl != null)
			{
				tempPlayerControl = null;
			}
		}
		else if(tempPlayerControl != null && !tempPlayerControl.match_Var.onPitch)
		{
			tempPlayerControl = null;
		}
		else if(Soccer.matchCurrent.teamInPossession == this && Soccer.matchCurrent.playerInPossession != null)
		{
			// possession, so let player controlled play
			if(tempPlayerControl != null)
			{
				tempPlayerControl = null;
			}
		}
		else if(Soccer.matchCurrent.playerReceivingPass != null && Soccer.matchCurrent.playerReceivingPass.team == this && tempPlayerControl != Soccer.matchCurrent.playerReceivingPass)
		{
			if(Time.fixedTime >= tempPlayerControlTimer)
			{
				tempPlayerControl = Soccer.matchCurrent.playerReceivingPass;
				tempPlayerControlTimer = Time.fixedTime + Game.game.gameSettings.WaitBeforeChangePlayerControlled;
			}
		}
		else if(match_Var.playersByDistance != null && match_Var.playersByDistance[0] != null)
		{
			if(tempPlayerControl != null)
			{
				if(Game_Controls.TestMouseDrag() || Game_GlobalVar.gestureSwipe)
				{
					return;
				}
			}

			// A lower score is better. The base is twice the distance to the ball, with +5 for the
			// last holder when this team has the ball, -5 when going for the ball and +5 in the
			// goalkeeper slot. Players within 20 horizontally also get credit for being behind the
			// ball's travel or closing in, and a penalty for drifting away. Example: 6 from the
			// ball and going for it scores 12 - 5 = 7.
			if(Time.fixedTime >= tempPlayerControlTimer && match_Var.players.Count() > 0)
			{
				suitability = 0;
				tempSuitability = 0;
				bestPlayerSuitability = 0;

				for(int playerIndex = 0; playerIndex < match_Var.players.Count(); playerIndex++)
				{
					Player tempPlayer = match_Var.players[playerIndex];

					tempSuitability = tempPlayer.match_Var.distanceFromBall * 2;
					
					if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && tempPlayer == Soccer.matchCurrent.playersPrevPossession[0] && Soccer.matchCurrent.teamInPossession == this)
					{
						tempSuitability += 5;
					}

					if(tempPlayer.match_Var.goingForBall)
					{
						tempSuitability -= 5;
					}

					if(tempPlayer.match_Var.pitchPosition.lengthways == Football.Pitch_Length.GK)
					{
						tempSuitability += 5;
					}
					
					if(tempPlayer.match_Var.distanceFromBall_Horiz < 20)
					{
						if(Soccer.ball.rigid_body.velocity.z > 0) // ball moving up pitch
						{
							if(tempPlayer.transform.position.z > Soccer.ball.getPos().z) // ball moving up pitch, and player facing too far up pitch, give the player a chance
							{
								tempSuitability -= 0.25f * (tempPlayer.transform.position.z - Soccer.ball.getPos().z);
							}
						}
						
						if(Soccer.ball.rigid_body.velocity.z < 0) // ball moving down pitch
						{
							if(tempPlayer.transform.position.z < Soccer.ball.getPos().z) // ball moving down pitch, and player facing too far down pitch, give the player a chance
							{
								tempSuitability -= 0.25f * (Soccer.ball.getPos().z - tempPlayer.transform.position.z);
							}
						}
						
						if(tempPlayer.match_Var.distanceFromBall_Horiz_prev > tempPlayer.match_Var.distanceFromBall_Horiz)
						{
							tempSuitability -= 1.0f * (tempPlayer.match_Var.distanceFromBall_Horiz_prev - tempPlayer.match_Var.distanceFromBall_Horiz);
						}
						else
						{
							tempSuitability += 1.0f * (tempPlayer.match_Var.distanceFromBall_Horiz - tempPlayer.match_Var.distanceFromBall_Horiz_prev);
						}
					}
					
					if(Soccer.matchCurrent.teamInPossession != this && tempPlayer.match_Var.distanceFromBall_Horiz < 20)
					{
						// Out of possession, players just behind the ball (aheadOfBall from -5 to
						// below 0) get the largest reduction, and those 8 or more ahead are
						// penalized.
						if(tempPlayer.match_Var.aheadOfBall >= -5f && tempPlayer.match_Var.aheadOfBall < 0)
						{
							tempSuitability -= 8;
						}
						else if(tempPlayer.match_Var.aheadOfBall >= -10f && tempPlayer.match_Var.aheadOfBall < 0)
						{
							tempSuitability -= 4;
						}
						else if(tempPlayer.match_Var.aheadOfBall >= -20f && tempPlayer.match_Var.aheadOfBall < 0)
						{
							tempSuitability -= 2;
						}
						else if(tempPlayer.match_Var.aheadOfBall >= 8)
						{
							tempSuitability += 5;
						}
					}

					if(tempPlayer.match_Var.slide || tempPlayer.match_Var.gk_Dive_AttemptMade)
					{
						// Sliding or diving players get +1000, which in practice keeps control off
						// them mid-action.
						tempSuitability += 1000;
					}

					if(tempPlayer.match_Var.onPitch)
					{
						// The previously chosen index is scored into suitability_prev instead of
						// competing, so the best found is always someone else. A switch happens
						// only when that score is at most suitability_prev times
						// ChangePlayerThreshold. Example: previous 10 and threshold 0.8 means a
						// rival needs 8 or less.
						if(bestPlayerSuitability_Prev == playerIndex)
						{
							suitability_prev = tempSuitability;
						}
						else if(suitability == 0 || tempSuitability < suitability)
						{
							suitability = tempSuitability;
							
							bestPlayerSuitability = playerIndex;
						}
					}
				}
				
				if(bestPlayerSuitability_Prev != bestPlayerSuitability && suitability <= suitability_prev * Game.game.gameSettings.ChangePlayerThreshold)
				{
					bestPlayerSuitability_Prev = bestPlayerSuitability;
		
					tempPlayerControl = match_Var.players[bestPlayerSuitability];
					
					tempPlayerControlTimer = Time.fixedTime + Game.game.gameSettings.WaitBeforeChangePlayerControlled;
				}
			}

			// make sure control assigned to someone
			if(tempPlayerControl == null && Time.fixedTime >= tempPlayerControlTimer)
			{
				// If no one ended up in control, the player nearest the ball takes it. This relies
				// on sortPlayerByDistance having filled playersByDistance.
				tempPlayerControl = match_Var.playersByDistance[0];

				tempPlayerControlTimer = Time.fixedTime + Game.game.gameSettings.WaitBeforeChangePlayerControlled;
			}
		}

		if(this == Soccer.teamPlayer)
		{
			Soccer.matchCurrent.playerControl = tempPlayerControl;
			Soccer.matchCurrent.playerControlTimer = tempPlayerControlTimer;
		}
		else
		{
			Soccer.matchCurrent.playerControl_Client = tempPlayerControl;
			Soccer.matchCurrent.playerControlTimer_Client = tempPlayerControlTimer;
		}

		// On the server, array indices of the client-controlled player and of each side's ball
		// holder go through the Network-prefixed setters only when they change, with -1 when that
		// side has no holder.
		if(Soccer.isServer)
		{
			if(Soccer.match_MP != null)
			{
				if(this == Soccer.teamOpponent)
				{
					bool playerFound = false;
					for(int i = 0; i < match_Var.players.Count(); i++)
					{
						if(tempPlayerControl == match_Var.players[i])
						{
							if(Soccer.match_MP.index_player_controlled_client != i)
							{
								Soccer.match_MP.Networkindex_player_controlled_client = i;
							}
						}
						
						if(Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession == match_Var.players[i])
						{
							playerFound = true;
							
							if(Soccer.match_MP.index_player_possession_client != i)
							{
								Soccer.match_MP.Networkindex_player_possession_client = i;
							}
						}
					}
					
					if(!playerFound && Soccer.match_MP.index_player_possession_client != -1)
					{
						Soccer.match_MP.Networkindex_player_possession_client = -1;
					}
				}
				else
				{
					bool playerFound = false;
					for(int i = 0; i < match_Var.players.Count(); i++)
					{
						if(Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession == match_Var.players[i])
						{
							playerFound = true;
							
							if(Soccer.match_MP.index_player_possession_clientOpposition != i)
							{
								Soccer.match_MP.Networkindex_player_possession_clientOpposition = i;
							}
						}
					}
					
					if(!playerFound && Soccer.match_MP.index_player_possession_clientOpposition != -1)
					{
						Soccer.match_MP.Networkindex_player_possession_clientOpposition = -1;
					}
				}
			}
		}
	}
	
	public void sortPlayerByDistance()
	{
		// sort players by distance from ball
		if(match_Var.players != null)
		{
			if(match_Var.players.Length > 0)
			{
				// Copies all eleven into playersByDistance and sorts nearest first. Unlike the
				// forward ordering, off-pitch players stay in.
				System.Array.Copy(match_Var.players, match_Var.playersByDistance, 11);

				System.Array.Sort(match_Var.playersByDistance, sortPlayerByDistance_Compare);
			}
		}
	}
	
	public void sortPlayerByFurthestForward()
	{
		// sort players by furthest forward
		if(match_Var.players != null)
		{
			if(match_Var.players.Length > 0)
			{
				if(match_Var.pitchHalf == Football.Pitch_Half.UP)
				{
					// The eleven are copied into the reusable array and sorted most advanced first
					// for the team's attacking direction. Off-pitch players are then removed from
					// the list, walking backwards so removals do not shift entries still to be
					// checked.
					System.Array.Copy(match_Var.players, sortPlayerByFurthestForward_Array, 11); // much faster than slow List.AddRange
					System.Array.Sort(sortPlayerByFurthestForward_Array, sortPlayerByFurthestForward_Up_Compare);
				}
				else
				{
					System.Array.Copy(match_Var.players, sortPlayerByFurthestForward_Array, 11); // much faster than slow List.AddRange
					System.Array.Sort(sortPlayerByFurthestForward_Array, sortPlayerByFurthestForward_Down_Compare);
				}
			}
		}

		if(sortPlayerByFurthestForward_List.Count > 0) sortPlayerByFurthestForward_List.Clear();
		sortPlayerByFurthestForward_List.AddRange(sortPlayerByFurthestForward_Array);

		// delete not on pitch players
		if(sortPlayerByFurthestForward_List.Count > 0)
		{
			for(int i = sortPlayerByFurthestForward_List.Count - 1; i >= 0; i--)
			{
				if(!sortPlayerByFurthestForward_List[i].match_Var.onPitch)
				{
					sortPlayerByFurthestForward_List.RemoveAt(i);
				}
			}
		}

		match_Var.playersByFurthestForward = sortPlayerByFurthestForward_List;
	}

	public static void resetSpeedAllPlayers(string reason = "")
	{
		// Sets speedCheck_Timer to zero on every match player of both sides, skipping a side that
		// is null.
		if(Soccer.teamPlayer != null && Soccer.teamPlayer.match_Var.players.Length > 0)
		{
			for(int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++)
			{
				Soccer.teamPlayer.match_Var.players[i].match_Var.speedCheck_Timer = 0f;
			}
		}
		
		if(Soccer.teamOpponent != null && Soccer.teamOpponent.match_Var.players.Length > 0)
		{
			for(int i = 0; i < Soccer.teamOpponent.match_Var.players.Length; i++)
			{
				Soccer.teamOpponent.match_Var.players[i].match_Var.speedCheck_Timer = 0;
			}
		}
	}

	public bool checkAllPlayersInOwnHalf()
	{
		// For an UP team any on-pitch player with z above 0 fails the check, and for DOWN any with
		// z below 0. Off-pitch players are ignored, and an empty array counts as true.
		if(match_Var.players.Length > 0)
		{
			for(int i = 0; i < match_Var.players.Length; i++)
			{
				if(match_Var.players[i].match_Var.onPitch)
				{
					if(match_Var.pitchHalf == Football.Pitch_Half.UP)
					{
						if(match_Var.players[i].transform.position.z > 0)
						{
							return false;
						}
					}
					else
					{
						if(match_Var.players[i].transform.position.z < 0)
						{
							return false;
						}
					}
				}
			}
		}
		
		return true;
	}
	
	public void updatePlayerProgress()
	{
		if(squad.Count > 0)
		{
			// Run after a match on each squad member. It adds result-based rating events for those
			// who played 60 minutes (not for simulated matches), records each rated member's
			// appearance, turns match_rating_real into growth or decline, and picks a man of the
			// match.
			Soccer.matchCurrent.manOfMatch = null;
			float man_match_rating = 0;
			bool found_man_match = false;
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];
				
				float tempQual = tempMember.quality;
				float tempChange = 0;
				
				if(!Soccer.matchCurrent.simulated)
				{
					// clean sheet
					if(Soccer.matchCurrent.score_teamOpponent == 0 && tempMember.match_Var.played_60mins)
					{
						tempMember.add_MatchRating(Football.Match_Rating.CLEAN_SHEET);
					}
					
					// extra for player on winning the match
					if(Soccer.matchCurrent.score_teamPlayer > Soccer.matchCurrent.score_teamOpponent && tempMember.match_Var.played_60mins)
					{
						tempMember.add_MatchRating(Football.Match_Rating.MATCH_WIN);
					}
					
					if(Soccer.matchCurrent.score_teamPlayer == Soccer.matchCurrent.score_teamOpponent && tempMember.match_Var.played_60mins)
					{
						tempMember.add_MatchRating(Football.Match_Rating.MATCH_DRAW);
					}
					
					if(Soccer.matchCurrent.score_teamPlayer < Soccer.matchCurrent.score_teamOpponent && tempMember.match_Var.played_60mins)
					{
						tempMember.add_MatchRating(Football.Match_Rating.MATCH_LOSE);
					}
				}
				
				// Only members with a positive match_rating count as having appeared, and
				// average_rating is recomputed over every stored rating.
				if(tempMember.match_Var.match_rating > 0)
				{
					if(!Soccer.matchCurrent.simulated)
					{
						tempMember.update_MatchRating(false);
					}
					else
					{
						tempMember.update_MatchRating(true);
					}
					
					tempMember.appearances++;

					tempMember.matchRatings.Add(tempMember.match_Var.match_rating);
					tempMember.average_rating = (float)tempMember.matchRatings.Average();
				}

				if(tempMember.match_Var.match_rating > 0)
				{
					// Change is measured from 6 below peak age and from 7 at or after it, then
					// divided by League.NumberOfWeeks. With 40 weeks, an 8.0 before peak gives
					// 0.05, the same rating at peak 0.025, and 5.0 at any age -0.025. Ratings from
					// 6 to 7 at or after peak give nothing.
					float ageModifier = 1;
					if(tempMember.ageYears < tempMember.age_peak && tempMember.match_Var.match_rating_real > 6)
					{
						tempChange = (tempMember.match_Var.match_rating_real - 6) / League.NumberOfWeeks();
					}
					else if(tempMember.match_Var.match_rating_real > 7)
					{
						tempChange = (tempMember.match_Var.match_rating_real - 7) / League.NumberOfWeeks();
					}
					else if(tempMember.match_Var.match_rating_real < 6)
					{
						tempChange = (tempMember.match_Var.match_rating_real - 6) / League.NumberOfWeeks();
					}

					if(tempChange > 1)
					{
						Debug_Log.Out("Team.updatePlayerProgress: Warning!!! tempChange is too high! name = " + tempMember.getName() + ", tempChange = " + tempChange + ", match_rating = " + tempMember.match_Var.match_rating + ", match_rating_real = " + tempMember.match_Var.match_rating_real + ", num weeks = " + League.NumberOfWeeks(), 4, null, Debug_Log_Color.RED);
					}

					// Only gains are scaled by ProgressModifier and the modifier for the member's
					// age stage. Under 60 minutes, both gains and losses are scaled by
					// PotentialSubModifier.
					if(tempChange > 0)
					{
						tempChange *= Game.game.gameSettings.ProgressModifier;

						if(tempMember.ageYears < tempMember.age_mature)
							ageModifier = Game.game.gameSettings.PotentialYouthModifier;
						else if(tempMember.ageYears < tempMember.age_peak)
							ageModifier = Game.game.gameSettings.PotentialPeakModifier;
						else if(tempMember.ageYears < tempMember.age_decline)
							ageModifier = Game.game.gameSettings.PotentialMatureModifier;
						else if(tempMember.ageYears >= tempMember.age_decline)
							ageModifier = Game.game.gameSettings.PotentialOtherModifier;

						tempChange *= ageModifier;
					}

					if(!tempMember.match_Var.played_60mins) // for players who got a game less than 60 mins
					{
						tempChange *= Game.game.gameSettings.PotentialSubModifier;
					}

					// Gains apply only while quality is below potential. The gain is first tried
					// on the member_Copy scratch member. If it would overshoot potential, it is
					// scaled by the share that just reaches it. Example: quality 14, potential
					// 14.5, trial result 15 gives ratio 0.5 / 1, so half the gain is applied.
					if(tempChange > 0 && tempMember.quality < tempMember.potential)
					{
						float before = 0;
						float after = 0;
						float change = 0;

						before = tempMember.value;

						copyMemberQuality(tempMember);
						improvePlayer(member_Copy, tempChange, true);
						member_Copy.updateAtrributes();

						after = member_Copy.getQuality(false);
						change = after -tempQual;

						// handle reaching max potential
						if(after > tempMember.potential)
						{
							float tempRatio = 0;
							float tempDesiredChange = 0;
							
							tempRatio = (tempMember.potential - tempQual) / change;
							tempDesiredChange = tempRatio * tempChange;
							
							Debug_Log.Out("Team.updatePlayerProgress: Reached Max Potential Member = " + tempMember.getName() + ", tempDesiredRatio = " + tempRatio + ", tempDesiredChange = " + tempDesiredChange + ", member_Copy.quality = " + after + ", tempMember.potential = " + tempMember.potential, 3, null, Debug_Log_Color.YELLOW);
							
							// This second trial only refreshes change for the log; the real member
							// then takes the scaled gain.
							copyMemberQuality(tempMember);
							improvePlayer(member_Copy, tempDesiredChange, true);
							member_Copy.updateAtrributes();

							after = member_Copy.getQuality(false);
							change = after -tempQual;
							
							improvePlayer(tempMember, tempDesiredChange);
						}
						else
						{
							improvePlayer(tempMember, tempChange);
						}

						tempMember.updateAtrributes();
						after = tempMember.getQuality(false);

						// Quality and value are re-derived from the updated attributes, so they
						// track what improvePlayer actually changed.
						tempMember.quality = after;
						tempMember.value = tempMember.qualityAsValue();

						Debug_Log.Out("Team.updatePlayerProgress: Member = " + tempMember.getName() + ", Change = " + tempChange + ", new qual = " + after + ", change qual = " + change + ", total change qual(from start of season) = " + (after - tempMember.quality_start) + ", change in value = " + (tempMember.value - before), 3, null, Debug_Log_Color.GREEN);
					}
					else if(tempChange < 0)
					{
						// Losses go straight to the real member with no trial and no floor shown
						// here, after which quality and value are re-derived.
						worsenPlayer(tempMember, tempChange);
						Debug_Log.Out("Team.updatePlayerProgress: Member = " + tempMember.getName() + ", Change = " + tempChange + ", qual = " + tempMember.quality + ", num weeks = " + League.NumberOfWeeks() + ", pot = " + tempMember.potential + ", rating = " + tempMember.match_Var.match_rating_real + ", age modifier = " + ageModifier, 3, null, Debug_Log_Color.ORANGE);
						
						tempMember.updateAtrributes();
						tempMember.quality = tempMember.getQuality(false);
						float beforeQual = tempMember.value;
						tempMember.value = tempMember.qualityAsValue();
						
						float quality_change = tempMember.quality - tempQual;
						
						if(quality_change != 0)
						{
							Debug_Log.Out("Team.updatePlayerProgress: Member = " + tempMember.getName() + ", Change = " + tempChange + ", new qual = " + tempMember.quality + ", change qual = " + quality_change + ", total change qual(from start of season) = " + (tempMember.quality - tempMember.quality_start) + ", change in value = " + (tempMember.value - beforeQual), 3, null, Debug_Log_Color.LIME);
						}
					}
				}

				// The highest match_rating_real becomes the candidate, and a tie keeps the member
				// earlier in the squad.
				if(tempMember.match_Var.match_rating_real > man_match_rating)
				{
					man_match_rating = tempMember.match_Var.match_rating_real;

					Soccer.matchCurrent.manOfMatch = tempMember;
				}
					
				squad[i] = tempMember;
			}

			if(Soccer.matchCurrent != null)
			{
				// A win always awards the candidate and a loss never does. A draw awards when the
				// best rating exceeds 7.5, otherwise on Range(0,100) >= 50, an even chance. An
				// award increments the member's count.
				if(Soccer.matchCurrent.score_teamPlayer > Soccer.matchCurrent.score_teamOpponent)
				{
					found_man_match = true;
				}
				else if(Soccer.matchCurrent.score_teamPlayer < Soccer.matchCurrent.score_teamOpponent)
				{
					found_man_match = false;
				}
				else
				{
					if(man_match_rating > 7.5f)
					{
						found_man_match = true;
					}
					else
					{
						if(UnityEngine.Random.Range(0, 100) >= 50)
						{
							found_man_match = true;
						}
						else
						{
							found_man_match = false;
						}
					}
				}
			}

			if(!found_man_match)
			{
				Soccer.matchCurrent.manOfMatch = null;
			}
			else if(found_man_match && Soccer.matchCurrent.manOfMatch != null)
			{
				Soccer.matchCurrent.manOfMatch.manOfMatch++;
			}
		}
	}
	
	/// <summary>
	/// Spreads tempChange over the eight real attributes in proportion to how many rating events
	/// point at each. isDummy only silences logging during trial runs on member_Copy.
	/// </summary>
	public void improvePlayer(Member tempMember, float tempChange, bool isDummy = false)
	{
		if(tempMember.match_Var.matchRatingList.Count > 0)
		{
			int count_total = 0;
			int count_GK = 0;
			int count_TK = 0;
			int count_PS = 0;
			int count_SHT = 0;
			int count_STR = 0;
			int count_DRB = 0;
			int count_SKL = 0;
			int count_SPD = 0;
			
			for(int i = 0; i < tempMember.match_Var.matchRatingList.Count; i++)
			{
				Football.Match_Rating tempStat = tempMember.match_Var.matchRatingList[i];
				
				// SAVE credits goalkeeping. CLEAN_SHEET credits goalkeeping for a GK and tackling
				// for defenders and midfielders other than AM. TACKLE and TACKLE_AVOIDED each
				// count towards two attributes and add two to the total.
				if(tempStat == Football.Match_Rating.SAVE)
				{
					count_GK++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.CLEAN_SHEET)
				{
					if(tempMember.position_primary == Football.Position.GK)
					{
						count_GK++;
						count_total++;
					}
					if(tempMember.position_primary == Football.Position.CB ||
					   tempMember.position_primary == Football.Position.LB ||
					   tempMember.position_primary == Football.Position.LWB ||
					   tempMember.position_primary == Football.Position.RB ||
					   tempMember.position_primary == Football.Position.RWB ||
					   tempMember.position_primary == Football.Position.DM ||
					   tempMember.position_primary == Football.Position.CM ||
					   tempMember.position_primary == Football.Position.LM ||
					   tempMember.position_primary == Football.Position.RM)
					{
						count_TK++;
						count_total++;
					}
				}
				if(tempStat == Football.Match_Rating.TACKLE)
				{
					count_TK++;
					count_total++;
					
					count_STR++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.PASS)
				{
					count_PS++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.THROUGH_BALL)
				{
					count_PS++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.SHOT)
				{
					count_SHT++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.GOAL)
				{
					count_SHT++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.ASSIST)
				{
					count_SKL++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.TACKLE_AVOIDED)
				{
					count_SKL++;
					count_total++;
					
					count_STR++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.DRIBBLE)
				{
					count_DRB++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.SPEED)
				{
					count_SPD++;
					count_total++;
				}
			}
			
			if(count_total > 0)
			{
				// Speed events count half, rounded down, and the total drops by the amount
				// removed. Example: 3 PASS, 1 TACKLE and 2 SPEED give PS 3, TK 1, STR 1, SPD 2,
				// total 7; speed becomes 1 and the total 6. A change of 0.06 then adds 0.03 to
				// passing and 0.01 each to tackling, strength and speed.
				count_SPD = (int)Mathf.Floor(count_SPD * 0.5f);
				count_total -= count_SPD;

				if(!isDummy)
				{
					Debug_Log.Out("Team.improvePlayer: name = " + tempMember.getName() + ", total_count = " + count_total + ", count_GK =  " + count_GK + ", count_TK = " + count_TK + ", count_PS = "  + count_PS + ", count_SHT = , count_STR = " + count_STR + ", count_DRB = " + count_DRB + ", count_SKL = " + count_SKL + ", count_SPD = " + count_SPD, 3, null, Debug_Log_Color.NONE);
				}

				if(!isDummy)
				{
					Debug_Log.Out("Team.improvePlayer: Member (BEFORE) = " + tempMember.getName() + ", GK = " + tempMember.goalkeeping_real +
					              ", TK = " + tempMember.tackling_real + ", PS = " + tempMember.passing_real + ", SHT = " + tempMember.shooting_real +
					              ", STR = " + tempMember.strength_real + ", DB = " + tempMember.dribbling_real + ", SK = " + tempMember.skill_real +
					              ", SPD = " + tempMember.speed_real, 3, null, Debug_Log_Color.LIME);
				}

				tempMember.goalkeeping_real += tempChange * ((float)count_GK / (float)count_total);
				tempMember.tackling_real 	+= tempChange * ((float)count_TK / (float)count_total);
				tempMember.passing_real 	+= tempChange * ((float)count_PS / (float)count_total);
				tempMember.shooting_real 	+= tempChange * ((float)count_SHT / (float)count_total);
				tempMember.strength_real 	+= tempChange * ((float)count_STR / (float)count_total);
				tempMember.dribbling_real 	+= tempChange * ((float)count_DRB / (float)count_total);
				tempMember.skill_real 		+= tempChange * ((float)count_SKL / (float)count_total);
				tempMember.speed_real 		+= tempChange * ((float)count_SPD / (float)count_total);

				if(!isDummy)
				{
					Debug_Log.Out("Team.improvePlayer: Member (AFTER) = " + tempMember.getName() + ", GK = " + tempMember.goalkeeping_real +
					              ", TK = " + tempMember.tackling_real + ", PS = " + tempMember.passing_real + ", SHT = " + tempMember.shooting_real +
					              ", STR = " + tempMember.strength_real + ", DB = " + tempMember.dribbling_real + ", SK = " + tempMember.skill_real +
					              ", SPD = " + tempMember.speed_real, 3, null, Debug_Log_Color.LIME);
				}
			}
		}
		else
		{
			// With no rating events at all, the change is split evenly, an eighth to each
			// attribute. When events exist but none match, nothing changes.
			tempMember.goalkeeping_real += tempChange * 0.125f;
			tempMember.tackling_real += tempChange * 0.125f;
			tempMember.passing_real += tempChange * 0.125f;
			tempMember.shooting_real += tempChange * 0.125f;
			tempMember.strength_real += tempChange * 0.125f;
			tempMember.dribbling_real += tempChange * 0.125f;
			tempMember.skill_real += tempChange * 0.125f;
			tempMember.speed_real += tempChange * 0.125f;
		}
	}

	public void worsenPlayer(Member tempMember, float tempChange)
	{
		// The same proportional split for a negative tempChange, driven by mistake events without
		// halving speed. LOST_POSSESSION weighs on passing, shooting, skill and dribbling at once.
		if(tempMember.match_Var.matchRatingList.Count > 0)
		{
			int count_total = 0;
			int count_GK = 0;
			int count_TK = 0;
			int count_PS = 0;
			int count_SHT = 0;
			int count_STR = 0;
			int count_DRB = 0;
			int count_SKL = 0;
			int count_SPD = 0;
			
			for(int i = 0; i < tempMember.match_Var.matchRatingList.Count; i++)
			{
				Football.Match_Rating tempStat = tempMember.match_Var.matchRatingList[i];
				if(tempStat == Football.Match_Rating.GOAL_CONCEDED)
				{
					count_GK++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.TACKLE_MISSED)
				{
					count_TK++;
					count_total++;
					
					count_STR++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.MIS_PASS)
				{
					count_PS++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.LOST_POSSESSION)
				{
					count_PS++;
					count_total++;
					
					count_SHT++;
					count_total++;
					
					count_SKL++;
					count_total++;
					
					count_DRB++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.LOST_CONTROL)
				{
					count_SKL++;
					count_total++;
					
					count_DRB++;
					count_total++;
				}
				if(tempStat == Football.Match_Rating.LAZY || tempStat == Football.Match_Rating.LAZY_TOO_MUCH_SPRINT)
				{
					count_SPD++;
					count_total++;
				}
			}

			if(count_total > 0)
			{
				tempMember.goalkeeping_real	+= tempChange * ((float)count_GK / (float)count_total);
				tempMember.tackling_real 	+= tempChange * ((float)count_TK / (float)count_total);
				tempMember.passing_real 	+= tempChange * ((float)count_PS / (float)count_total);
				tempMember.shooting_real 	+= tempChange * ((float)count_SHT / (float)count_total);
				tempMember.strength_real 	+= tempChange * ((float)count_STR / (float)count_total);
				tempMember.dribbling_real 	+= tempChange * ((float)count_DRB / (float)count_total);
				tempMember.skill_real 		+= tempChange * ((float)count_SKL / (float)count_total);
				tempMember.speed_real 		+= tempChange * ((float)count_SPD / (float)count_total);
			}
		}
		else
		{
			tempMember.goalkeeping_real += tempChange * 0.125f;
			tempMember.tackling_real += tempChange * 0.125f;
			tempMember.passing_real += tempChange * 0.125f;
			tempMember.shooting_real += tempChange * 0.125f;
			tempMember.strength_real += tempChange * 0.125f;
			tempMember.dribbling_real += tempChange * 0.125f;
			tempMember.skill_real += tempChange * 0.125f;
			tempMember.speed_real += tempChange * 0.125f;
		}
	}
	
	public void copyMemberQuality(Member tempMember)
	{
		// Loads the static scratch member with tempMember's rating events, specials, primary
		// position, name IDs and real attributes, so a trial there leaves the real member alone.
		// The scratch member is shared by every Team and overwritten on each call.
		if(member_Copy.match_Var.matchRatingList == null)
		{
			member_Copy.match_Var.matchRatingList = new List<Football.Match_Rating>();
		}
		else if(member_Copy.match_Var.matchRatingList.Count > 0)
		{
			member_Copy.match_Var.matchRatingList.Clear();
		}

		if(tempMember.match_Var.matchRatingList.Count > 0)
		{
			for (int iter = 0; iter < tempMember.match_Var.matchRatingList.Count; iter++)
			{
				member_Copy.match_Var.matchRatingList.Add(tempMember.match_Var.matchRatingList[iter]);
			}
		}

		member_Copy.special_01 = tempMember.special_01;
		member_Copy.special_02 = tempMember.special_02;
		member_Copy.special_03 = tempMember.special_03;
		member_Copy.special_04 = tempMember.special_04;
		member_Copy.special_05 = tempMember.special_05;

		member_Copy.position_primary = tempMember.position_primary;

		member_Copy.nameFirstID = tempMember.nameFirstID;
		member_Copy.nameMiddleID = tempMember.nameMiddleID;
		member_Copy.nameSurnameID = tempMember.nameSurnameID;
		member_Copy.nameNicknameID = tempMember.nameNicknameID;

		member_Copy.goalkeeping_real = tempMember.goalkeeping_real;
		member_Copy.tackling_real = tempMember.tackling_real;
		member_Copy.passing_real = tempMember.passing_real;
		member_Copy.shooting_real = tempMember.shooting_real;
		member_Copy.strength_real = tempMember.strength_real;
		member_Copy.dribbling_real = tempMember.dribbling_real;
		member_Copy.skill_real = tempMember.skill_real;
		member_Copy.speed_real = tempMember.speed_real;
	}
	
	public void updatePlayerAge(bool makeRetirements = false)
	{
		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];
				
				// Dummies are skipped. ageYears is refreshed from dob for everyone else; with
				// makeRetirements, anyone at or past age_retire is announced and removed through
				// Transfers.playerRemove.
				if(!tempMember.dummy)
				{
					if(makeRetirements)
					{
						tempMember.ageYears = Game_GlobalFunc.calcAge(tempMember.dob);

						// Retired members are removed, and the index steps back so the member now in
						// their place is checked too. Others just have their age refreshed.
						if(tempMember.ageYears >= tempMember.age_retire)
						{
							GUI_Manager.gui_Screen_Match_StartSeason_MessageScrollList.AddString(tempMember.getName() + " " + Strings.getString("S_Transfers_Retire") + " " + tempMember.ageYears);
							Transfers.playerRemove(tempMember);
							i--;
							continue;
						}
					}
					else
					{
						tempMember.ageYears = Game_GlobalFunc.calcAge(tempMember.dob);
					}
				}
			}
		}
	}
	
	public void initQualityStart()
	{
		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];
				
				// Applies each member's own start-of-season baseline; initWagesStart and
				// initSeasonStats do the same for wages and stats.
				tempMember.initQuality_Start();
			}
		}
	}
	
	public void initWagesStart()
	{
		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];

				tempMember.initWage_Start();
			}
		}
	}

	public void initSeasonStats()
	{
		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];
				
				tempMember.initStats_Start();
			}
		}
	}

	public void initPlayersForMatch()
	{
		if( squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];
				
				tempMember.match_Var.match_rating_init = 0;
				tempMember.match_Var.match_rating = 0;
				tempMember.match_Var.match_rating_real = 0;
				// Each member gets a new event list, so events from the previous match cannot
				// reach improvePlayer or worsenPlayer. Bench status starts from the subs flag.
				tempMember.match_Var.matchRatingList = new List<Football.Match_Rating>();
				tempMember.match_Var.match_rating_total = 0;
				tempMember.match_Var.time_played = 0;
				tempMember.match_Var.played_60mins = false;
				tempMember.match_Var.onBench = tempMember.subs;
				tempMember.match_Var.subbed = false;
				tempMember.match_Var.time_started = -1;

				tempMember.match_Var.abilityMorale = null;
				tempMember.match_Var.underSpecialAffectingAllAttributes = false;
				tempMember.match_Var.specialAbility_Receiver_Bonus = 0;
			}
		}
	}

	public void WeeklyCash()
	{
		int wage = 0;
		// Wages are charged every week. Home games also add gate receipts of quality times a
		// per-division rate, spread over half the season's weeks. Example: division 3, quality 12
		// and 38 weeks give 12 × 250,000 / 19 = 157,894 after integer division. Divisions 5 and
		// below use 3,500.
		int numWeeks = League.NumberOfWeeks() / 2;
		int gateReceipts = 0;
				
		wage = Soccer.teamPlayer.WeeklyWage();
		Soccer.saveData.weekly_Costs += wage;
		Game_GlobalFunc.Cash(-wage, "Wages", false);
				
		if(Soccer.matchCurrent.homeTeam == Soccer.teamPlayer)
		{
			int league = Team.findLeagueNumber(Soccer.teamPlayer.team);
			if(league >= 5)
			{
				gateReceipts = quality * 3500;
			}
			else if(league == 4)
			{
				gateReceipts = quality * 50000;
			}
			else if(league == 3)
			{
				gateReceipts = quality * 250000;
			}
			else if(league == 2)
			{
				gateReceipts = quality * 1000000;
			}
			else if(league == 1)
			{
				gateReceipts = quality * 3000000;
			}

			gateReceipts /= numWeeks;
		
			Soccer.saveData.weekly_Income += gateReceipts;
			Game_GlobalFunc.Cash(gateReceipts, "Gate Receipts", false);
		}
		else
		{
			gateReceipts = 0;
		}
				
		Debug_Log.Out("Team.WeeklyCash: numWeeks = " + numWeeks + ", cash = " + Game_GlobalFunc.convertToCurrency(Game_GlobalFunc.Cash_Get(), false, true) + ", total wage = " + Game_GlobalFunc.convertToCurrency(wage, false, true) + ", total gateReceipts = " + Game_GlobalFunc.convertToCurrency(gateReceipts, false, true), 3);
	}
	
	public int WeeklyWage()
	{
		// Sums the wage field over Soccer.teamPlayer's squad.
		int wage = 0;
		if(Soccer.teamPlayer.squad.Count > 0)
		{
			for(int i = 0; i < Soccer.teamPlayer.squad.Count; i++)
			{
				Member tempMember = Soccer.teamPlayer.squad[i];
		
				wage += tempMember.wage;
			}
		}
		return wage;
	}
	
	public float GoldenballBonus()
	{
		// Starts at 1 and adds, for each GOLDENBALLS member who played, that ability's bonus
		// weighted by the share of 90 minutes played, capped at one full match. Example: 45
		// minutes with a bonus of 0.2 gives 1 + 0.5 × 0.2 = 1.1.
		float goldenballBonus = 1.0f;
		
		if(squad.Count > 0)
		{
			float percentage = 0;

			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];

				if(tempMember.haveAbility(Football.Special.GOLDENBALLS) && tempMember.match_Var.time_played > 0)
				{
					percentage = tempMember.match_Var.time_played / 90.0f;
					percentage = Mathf.Clamp(percentage, 0f, 1f);
						
					goldenballBonus += percentage * tempMember.getAbilityBonus(Football.Special.GOLDENBALLS);
				}
			}
		}
		
		return goldenballBonus;
	}
	
	public int AddMatchBonus(int bonus, string reason = "", bool addDuringMatchOnly = true, float multiplier = 1.0f)
	{
		int dCash = 0;

		// Outside IN_PROGRESS it returns 0 and records nothing, unless addDuringMatchOnly is
		// false.
		if(Soccer.State != Football.Game_State.IN_PROGRESS && addDuringMatchOnly)
		{
			return dCash;
		}
		else
		{
			// The bonus is scaled by the player's club GoldenballBonus, the current league's
			// LeagueCombo and multiplier, then truncated, and kept at least 1 in the bonus's sign.
			// Example: 100 × 1.1 × 1.5 = 165, while 1 × 0.5 truncates to 0 and becomes 1. Raw and
			// adjusted totals are both accumulated.
			dCash = (int)(bonus * Soccer.teamPlayer.GoldenballBonus() * Soccer.currentLeague.LeagueCombo() * multiplier);
			
			if(bonus > 0 && dCash <= 0)
			{
				dCash = 1;
			}
			else if(bonus < 0 && dCash >= 0)
			{
				dCash = -1;
			}
		}
		
		match_Var.bonus_notAdjusted += bonus;
		match_Var.bonus += dCash;
		
		return dCash;
	}

	public int NumberValidPlayers()
	{
		// Counts members that are not dummy placeholders.
		int tempNum = 0;

		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				if(!squad[i].dummy)
				{
					tempNum++;
				}
			}
		}

		return tempNum;
	}

	public bool CheckForDummyPlayers()
	{
		// Looks only at the first eleven entries, the lineup once sortSquad has run. The squad
		// must hold at least eleven entries whenever it is non-empty.
		if(squad.Count > 0)
		{
			for(int i = 0; i < 11; i++)
			{
				if(squad[i].dummy)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void RemoveDummyPlayers(bool removeFromSubsBench = true)
	{
		if(squad.Count > 0)
		{
			// Dummies in the first eleven are always kept. The rest are removed from index 11
			// onward, or only from index 17 onward when removeFromSubsBench is false, so squad
			// numbers 12 to 17 keep placeholders. Walking backwards keeps indices valid while
			// removing.
			if(removeFromSubsBench)
			{
				for(int i = squad.Count - 1; i > 10; i--)
				{
					if(squad[i].dummy)
					{
						squad.RemoveAt(i);
					}
				}
			}
			else
			{
				for(int i = squad.Count - 1; i > 16; i--)
				{
					if(squad[i].dummy)
					{
						squad.RemoveAt(i);
					}
				}
			}
		}
	}

	public int NumberSubs()
	{
		// Counts members flagged as subs; NumberReserves below counts those whose isReservePlayer
		// returns true.
		int tempNum = 0;
		
		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				if(squad[i].subs)
				{
					tempNum++;
				}
			}
		}
		
		return tempNum;
	}

	public int NumberReserves()
	{
		int tempNum = 0;
		
		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				if(squad[i].isReservePlayer())
				{
					tempNum++;
				}
			}
		}
		
		return tempNum;
	}

	/// <summary>
	/// Numbers the on pitch players.
	/// </summary>
	/// <returns>The on pitch players.</returns>
	public int NumberOnPitchPlayers()
	{
		int tempNum = 0;
		
		// Counts match players still on the pitch, which falls as players are sent off or subbed
		// out.
		for(int i = 0; i < match_Var.players.Length; i++)
		{
			if(match_Var.players[i].match_Var.onPitch)
			{
				tempNum++;
			}
		}
		
		return tempNum;
	}

	public float AverageAgeOfPlayersWhoPlayed()
	{
		// Mean ageYears over members with time_played above 0, or 0 when nobody played.
		float temp = 0;
		float tempRaw = 0;
		float counter = 0;

		if(squad.Count > 0)
		{
			for(int i = 0; i < squad.Count; i++)
			{
				Member tempMember = squad[i];
				
				if(tempMember.match_Var.time_played > 0)
				{
					tempRaw += tempMember.ageYears;
					counter++;
				}
			}
		}
		if(counter > 0)
		{
			temp = tempRaw / counter;
		}
		
		return temp;
	}

	/// <summary>
	/// Switches the player meshes between the high and low materials.
	/// </summary>
	/// <param name="draw">If set to <c>true</c> draw.</param>
	public static void DrawShortsBoots(bool draw = true)
	{
		// Covers both static player arrays regardless of which Team objects are bound to them,
		// skipping empty slots and players without a mesh.
		if(TeamPlayer_list != null && TeamPlayer_list.Length > 0)
		{
			for(int i = 0; i < TeamPlayer_list.Length; i++)
			{
				if(draw)
				{
					if(TeamPlayer_list[i] != null && TeamPlayer_list[i].mesh != null)
					{
						TeamPlayer_list[i].mesh.materials = TeamPlayer_list[i].materials_high;
					}
				}
				else
				{
					if(TeamPlayer_list[i] != null && TeamPlayer_list[i].mesh != null)
					{
						TeamPlayer_list[i].mesh.materials = TeamPlayer_list[i].materials_low;
					}
				}
			}
		}

		if(TeamOpponent_list != null && TeamOpponent_list.Length > 0)
		{
			for(int i = 0; i < TeamOpponent_list.Length; i++)
			{
				if(draw)
				{
					if(TeamOpponent_list[i] != null && TeamOpponent_list[i].mesh != null)
					{
						TeamOpponent_list[i].mesh.materials = TeamOpponent_list[i].materials_high;
					}
				}
				else
				{
					if(TeamOpponent_list[i] != null && TeamOpponent_list[i].mesh != null)
					{
						TeamOpponent_list[i].mesh.materials = TeamOpponent_list[i].materials_low;
					}
				}
			}
		}
	}
}
