/*
 * Holds the shared football vocabulary of the game: enums for game flow, match types, positions,
 * player states, formations, qualities, specials, morale and rating events. It also holds static
 * pitch geometry and helpers that turn player data into localized text through Strings.getString
 * keys. The string helpers walk if/else chains and return an empty string when no branch matches.
 * getPositionInFormation reads the active formation from Soccer.tactics and Soccer.saveData.
 * keepInPitchBounds clamps world positions to the half extents of pitchBounds.
 */
using UnityEngine;
using System;

public class Football {

	// ENUMS //

	// KICK OFF //
	public enum KickOff_State {
		NONE,
		GOAL_PLAYER,
		GOAL_OPPPONENT,
		FIRST_HALF,
		SECOND_HALF,
		EXTRA_TIME_FIRST_HALF,
		EXTRA_TIME_SECOND_HALF,
		PENALTIES
	};

	// MATCH TYPES //
	public enum Match_Type {
		NONE,
		DEFAULT,
		EXTRA_TIME,
		PENALTIES,
		FRIENDLY,
		PRACTICE_UNOPPOSED,
		PRACTICE_OPPOSED,
		PRACTICE_PENALTIES,
		PRACTICE_TACKLING,
		CUP,
		EUPOPE,
		DEBUG_SAVES,
		DEBUG_OPPOSITION
	};

	// CLUB NAMES //
	public enum ClubName_PrefixSuffix {
		NONE,
		FBC_,
		FOOTY_CLUB_,
		FOOTY_BALL_CLUB_,
		FOOTYBALL_CLUB_,
		_FBC,
		_FOOTY_CLUB,
		_FOOTY_BALL_CLUB,
		_FOOTYBALL_CLUB,
		PPC_,
		PP_,
		PASSPASS_,
		_PASSPASS_CLUB,
		_PPC
	};

	// DEAD BALLS //
	public enum DeadBall {
		NONE,
		GOAL_KICK,
		GOAL_KICK_HAND,
		CORNER,
		THROW_IN,
		FREE_KICK,
		PENALTY,
		UNKNOWN
	};

	// GAME STATE //
	public enum Game_State {
		NONE,
		BEGIN,
		BEGIN_END,
		CHOOSE_COUNTRY,
		CHOOSE_LEAGUE,
		CHOOSE_TEAM,
		START,
		PRACTICE_INIT,
		PRACTICE_TYPE_INIT,
		PRACTICE,
		PRACTICE_OVER,
		MATCH_INIT,
		KICK_OFF_WAIT,
		KICK_OFF,
		IN_PROGRESS,
		REPLAY_INIT,
		REPLAY,
		MATCH_OVER_INIT,
		MATCH_OVER,
		SHOW_RATINGS,
		SHOW_RESULTS,
		SHOW_ADS,
		END_SEASON_INIT,
		END_SEASON,
		START_SEASON_INIT,
		START_SEASON,
		QUIT,
		MP_HOST_INIT,
		MP_HOST,
		MP_JOIN_INIT,
		MP_JOIN,
		MP_MATCH_SPAWN,
		MP_MATCH_GET_DATA,
		MP_MATCH_INIT,
		MP_KICK_OFF_WAIT,
		MP_KICK_OFF,
		MP_MATCH_IN_PROGRESS,
		MP_MATCH_OVER_INIT,
		MP_MATCH_OVER,
		MP_QUIT
	};

	// PITCH ZONES //
	public enum Pitch_Across {L, CL, CC, CR, R, NONE};
	public static Rect[,] pitchZones;
	/// <summary>
	/// Labels are in the same order as Pitch_Across, so (int)lane indexes this array; NONE has no
	/// entry, so indexing with it (5) is out of range.
	/// </summary>
	public static string[] PitchAcross_Array = new string[] {"L", "CL", "CC", "CR", "R"};
	public enum Pitch_Length {GK, D, DM, M, AM, F, NONE};
	/// <summary>
	/// Labels follow Pitch_Length order, so (int)band indexes them; NONE (6) has no label and must
	/// not be used as an index.
	/// </summary>
	public static string[] PitchLength_Array = new string[] {"GK", "D", "DM", "M", "AM", "F"};
	public enum Pitch_Half {NONE, UP, DOWN};
	/// <summary>
	/// A default Pitch_Position holds GK and L, because both enums start with those values rather
	/// than NONE.
	/// </summary>
	public struct Pitch_Position {
		public Pitch_Length lengthways;
		public Pitch_Across across;
	};

