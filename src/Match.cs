/*
 * Holds the live state of one football match (teams, score, clock, possession, dead-ball restart
 * data and AI timers) and advances it each frame. InProgress turns frame time into match minutes,
 * updates the on-screen clock and no-possession time, raises half time and full time, and thickens
 * the screen vignette near the end of each half. InProgressTimers and InProgressAI run alongside
 * it for restart timing and automatic sprints and slide tackles. After half time is raised,
 * HalfTimeChange hands the kick off to the other team and swaps pitch halves, while Init and
 * resetMatch clear state for a new match. Static helpers draw the ball and player markers, pick
 * league-based AI chances and simulate fixture results minute by minute, writing scores back into
 * Soccer.matchCurrent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Ionic.Zip;

/// <summary>
/// File:   		Match.cs
/// Description:    Match class
/// </summary>


public class Match
{
    #region Class Members

    // Match type
    public Football.Match_Type type = Football.Match_Type.DEFAULT;

    // Teams
    public Team homeTeam = Soccer.teamPlayer;
    /// <summary>
    /// Both team fields copy whatever Soccer.teamPlayer and Soccer.teamOpponent reference when the
    /// Match object is constructed. updateScoreboard compares homeTeam with Soccer.teamPlayer to
    /// decide which score goes in the home box.
    /// </summary>
    public Team awayTeam = Soccer.teamOpponent;

    // Kick off Team
    public Team kickingOff = Soccer.teamPlayer;
    /// <summary>
    /// Set once by InProgress on its first call. HalfTimeChange reads it to give the second-half
    /// kick off to the other team.
    /// </summary>
    public Team kickedOffFirst;

    // Match status
    public bool ballInPlay = true;

    // Dead ball state
    public Football.DeadBall deadBall;
    /// <summary>
    /// Cleared together by resetMatch. restartTime counts real seconds while the ball is out of
    /// play (see InProgressTimers) and returns to 0 as soon as play resumes.
    /// </summary>
    public Team restartTeam;
    public float restartTime = 0f;
    public Player restartPlayer = null;

    // Score
    public int score_teamPlayer;
    /// <summary>
    /// Scores are kept per side (player team against opponent), not per home and away.
    /// updateScoreboard, GetGoalDifference and simulateMatchResult map them onto home and away.
    /// </summary>
    public int score_teamOpponent;

    // Time
    public int match_time;
    /// <summary>
    /// match_time is the whole match minute, clamped to 0–90. match_time_prev holds the minute last
    /// written to the clock text.
    /// </summary>
    public int match_time_prev;
    /// <summary>
    /// Unclamped fractional match minutes. The vignette ramp reads it directly, so it keeps growing
    /// past 45 and 90.
    /// </summary>
    public float match_timer;
    /// <summary>
    /// Match minutes added in the current frame. Tactic.tactic_TimeUsed and both teams'
    /// no-possession time reuse it.
    /// </summary>
    public float match_time_delta;
    /// <summary>
    /// match_firstHalf becomes true on the first InProgress call, and match_secondHalf once the
    /// minute reaches 45. Only resetMatch clears them; Init does not.
    /// </summary>
    public bool match_firstHalf;
    public bool match_secondHalf;
    public bool match_swap_halfTime;
    /// <summary>
    /// Unlike match_timer, this adds raw Time.deltaTime, so it counts real seconds whatever the
    /// match length setting.
    /// </summary>
    public float match_timer_secs;	// Elapsed match time in seconds

    // Possession
    public Player playerInPossession;
    /// <summary>
    /// InProgressAI uses this to choose between the opposition and player-team branches, and the
    /// possession circle uses it to pick its colour outside multiplayer.
    /// </summary>
    public Team teamInPossession;
    /// <summary>
    /// Stays null until Init or resetMatch creates it, so clearPrevPossession needs one of those to
    /// have run first.
    /// </summary>
    public List<Player> playersPrevPossession;

    // Tackle - Most recent team to cause a pitch event
    public Team teamLastTouched;
    public float timeLastTackle;

    // Control - Most recent player to cause a pitch event
    public Player playerControl;
    public float playerControlTimer;
    public Player playerReceivingPass;

    // Multiplayer
    public Player playerControl_Client;
    public float playerControlTimer_Client;

    // Man of match
    public Member manOfMatch;

    // Comeback Kids
    public bool playerTeamIsBehind;
    public bool playerTeamComeback;

    // Player AI - Sprint Timer
    public int AI_Random_Roll = 0;
    /// <summary>
    /// Holds the Time.fixedTime at which the next sprint check may run. The opposition and
    /// player-team branches share it, so a check in either one delays the other. AI_Random_Roll
    /// above is redrawn in 0–999 twice per InProgressAI call.
    /// </summary>
    public float AI_sprint_checkTimer;

    // Player AI - Sliding Tackle Timer
    public float AI_slideTackle_checkTimer;

    // Flag to identify league matches that have been simulated (sim option enabled)
    public bool simulated;

    #endregion // Class Members


    #region Monobehaviour

    /// <summary>
    /// Method:         <c>Init</c>
    /// Description:    Initiializes this instance.
    /// </summary>
    public void Init()
    {
        // Init sets the type back to DEFAULT, which is why PracticeInit assigns the practice type
        // only after calling Init.
        this.type = Football.Match_Type.DEFAULT;

        // A fresh list is made, so references to the old list keep their contents.
        this.playersPrevPossession = new List<Player>();

        this.score_teamPlayer = 0;
        this.score_teamOpponent = 0;
        // The team names come from Soccer.matchCurrent, not from this instance, so
        // Soccer.matchCurrent must already be set when Init runs.
        GUI_Manager.Score_TeamAway_text.text = Soccer.matchCurrent.awayTeam.name;
        GUI_Manager.Score_TeamHome_text.text = Soccer.matchCurrent.homeTeam.name;
        // Called after the scores are zeroed so the scoreboard shows 0 for both sides.
        this.updateScoreboard();

        this.match_time = 0;
        this.match_time_prev = 0;
        this.match_timer = 0f;
        this.match_time_delta = 0f;
        this.match_timer_secs = 0f;
        GUI_Manager.Time_played_text.text = this.match_time.ToString();

        // The last-man values are cleared for both teams. HalfTimeChange repeats the same six
        // resets after the sides swap.
        Soccer.teamPlayer.match_Var.lastManPosition = 0f;
        Soccer.teamOpponent.match_Var.lastManPosition = 0f;

        Soccer.teamPlayer.match_Var.lastManPosition_BallKicked = 0f;
        Soccer.teamOpponent.match_Var.lastManPosition_BallKicked = 0f;

        Soccer.teamPlayer.match_Var.lastMan = null;
        Soccer.teamOpponent.match_Var.lastMan = null;
    }


    /// <summary>
    /// Method:         <c>InitPractice</c>
    /// Description:    Initializes practice mode
    /// </summary>
    public void PracticeInit()
    {
        // Match initialization
        this.Init();

        // Type
        this.type = Soccer.saveData.practiceType;
    }


    /// <summary>
    /// Method:         <c>InProgress</c>
    /// Description:    Match in progress logic
    /// </summary>
    public void InProgress()
    {
        // The clock only moves while the ball is live and the game is not paused, so dead balls
        // and pauses stop match time.
        if (this.ballInPlay && !Game_GlobalVar.gamePaused)
        {
            // Match minutes per real second are 90 / (MatchLength * 60), scaled by
            // setting_MatchLength. With MatchLength 5 and a setting of 1, that gives 0.3 minutes
            // per second; at deltaTime 0.0167 that is 0.005 per frame, so 90 minutes take 300 real
            // seconds. A setting of 2 halves that to 150 seconds.
            this.match_time_delta = Time.deltaTime * (90f / (Game.game.gameSettings.MatchLength * 60f)) * Soccer.saveSettings.setting_MatchLength;
            this.match_timer += this.match_time_delta;
            // The int cast truncates, so a timer of 44.99 shows minute 44. Only this displayed
            // value is clamped; match_timer itself is not.
            this.match_time = (int)Mathf.Clamp(this.match_timer, 0f, 90f);

            this.match_timer_secs += Time.deltaTime;

            // Tactic
            Tactic.tactic_TimeUsed(this.match_time_delta);
        }
        // The clock text is rebuilt only when the whole minute changes, not every frame.
        if (this.match_time != this.match_time_prev)
        {
            this.match_time_prev = this.match_time;
            GUI_Manager.Time_played_text.text = this.match_time.ToString();
        }

        // While nobody has the ball, both teams collect the same no-possession time in match
        // minutes. While the ball is dead or the game is paused, nothing is added.
        if (Soccer.matchCurrent.playerInPossession == null && this.ballInPlay && !Game_GlobalVar.gamePaused)
        {
            Soccer.matchCurrent.awayTeam.match_Var.timeNoPossession += this.match_time_delta;
            Soccer.matchCurrent.homeTeam.match_Var.timeNoPossession += this.match_time_delta;
        }

        // First half check
        if (!this.match_firstHalf)
        {
            // This runs on the very first call, even while paused, and records which team kicked
            // off the first half.
            this.match_firstHalf = true;
            this.kickedOffFirst = this.kickingOff;
        }
        // Max half time / end of the first half
        if (this.match_time >= 45 && !this.match_secondHalf)
        {
            // Only the displayed minute is snapped to 45; match_timer is untouched, so the next
            // frame recomputes match_time from it. Setting match_secondHalf stops this block from
            // firing again and enables the full-time check below.
            this.match_time = 45;
            this.match_secondHalf = true;
            this.match_swap_halfTime = true;

            // Half time kick off
            Soccer.KickOff = Football.KickOff_State.SECOND_HALF;

            // Turn on the message window and play the whistle
            GUI_Manager.guiScript.message_Match_HalfTime();

            // Allow game play to pause even the game is not in multiplayer mode
            Game_GlobalVar.gamePaused_Override = true;

            // Play the whistle
            AudioManager.playSound(AudioManager.soundFX_GUI_whistle_long);
        }
        // Full time
        if (this.match_time >= 90 && this.match_secondHalf)
        {
            // The displayed minute is held at 90 for the frame in which full time is posted.
            this.match_time = 90;

            // Announces the end of the match through the notification manager with argument 0
            // before the whistle plays.
            Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.MATCH_OVER_INIT, 0);

            // Play the whistle
            AudioManager.playSound(AudioManager.soundFX_GUI_whistle_long);

            // Reset vignette alpha value
            if (GUI_Manager.guiVignette.color != GUI_Manager.guiVignette_alpha_init)
            {
                // The vignette is restored so the end-of-half darkening does not carry past the
                // match.
                GUI_Manager.guiVignette.color = GUI_Manager.guiVignette_alpha_init;
            }
        }

        // Extra time at last five minutes to thicken vignette
        if (this.match_firstHalf && !this.match_secondHalf)
        {
            // Time is the fraction of the half elapsed. From 0.9 (minute 40.5) the alpha rises
            // linearly from the initial alpha to 1 at minute 45. For example, with an initial
            // alpha of 0.2 the rate is 0.8, and at time 0.95 the alpha is 0.2 + 0.8 * 0.05 * 10 =
            // 0.6.
            float time = this.match_timer / 45f;
            float alpha_rate = 1f - GUI_Manager.guiVignette_alpha_init.a;
            float alpha_new = 0f;

            if (time >= 0.9f)
            {
                // (0.1 - (1 - time)) * 10 maps time 0.9–1.0 onto 0–1. Past the end of the half,
                // time above 1 pushes alpha beyond 1.
                alpha_new = GUI_Manager.guiVignette_alpha_init.a + (alpha_rate * (0.1f - (1f - time)) * 10f);
                GUI_Manager.guiVignette.color = new Color(GUI_Manager.guiVignette.color.r,
                                                           GUI_Manager.guiVignette.color.g,
                                                           GUI_Manager.guiVignette.color.b,
                                                           alpha_new);
            }
            else if (GUI_Manager.guiVignette.color != GUI_Manager.guiVignette_alpha_init)
            {
                // Before the last tenth of the half, any leftover darkening is reset to the
                // initial colour.
                GUI_Manager.guiVignette.color = GUI_Manager.guiVignette_alpha_init;
            }
        }
        else if (this.match_secondHalf && Soccer.State < Football.Game_State.MATCH_OVER_INIT)
        {
            // The second half divides by 90, so the ramp starts at minute 81. The enclosing check
            // relies on Game_State ordering, so the vignette stops once the state reaches
            // MATCH_OVER_INIT or later.
            float time = this.match_timer / 90f;
            float alpha_rate = 1f - GUI_Manager.guiVignette_alpha_init.a;
            float alpha_new = 0f;

            if (time >= 0.9f)
            {
                // Same 0–1 mapping as the first half, applied to time 0.9–1.0 of the whole match.
                alpha_new = GUI_Manager.guiVignette_alpha_init.a + (alpha_rate * (0.1f - (1f - time)) * 10f);
                GUI_Manager.guiVignette.color = new Color(GUI_Manager.guiVignette.color.r,
                                                           GUI_Manager.guiVignette.color.g,
                                                           GUI_Manager.guiVignette.color.b,
                                                           alpha_new);
            }
            else if (GUI_Manager.guiVignette.color != GUI_Manager.guiVignette_alpha_init)
            {
                GUI_Manager.guiVignette.color = GUI_Manager.guiVignette_alpha_init;
            }
        }
    }

    /// <summary>
    /// Method:         <c>InProgressTimers</c>
    /// Description:    Match in progress timer logic
    /// </summary>
    public void InProgressTimers()
    {
        // Handle the restart timer
        if (!Soccer.matchCurrent.ballInPlay)
        {
            // Real seconds accumulate only while the ball is dead.
            this.restartTime += Time.deltaTime;
        }
        else
        {
            if (this.restartTime > 0f)
            {
                // Play has resumed, so the restart clock starts from 0 at the next dead ball.
                this.restartTime = 0f;
            }
        }

        // Error - player AI needs to takes the restart after 3 seconds
        //         this looks like a bug where the player doesn't take the restart
        if (Soccer.matchCurrent.playerInPossession == null && this.restartTime >= 3f)
        {
            // After 3 real seconds of dead ball with nobody on the ball, this warning is logged on
            // every call until someone takes possession or play resumes.
            Debug_Log.OutPause("Match.InProgressTimers: WARNING! no player is taking the restart!", (int)Debug_Log.DisplayNum.FIVE, null, Debug_Log_Color.RED);
        }
    }

    /// <summary>
    /// Method:         <c>InProgressAI</c>
    /// Description:    Match in progress AI logic
    /// </summary>
    public void InProgressAI()
    {
        // Match AI
        if (!Soccer.isServer)
        {
            // Roll the dice again
            this.AI_Random_Roll = UnityEngine.Random.Range(0, 1000);

            // Opposition Team AI
            if ((this.teamInPossession == Soccer.teamOpponent) && (this.playerInPossession != null))
            {
                // When a check is due, an opposition carrier with at most one teammate ahead
                // always sprints. Otherwise it sprints when the roll is below AI_Sprint(); a value
                // of 150 gives 150 of 1000 rolls, about 15%.
                if (Time.fixedTime >= this.AI_sprint_checkTimer)
                {
                    if (this.playerInPossession.match_Var.teammatesAhead <= 1)
                    {
                        //if not behind his team mates then sprint
                        this.playerInPossession.doSprint(false);
                    }
                    else if (this.AI_Random_Roll < AI_Sprint())
                    {
                        this.playerInPossession.doSprint(false);
                    }
                    // The timer is rearmed whether or not a sprint happened, spacing checks by
                    // AI_Sprint_Timer seconds.
                    this.AI_sprint_checkTimer = Time.fixedTime + Game.game.gameSettings.AI_Sprint_Timer;
                }
            }

            // Player Team AI
            else
            {
                // This branch also covers the case where nobody holds the ball, and it drives only
                // playerControl_Client, so nothing happens while that is null.
                if (playerControl_Client != null)
                {
                    // Set a timer for sprint checks
                    if (Time.fixedTime >= this.AI_sprint_checkTimer)
                    {
                        // Sprint emergency feature - a lot of players are in front of this user - race to the ball!
                        if ((AI_Random_Roll < Game.game.gameSettings.AI_SprintChance_Emergency) && (playerControl_Client.match_Var.teammatesAhead >= 8) && (playerControl_Client.match_Var.aheadOfBall > 1f))
                        {
                            // Sprint
                            playerControl_Client.doSprint(false);
                        }
                        // Standard sprint (need to keep up)
                        else if (AI_Random_Roll < AI_Sprint())
                        {
                            // The emergency sprint needs at least 8 teammates ahead and
                            // aheadOfBall above 1. Failing that, the league chance from AI_Sprint
                            // applies to the same roll.
                            playerControl_Client.doSprint(false);
                        }
                        // Rearmed after either outcome, and shared with the opposition branch.
                        this.AI_sprint_checkTimer = Time.fixedTime + Game.game.gameSettings.AI_Sprint_Timer;
                    }
                }
            }

            // Roll the dice again - for Sliding Tackle
            AI_Random_Roll = UnityEngine.Random.Range(0, 1000);

            // Sliding tackle AI - checking for emergency situation
            if ((this.playerControl_Client != null) && (this.playerInPossession != null))
            {
                // Both the controlled player and the ball carrier need a lengthways pitch position
                // other than NONE before a slide tackle is considered.
                if ((playerControl_Client.match_Var.pitchPosition.lengthways != Football.Pitch_Length.NONE) && (playerInPossession.match_Var.pitchPosition.lengthways != Football.Pitch_Length.NONE))
                {
                    if (Time.fixedTime >= this.AI_slideTackle_checkTimer)
                    {
                        // Positions are projected onto the x–z ground plane as Vector2.
                        Vector2 posBall = new Vector2(this.playerInPossession.transform.position.x, this.playerInPossession.transform.position.z);
                        Vector2 posPlayer = new Vector2(this.playerControl_Client.transform.position.x, this.playerControl_Client.transform.position.z);
                        // The direction points from the controlled player to the ball carrier. The
                        // Vector3 cast below puts x in x, the ground z difference in y, and 0 in
                        // z; doSlideTackle receives it in that form.
                        Vector2 dirPolarDiff = posBall - posPlayer;
                        float ballDistance = Vector2.Distance(posBall, posPlayer);

                        // A slide is tried only between 2 and 7.5 units from the carrier. The
                        // timer is rearmed only inside this band, so outside it the check repeats
                        // on the next call.
                        if (ballDistance < 7.5f && ballDistance > 2f)
                        {
                            // Sliding tackle emergency feature - a lot of players are in front of this user - run and slide for the ball!
                            if ((AI_Random_Roll < Game.game.gameSettings.AI_SlidingTackle_EmergencyChance) && (playerControl_Client.match_Var.teammatesAhead >= 8) && (playerControl_Client.match_Var.aheadOfBall > 2f))
                            {
                                // Sliding Tackle
                                playerControl_Client.doSlideTackle((Vector3)dirPolarDiff, 1f);
                            }
                            // Standard sliding tackle (need to keep up)
                            else if (AI_Random_Roll < AI_SlideTackle())
                            {
                                // Need to add some random to make the new tackle destination different to the previous one
                                dirPolarDiff.x += UnityEngine.Random.Range(0, 9) - 4;
                                // Range(0, 9) returns 0–8, so each axis shifts by a whole number
                                // from -4 to +4.
                                dirPolarDiff.y += UnityEngine.Random.Range(0, 9) - 4;

                                // Sliding Tackle
                                playerControl_Client.doSlideTackle((Vector3)dirPolarDiff, 1f);
                            }
                            // The timer is rearmed once a roll was made inside the distance band,
                            // whether or not a tackle happened.
                            this.AI_slideTackle_checkTimer = Time.fixedTime + Game.game.gameSettings.AI_SlidingTackle_Timer;
                        }
                    }
                }
            }
        }
    }

    #endregion // Monobehaviour


    #region Match Methods

    /// <summary>
    /// Method:         <c>HalfTimeChange</c>
    /// Description:    Hands the kick off to the other team, swaps the pitch sides
    ///                 and restarts play with a kick off for the second half.
    /// </summary>
    public void HalfTimeChange()
    {
        // The kick off goes to the team that did not kick off first. If kickedOffFirst is still
        // null, because InProgress never ran, the player team kicks off.
        if (this.kickedOffFirst == Soccer.teamPlayer)
        {
            this.kickingOff = Soccer.teamOpponent;
        }
        else
        {
            this.kickingOff = Soccer.teamPlayer;
        }

        // Swap sides
        if (Soccer.teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.UP)
        {
            // The halves are swapped for both teams together. If the player team's half is neither
            // UP nor DOWN, neither team changes side.
            Soccer.teamPlayer.match_Var.pitchHalf = Football.Pitch_Half.DOWN;
            Soccer.teamOpponent.match_Var.pitchHalf = Football.Pitch_Half.UP;
        }
        else if (Soccer.teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
        {
            Soccer.teamPlayer.match_Var.pitchHalf = Football.Pitch_Half.UP;
            Soccer.teamOpponent.match_Var.pitchHalf = Football.Pitch_Half.DOWN;
        }

        // The last-man tracking is cleared for both teams after the swap.
        Soccer.teamPlayer.match_Var.lastManPosition = 0f;
        Soccer.teamOpponent.match_Var.lastManPosition = 0f;

        Soccer.teamPlayer.match_Var.lastManPosition_BallKicked = 0f;
        Soccer.teamOpponent.match_Var.lastManPosition_BallKicked = 0f;

        Soccer.teamPlayer.match_Var.lastMan = null;
        Soccer.teamOpponent.match_Var.lastMan = null;

        // The KICK_OFF notification is posted before the ball is placed at 0, 0.
        Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.KICK_OFF, 0);
        Soccer.ball.resetBallPosAndRot(0f, 0f);

        Debug_Log.Out("Match.HalfTimeChange: switching sides...", (int)Debug_Log.DisplayNum.THREE, null, Debug_Log_Color.YELLOW, false);
    }


    /// <summary>
    /// Method:         <c>resetMatch</c>
    /// Description:    Resets the match stats.
    /// </summary>
    public void resetMatch()
    {
        // Unlike Init, this clears the half flags, possession, restart and control data, but
        // leaves the match type, team name labels and last-man values alone.
        this.ballInPlay = true;
        // Puts the ball back with arguments 0, 0 and false.
        Soccer.ball.resetBall(0f, 0f, false);

        // Dead ball state
        this.deadBall = Football.DeadBall.NONE;
        this.restartTeam = null;
        this.restartTime = 0f;
        this.restartPlayer = null;

        // Score
        this.score_teamPlayer = 0;
        this.score_teamOpponent = 0;

        // Time
        this.match_time = 0;
        this.match_time_prev = 0;
        this.match_timer = 0f;
        this.match_time_delta = 0f;
        this.match_firstHalf = false;
        this.match_secondHalf = false;
        this.match_swap_halfTime = false;
        this.match_timer_secs = 0f;

        // Possession
        playerInPossession = null;
        teamInPossession = null;
        // A new list replaces the old one instead of clearing it.
        this.playersPrevPossession = new List<Player>();

        // Tackle
        this.teamLastTouched = null;
        this.timeLastTackle = 0f;

        // Control
        this.playerControl = null;
        this.playerReceivingPass = null;

        // Multiplayer
        this.playerControl_Client = null;

        // Redraws the zeroed scores; the clock text is not refreshed here.
        this.updateScoreboard();
    }


    /// <summary>
    /// Method:         <c>updatePenalties</c>
    /// Description:    Resets the ball when it is outside both goal areas
    ///                 and outside both goal nets.
    /// </summary>
    public static void updatePenalties()
    {
        // The ball is reset only when its pitch rectangle lies outside both goal areas and its 3D
        // position lies outside both net bounds. Inside any of the four, it is left where it is.
        if (!Football.pitchGoalAreaUp.Contains(Soccer.ballPosRect) && 
            !Football.pitchGoalAreaDown.Contains(Soccer.ballPosRect))
        {
            if (!Soccer.goalUp_Net.bounds.Contains(Soccer.ball.getPos()))
            {
                if (!Soccer.goalDown_Net.bounds.Contains(Soccer.ball.getPos()))
                {
                    Soccer.ball.resetBall(0, 0, false);
                }
            }
        }
    }


    /// <summary>
    /// Maps the per-side scores onto the home and away boxes by checking whether homeTeam is the
    /// player team, and writes text only when it differs. For example, with the player team away
    /// and a score of player 2, opponent 1, home shows 1 and away shows 2.
    /// </summary>
    public void updateScoreboard()
    {
        if (this.homeTeam == Soccer.teamPlayer)
        {
            if (GUI_Manager.Score_Home_text.text != this.score_teamPlayer.ToString())
            {
                GUI_Manager.Score_Home_text.text = this.score_teamPlayer.ToString();
            }
            if (GUI_Manager.Score_Away_text.text != this.score_teamOpponent.ToString())
            {
                GUI_Manager.Score_Away_text.text = this.score_teamOpponent.ToString();
            }
        }
        else
        {
            if (GUI_Manager.Score_Home_text.text != this.score_teamOpponent.ToString())
            {
                GUI_Manager.Score_Home_text.text = this.score_teamOpponent.ToString();
            }
            if (GUI_Manager.Score_Away_text.text != this.score_teamPlayer.ToString())
            {
                GUI_Manager.Score_Away_text.text = this.score_teamPlayer.ToString();
            }
        }
    }


    /// <summary>
    /// Does nothing without a current match. It updates three markers in turn: the ball marker, the
    /// possession circle and the tackler circle. MP_isClient switches the possession colour to the
    /// multiplayer possession indices.
    /// </summary>
    static public void updatePlayerMarkers(bool MP_isClient = false)
    {
        if (Soccer.matchCurrent != null)
        {
            #region Ball Markers

            // Ball marker - show when the ball is not in possession
            if ((Soccer.matchCurrent.playerInPossession == null) && !Game_GlobalVar.gamePaused)
            {
                // The ball marker shows and follows the ball only when nobody is in possession and
                // the game is not paused; otherwise it is hidden.
                if (!Soccer.ball_marker.rend.enabled)
                {
                    Soccer.ball_marker.rend.enabled = true;
                }

                Soccer.ball_marker.transform.position = new Vector3(Soccer.ball.transform.position.x, Soccer.ball.transform.position.y, Soccer.ball.transform.position.z);
            }
            else
            {
                if (Soccer.ball_marker.rend.enabled)
                {
                    Soccer.ball_marker.rend.enabled = false;
                }
            }

            #endregion Ball Markers

            #region Possession Circle Markers

            // Possession Marker
            if (Soccer.circle_Possession.rend != null)
            {
                // Gaming paused
                if (Game_GlobalVar.gamePaused)
                {
                    // The possession circle checks run in order: paused, wrong game state, ball
                    // dead with nobody on it, then someone in possession. Each failing case hides
                    // the circle.
                    if (Soccer.circle_Possession.rend.enabled)
                    {
                        Soccer.circle_Possession.rend.enabled = false;
                    }
                }
                // Not in the right game state - in progress or practice
                else if ((Soccer.State != Football.Game_State.IN_PROGRESS) && (Soccer.State != Football.Game_State.PRACTICE))
                {
                    if (Soccer.circle_Possession.rend.enabled)
                    {
                        Soccer.circle_Possession.rend.enabled = false;
                    }
                }
                // ball not in play at all
                else if ((Soccer.matchCurrent.ballInPlay == false) && (Soccer.matchCurrent.playerInPossession == null))
                {
                    if (Soccer.circle_Possession.rend.enabled)
                    {
                        Soccer.circle_Possession.rend.enabled = false;
                    }
                }
                // Game not paused, right game state and ball is in play or a restart is taking place
                else if (Soccer.matchCurrent.playerInPossession != null)
                {
                    // Reached only when unpaused, in IN_PROGRESS or PRACTICE, with a possessor.
                    // The circle sits under the carrier at height 0.1.
                    Soccer.circle_Possession.transform.position = new Vector3(Soccer.matchCurrent.playerInPossession.transform.position.x, 0.1f, Soccer.matchCurrent.playerInPossession.transform.position.z);

                    if (!Soccer.circle_Possession.rend.enabled)
                    {
                        Soccer.circle_Possession.rend.enabled = true;
                    }

                    #region Colors

                    // Multiplayer logic
                    if (MP_isClient)
                    {
                        // Player team colors have priority
                        if (Soccer.match_MP.index_player_possession_client >= 0)
                        {
                            // The client index takes priority over the opposition index. If both
                            // are negative, setColor is not called and the circle keeps its
                            // previous colour.
                            if (!Soccer.saveSettings.setting_AltPlayerColors)
                            {
                                Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayer, Game_GlobalVar.ColorPlayer, "MP_Player");
                            }
                            else
                            {
                                Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayer_ColorBlind, Game_GlobalVar.ColorPlayer_ColorBlind, "MP_Player_Alt");
                            }
                        }
                        else if (Soccer.match_MP.index_player_possession_clientOpposition >= 0)
                        {
                            if (!Soccer.saveSettings.setting_AltPlayerColors)
                            {
                                Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayerOpponent, Game_GlobalVar.ColorPlayerOpponent, "MP_Opponent");
                            }
                            else
                            {
                                Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayerOpponent_ColorBlind, Game_GlobalVar.ColorPlayerOpponent_ColorBlind, "MP_Opponent_Alt");
                            }
                        }
                    }
                    else if (Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer)	// Player team in possession
                    {
                        // Outside multiplayer, any teamInPossession other than the player team,
                        // including null, gets the opponent colour.
                        if (!Soccer.saveSettings.setting_AltPlayerColors)
                        {
                            Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayer, Game_GlobalVar.ColorPlayer, "Player");
                        }
                        else
                        {
                            Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayer_ColorBlind, Game_GlobalVar.ColorPlayer_ColorBlind, "Player_Alt");
                        }
                    }
                    else	// opponent team in possession
                    {
                        if (!Soccer.saveSettings.setting_AltPlayerColors)
                        {
                            Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayerOpponent, Game_GlobalVar.ColorPlayerOpponent, "Opponent");
                        }
                        else
                        {
                            Soccer.circle_Possession.setColor(Game_GlobalVar.ColorPlayerOpponent_ColorBlind, Game_GlobalVar.ColorPlayerOpponent_ColorBlind, "Opponent_Alt");
                        }
                    }

                    #endregion // Colors
                }
                else
                {
                    // Reached when unpaused and in the right state while the ball is live but
                    // nobody holds it.
                    if (Soccer.circle_Possession.rend.enabled)
                    {
                        Soccer.circle_Possession.rend.enabled = false;
                    }
                }
            }

            #endregion Possession Circle Markers

            #region Tackler Circle Markers

            // Tackler Marker
            if (Game_GlobalVar.gamePaused)
            {
                // The tackler circle follows the same gating as the possession circle but toggles
                // its GameObject and follows playerControl instead of the ball carrier.
                if (Soccer.circle_TacklerDashed.isActiveAndEnabled)
                {
                    Soccer.circle_TacklerDashed.gameObject.SetActive(false);
                }
            }
            // Not in the right game state - in progress or practice
            else if ((Soccer.State != Football.Game_State.IN_PROGRESS) && (Soccer.State != Football.Game_State.PRACTICE))
            {
                if (Soccer.circle_TacklerDashed.isActiveAndEnabled)
                {
                    Soccer.circle_TacklerDashed.gameObject.SetActive(false);
                }
            }
            // ball not in play at all
            else if ((Soccer.matchCurrent.ballInPlay == false) && (Soccer.matchCurrent.playerInPossession == null))
            {
                if (Soccer.circle_TacklerDashed.isActiveAndEnabled)
                {
                    Soccer.circle_TacklerDashed.gameObject.SetActive(false);
                }
            }
            // Game not paused, right game state and ball is in play or a restart is taking place
            else if (Soccer.matchCurrent.playerControl != null)
            {
                // The tackler circle is placed under playerControl at height 0.1.
                Soccer.circle_TacklerDashed.transform.position = new Vector3(Soccer.matchCurrent.playerControl.transform.position.x, 0.1f, Soccer.matchCurrent.playerControl.transform.position.z);

                if (!Soccer.circle_TacklerDashed.isActiveAndEnabled)
                {
                    Soccer.circle_TacklerDashed.gameObject.SetActive(true);
                }

                // The tackler circle always takes the player colour, plain or colour-blind, and
                // the colour is assigned only when it differs.
                if (!Soccer.saveSettings.setting_AltPlayerColors)
                {
                    if (Soccer.circle_TacklerDashed.color != Game_GlobalVar.ColorPlayer)
                    {
                        Soccer.circle_TacklerDashed.color = Game_GlobalVar.ColorPlayer;
                    }
                }
                else
                {
                    if (Soccer.circle_TacklerDashed.color != Game_GlobalVar.ColorPlayer_ColorBlind)
                    {
                        Soccer.circle_TacklerDashed.color = Game_GlobalVar.ColorPlayer_ColorBlind;
                    }
                }
            }
            else if (Soccer.circle_TacklerDashed.isActiveAndEnabled)
            {
                Soccer.circle_TacklerDashed.gameObject.SetActive(false);
            }

            // This check compares the circle position with playerControl using
            // Game_GlobalFunc.isDifferent at tolerance 0.25, and logs only when both the x and z
            // checks report a difference.
            if (Soccer.circle_TacklerDashed.isActiveAndEnabled)
            {
                if (Soccer.matchCurrent.playerControl != null)
                {
                    if (!Game_GlobalVar.gamePaused)
                    {
                        if (Game_GlobalFunc.isDifferent(Soccer.circle_TacklerDashed.transform.position.x, Soccer.matchCurrent.playerControl.transform.position.x, 0.25f))
                        {
                            if (Game_GlobalFunc.isDifferent(Soccer.circle_TacklerDashed.transform.position.z, Soccer.matchCurrent.playerControl.transform.position.z, 0.25f))
                            {
                                // [DEBUG]
                                Debug_Log.Out("Match.updatePlayerMarkers: player control not in sync with tackler! Player control pos = " + Soccer.matchCurrent.playerControl.transform.position + ", Player tackler pos = " + Soccer.circle_TacklerDashed.transform.position, (int)Debug_Log.DisplayNum.FIVE, null, Debug_Log_Color.RED, false);
                            }
                        }
                    }
                }
            }
            #endregion // Tackler Circle Markers
        }
    }


    #region Player AI

    /// <summary>
    /// Method:         <c>AI_Sprint</c>
    /// Description:    Returns the chance that a computer controlled player sprints,
    ///                 taken from the game settings for the current league.
    /// </summary>
    static public float AI_Sprint()
    {
        // A league of 1 or less, including 0 or negative values, uses the League01 chance, and
        // anything above 4 uses League05. The value is compared with AI_Random_Roll in 0–999.
        if (Soccer.saveData.league <= 1)
        {
            return Game.game.gameSettings.AI_SprintChance_League01;
        }
        else if (Soccer.saveData.league == 2)
        {
            return Game.game.gameSettings.AI_SprintChance_League02;
        }
        else if (Soccer.saveData.league == 3)
        {
            return Game.game.gameSettings.AI_SprintChance_League03;
        }
        else if (Soccer.saveData.league == 4)
        {
            return Game.game.gameSettings.AI_SprintChance_League04;
        }
        else
        {
            return Game.game.gameSettings.AI_SprintChance_League05;
        }
    }


    /// <summary>
    /// Method:         <c>AI_SlideTackle</c>
    /// Description:    The human controlled player can slide tackle automatically to recover the ball.
    /// </summary>
    static public float AI_SlideTackle()
    {
        // Same league mapping as AI_Sprint. InProgressAI compares the result with a fresh 0–999
        // roll.
        if (Soccer.saveData.league <= 1)
        {
            return Game.game.gameSettings.AI_SlidingTackleChance_League01;
        }
        else if (Soccer.saveData.league == 2)
        {
            return Game.game.gameSettings.AI_SlidingTackleChance_League02;
        }
        else if (Soccer.saveData.league == 3)
        {
            return Game.game.gameSettings.AI_SlidingTackleChance_League03;
        }
        else if (Soccer.saveData.league == 4)
        {
            return Game.game.gameSettings.AI_SlidingTackleChance_League04;
        }
        else
        {
            return Game.game.gameSettings.AI_SlidingTackleChance_League05;
        }
    }


    /// <summary>
    /// Method:         <c>clearPrevPossession</c>
    /// Description:    Clears all players who've been in possession recently.
    /// </summary>
    public void clearPrevPossession()
    {
        // Throws if neither Init nor resetMatch has created the list yet.
        this.playersPrevPossession.Clear();
    }

    #endregion Player AI

    /// <summary>
    /// Method:         <c>GetGoalDifference</c>
    /// Description:    Calculate the goal difference for the requested team.
    /// </summary>
    public int GetGoalDifference(Team team)
    {
        // Any team other than the player team, including null, gets the opponent's view. For a 3–1
        // score, the player team gets +2 and any other team gets -2.
        if (team == Soccer.teamPlayer)
        {
            return (this.score_teamPlayer - this.score_teamOpponent);
        }

        return (this.score_teamOpponent - this.score_teamPlayer);
    }


    /// <summary>
    /// Method:         <c>simulateResults</c>
    /// Description:    Simulate's fixture list results
    /// </summary>
    static public void simulateResults()
    {
        // Reset the current list
        if (Soccer.currentFixtureList.Count > 0)
        {
            // The list is then replaced with the fixtures for saveData.weekNum.
            Soccer.currentFixtureList.Clear();
        }
        Soccer.currentFixtureList = Fixtures.weeklyFixtureList(Soccer.saveData.weekNum);

        // Check for fixtures
        if (Soccer.currentFixtureList.Count > 0)
        {
            for (int i = 0; i < Soccer.currentFixtureList.Count; i++)
            {
                // Each fixture is read, given new goal counts and written back at the same index,
                // so the result reaches the list whether Fixture is a class or a struct.
                Fixture _fixture_temp = Soccer.currentFixtureList[i];
                Fixture _fixture_newResult;

                // Player team match
                if (Soccer.saveData.playerTeam == _fixture_temp.teamHome)
                {
                    // The player's home fixture carries on from the live minute and scores, with
                    // the player score as home. simulateMatchResult also copies the outcome back
                    // into matchCurrent.
                    _fixture_newResult = Match.simulateMatchResult(Team.findTeam(_fixture_temp.teamHome), Team.findTeam(_fixture_temp.teamAway),
                                                        Soccer.matchCurrent.match_time, Soccer.matchCurrent.score_teamPlayer, Soccer.matchCurrent.score_teamOpponent);
                }
                else if (Soccer.saveData.playerTeam == _fixture_temp.teamAway)
                {
                    // As an away side, the player's scores are passed swapped, so the opponent
                    // score becomes the home score.
                    _fixture_newResult = Match.simulateMatchResult(Team.findTeam(_fixture_temp.teamHome), Team.findTeam(_fixture_temp.teamAway),
                                                        Soccer.matchCurrent.match_time, Soccer.matchCurrent.score_teamOpponent, Soccer.matchCurrent.score_teamPlayer);
                }
                else
                {
                    // Fixtures without the player team start at 0–0 from minute 0 and leave
                    // matchCurrent's scores alone.
                    _fixture_newResult = Match.simulateMatchResult(Team.findTeam(_fixture_temp.teamHome), Team.findTeam(_fixture_temp.teamAway));
                }

                // Store the fixture result
                _fixture_temp.goalsScoredHome = _fixture_newResult.goalsScoredHome;
                // Only the goal counts are copied from the simulated fixture; the other fields of
                // the stored fixture stay as they were.
                _fixture_temp.goalsScoredAway = _fixture_newResult.goalsScoredAway;

                // Return the result back to the Soccer.currentFixtureList list
                Soccer.currentFixtureList[i] = _fixture_temp;
            }
        }
    }


    /// <summary>
    /// Method:         <c>simulateMatchResult</c>
    /// Description:    Simulates a single match result
    /// </summary>
    static public Fixture simulateMatchResult(Team home, Team away, int current_match_time = 0, int current_home_score = 0, int current_away_score = 0)
    {
        // The returned Fixture carries only the goal counts; its team fields are not set here.
        Fixture _fixture_result = new Fixture();

        int ball_Possession;

        int hTeamShooting;
        int aTeamShooting;

        // Simulation adds goals on top of the supplied scores, so a live match keeps the goals
        // already scored.
        _fixture_result.goalsScoredHome = current_home_score;
        _fixture_result.goalsScoredAway = current_away_score;

        // The loop runs once per remaining minute, from current_match_time up to 89. At minute 90
        // or later the supplied score is returned unchanged.
        if (Soccer.matchCurrent.simulated || (!Soccer.matchCurrent.simulated && current_match_time < 90))
        {
            for (int t = current_match_time; t < 90; t++)
            {
                // Ball possession
                ball_Possession = UnityEngine.Random.Range(0, 1000000);
                // Each minute draws 0–999999, and a goal happens only above MatchResult_Score. A
                // threshold of 990000 gives about 1% per minute, roughly 0.9 goals over a full
                // match.
                if (ball_Possession > Game.game.gameSettings.MatchResult_Score)
                {
                    // Shooting basis on team quality
                    hTeamShooting = Game_GlobalFunc.RandomSkew(1, 30, home.quality) + ((int)(Game.game.gameSettings.MatchResult_Modifier * (home.quality - away.quality)));
                    // Each side gets a skewed random 1–30 weighted by its own quality, plus the
                    // modifier times the quality gap, truncated toward zero. With a modifier of
                    // 0.5 and qualities 20 and 10, home gains 5 and away loses 5.
                    aTeamShooting = Game_GlobalFunc.RandomSkew(1, 30, away.quality) + ((int)(Game.game.gameSettings.MatchResult_Modifier * (away.quality - home.quality)));

                    // Goal!
                    if (hTeamShooting >= aTeamShooting)
                    {
                        // Exactly one side scores per goal event, and home wins ties.
                        _fixture_result.goalsScoredHome++;
                        if (home == Soccer.teamPlayer)
                        {
                            // The scorer index comes from RandomSkew(1, 10, 9), and the assist
                            // from Random.Range(1, 10), which gives 1–9. Index 0 is never picked,
                            // and scorer and assister can be the same player. The goal minute t is
                            // stored with the scorer.
                            int p = Game_GlobalFunc.RandomSkew(1, 10, 9);
                            Soccer.teamPlayer.match_Var.players[p].add_MatchRating(Football.Match_Rating.GOAL, new Vector3());
                            Soccer.teamPlayer.match_Var.players[UnityEngine.Random.Range(1, 10)].add_MatchRating(Football.Match_Rating.ASSIST, new Vector3());
                            Fixtures.storeScorer(Soccer.teamPlayer.match_Var.players[p], null, t);
                        }
                    }
                    else
                    {
                        _fixture_result.goalsScoredAway++;
                        // Mirrors the home case when the player team is away.
                        if (away == Soccer.teamPlayer)
                        {
                            int p = Game_GlobalFunc.RandomSkew(1, 10, 9);
                            Soccer.teamPlayer.match_Var.players[p].add_MatchRating(Football.Match_Rating.GOAL, new Vector3());
                            Soccer.teamPlayer.match_Var.players[UnityEngine.Random.Range(1, 10)].add_MatchRating(Football.Match_Rating.ASSIST, new Vector3());
                            Fixtures.storeScorer(Soccer.teamPlayer.match_Var.players[p], null, t);
                        }
                    }
                }
            }
        }

        // Scores are written back into matchCurrent from the player team's side. A fixture not
        // involving the player team leaves them unchanged.
        if (home == Soccer.teamPlayer)
        {
            Soccer.matchCurrent.score_teamPlayer = _fixture_result.goalsScoredHome;
            Soccer.matchCurrent.score_teamOpponent = _fixture_result.goalsScoredAway;
        }
        else if (away == Soccer.teamPlayer)
        {
            Soccer.matchCurrent.score_teamPlayer = _fixture_result.goalsScoredAway;
            Soccer.matchCurrent.score_teamOpponent = _fixture_result.goalsScoredHome;
        }

        // Add random match ratings for simulated players
        if (Soccer.matchCurrent.simulated)
        {
            // Only simulated matches involving the player team overwrite match ratings, and they
            // do so for every player in the team according to the final result.
            if (home == Soccer.teamPlayer || away == Soccer.teamPlayer)
            {
                for (int p = 0; p < Soccer.teamPlayer.match_Var.players.Length; p++)
                {
                    Player _p_temp = Soccer.teamPlayer.match_Var.players[p];

                    // Winning
                    if (Soccer.matchCurrent.score_teamPlayer > Soccer.matchCurrent.score_teamOpponent)
                    {
                        // Each band divides the skewed integer by 100f, so a result such as 750
                        // becomes a rating of 7.5. Wins use arguments 675, 1000 and 750.
                        _p_temp.match_Var.member_MatchOnly.match_Var.match_rating_real = (Game_GlobalFunc.RandomSkew(675, 1000, 750) / 100f);
                    }
                    // Losing
                    else if (Soccer.matchCurrent.score_teamPlayer < Soccer.matchCurrent.score_teamOpponent)
                    {
                        // Losses use arguments 500, 700 and 650.
                        _p_temp.match_Var.member_MatchOnly.match_Var.match_rating_real = (Game_GlobalFunc.RandomSkew(500, 700, 650) / 100f);
                    }
                    // Draw
                    else
                    {
                        // Draws use arguments 550, 800 and 700.
                        _p_temp.match_Var.member_MatchOnly.match_Var.match_rating_real = (Game_GlobalFunc.RandomSkew(550, 800, 700) / 100f);
                    }
                }
            }
        }

        // The caller copies only goalsScoredHome and goalsScoredAway from this result.
        return _fixture_result;
    }

    #endregion // Match Methods
}
