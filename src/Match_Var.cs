using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-match state of one Player (Player.match_Var); not saved. A struct, so every Player,
/// Instantiate clones included, holds its own copy from creation; it is only changed in place.
/// Player.Start sets the speeds, timers and lists it needs.
/// </summary>
public struct Player_Match_Var
{
	public int index;                           // slot 0-10 in team.match_Var.players
	public int ID;                              // GetInstanceID, for logs
	public Member member_MatchOnly;             // squad member in this slot (null = dummy)
	public Football.Pitch_Position pitchPosition;
	public ShapeDashed_Script line;             // debug line

	public bool onPitch;
	public bool isOffside;
	public bool justGotPossession;
	public bool wonTurnover;
	public bool goingForBall;
	public bool gk_Dive;
	public bool gk_Dive_AttemptMade;
	public bool slide;
	public bool reset_pos;

	public int dribbleCheckCount;
	public int missedBall_count;
	public int opponentsAhead;
	public int teammatesAhead;

	public float distanceFromBall;
	public float distanceFromBall_Horiz;
	public float distanceFromBall_Horiz_prev;
	public float distanceToGoal;
	public float distanceClosestOpponent;
	public float distanceClosestTeammate;
	public float aheadOfBall;
	public float angleFromBall;
	public float playerOnPitchPercentage;
	public float playerWidthPercentage;
	public float opponentIntimidation;
	public float gk_DiveBad_Offset;

	public float velocity;
	public float velocity_unmodified;
	public float velocity_lookingForPass;
	public float speed_Modifier;
	public float controlSpeedModifier;
	public float inPositionModifier;
	public float rotSpeed;

	// Timers (Time.fixedTime values)
	public float gk_Timer;
	public float noPossession_Timer;
	public float slowed_Timer;
	public float speedCheck_Timer;
	public float sprint_Timer;
	public float stop_Timer_start;
	public float stop_Timer_end;
	public float tackle_Timer;
	public float runForward_Timer;

	public float runForward_X;
	public float runForward_Y;
	public float onBall_runForward_X;
	public float onBall_runForward_Y;

	public Vector3 lookAtVector;
	public Vector3 movementVector;
	public Vector3 slide_direction;
	public Vector3 pos_ball_kicked;
	public Vector3 pos_move;
	public Vector3 pos_target;
	public Vector3 positionLastDribbleCheck;

	public List<Player> teammates_PassGood;
	public List<Player> teammates_PassBad;
}

/// <summary>
/// Per-match state of one Team (Team.match_Var); not saved. Team.Init points the player arrays
/// at Team's static lists and resets the rest.
/// </summary>
public class Team_Match_Var
{
	public Player[] players;
	public Player[] playersByDistance;
	public List<Player> playersByFurthestForward;
	public MP_Object[] MPObjects;
	public Football.Pitch_Half pitchHalf;
	public Football.Formation formation;
	public Abilities abilityMorale;
	public Player lastMan;
	public Color VignetteMoraleColor;

	public bool brokeCombo;
	public bool allPlayersInOwnHalf;

	public int passCombo;
	public int prev_ComboCount;
	public int numPlayersPressing;
	public int numPlayersPressing_default;
	public int bonus;
	public int bonus_notAdjusted;

	public int passTotal;
	public int throughBallTotal;
	public int MisPassTotal;
	public int tackleTotal;
	public int tackleMissedTotal;
	public int goalTotal;
	public int saveTotal;
	public int goalConcededTotal;
	public int lostPossessionTotal;
	public int tackleAvoidedTotal;
	public int dribbleTotal;
	public int lostControlTotal;
	public int misControlTotal;
	public int speedTotal;
	public int lazyTotal;
	public int goalOwnTotal;
	public int cleanSheetTotal;

	public float VignetteMoraleColor_Alpha;
	public float VignetteMoraleColor_Percent;
	public float VignetteMoraleColor_Timer;
	public float lastManPosition;
	public float lastManPosition_BallKicked;
	public float timeNoPossession;
	public float numPlayersPressing_Timer;
	public float minLength;
	public float maxLength;
	public float widthMultiplier;
	public float lengthMultiplier;
	public float ballOnPitchPercentage;
}

/// <summary>
/// Per-match state of one squad Member (Member.match_Var); not saved. Reset before each match by
/// Team; time_started -1 means not started.
/// </summary>
public class Member_Match_Var
{
	public int match_rating_init;
	public int match_rating;
	public float match_rating_real;
	public float match_rating_total;
	public float time_started;
	public float time_played;
	public float specialAbility_Receiver_Bonus;
	public bool played_60mins;
	public bool onBench;
	public bool subbed;
	public bool underSpecialAffectingAllAttributes;
	public List<Football.Match_Rating> matchRatingList = new List<Football.Match_Rating>();
	public Abilities abilityMorale;
}