	// PLAYER SORT TYPE //
	public enum Player_SortBy {
		NONE,
		POSITION,
		NAME,
		PRIMARY_POSITION,
		VALUE,
		AGE,
		AV_RATING,
		QUALITY,
		POTENTIAL,
		WEEK,
		CLUB
	};

	// ATTRIBUTE TYPE //
	public enum Attribute {
		NONE,
		GOALKEEPING,
		TACKLING,
		PASSING,
		SHOOTING,
		STRENGTH,
		DRIBBLING,
		SKILL,
		SPEED
	};

	// POSITION TYPES //
	public enum Position {
		/// <summary>
		/// Unlike most enums here, NONE comes last, so an unset Position field or default(Position)
		/// reads as GK, not NONE.
		/// </summary>
		GK,
		LB,
		LWB,
		CB,
		RB,
		RWB,
		LM,
		RM,
		DM,
		CM,
		AM,
		LW,
		RW,
		CF,
		NONE
	};

	// PLAYER STATE TYPES //
	public enum Player_State {
		NONE,
		MOVE_TO_BALL,
		STAY_IN_FORMATION,
		RUN_UPFIELD,
		RUN_DOWNFIELD,
		INTERCEPTING,
		ATTACKING,
		TACKLING,
		SLIDE_TACKLE,
		PASSING,
		PASSED,
		ONE_TWO_PASSER,
		ONE_TWO_RECEIVER,
		RECEIVING,
		IN_POSSESSION,
		RUNNING_BALL_SLOW,
		RUNNING_BALL_FAST,
		SHOOTING,
		ON_FLOOR
	};

	// FORMATION TYPES //
	public enum Formation {
		/// <summary>
		/// The first value is the default, so an unset Formation field reads as FOUR_FOUR_TWO.
		/// </summary>
		FOUR_FOUR_TWO,
		FOUR_FOUR_ONE_ONE,
		FOUR_ONE_FOUR_ONE,
		FOUR_FIVE_ONE,
		FOUR_ONE_TWO_ONE_TWO,
		FOUR_TWO_THREE_ONE,
		FOUR_ONE_THREE_TWO,
		FOUR_THREE_ONE_TWO,
		FOUR_THREE_TWO_ONE,
		FOUR_THREE_THREE,
		FIVE_THREE_TWO,
		FIVE_FOUR_ONE,
		THREE_FIVE_TWO,
		THREE_FOUR_THREE,
		THREE_THREE_FOUR,
		THREE_FOUR_TWO_ONE,
		THREE_FOUR_ONE_TWO,
		FOUR_TWO_FOUR,
		FOUR_FOUR_TWO_ATK,
		FOUR_FOUR_TWO_DEF,
		FIVE_FIVE_ZERO,
		TWO_FOUR_FOUR,
		FIVE_TWO_THREE,
		FIVE_TWO_ONE_TWO,
		CUSTOM_01,
		CUSTOM_02,
		CUSTOM_03,
		CUSTOM_04,
		CUSTOM_05,
		NONE
	};

	// QUALITY TYPES //
	public enum Quality {
		NONE,
		POOR,
		COMPETENT,
		GOOD,
		VERY_GOOD,
		WORLD_CLASS,
		LEGENDARY,
		SOLID,
		DEPENDABLE,
		PROFESSIONAL,
		TOP_QUALITY,
		YOUNG,
		PROMISING,
		TALENTED,
		HUGELY_TALENTED,
		FUTURE_STAR,
		WONDERKID
	};

