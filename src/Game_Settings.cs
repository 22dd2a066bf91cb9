/*
 * Inspector-tunable gameplay constants, grouped by Header attributes. These are public serialized
 * fields, so values saved on the scene or prefab override the initializers shown here. No logic
 * lives here; the values cover screen reference sizes, ball and player movement, per-league
 * difficulty, AI chances, match bonuses and ratings, player potential, transfers and GUI timing.
 */
using UnityEngine;
 
public class Game_Settings : MonoBehaviour {
	
	[Header("Screen")]
	public float Screen_DPI_Default = 300;
	public float Screen_Size_Default = 4.5f;
	public float Screen_Width_Default = 720;
	public float Screen_Height_Default = 1280;
	
	[Header("Match")]
	public float MatchLength = 3;
	
	[Header("Ball")]
	public float FlickModifier = 3;
	public float BallUpwards = 0.6f;
	public float BallCurlDampen = 0.3f;
	
	[Header("Player Controlled")]
	public float ChangePlayerThreshold = 0.9f;
	public float WaitBeforeChangePlayerControlled = 0.5f;
	
	[Header("Players")]
	public float SpeedCheckTimer_min = 0.4f;
	public float SpeedCheckTimer_max = 0.8f;
	public float SpeedBase = 1.75f;
	public float VelocityTop = 4.0f;
	public float SprintModifier_Success = 1.5f;
	public float SprintModifier_Fail = 0.5f;
	public float SlideTackleModifier = 5f;
	public float GKDiveModifier_Success = 6f;
	public float GKDiveModifier_Fail = 3f;
	
	[Header("Special Ability")]
	public float AbilityOnFireModifier_Velocity = 2f;
	public float AbilityQuickCounterModifier_Velocity = 2f;
	public float AbilityAccelerationModifier_Velocity = 2f;
	/// <summary>
	/// The Header above applies to the field below it, so in the Inspector this League03 entry
	/// shows under "Special Ability" rather than with the other league offsets.
	/// </summary>
	public int PlayerHelpAddModfier_League03 = 0; // No Change!
	
	[Header("League / Difficulty")]
	public int PlayerHelpAddModfier_League05 = 2;
	public int PlayerHelpAddModfier_League04 = 1;
	public int PlayerHelpAddModfier_League02 = -1;
	public int PlayerHelpAddModfier_League01 = -2;
	/// <summary>
	/// The Beginner values sit twice as far from 1 as the plain League05 ones. Tackle win is 1.25
	/// against 1.125, and avoid and speed are 0.85 against 0.925.
	/// </summary>
	public float PlayerHelpTackleWinModfier_League05_Beginner = 1.25f;
	public float PlayerHelpTackleAvoidModfier_League05_Beginner = 0.85f;
	public float PlayerHelpSpeedModfier_League05_Beginner = 0.85f;
	public float PlayerHelpTackleWinModfier_League05= 1.125f;
	public float PlayerHelpTackleAvoidModfier_League05 = 0.925f;
	public float PlayerHelpSpeedModfier_League05 = 0.925f;
	/// <summary>
	/// Each league has a min and a max with min below max. The range narrows and drops from
	/// League05 (0.3 to 0.65) to League01 (0.1 to 0.35).
	/// </summary>
	public float AI_KickTimer_League05_min = 0.3f;
	public float AI_KickTimer_League04_min = 0.25f;
	public float AI_KickTimer_League03_min = 0.2f;
	public float AI_KickTimer_League02_min = 0.15f;
	public float AI_KickTimer_League01_min = 0.1f;
	public float AI_KickTimer_League05_max = 0.65f;
	public float AI_KickTimer_League04_max = 0.5f;
	public float AI_KickTimer_League03_max = 0.475f;
	public float AI_KickTimer_League02_max = 0.4f;
	public float AI_KickTimer_League01_max = 0.35f;
	/// <summary>
	/// Rises by 50 per league, from 100 at League05 to 300 at League01, with 500 set apart for the
	/// emergency case.
	/// </summary>
	public float AI_SprintChance_League05 = 100;
	public float AI_SprintChance_League04 = 150;
	public float AI_SprintChance_League03 = 200;
	public float AI_SprintChance_League02 = 250;
	public float AI_SprintChance_League01 = 300;
	public float AI_SprintChance_Emergency = 500;
	public float AI_Sprint_Timer = 0.75f;
	/// <summary>
	/// Same pattern of 50-step increases, from 250 at League05 to 450 at League01, with 750 for
	/// emergencies.
	/// </summary>
	public float AI_SlidingTackleChance_League05 = 250;
	public float AI_SlidingTackleChance_League04 = 300;
	public float AI_SlidingTackleChance_League03 = 350;
	public float AI_SlidingTackleChance_League02 = 400;
	public float AI_SlidingTackleChance_League01 = 450;
	public float AI_SlidingTackle_EmergencyChance = 750;
	public float AI_SlidingTackle_Timer = 1.5f;
	