	// SPECIAL TYPES //
	public enum Special {
		NONE,
		SHOT_STOPPER,
		TACKLER,
		PASS_MASTER,
		HOTSHOT,
		BULLDOZER,
		WIZARD,
		SKILFUL,
		LIGHTNING,
		GOLDENBALLS,
		LONGSHOTS,
		QUICK_COUNTER,
		BODY_ON_THE_LINE,
		CURLY,
		WIDE_BOY,
		AGELESS,
		MATURE,
		OVERRATED,
		ACCELERATION,
		UNDERRATED,
		LAZY,
		LATE_TO_THE_PARTY,
		BIG_KICK,
		SLIDER,
		SUPER_SUB,
		INTIMIDATE,
		MASCOT,
		GIANT_KILLER,
		FLAT_TRACK_BULLY,
		BIG_EARNER,
		LOW_WAGE,
		COMEBACK_KING,
		HOMER,
		HEADLESS_CHICKEN,
		RECEIVER,
		PARK_THE_BUS,
		GEGENPRESS,
		TIKI_TAKA,
		BOSS_THE_BACK_FOUR,
		BOSS_THE_MIDFIELD,
		IN_THE_POCKET,
		VERSATILE,
		BIG_TIME,
		CHOPPER,
		DARK_ARTS,
		CARD_MAGNET,
		SICK_NOTE,
		STROPPY,
		GREEDY,
		ON_FIRE,
		MORALE_HIGH,
		MORALE_LOW
	};

	// MORALE TYPES //
	public enum Morale {
		NONE,
		VERY_POOR,
		POOR,
		NORMAL,
		GOOD,
		VERY_GOOD,
		ON_FIRE
	};

	// MATCH RATINGS //
	public enum Match_Rating {
		NONE,
		PASS,
		THROUGH_BALL,
		MIS_PASS,
		TACKLE,
		TACKLE_MISSED,
		SHOT,
		GOAL,
		ASSIST,
		SAVE,
		GOAL_CONCEDED,
		LOST_POSSESSION,
		TACKLE_AVOIDED,
		DRIBBLE,
		LOST_CONTROL,
		MIS_CONTROL,
		SPEED,
		LAZY,
		LAZY_TOO_MUCH_SPRINT,
		FOUL,
		CARD_YELLOW_FIRST,
		CARD_RED_SECOND_YELLOW,
		CARD_RED_STRAIGHT,
		OWN_GOAL,
		CLEAN_SHEET,
		PLAYED_60_MINS,
		MATCH_WIN,
		MATCH_DRAW,
		MATCH_LOSE
	};

	// CONSTS //
	public static Rect pitchBounds			= new Rect(-30f, -44.5f, 60f, 89f);
	/// <summary>
	/// The run-off area extends the playing area by 2.5 on each side (x -32.5..32.5) and by 5.5
	/// past each goal line (z -50..50 against -44.5..44.5).
	/// </summary>
	public static Rect pitchRunOffBounds	= new Rect(-32.5f, -50f, 65, 100f);
	/// <summary>
	/// The goal areas span x -17..17 and reach 14 into the pitch from each goal line: the down area
	/// covers 30.5..44.5 and the up area covers -44.5..-30.5.
	/// </summary>
	public static Rect pitchGoalAreaDown	= new Rect(-17, 30.5f, 34, 14);
	public static Rect pitchGoalAreaUp		= new Rect(-17, -44.5f, 34, 14);
	/// <summary>
	/// The goal mouths are 8.8 wide (x -4.4..4.4) and sit 2.5 deep behind each goal line: the down
	/// goal covers 44.5..47 and the up goal covers -47..-44.5.
	/// </summary>
	public static Rect pitchGoalDown		= new Rect(-4.4f, 44.5f, 8.8f, 2.5f);
	public static Rect pitchGoalUp			= new Rect(-4.4f, -47, 8.8f, 2.5f);
	public static float maxAttribute = 30.999999f;		// Player Attributes can go up to 30.99999 (higher than 30 displays as 30, ++ = 31)	
	/// <summary>
	/// This is the whole-number cap, kept separate from maxAttribute's fractional ceiling.
	/// </summary>
	public static float maxAttributeWhole = 30f;

	// STRINGS //
	public static string getQuality(Member player, bool potential = false) {
		// Picks the current quality or the potential, then maps it to a band label. Players aged
		// 21 or younger in either of the top two bands get the wonderkid label instead.
		string position = string.Empty;
		float quality = 0f;
		if (potential == false) {
			quality = player.quality;
		} else {
			quality = player.potential;
		}
		// The bands are <7, <13, <19, <25, <29 and 29 or more. For example, 18.9 gives
		// S_Quality_03, and 27 at age 22 gives S_Quality_05.
		if (quality < 7f) position = Strings.getString("S_Quality_01");
		else if (quality < 13f) position = Strings.getString("S_Quality_02");
		else if (quality < 19f) position = Strings.getString("S_Quality_03");
		else if (quality < 25f) position = Strings.getString("S_Quality_04");
		else if (quality < 29f) {
			// The age check overrides the band, so 27 at age 20 returns the wonderkid text and not
			// S_Quality_05.
			if (player.ageYears <= 21) return Strings.getString("S_Quality_Wonderkid");
			else position = Strings.getString("S_Quality_05");
		}
		else if (quality >= 29f) {
			if (player.ageYears <= 21) return Strings.getString("S_Quality_Wonderkid");
			else position = Strings.getString("S_Quality_06");
		}
		return position;
	}

	/// <summary>
	/// The colour tier reflects how many special slots are filled, not the quality value. Each slot
	/// counts when it is non-null and its ability is not NONE, giving 0 to 5. NormalNoAlpha only
	/// changes the zero-special result; every other tier returns the same colour either way.
	/// </summary>
	public static Color getQualityColor(Member player, bool NormalNoAlpha = false) {
		int specialCount = 0;
		if (player.special_01 != null && player.special_01.ability != Special.NONE) specialCount++;
		if (player.special_02 != null && player.special_02.ability != Special.NONE) specialCount++;
		if (player.special_03 != null && player.special_03.ability != Special.NONE) specialCount++;
		if (player.special_04 != null && player.special_04.ability != Special.NONE) specialCount++;
		if (player.special_05 != null && player.special_05.ability != Special.NONE) specialCount++;

		// Two filled slots give ColorQuality_03, and five give ColorQuality_06 through the final
		// else.
		if (specialCount <= 0) {
			if (!NormalNoAlpha) {
				return Game_GlobalVar.ColorQuality_01;
			} else {
				return Game_GlobalVar.ColorQuality_01_noAlpha;
			}
		} else if (specialCount == 1) {
			return Game_GlobalVar.ColorQuality_02;
		} else if (specialCount == 2) {
			return Game_GlobalVar.ColorQuality_03;
		} else if (specialCount == 3) {
			return Game_GlobalVar.ColorQuality_04;
		} else if (specialCount == 4) {
			return Game_GlobalVar.ColorQuality_05;
		} else {
			return Game_GlobalVar.ColorQuality_06;
		}
	}

	/// <summary>
	/// Collapses positions into broad role labels, so left and right variants share one key, for
	/// example LB and RB both map to full back. NONE matches no branch and gives an empty string.
	/// </summary>
	public static string getPosition(Position pos) {
		string position = string.Empty;
		if (pos == Position.GK) position = Strings.getString("S_Position_Goalkeeper");
		else if (pos == Position.CB) position = Strings.getString("S_Position_CenterBack");
		else if (pos == Position.LB || pos == Position.RB) position = Strings.getString("S_Position_FullBack");
		else if (pos == Position.LWB || pos == Position.RWB) position = Strings.getString("S_Position_WingBack");
		else if (pos == Position.DM) position = Strings.getString("S_Position_MidfieldDefensive");
		else if (pos == Position.CM || pos == Position.LM || pos == Position.RM) position = Strings.getString("S_Position_Midfield");
		else if (pos == Position.AM) position = Strings.getString("S_Position_MidfieldAttacking");
		else if (pos == Position.LW || pos == Position.RW) position = Strings.getString("S_Position_Winger");
		else if (pos == Position.CF) position = Strings.getString("S_Position_Forward");
		return position;
	}