	[Header("Match Result Simulation")]
	public int MatchResult_Score = 972500;
	public float MatchResult_Modifier = 1.025f;

	[Header("A.I.")]
	public int passBackTeammatesAhead = 2;
	public float KickMediumModifier = 5f;
	public float KickLongModifier = 15f;
	public float KickLongShotModifier = 25f;
	public float KickCloseShotModifier = 30f;
	public float PassLengthAIModifier = 1.25f;
	public float PassModifier = 1.5f;
	public float PassAIModifier = 1.5f;
	
	public float SprintModifier = 1.5f;
	public float ControlModifier = 1.5f;
	public float TacklingGKModifier = 1.75f;
	public float TacklingModifier = 1.4f;
	public float TacklingSlideModifier = 1.25f;
	public float WingModifier = 1.75f;
	public float SaveModifier = 1.0f;
	public float ShootAIModifier = 2f;
	public int ScoreAIModifier = 5;
	public int GKDiveModifier = 4;
	public int GKDiveBadModifier = 5;
	
	public float PitchWidthCompress = 0.875f;
	public float PitchLengthCompress = 1.1f;

	[Header("Match bonus")]
	public int bonus_pass = 50;
	public int bonus_misPass = -10;
	public int bonus_throughBall = 200;
	public int bonus_tackle = 50;
	public int bonus_tackleMissed = -50;
	public int bonus_goal = 1000;
	public int bonus_save = 250;
	public int bonus_goalConceded = -500;
	public int bonus_lostPossession = -50;
	public int bonus_tackleAvoided = 200;
	public int bonus_dribble = 100;
	public int bonus_lostControl = -10;
	public int bonus_misControl = -10;
	public int bonus_speed = 20;
	public int bonus_lazy = -20;
	public int bonus_goalOwn = -750;
	public int bonus_cleanSheet = 250;
	
	[Header("Match Rating")]
	public float rating_pass = 0.05f;
	public float rating_mispass = -0.05f;
	public float rating_throughBall = 0.2f;
	public float rating_tackle = 0.2f;
	public float rating_tackle_missed = -0.1f;
	public float rating_shot = 0.1f;
	public float rating_goal = 0.4f;
	public float rating_assist = 0.3f;
	public float rating_save = 0.35f;
	public float rating_goalConceded = -0.5f;
	public float rating_lostPossession = -0.1f;
	public float rating_tackleAvoided = 0.30f;
	public float rating_dribble = 0.20f;
	public float rating_lostControl = -0.05f;
	public float rating_misControl = -0.01f;
	public float rating_speed = 0.05f;
	public float rating_lazy = -0.1f;
	public float rating_foul = -0.1f;
	public float rating_cardYellowFirst = -0.2f;
	public float rating_cardYellowSecond = -0.5f;
	public float rating_cardRedStraight = -0.7f;
	public float rating_ownGoal = -0.8f;
	public float rating_cleanSheet = 0.35f;
	public float rating_played60Mins = 0.2f;
	public float rating_matchWin = 0.1f;
	public float rating_matchDraw = 0.05f;
	public float rating_matchLose = -0.2f;
	/// <summary>
	/// Unlike its neighbours, this is a positive magnitude with no bonus counterpart.
	/// </summary>
	public float rating_dribble_distance = 7.5f;

	[Header("Ads")]
	public int bonus_Ads = 1000000;
	
	[Header("Member")]
	public int PotentialPlayers = 700;
	public float PotentialYouthModifier = 10;
	public float PotentialPeakModifier = 15;
	public float PotentialMatureModifier = 5;
	public float PotentialOtherModifier = 1;
	public float PotentialSubModifier = 0.5f;
	public float ProgressModifier = 2;
    
	[Header("Transfers")]
	public int TransferChance_Youth = 35;
	/// <summary>
	/// Entries on the transfer list.
	/// </summary>
	public int TransferList_Size = 20; // players on the transfer list
        
    [Header("Achievement")]
    public float Achievement_ShowTime = 8f;
     
    [Header("Unlock League message")]
    public float UnlockLeague_ShowTime = 3f;
     
    [Header("GUI")]
    public float GUI_DisabledAlpha = 0.25f;
 }