	/// <summary>
	/// Gives the lane label for a position. GK and NONE match no branch and stay empty. The empty
	/// check below stops them from turning into "()".
	/// </summary>
	public static string getSide(Position pos, bool includeBrackets = true) {
		string position = string.Empty;
		if (pos == Position.CB || pos == Position.CM || pos == Position.DM || pos == Position.AM || pos ==  Position.CF) {
			position = Strings.getString("S_Side_Center");
		} else if (pos == Position.LB || pos == Position.LWB || pos == Position.LM || pos == Position.LW) {
			position = Strings.getString("S_Side_Left");
		} else if (pos == Position.RB || pos == Position.RWB || pos == Position.RM || pos == Position.RW) {
			position = Strings.getString("S_Side_Right");
		}
		// For example, CB with brackets on gives "(" + centre label + ")".
		if (includeBrackets && position != string.Empty) {
			position = "(" + position;
			position += ")";
		}
		return position;
	}

	/// <summary>
	/// Looks up the save's current formation and reads the band and lane for slot posNum. posNum
	/// must be a valid index into both default arrays. The result is an empty string when the
	/// formation is not found in Soccer.tactics or the band is NONE.
	/// </summary>
	public static string getPositionInFormation(int posNum) {
		string position = string.Empty;
		Tactic t;
		if (Soccer.tactics.TryGetValue(Soccer.saveData.formation, out t)) {
			Pitch_Length pl = t.formation_length_default[posNum];
			Pitch_Across pa = t.formation_across_default[posNum];
			if (pl == Pitch_Length.GK) return Strings.getString("S_PositionFormation_GK");
			else if (pl == Pitch_Length.D) {
				if (pa == Pitch_Across.L) return Strings.getString("S_PositionFormation_LB");
				else if (pa == Pitch_Across.R) return Strings.getString("S_PositionFormation_RB");
				else if (pa == Pitch_Across.CL) return Strings.getString("S_PositionFormation_LCB");
				else if (pa == Pitch_Across.CR) return Strings.getString("S_PositionFormation_RCB");
				else return Strings.getString("S_PositionFormation_CB");
			} else if (pl == Pitch_Length.DM) {
				// In the DM band the outer lanes are labelled wing-backs, and in the AM band they
				// are labelled wingers.
				if (pa == Pitch_Across.L) return Strings.getString("S_PositionFormation_LWB");
				else if (pa == Pitch_Across.R) return Strings.getString("S_PositionFormation_RWB");
				else if (pa == Pitch_Across.CL) return Strings.getString("S_PositionFormation_LDM");
				else if (pa == Pitch_Across.CR) return Strings.getString("S_PositionFormation_RDM");
				else return Strings.getString("S_PositionFormation_DM");
			} else if (pl == Pitch_Length.M) {
				if (pa == Pitch_Across.L) return Strings.getString("S_PositionFormation_LM");
				else if (pa == Pitch_Across.R) return Strings.getString("S_PositionFormation_RM");
				else if (pa == Pitch_Across.CL) return Strings.getString("S_PositionFormation_LCM");
				else if (pa == Pitch_Across.CR) return Strings.getString("S_PositionFormation_RCM");
				else return Strings.getString("S_PositionFormation_CM");
			} else if (pl == Pitch_Length.AM) {
				if (pa == Pitch_Across.L) return Strings.getString("S_PositionFormation_LW");
				else if (pa == Pitch_Across.R) return Strings.getString("S_PositionFormation_RW");
				else if (pa == Pitch_Across.CL) return Strings.getString("S_PositionFormation_AML");
				else if (pa == Pitch_Across.CR) return Strings.getString("S_PositionFormation_AMR");
				else return Strings.getString("S_PositionFormation_AMC");
			} else if (pl == Pitch_Length.F) {
				if (pa == Pitch_Across.L) return Strings.getString("S_PositionFormation_LF");
				else if (pa == Pitch_Across.R) return Strings.getString("S_PositionFormation_RF");
				else if (pa == Pitch_Across.CL) return Strings.getString("S_PositionFormation_LCF");
				else if (pa == Pitch_Across.CR) return Strings.getString("S_PositionFormation_RCF");
				else return Strings.getString("S_PositionFormation_CF");
			}
		}
		return position;
	}

	/// <summary>
	/// Every Position except NONE has its own short key, and NONE returns the empty string set
	/// here.
	/// </summary>
	public static string getPositionShort(Position pos) {
		string position = string.Empty;
		if (pos == Position.GK) return Strings.getString("S_PositionShort_GK");
		else if (pos == Position.LB) return Strings.getString("S_PositionShort_LB");
		else if (pos == Position.LWB) return Strings.getString("S_PositionShort_LWB");
		else if (pos == Position.CB) return Strings.getString("S_PositionShort_CB");
		else if (pos == Position.RB) return Strings.getString("S_PositionShort_RB");
		else if (pos == Football.Position.RWB) return Strings.getString("S_PositionShort_RWB");
		else if (pos == Football.Position.LM) return Strings.getString("S_PositionShort_LM");
		else if (pos == Football.Position.RM) return Strings.getString("S_PositionShort_RM");
		else if (pos == Football.Position.DM) return Strings.getString("S_PositionShort_DM");
		else if (pos == Football.Position.CM) return Strings.getString("S_PositionShort_CM");
		else if (pos == Football.Position.AM) return Strings.getString("S_PositionShort_AM");
		else if (pos == Football.Position.LW) return Strings.getString("S_PositionShort_LW");
		else if (pos == Football.Position.RW) return Strings.getString("S_PositionShort_RW");
		else if (pos == Position.CF) return Strings.getString("S_PositionShort_CF");
		return position;
	}

	/// <summary>
	/// longVer chooses between the long and short key for the same morale level. Morale.NONE
	/// matches no branch and returns an empty string.
	/// </summary>
	public static string getMorale(Member player, bool longVer = true) {
		string position = string.Empty;
		if (player.morale == Morale.VERY_POOR) {
			if (longVer) return Strings.getString("S_Morale_VeryPoor");
			else return Strings.getString("S_MoraleShort_VeryPoor");
		} else if (player.morale == Morale.POOR) {
			if (longVer) return Strings.getString("S_Morale_Poor");
			else return Strings.getString("S_MoraleShort_Poor");
		} else if (player.morale == Morale.NORMAL) {
			if (longVer) return Strings.getString("S_Morale_Normal");
			else return Strings.getString("S_MoraleShort_Normal");
		} else if (player.morale == Morale.GOOD) {
			if (longVer) return Strings.getString("S_Morale_Good");
			else return Strings.getString("S_MoraleShort_Good");
		} else if (player.morale == Morale.VERY_GOOD) {
			if (longVer) return Strings.getString("S_Morale_VeryGood");
			else return Strings.getString("S_MoraleShort_VeryGood");
		} else if (player.morale == Morale.ON_FIRE) {
			if (longVer) return Strings.getString("S_Morale_OnFire");
			else return Strings.getString("S_MoraleShort_OnFire");
		}
		return position;
	}

	// GENERAL //
	public static void keepInPitchBounds(ref Vector3 pos) {
		if (pos.x < -(pitchBounds.width * 0.5f)) pos.x = -(pitchBounds.width * 0.5f);
		if (pos.x > pitchBounds.width * 0.5f) pos.x = pitchBounds.width * 0.5f;
		if (pos.z < -(pitchBounds.height * 0.5f)) pos.z = -(pitchBounds.height * 0.5f);
		if (pos.z > pitchBounds.height * 0.5f) pos.z = pitchBounds.height * 0.5f;
	}
}
