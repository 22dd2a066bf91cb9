/*
 * Moves a physics football through a match. Update reads the shared Soccer and match state each
 * frame to detect goals, pick restarts when the ball leaves the pitch, hold the ball still for
 * pauses and tutorials, keep it at the feet of whoever has possession, and fire AI passes, long
 * kicks and shots. FixedUpdate moves and scales the shadow and adds curl impulses that depend on
 * the swipe. Kicks go through onFlick, which sets power from a swipe and may hand off to autoPass,
 * or through forceFlick, which aims ahead of a moving receiver. Both kick paths end by clearing
 * possession and marking the ball in play. resetBall places the ball and clears possession and
 * per-team counters; state is shared through the static Soccer and Game_Controls.gestureSwipe and
 * the two static curl fields.
 */
using UnityEngine;

public partial class Ball : MonoBehaviour
{
    /// <summary>
    /// Set true by onFlick and forceFlick and false by resetBall; while true, each unpaused Update
    /// rotates the transform by the rigidbody velocity so the ball appears to roll.
    /// </summary>
    public bool ball_roll;

    /// <summary>
    /// Heading from the previous to the current 2D ball position, from Game_GlobalFunc.Angle;
    /// rewritten at the end of each unpaused match frame.
    /// </summary>
    public float ball_angle;

    /// <summary>
    /// Last recorded 2D position inside the data before the ball was judged out (x is world x, y is
    /// world z); its y becomes the throw-in line.
    /// </summary>
    public Vector2 ballOut;

    /// <summary>
    /// Power of the latest onFlick, 0..1000 from flickPower, then raised by any BIG_KICK bonus; the
    /// AI mis-pass code in Update also scales it.
    /// </summary>
    public float power;

    /// <summary>
    /// The normal trail and the orange trail are swapped by updateFire and stopFire, so only one is
    /// enabled at a time.
    /// </summary>
    public TrailRenderer trail_normal;
    public TrailRenderer trail_orange;

    /// <summary>
    /// The fire and smoke systems play together while the player in possession, or that player's
    /// team, has the ON_FIRE morale ability.
    /// </summary>
    public ParticleSystem particle_fire;

    public ParticleSystem particle_smoke;

    /// <summary>
    /// Found by name in Start, replacing any Inspector value, then repositioned on every physics
    /// step by updateShadow.
    /// </summary>
    public SpriteRenderer shadow;

    /// <summary>
    /// Also fetched in Start; gives the velocity read by Update and FixedUpdate and receives every
    /// kick impulse.
    /// </summary>
    public Rigidbody rigid_body;

    private Vector3 shadow_scale;   // resting scale of the shadow, scaled by ball height
    private Vector3 velocity_prev;  // velocity of the last unpaused frame, restored after a pause

    /// <summary>
    /// Set by the paused branch of Update so that the first unpaused frame puts velocity_prev back
    /// on the rigidbody; the tutorial paths clear it so no old velocity is restored.
    /// </summary>
    public bool resetVelocityAfterPause;

    /// <summary>
    /// Copy of curl_total_force taken after each first-stage curl impulse in FixedUpdate; this
    /// class only writes it.
    /// </summary>
    public static float curl_bend_force = 0;

    private void Start()
    {
        // GameObject.Find needs an active object named Ball_Shadow in the scene; its scale is read
        // at once, before updateShadow changes it, so that scale is the resting size.
        shadow = GameObject.Find("Ball_Shadow").GetComponent<SpriteRenderer>();
        shadow_scale = shadow.transform.localScale;

        // The trails and particle systems below are looked up as named children of the ball, so
        // renaming them in the prefab breaks these lookups.
        rigid_body = GetComponent<Rigidbody>();

        trail_normal = transform.Find("Trail_Normal").GetComponent<TrailRenderer>();
        trail_orange = transform.Find("Trail_Orange").GetComponent<TrailRenderer>();
        // The orange trail starts disabled so the normal trail is the default until updateFire
        // sees an ON_FIRE ability.
        trail_orange.enabled = false;

        particle_fire = transform.Find("Ball_ParticleSystem").GetComponent<ParticleSystem>();
        particle_smoke = transform.Find("Ball_Smoke_ParticleSystem").GetComponent<ParticleSystem>();

        // Goes through the shared Soccer.ball reference; stopFire does nothing unless the fire
        // system is playing.
        Soccer.ball.stopFire();
    }

    // Update is called once per frame
    private void Update()
    {
        // Runs before every state gate, so the fire effect follows possession during replays,
        // kick-offs and pauses as well.
        updateFire();

        // While joining a multiplayer game the ball is not moved and its tracked position is not
        // updated.
        if (Soccer.State == Football.Game_State.MP_JOIN)
        {
            return;
        }
        else if (Soccer.State == Football.Game_State.REPLAY_INIT || Soccer.State == Football.Game_State.REPLAY || Soccer.State == Football.Game_State.KICK_OFF_WAIT || Soccer.State == Football.Game_State.KICK_OFF || Soccer.State == Football.Game_State.PRACTICE_INIT)
        {
            // During replays, kick-off and practice setup only ballPosRect is updated, so goal and
            // out-of-play checks later compare fresh positions rather than stale ones.
            updateBallPos();
            return;
        }
        else if (Tutorial_Manager.tutorial_testControlsWhilstPaused || GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.isActiveAndEnabled)
        {
            // For a tutorial test player the ball sits 1.1 units ahead along that player's facing,
            // at ground height, the same placement used for normal possession further down.
            if (Tutorial_Manager.tutorial_testControl_Player != null)
            {
                transform.position = new Vector3(Tutorial_Manager.tutorial_testControl_Player.transform.localPosition.x, 0.0f, Tutorial_Manager.tutorial_testControl_Player.transform.localPosition.z) + Tutorial_Manager.tutorial_testControl_Player.playerRotation.transform.forward * 1.1f;
            }
            // Rotation and both velocities are zeroed every frame so physics cannot drift the
            // pinned ball.
            transform.rotation = Quaternion.identity;
            rigid_body.velocity = Vector3.zero;
            rigid_body.angularVelocity = Vector3.zero;
            // Cleared here so that leaving a tutorial pause does not restore a velocity saved
            // before it.
            if (resetVelocityAfterPause == true)
            {
                resetVelocityAfterPause = false;
            }
            // The possessor's collider is turned off while the tutorial controls are shown and is
            // not turned back on in this class.
            if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.colliderComponent.enabled == true)
            {
                Soccer.matchCurrent.playerInPossession.colliderComponent.enabled = false;
            }
            return;
        }
        else
        {
            // Everything below runs only when the game is unpaused and a match exists; the paused
            // branch further down zeroes the velocity instead.
            if (Game_GlobalVar.gamePaused == false && Soccer.matchCurrent != null)
            {
                if (ball_roll)
                {
                    // The z speed is used as pitch and the negated x speed as roll, in degrees per
                    // frame, so a ball moving along +z tips forward; the spin is not scaled by
                    // frame time.
                    transform.Rotate(rigid_body.velocity.z, 0, -rigid_body.velocity.x); // pitch, yaw, roll
                }

                if (resetVelocityAfterPause == true)
                {
                    // velocity_prev was saved on the last unpaused frame, so a ball that was
                    // moving before a pause carries on at the same speed.
                    rigid_body.velocity = velocity_prev;
                    resetVelocityAfterPause = false;
                }

                //clear dead ball if ball is in play
                if (Soccer.matchCurrent.ballInPlay && Soccer.matchCurrent.deadBall != Football.DeadBall.NONE)
                {
                    // When the ball is back in play the dead-ball type and the restart team and
                    // taker are cleared, so a later restart does not reuse them.
                    Soccer.matchCurrent.deadBall = Football.DeadBall.NONE;
                    Soccer.matchCurrent.restartTeam = null;
                    Soccer.matchCurrent.restartPlayer = null;
                }

                // NONE means no kick has set a direction since onFlick or forceFlick last reset
                // it.
                if (Soccer.ballKickerDirection != Football.Pitch_Half.NONE)
                {
                    // For a team whose half is UP, forward is +z: with ballPos_init.z 10 and the
                    // ball at z 25 the forward distance is 15; for DOWN the same positions give
                    // -15.
                    if (Soccer.ballKickerDirection == Football.Pitch_Half.UP)
                    {
                        Soccer.ballDistanceForward = Soccer.ball.getPos().z - Soccer.ballPos_init.z;
                    }
                    else
                    {
                        Soccer.ballDistanceForward = Soccer.ballPos_init.z - Soccer.ball.getPos().z;
                    }
                }

                //get initial velocity value for end distance calculations
                if (rigid_body.velocity.x >= 0.1f || rigid_body.velocity.x <= -0.1f || rigid_body.velocity.z >= 0.1f || rigid_body.velocity.z <= -0.1f)
                {
                    // The velocity is captured only on the first frame the ball moves after the
                    // swipe state was cleared, so the end distance is estimated once per kick.
                    if (Game_Controls.gestureSwipe.ball_velocity_init == Vector3.zero)
                    {
                        Game_Controls.gestureSwipe.ball_velocity_init = rigid_body.velocity;

                        // The loop steps time by 0.1 s, scaling the speed by 1 - seconds*drag, and
                        // stops at the first step where that factor reaches zero or less; with
                        // drag 0.5 that is at 2.0 s, whatever the speed.
                        float velocity = Game_Controls.gestureSwipe.ball_velocity_init.magnitude;
                        float seconds = 0.0f;

                        while (velocity > 0)
                        {
                            seconds += 0.1f;
                            velocity *= (1.0f - (seconds * rigid_body.drag));
                        }
                        // The estimated end distance is elapsed seconds times the starting speed,
                        // so 20 units/s with drag 0.5 gives about 2.0 * 20 = 40; FixedUpdate
                        // divides by it to get curl progress.
                        Game_Controls.gestureSwipe.distance_end = seconds * Game_Controls.gestureSwipe.ball_velocity_init.magnitude;
                    }
                }

                //calculate ball distance travelled (store initial position for distance calculations)
                if (Soccer.matchCurrent.playerInPossession == null)
                {
                    Soccer.ballDistance = Vector3.Distance(Soccer.ballPos_init, Soccer.ball.getPos());
                }
                else
                {
                    // While someone holds the ball the origin follows it, so the distance after
                    // release starts from the release point.
                    Soccer.ballDistance = 0.0f;
                    Soccer.ballPos_init = Soccer.ball.getPos();
                }

                //if ball_distance changed, set on gestureSwipe,
                if (Soccer.matchCurrent != null && Game_Controls.gestureSwipe.ball_pos_init != Vector3.zero)
                {
                    // The distance is copied to the swipe only when the swipe recorded a start
                    // position; a zero vector there means no start was recorded.
                    Game_Controls.gestureSwipe.distance = Soccer.ballDistance;
                }

                //check for end matchCurrent
                if (Soccer.State == Football.Game_State.MATCH_OVER_INIT)
                {
                    // At the end of the match, resetBall(0, 0) returns the ball to the centre;
                    // with zero coordinates resetBall also runs its kick-off and practice
                    // branches.
                    resetBall(0.0f, 0.0f);
                }
                else if (Soccer.State == Football.Game_State.PRACTICE || Soccer.State == Football.Game_State.IN_PROGRESS)
                {
                    // The test is the axis-aligned bounds box of the lower net's collider, so the
                    // ball only has to be inside that box, not across a line.
                    if (Soccer.matchCurrent != null && Soccer.goalDown_Net.bounds.Contains(Soccer.ball.getPos()))
                    {
                        // A team whose half is UP scores in the lower net; the else-if below
                        // handles the opponent, and neither branch runs if neither team is UP.
                        if (Soccer.teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.UP)
                        {
                            //goal, player score
                            Soccer.matchCurrent.score_teamPlayer++;
                            // The team that conceded kicks off next.
                            Soccer.matchCurrent.kickingOff = Soccer.teamOpponent;

                            // The comeback flag is set only when the team had been marked behind
                            // and is now strictly ahead; a draw does not count.
                            if (Soccer.matchCurrent.playerTeamIsBehind && Soccer.matchCurrent.score_teamPlayer > Soccer.matchCurrent.score_teamOpponent)
                            {
                                Soccer.matchCurrent.playerTeamComeback = true;
                            }

                            // Goal credit needs a loose ball last held by a player-team player;
                            // index 0 is the most recent holder. For example, [A, B] both on the
                            // player team gives B an ASSIST and A a GOAL, stored as scorer A with
                            // assist B.
                            if (Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null && Soccer.matchCurrent.playersPrevPossession[0].team == Soccer.teamPlayer)
                            { 
                                if (Soccer.matchCurrent.playersPrevPossession.Count > 1 && Soccer.matchCurrent.playersPrevPossession[1].team == Soccer.matchCurrent.playersPrevPossession[0].team)
                                {
                                    Soccer.matchCurrent.playersPrevPossession[1].add_MatchRating(Football.Match_Rating.ASSIST);
                                    Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.GOAL);
                                    Fixtures.storeScorer(Soccer.matchCurrent.playersPrevPossession[0], Soccer.matchCurrent.playersPrevPossession[1], 0, false);
                                }
                                else
                                {
                                    Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.GOAL);
                                    Fixtures.storeScorer(Soccer.matchCurrent.playersPrevPossession[0], null, 0, false);
                                }
                            }
                            else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer)
                            {
                                // The ball was carried into the net while still held; only this
                                // branch passes true as the last argument to storeScorer.
                                Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.GOAL);
                                Fixtures.storeScorer(Soccer.matchCurrent.playerInPossession, null, 0, true);
                            }
                            else
                            {
                                // No player-team holder matched, so an empty scorer is stored and
                                // the case is logged for checking.
                                Fixtures.storeScorer(null, null, 0, false);
                                Debug_Log.Out("Ball.Update: own goal! or scorers not saved - CHECK!?!!", 4, null, Debug_Log_Color.ORANGE, true);
                            }
                            // KickOff must be set before resetBall, which reads it to show the
                            // scorer message and post KICK_OFF_WAIT.
                            Soccer.KickOff = Football.KickOff_State.GOAL_PLAYER;
                            resetBall(0.0f, 0.0f);

                            AudioManager.playSound(AudioManager.soundFX_cheer);
                        }
                        else if (Soccer.teamOpponent.match_Var.pitchHalf == Football.Pitch_Half.UP)
                        {
                            //goal, opponent score
                            Soccer.matchCurrent.score_teamOpponent += 1;
                            // The player team kicks off after conceding.
                            Soccer.matchCurrent.kickingOff = Soccer.teamPlayer;

                            // The behind flag is only ever set here, when the opponent is strictly
                            // ahead; it is not cleared in this class.
                            if (Soccer.matchCurrent.score_teamOpponent > Soccer.matchCurrent.score_teamPlayer)
                            {
                                Soccer.matchCurrent.playerTeamIsBehind = true;
                            }

                            // The opponent scorer gets a GOAL rating but storeScorer is given no
                            // player; an assist goes to index 1 only when it is on the same team
                            // as index 0.
                            if (Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null && Soccer.matchCurrent.playersPrevPossession[0].team == Soccer.teamOpponent)
                            {
                                Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.GOAL);
                                Fixtures.storeScorer(null, null, 0, false);
                                if (Soccer.matchCurrent.playersPrevPossession.Count > 1 && Soccer.matchCurrent.playersPrevPossession[1].team == Soccer.matchCurrent.playersPrevPossession[0].team)
                                {
                                    Soccer.matchCurrent.playersPrevPossession[1].add_MatchRating(Football.Match_Rating.ASSIST);
                                }
                            }
                            else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == Soccer.teamOpponent)
                            {
                                Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.GOAL);
                                Fixtures.storeScorer(null, null, 0, true);
                            }
                            else
                            {
                                // Own-goal ratings go to the last holder when the ball is loose,
                                // whatever that holder's team, or to a player-team possessor.
                                if (Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null)
                                {
                                    Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.OWN_GOAL);
                                }
                                else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer)
                                {
                                    Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.OWN_GOAL);
                                }
                                Fixtures.storeScorer(null, null, 0, false);                                
                            }
                            // GOAL_CONCEDED is given as a group rating after any opponent goal,
                            // whoever was credited.
                            Player.add_MatchRatingGroup(Football.Match_Rating.GOAL_CONCEDED, true, true);
                            Soccer.KickOff = Football.KickOff_State.GOAL_OPPPONENT;
                            resetBall(0.0f, 0.0f);
                            AudioManager.playSound(AudioManager.soundFX_cheer);
                        }
                        // The scoreboard is refreshed after a ball in the lower net even if
                        // neither team's half matched.
                        Soccer.matchCurrent.updateScoreboard();
                    }
                    else if (Soccer.matchCurrent != null && Soccer.goalUp_Net.bounds.Contains(Soccer.ball.getPos()))
                    {
                        // Mirrors the lower-net logic: a team whose half is DOWN scores in the
                        // upper net, with the same scorer, assist, kick-off and comeback rules.
                        if (Soccer.teamPlayer.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                        {
                            Soccer.matchCurrent.score_teamPlayer += 1;
                            Soccer.matchCurrent.kickingOff = Soccer.teamOpponent;

                            if (Soccer.matchCurrent.playerTeamIsBehind && Soccer.matchCurrent.score_teamPlayer > Soccer.matchCurrent.score_teamOpponent)
                            {
                                Soccer.matchCurrent.playerTeamComeback = true;
                            }

                            // Same credit order as the lower net: a loose ball last held by the
                            // player team, then a held ball, then an empty record.
                            if (Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null && Soccer.matchCurrent.playersPrevPossession[0].team == Soccer.teamPlayer)
                            {
                                if (Soccer.matchCurrent.playersPrevPossession.Count > 1 && Soccer.matchCurrent.playersPrevPossession[1].team == Soccer.matchCurrent.playersPrevPossession[0].team)
                                {
                                    Soccer.matchCurrent.playersPrevPossession[1].add_MatchRating(Football.Match_Rating.ASSIST);
                                    Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.GOAL);
                                    Fixtures.storeScorer(Soccer.matchCurrent.playersPrevPossession[0], Soccer.matchCurrent.playersPrevPossession[1], 0, false);
                                }
                                else
                                {
                                    Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.GOAL);
                                    Fixtures.storeScorer(Soccer.matchCurrent.playersPrevPossession[0], null, 0, false);
                                }
                            }
                            else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer)
                            {
                                Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.GOAL);
                                Fixtures.storeScorer(Soccer.matchCurrent.playerInPossession, null, 0, true);
                            }
                            else
                            {
                                Fixtures.storeScorer(null, null, 0, false);
                                Debug_Log.Out("Ball.Update: own goal! or scorers not saved - CHECK!?!!", 4, null, Debug_Log_Color.ORANGE, true);
                            }
                            Soccer.KickOff = Football.KickOff_State.GOAL_PLAYER;
                            resetBall(0.0f, 0.0f);

                            AudioManager.playSound(AudioManager.soundFX_cheer);
                        }
                        else if (Soccer.teamOpponent.match_Var.pitchHalf == Football.Pitch_Half.DOWN)
                        {
                            // Opponent goal in the upper net: the same scoring, behind flag,
                            // credit and reset steps as the lower net.
                            Soccer.matchCurrent.score_teamOpponent += 1;
                            Soccer.matchCurrent.kickingOff = Soccer.teamPlayer;

                            if (Soccer.matchCurrent.score_teamOpponent > Soccer.matchCurrent.score_teamPlayer)
                            {
                                Soccer.matchCurrent.playerTeamIsBehind = true;
                            }

                            if (Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null && Soccer.matchCurrent.playersPrevPossession[0].team == Soccer.teamOpponent)
                            {
                                Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.GOAL);
                                Fixtures.storeScorer(null, null, 0, false);
                                if (Soccer.matchCurrent.playersPrevPossession.Count > 1 && Soccer.matchCurrent.playersPrevPossession[1].team == Soccer.matchCurrent.playersPrevPossession[0].team)
                                {
                                    Soccer.matchCurrent.playersPrevPossession[1].add_MatchRating(Football.Match_Rating.ASSIST);
                                }
                            }
                            else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == Soccer.teamOpponent)
                            {
                                Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.GOAL);
                                Fixtures.storeScorer(null, null, 0, true);
                            }
                            else
                            {
                                // Same own-goal rules as the lower net: the last holder of a loose
                                // ball, or a player-team possessor.
                                if (Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null)
                                {
                                    Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Football.Match_Rating.OWN_GOAL);
                                }
                                else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer)
                                {
                                    Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.OWN_GOAL);
                                }
                                Fixtures.storeScorer(null, null, 0, false);                     
                            }
                            Player.add_MatchRatingGroup(Football.Match_Rating.GOAL_CONCEDED, true, true);
                            Soccer.KickOff = Football.KickOff_State.GOAL_OPPPONENT;
                            resetBall(0.0f, 0.0f);
                            AudioManager.playSound(AudioManager.soundFX_cheer);
                        }
                        // The scoreboard is updated for the upper net in the same way, whether or
                        // not either team's half matched.
                        Soccer.matchCurrent.updateScoreboard();
                    }
                    else if ((!Football.pitchBounds.Contains(Soccer.ballPosRect) && !Football.pitchBounds.Contains(Soccer.ballPosRect_prev)) && (Soccer.State == Football.Game_State.PRACTICE && Soccer.matchCurrent.type != Football.Match_Type.PRACTICE_OPPOSED))
                    {
                        // In unopposed practice, leaving the pitch just returns the ball to the
                        // centre, with no restart type worked out.
                        resetBall(0.0f, 0.0f);
                    }
                    else
                    {
                        // Both the current and previous tracked positions must be outside, so the
                        // ball has to be seen out on two updates in a row; updateBallPos runs
                        // later in this frame, so these are the last two recorded positions.
                        if (!Football.pitchBounds.Contains(Soccer.ballPosRect) && !Football.pitchBounds.Contains(Soccer.ballPosRect_prev))
                        {
                            // The previous tracked point, the last one recorded, marks where the
                            // ball left and sets the throw-in line.
                            ballOut = new Vector2(Soccer.ballPosRect_prev.x, Soccer.ballPosRect_prev.y);
                            // The dead-ball type is cleared first so that each branch below sets
                            // it fresh.
                            Soccer.matchCurrent.deadBall = Football.DeadBall.NONE;
                            float newBall_PosRect_x;
                            float newBall_PosRect_y;
                            float newBall_Rot;

                            //ball has gone out of play, so figure out which team last had ball and is pre-determined restart type
                            if (Soccer.matchCurrent != null && (Soccer.matchCurrent.teamInPossession != null || Soccer.matchCurrent.teamLastTouched != null))
                            {
                                // The ball stays out of play until a kick sets ballInPlay true
                                // again.
                                Soccer.matchCurrent.ballInPlay = false;
                                Team teamInventivePlay;
                                // The team blamed for the ball going out is, in order: the
                                // possessor's team, the team that last touched it (deflections),
                                // then the team in possession.
                                if (Soccer.matchCurrent.playerInPossession != null)
                                {
                                    teamInventivePlay = Soccer.matchCurrent.playerInPossession.team;
                                    Debug_Log.Out("Ball.update: ball has been run out of play by team = " + teamInventivePlay.name, 3, null, Debug_Log_Color.YELLOW);
                                }
                                else if (Soccer.matchCurrent.teamLastTouched != null)
                                {
                                    teamInventivePlay = Soccer.matchCurrent.teamLastTouched;
                                    Debug_Log.Out("Ball.update: ball has gone out of play from deflection, sliding tackle, or loss of control by team = " + teamInventivePlay, 3, null, Debug_Log_Color.YELLOW);
                                }
                                else
                                {
                                    teamInventivePlay = Soccer.matchCurrent.teamInPossession;
                                }

                                // The ball crossed the top byline. If the blamed team's half is UP
                                // it is a goal kick at (±4, 40) facing 180, with the side taken
                                // from the sign of x; otherwise a corner. For example, x -12 with
                                // a DOWN team gives a corner at (-28.5, 43) facing 90.
                                if (Soccer.ballPosRect_prev.y >= Football.pitchBounds.y + Football.pitchBounds.height)
                                {
                                    if (teamInventivePlay.match_Var.pitchHalf == Football.Pitch_Half.UP)
                                    {                                        
                                        if (Soccer.ballPosRect_prev.x < 0)
                                        {
                                            newBall_PosRect_x = -4.0f;
                                            newBall_PosRect_y = 40.0f;
                                            newBall_Rot = 180.0f;
                                        }
                                        else
                                        {
                                            newBall_PosRect_x = 4.0f;
                                            newBall_PosRect_y = 40.0f;
                                            newBall_Rot = 180.0f;
                                        }
                                        Soccer.matchCurrent.deadBall = Football.DeadBall.GOAL_KICK;
                                    }
                                    else
                                    {
                                        // Corner spots sit at x ±28.5 on the left and right,
                                        // facing 90 on the left and 270 on the right, toward the
                                        // middle of the pitch.
                                        if (Soccer.ballPosRect_prev.x < 0)
                                        {
                                            newBall_PosRect_x = -28.5f;
                                            newBall_PosRect_y = 43.0f;
                                            newBall_Rot = 90.0f;
                                        }
                                        else
                                        {
                                            newBall_PosRect_x = 28.5f;
                                            newBall_PosRect_y = 43.0f;
                                            newBall_Rot = 270.0f;
                                        }
                                        Soccer.matchCurrent.deadBall = Football.DeadBall.CORNER;
                                    }
                                }
                                else if (Soccer.ballPosRect_prev.y <= Football.pitchBounds.y)
                                {
                                    if (teamInventivePlay.match_Var.pitchHalf == Football.Pitch_Half.UP)
                                    {                                        
                                        if (Soccer.ballPosRect_prev.x < 0)
                                        {
                                            newBall_PosRect_x = -28.5f;
                                            newBall_PosRect_y = -43.0f;
                                            newBall_Rot = 90.0f;
                                        }
                                        else
                                        {
                                            newBall_PosRect_x = 28.5f;
                                            newBall_PosRect_y = -43.0f;
                                            newBall_Rot = 270.0f;
                                        }
                                        Soccer.matchCurrent.deadBall = Football.DeadBall.CORNER;
                                    }
                                    else
                                    {
                                        if (Soccer.ballPosRect_prev.x < 0)
                                        {
                                            newBall_PosRect_x = -4.0f;
                                            newBall_PosRect_y = -40.0f;
                                            newBall_Rot = 0.0f;
                                        }
                                        else
                                        {
                                            newBall_PosRect_x = 4.0f;
                                            newBall_PosRect_y = -40.0f;
                                            newBall_Rot = 0.0f;
                                        }
                                        Soccer.matchCurrent.deadBall = Football.DeadBall.GOAL_KICK;
                                    }
                                }
                                else
                                {
                                    // Out over a touchline: a throw-in on the left edge at
                                    // pitchBounds.x, or one unit inside the right edge, level with
                                    // where the ball left.
                                    if (Soccer.ballPosRect_prev.x < 0)
                                    {
                                        newBall_PosRect_x = Football.pitchBounds.x;
                                        newBall_PosRect_y = ballOut.y;
                                        newBall_Rot = 90.0f;
                                    }
                                    else
                                    {
                                        newBall_PosRect_x = Football.pitchBounds.x + Football.pitchBounds.width - 1.0f;
                                        newBall_PosRect_y = ballOut.y;
                                        newBall_Rot = 270.0f;
                                    }
                                    Soccer.matchCurrent.deadBall = Football.DeadBall.THROW_IN;
                                }
                            }
                            else
                            {
                                // With no team recorded the ball goes to the origin as UNKNOWN,
                                // and OutPause logs the cause.
                                newBall_PosRect_x = 0.0f;
                                newBall_PosRect_y = 0.0f;
                                newBall_Rot = 0.0f;
                                Soccer.matchCurrent.deadBall = Football.DeadBall.UNKNOWN;
                                Debug_Log.OutPause("Ball.update: ball has gone out of play. Cause Unknown!", 5, null, Debug_Log_Color.RED);
                            }

                            //set restart team
                            if (Soccer.matchCurrent.teamLastTouched != null)
                            {
                                if (Soccer.matchCurrent.teamLastTouched == Soccer.teamPlayer)
                                {
                                    Soccer.matchCurrent.restartTeam = Soccer.teamOpponent;
                                }
                                else
                                {
                                    Soccer.matchCurrent.restartTeam = Soccer.teamPlayer;
                                }
                            }
                            else
                            {
                                Soccer.matchCurrent.restartTeam = Soccer.teamNotInPossession();
                            }

                            resetBall(newBall_PosRect_x, newBall_PosRect_y, true); // required for appropriate results on goal kicks / throw ins

                            // A taker is placed only when the restart team has a nearest-player
                            // list, both coordinates are nonzero (which excludes the UNKNOWN
                            // origin case) and no taker is set yet.
                            if (Soccer.matchCurrent.restartTeam != null && Soccer.matchCurrent.restartTeam.match_Var.playersByDistance != null && Soccer.matchCurrent.restartTeam.match_Var.playersByDistance.Length > 0 && Soccer.matchCurrent.restartTeam.match_Var.playersByDistance[0] != null && newBall_PosRect_x != 0.0f && newBall_PosRect_y != 0.0f && Soccer.matchCurrent.restartPlayer == null)
                            {
                                if (Soccer.matchCurrent.deadBall == Football.DeadBall.GOAL_KICK)
                                {
                                    // Goal kicks prefer players[0] if that player is on the pitch,
                                    // and otherwise fall back to the nearest player. Coordinates
                                    // are cast to int, which truncates toward zero, so -28.5
                                    // becomes -28.
                                    if (Soccer.matchCurrent.restartTeam.match_Var.players[0] != null && Soccer.matchCurrent.restartTeam.match_Var.players[0].match_Var.onPitch)
                                    {
                                        Soccer.matchCurrent.restartPlayer = Soccer.matchCurrent.restartTeam.match_Var.players[0];
                                        Soccer.soccer.SetPlayerCoords(Soccer.matchCurrent.restartPlayer, (int)newBall_PosRect_x, (int)newBall_PosRect_y, newBall_Rot);
                                    }
                                    else
                                    {
                                        Soccer.matchCurrent.restartPlayer = Soccer.matchCurrent.restartTeam.match_Var.playersByDistance[0];
                                        Soccer.soccer.SetPlayerCoords(Soccer.matchCurrent.restartPlayer, (int)newBall_PosRect_x, (int)newBall_PosRect_y, newBall_Rot);
                                    }
                                }
                                else
                                {
                                    // Corners and throw-ins go to the restart team's nearest
                                    // player.
                                    Soccer.matchCurrent.restartPlayer = Soccer.matchCurrent.restartTeam.match_Var.playersByDistance[0];
                                    Soccer.soccer.SetPlayerCoords(Soccer.matchCurrent.restartPlayer, (int)newBall_PosRect_x, (int)newBall_PosRect_y, newBall_Rot);
                                }

                                if (newBall_PosRect_x != 0.0f && newBall_PosRect_y != 0.0f)
                                {
                                    //create a gap around restarts so loose players don't shadow dead ball restarts
                                    Soccer.set_playerPos_target(Soccer.teamPlayer);
                                    Soccer.set_playerPos_target(Soccer.teamOpponent);

                                    // Every player except the taker is moved straight to the x and
                                    // z of their recomputed target, truncated to int and facing 0,
                                    // so the taker alone stays by the ball.
                                    for (int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++)
                                    {
                                        if (Soccer.teamPlayer.match_Var.players[i] != Soccer.matchCurrent.restartPlayer)
                                        {
                                            Soccer.soccer.SetPlayerCoords(Soccer.teamPlayer.match_Var.players[i], (int)Soccer.teamPlayer.match_Var.players[i].match_Var.pos_target.x, (int)Soccer.teamPlayer.match_Var.players[i].match_Var.pos_target.z, 0.0f);
                                        }
                                    }
                                    for (int i = 0; i < Soccer.teamOpponent.match_Var.players.Length; i++)
                                    {
                                        if (Soccer.teamOpponent.match_Var.players[i] != Soccer.matchCurrent.restartPlayer)
                                        {
                                            Soccer.soccer.SetPlayerCoords(Soccer.teamOpponent.match_Var.players[i], (int)Soccer.teamOpponent.match_Var.players[i].match_Var.pos_target.x, (int)Soccer.teamOpponent.match_Var.players[i].match_Var.pos_target.z, 0.0f);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //set the position of the ball if player has possession of it and the match is in play
                if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null)
                {
                    // Runs after the goal and out-of-play checks, so possession overrides any
                    // restart placement: the ball sits 1.1 units ahead of the holder along their
                    // facing.
                    transform.position = new Vector3(Soccer.matchCurrent.playerInPossession.transform.localPosition.x, 0.0f, Soccer.matchCurrent.playerInPossession.transform.localPosition.z) + Soccer.matchCurrent.playerInPossession.playerRotation.transform.forward * 1.1f;

                    transform.rotation = Quaternion.identity;
                    // Velocity and spin are zeroed so physics does not move the held ball away
                    // from the holder.
                    rigid_body.velocity = Vector3.zero;
                    rigid_body.angularVelocity = Vector3.zero;
                }

                // AI kick requests are handled one per frame in this order: a pass to a teammate,
                // then a long or medium kick, then a shot.
                if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null)
                {
                    // p1 and p2 are built as (x, z, 0), so the pass maths works in 2D with pitch z
                    // in the y slot.
                    if (Soccer.teammateToPassTo != null)
                    {
                        //autopass to dynamic target from Player.Attacking AI
                        Vector3 p1 = new Vector3(Soccer.matchCurrent.playerInPossession.transform.position.x, Soccer.matchCurrent.playerInPossession.transform.position.z, 0.0f);
                        Vector3 p2 = new Vector3(Soccer.teammateToPassTo.transform.position.x, Soccer.teammateToPassTo.transform.position.z, 0.0f);

                        // The pass modifier is ×1.5 when the passer is slow enough to look for a
                        // pass, ×(1 - 2×intimidation) under pressure, and ×(1 + bonus) with
                        // TIKI_TAKA. For example, 1.0 slowed → 1.5, then intimidation 0.1 → 1.2.
                        float tempPassModifier = Game.game.gameSettings.PassAIModifier;
                        if (Soccer.matchCurrent.playerInPossession.match_Var.velocity_unmodified <= Soccer.matchCurrent.playerInPossession.match_Var.velocity_lookingForPass)
                        {
                            tempPassModifier *= 1.5f;
                        }
                        if (Soccer.matchCurrent.playerInPossession.match_Var.opponentIntimidation > 0.0f)
                        {
                            tempPassModifier *= 1.0f - (2.0f * Soccer.matchCurrent.playerInPossession.match_Var.opponentIntimidation);
                        }
                        if (Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null)
                        {
                            if (Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Football.Special.TIKI_TAKA))
                            {
                                tempPassModifier *= (1.0f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Football.Special.TIKI_TAKA));
                            }
                        }

                        // A failed passing roll while the ball is in play makes a mis-pass, unless
                        // both debug and testAIPassing are on.
                        if (Soccer.matchCurrent.ballInPlay && !Soccer.matchCurrent.playerInPossession.rollCompare(Football.Attribute.PASSING, Soccer.matchCurrent.playerInPossession.team.getOpposingTeam().quality, tempPassModifier, Soccer.matchCurrent.playerInPossession, 0, 5))
                        {
                            if (!Game_GlobalVar.debug || !Game_GlobalVar.testAIPassing)
                            {
                                // Random.Range with ints excludes the maximum, so 1..100 with a
                                // test of ≤50 is an even split, and each axis of the target moves
                                // by 2 to 5 units.
                                int tempRand = UnityEngine.Random.Range(1, 101);

                                if (tempRand <= 50)
                                {
                                    p2.x += UnityEngine.Random.Range(2, 6);
                                }
                                else
                                {
                                    p2.x -= UnityEngine.Random.Range(2, 6);
                                }
                                
                                tempRand = UnityEngine.Random.Range(1, 101);
                                if (tempRand <= 50)
                                {
                                    p2.y += UnityEngine.Random.Range(2, 6);
                                }
                                else
                                {
                                    p2.y -= UnityEngine.Random.Range(2, 6);
                                }

                                // Power is cut by 25–49% three times in four, otherwise raised by
                                // 20–39%.
                                tempRand = UnityEngine.Random.Range(1, 101);
                                if (tempRand <= 75)
                                {
                                    power *= 1.0f - (UnityEngine.Random.Range(25, 50) * 0.01f);
                                }
                                else
                                {
                                    power *= 1.0f + (UnityEngine.Random.Range(20, 40) * 0.01f);
                                }

                                Debug_Log.Out("Ball.Update: MIS-PASS!", 2, gameObject, Debug_Log_Color.NONE, false);
                                Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.MIS_PASS, transform.position);
                            }
                        }

                        // The receiver is recorded before the kick because forceFlick clears
                        // possession but not playerReceivingPass.
                        Soccer.matchCurrent.playerReceivingPass = Soccer.teammateToPassTo;

                        Debug_Log.Out("Ball.Update: PASSING ball from = " + p1 + ", to = " + p2 + ", distance = " + Soccer.teammateToPassTo.match_Var.distanceFromBall + ", tempPassModifier = " + tempPassModifier, 2, gameObject, Debug_Log_Color.NONE, false);
                        // A receiver ahead of the ball asks for a through ball; forceFlick may
                        // still turn it into a normal pass.
                        if (Soccer.teammateToPassTo.match_Var.aheadOfBall > 0.0f)
                        {
                            forceFlick(p1, p2, Soccer.teammateToPassTo.match_Var.movementVector, Soccer.teammateToPassTo.match_Var.velocity, true);
                        }
                        else
                        {
                            forceFlick(p1, p2, Soccer.teammateToPassTo.match_Var.movementVector, Soccer.teammateToPassTo.match_Var.velocity);
                        }
                    }
                    else if (Soccer.longKick != Vector3.zero)
                    {
                        //long / medium kick to dynamic target from Player.Attacking AI
                        float kickModifier;
                        // Long and medium kicks go through onFlick with autopass false, so a weak
                        // result is never redirected to a teammate.
                        Vector3 p1 = new Vector3(Soccer.matchCurrent.playerInPossession.transform.position.x, Soccer.matchCurrent.playerInPossession.transform.position.z, 0.0f);
                        Vector3 p2 = new Vector3(Soccer.longKick.x, Soccer.longKick.z, 0.0f);
                        if (Soccer.kickLong)
                        {
                            kickModifier = Game.game.gameSettings.KickLongModifier;
                            Debug_Log.Out("Ball.Update: LONG KICK ball from = " + p1 + ", to = " + p2 + ", distance = " + Soccer.matchCurrent.playerInPossession.match_Var.distanceToGoal + ", kickModifier = " + kickModifier, 2, gameObject, Debug_Log_Color.NONE, false);
                        }
                        else
                        {
                            kickModifier = Game.game.gameSettings.KickMediumModifier;
                            Debug_Log.Out("Ball.Update: MEDIUM KICK ball from = " + p1 + ", to = " + p2 + ", distance = " + Soccer.matchCurrent.playerInPossession.match_Var.distanceToGoal + ", kickModifier = " + kickModifier, 2, gameObject, Debug_Log_Color.NONE, false);
                        }
                        onFlick(p1, p2, kickModifier, true, false);
                        // The request is cleared after one use so the kick is not repeated on the
                        // next frame while the ball is in possession.
                        Soccer.longKick = Vector3.zero;
                    }
                    else if (Soccer.kickAt != Vector3.zero)
                    {
                        //shoot on goal to dynamic target from Player.Attacking AI
                        float kickModifier = Game.game.gameSettings.KickLongShotModifier;
                        // Shots from under 15 units from goal use the close-shot modifier instead
                        // of the long-shot one.
                        if (Soccer.matchCurrent.playerInPossession.match_Var.distanceToGoal < 15.0f)
                        {
                            kickModifier = Game.game.gameSettings.KickCloseShotModifier;
                        }

                        Vector3 p1 = new Vector3(Soccer.matchCurrent.playerInPossession.transform.position.x, Soccer.matchCurrent.playerInPossession.transform.position.z, 0.0f);
                        Vector3 p2 = new Vector3(Soccer.kickAt.x, Soccer.kickAt.z, 0.0f);
                        Debug_Log.Out("Ball.Update: SHOOTING ball from = " + p1 + ", to = " + p2 + ", distance = " + Soccer.matchCurrent.playerInPossession.match_Var.distanceToGoal + ", kickModifier = " + kickModifier, 2, gameObject, Debug_Log_Color.NONE, false);
                        onFlick(p1, p2, kickModifier, true, false);
                        // The shot target is cleared after the kick so it fires once.
                        Soccer.kickAt = Vector3.zero;
                    }
                }

                // Only hand goal kicks and throw-ins lift the ball; other dead balls keep the
                // height the clamp below allows.
                if (Soccer.matchCurrent.deadBall == Football.DeadBall.GOAL_KICK_HAND || Soccer.matchCurrent.deadBall == Football.DeadBall.THROW_IN)
                {
                    //keep ball 1 unit off ground for slightly better handling
                    transform.position = new Vector3(transform.position.x, 1.0f, transform.position.z);
                }

                //clamp Y transform so it can't go underground after re-assigning possession
                transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, -0.5f, 100.0f), transform.position.z);

                // Runs after all repositioning so the tracked position matches this frame, with
                // the old value moved into ballPosRect_prev.
                updateBallPos();
                ball_angle = Game_GlobalFunc.Angle(Soccer.ballPosRect_prev, Soccer.ballPosRect);
                // Saved every unpaused frame so a pause can restore it.
                velocity_prev = rigid_body.velocity;

                #region "Multiplayer - Networking"
                if (Soccer.matchCurrent.match_timer > 0.0f) //timer now increments forward
                {
                    // One sample is added on every unpaused frame once the match timer is above
                    // zero, so the shared list keeps growing for the whole match.
                    Replay_Ball replay_ball = new Replay_Ball();
                    replay_ball.timestamp = Soccer.matchCurrent.match_timer;
                    replay_ball.pos = transform.position;
                    replay_ball.rot = transform.eulerAngles;
                    MP_Manager.Replay_Ball.Add(replay_ball);
                }
                #endregion "Multiplayer - Networking"
            }
            else
            {
                // When paused during a tutorial test the test player is dropped and the velocity
                // is zeroed with no restore. Otherwise the velocity is zeroed on every paused
                // frame and the flag asks the next unpaused frame to restore velocity_prev.
                if (Tutorial_Manager.tutorial_testControl_Player != null)
                {
                    Tutorial_Manager.tutorial_testControl_Player = null;
                    rigid_body.velocity = Vector3.zero;
                    resetVelocityAfterPause = false;
                }
                else
                {
                    rigid_body.velocity = Vector3.zero;
                    resetVelocityAfterPause = true;
                }
            }
            return;
        }
    }

    private void FixedUpdate()
    {
        // The shadow is updated before the curl checks, on every physics step, even while the ball
        // is still.
        updateShadow();

        //set ball curl
        if (rigid_body.velocity.x >= 0.1f || rigid_body.velocity.x <= -0.1f || rigid_body.velocity.z >= 0.1f || rigid_body.velocity.z <= -0.1f)
        {
            // Curl applies only when the last swipe was a kick and recorded touches.
            if (Game_Controls.lastSwipeIsKick)
            {
                if (Game_Controls.gestureSwipe.touches != null && Game_Controls.gestureSwipe.touches.Count > 0)
                {
                    // The perpendicular force is worked out once per swipe; force_init stays true
                    // until the swipe state is cleared.
                    if (Game_Controls.gestureSwipe.force_init == false)
                    {
                        Game_Controls.gestureSwipe.force_init = true;

                        // The swipe vector from the first to the last touch is in screen space;
                        // its y is copied into z so it lies on the ground plane, then it is scaled
                        // down by 0.0005.
                        Vector3 direction = Game_Controls.gestureSwipe.touches[Game_Controls.gestureSwipe.touches.Count - 1] - Game_Controls.gestureSwipe.touches[0];
                        direction.z = direction.y;
                        direction *= 0.0005f;
                        // An upward swipe is turned 90° about y, otherwise 270°, giving a sideways
                        // direction. For example, (0.03, 0.2, 0.2) turned 90° becomes (0.2, 0.2,
                        // -0.03), and y is then zeroed.
                        if (Game_Controls.gestureSwipe.touches[Game_Controls.gestureSwipe.touches.Count - 1].y > Game_Controls.gestureSwipe.touches[0].y)
                        {
                            direction = Quaternion.Euler(0.0f, 90, 0.0f) * direction;
                        }
                        else
                        {
                            direction = Quaternion.Euler(0.0f, 270, 0.0f) * direction;
                        }
                        direction.y = 0.0f;

                        // CURLY raises greatest_deviation on the swipe object itself, but only
                        // when a player-team player kicked it and the ball is now loose.
                        if (Soccer.matchCurrent != null && Soccer.matchCurrent.playersPrevPossession != null && Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null && Soccer.matchCurrent.playersPrevPossession[0].team == Soccer.teamPlayer)
                        {
                            if (Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly != null)
                            {
                                if (Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly.haveAbility(Football.Special.CURLY))
                                {
                                    Game_Controls.gestureSwipe.greatest_deviation *= (1.0f + Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly.getAbilityBonus(Football.Special.CURLY));
                                }
                            }
                        }
                        // The sideways force grows with how far the swipe bowed from a straight
                        // line, then with the curl setting times 0.5.
                        direction.x *= Game_Controls.gestureSwipe.greatest_deviation;
                        direction.z *= Game_Controls.gestureSwipe.greatest_deviation;

                        direction = direction * Soccer.saveSettings.setting_BallCurl * 0.5f;

                        Game_Controls.gestureSwipe.force_perpendicular = direction;
                    }

                    // Progress is the distance travelled over the estimated end distance from
                    // Update, so 20 of 40 units gives 0.5.
                    Game_Controls.gestureSwipe.distance_progress = Game_Controls.gestureSwipe.distance / Game_Controls.gestureSwipe.distance_end;

                    // No curl is added once the ball passes the estimated end distance.
                    if (Game_Controls.gestureSwipe.distance_progress <= 1.0f)
                    {
                        //add initial force halfway to distance_end
                        if (Game_Controls.gestureSwipe.force_init == true && Game_Controls.gestureSwipe.force_halfway == false)
                        {
                            // The first-stage impulse grows with progress; for example, a force of
                            // size 2 at progress 0.3 gives 0.6. The 25 cap is checked before each
                            // addition, so the total can pass 25 once.
                            Vector3 force = Game_Controls.gestureSwipe.force_perpendicular * Game_Controls.gestureSwipe.distance_progress;
                            if (Game_Controls.gestureSwipe.distance_progress > 0.0f && Game_Controls.gestureSwipe.force_perpendicular != Vector3.zero && Game_Controls.gestureSwipe.distance_end > 0.0f && Ball.curl_total_force <= 25.0f)
                            {
                                rigid_body.AddForce(force, ForceMode.Impulse);
                                Ball.curl_total_force += Vector3.Magnitude(force);
                                Ball.curl_bend_force = Ball.curl_total_force;
                            }
                        }

                        //set initial curl distance and reset total force added
                        if (Game_Controls.gestureSwipe.force_init == true && Game_Controls.gestureSwipe.force_halfway == false && Game_Controls.gestureSwipe.distance_progress >= 0.5f)
                        {
                            // At halfway the first stage ends and the total resets, so the second
                            // stage's cap of 5 counts only its own impulses. On this frame the
                            // first stage has already applied.
                            Game_Controls.gestureSwipe.force_halfway = true;
                            Ball.curl_total_force = 0.0f;
                        }

                        //add 2nd force from halfway to distance_end progress
                        if (Game_Controls.gestureSwipe.force_halfway && Game_Controls.gestureSwipe.distance_progress >= 0.5f && Game_Controls.gestureSwipe.distance_progress <= 0.8f)
                        {
                            // The second-stage impulse shrinks as the ball nears the end: the
                            // factor |progress - 1|×0.25 is 0.125 at 0.5 and 0.05 at 0.8. It runs
                            // only between those points.
                            Vector3 force = Game_Controls.gestureSwipe.force_perpendicular * Mathf.Abs(Game_Controls.gestureSwipe.distance_progress - 1.0f) * 0.25f;
                            if (Game_Controls.gestureSwipe.distance_progress > 0.0f && Game_Controls.gestureSwipe.force_perpendicular != Vector3.zero && Game_Controls.gestureSwipe.distance_end > 0.0f && Ball.curl_total_force <= 5.0f)
                            {
                                rigid_body.AddForce(force, ForceMode.Impulse);
                                Ball.curl_total_force += Vector3.Magnitude(force);
                            }
                        }
                    }
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        //is ball user controlled that has gone off target, if so clear prev gesture touches / swipe
        if (Game_Controls.gestureSwipe.touches != null && Game_Controls.gestureSwipe.touches.Count > 0 && Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession == null)
        {
            // Ground contact is skipped so rolling does not cancel a curling swipe; any other
            // collision with a loose ball clears it.
            if (collision.collider.name != "Ground_Collision")
            {
                Game_Controls.clearPrevSwipe(false, "Collision");
            }
        }

        //set deflection on team last touched the ball
        if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession == null && collision.collider.name != "Ground_Collision")
        {
            Player char_Player;
            // The Player is looked for two parents above the hit collider, so player colliders
            // must sit two levels below the Player object; if none is found, teamLastTouched is
            // left alone.
            char_Player = collision.gameObject.transform.parent.gameObject.transform.parent.GetComponent<Player>();
            if (char_Player != null)
            {
                Soccer.matchCurrent.teamLastTouched = char_Player.team;
            }
        }
        // Only colliders with these exact names play the post sound.
        if (collision.collider.name == "Posts" || collision.collider.name == "Post_01" || collision.collider.name == "Post_02" || collision.collider.name == "Crossbar")
        {
            AudioManager.playSound(AudioManager.soundFX_post);
        }
    }

    /// <summary>
    /// The default (0, 0) means a centre restart and is the only case that posts practice or
    /// kick-off notifications; out-of-play restarts pass nonzero spots.
    /// </summary>
    public void resetBall(float x = 0.0f, float z = 0.0f, bool fade = false)
    {
        //clear swipe, so ball doesn't move if player wipes across screen for new selection
        Game_Controls.clearPrevSwipe(true, "Reset");
        
        // Sets the idle-tutorial start flag once the tutorial timer has reached 30.
        if (Tutorial_Manager.tutorial_timer >= 30.0f)
        {
            Tutorial_Manager.tutorial_start = true; //testing idle tutorial
        }        

        if (fade)
        {
            // Out-of-play restarts pass fade true and hide the jump with a half-second fade.
            GUI_Manager.gui_Screen_Inner_Fade.FadeOutIn(0.5f, 0.0f, true, Game_GlobalFunc.Lerp_Type.EASE_IN);
        }

        // Both coordinates must be zero; a goal kick at (4, 40) or a throw-in skips this block.
        if (x == 0.0f && z == 0.0f)
        {       
            if (Soccer.State == Football.Game_State.PRACTICE)
            {
                // In practice, a reset posts PRACTICE_INIT instead of any kick-off flow.
                Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_INIT, 0);
            }
            else if (Soccer.State != Football.Game_State.PRACTICE_INIT)
            {
                // After a goal, the scorer message is shown and KICK_OFF_WAIT is posted; the
                // continue button is switched on so the player moves on.
                if (Soccer.KickOff == Football.KickOff_State.GOAL_PLAYER || Soccer.KickOff == Football.KickOff_State.GOAL_OPPPONENT)
                {
                    //cheer & display scorers
                    GUI_Manager.guiScript.message_Match_Scorer(); //delay screen control for scorers
                    Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.KICK_OFF_WAIT, 0);
                    GUI_Manager.Button_Continue_Screen.SetActive(true); //trigger when button pressed
                }
            }

            Soccer.matchCurrent.ballInPlay = true; //testing if ball has got stuck due to inappropriate restart
        }

        //set ball, camera, and player position
        resetBallPosAndRot(x, z);
        // Stops the visual roll until the next kick.
        ball_roll = false;
        Soccer.ball_InPossession_Timer = 0.0f;
        // Possession is cleared from the players first, then from the match below.
        Event_Manager.Broadcast_PlayerClearPossession();

        //clear possession and disable playerControl, playerReceivingPass
        Soccer.matchCurrent.playerInPossession = null;
        Soccer.matchCurrent.teamInPossession = null;
        Soccer.teamPlayer.match_Var.timeNoPossession = 0.0f;
        Soccer.teamOpponent.match_Var.timeNoPossession = 0.0f;
        Soccer.matchCurrent.playerControlTimer = 0.0f;
        Soccer.matchCurrent.playerControlTimer_Client = 0.0f;

        // The possession ring is hidden when it exists, since no one holds the ball.
        if (Soccer.circle_Possession != null && Soccer.circle_Possession.rend != null)
        {
            Soccer.circle_Possession.rend.enabled = false;
        }

        Soccer.matchCurrent.playerControl = null;
        Soccer.matchCurrent.playerReceivingPass = null;

        Soccer.matchCurrent.playerControl_Client = null;
        // -1 and 1000 are reset values for the previous best-player and suitability fields.
        Soccer.teamPlayer.bestPlayerSuitability_Prev = -1;
        Soccer.teamOpponent.bestPlayerSuitability_Prev = -1;
        Soccer.teamPlayer.suitability_prev = 1000.0f;
        Soccer.teamOpponent.suitability_prev = 1000.0f;

        // Clears the previous-possession history, so goal and assist credit starts empty after any
        // reset.
        Soccer.matchCurrent.clearPrevPossession();

        // Pass combos and pressing counts and timers go back to their defaults for both teams.
        Soccer.teamPlayer.match_Var.passCombo = 0;
        Soccer.teamOpponent.match_Var.passCombo = 0;

        Soccer.teamPlayer.match_Var.numPlayersPressing = Soccer.teamPlayer.match_Var.numPlayersPressing_default;
        Soccer.teamPlayer.match_Var.numPlayersPressing_Timer = 0.0f;
        Soccer.teamOpponent.match_Var.numPlayersPressing = Soccer.teamOpponent.match_Var.numPlayersPressing_default;
        Soccer.teamOpponent.match_Var.numPlayersPressing_Timer = 0.0f;

        Team.resetSpeedAllPlayers("RESET BALL");

        AudioManager.playSound(AudioManager.soundFX_GUI_whistle_short);

        // The main camera stops producing a depth texture on every reset.
        Camera.main.depthTextureMode = DepthTextureMode.None;
    }

    public void resetBallPosAndRot(float x = 0.0f, float z = 0.0f)
    {
        // The ball always lands at ground height 0; velocity is cleared only when the rigidbody
        // has been fetched, so this also works before Start.
        transform.position = new Vector3(x, 0.0f, z);
        transform.rotation = Quaternion.identity;
        if (rigid_body != null)
        {
            rigid_body.velocity = Vector3.zero;
            rigid_body.angularVelocity = Vector3.zero;
        }
    }

    public Vector3 getPos()
    {
        // Returns the transform's world position.
        return transform.position;
    }

    public void updateBallPos()
    {
        // The previous value must be copied before overwriting; world x maps to rect x and world z
        // maps to rect y.
        Soccer.ballPosRect_prev = Soccer.ballPosRect;
        Soccer.ballPosRect.x = transform.position.x;
        Soccer.ballPosRect.y = transform.position.z;
    }

    //added for draw target
    public float ballDistanceToGoal()
    {
        // The half is chosen from the ball's current z, but the distance comes from the kick
        // origin ballPos_init. For example, if pitchBounds.y were -50 and the origin z 10, the
        // upper half gives 40 and the lower half 60.
        if (Soccer.ball.getPos().z >= 0.0f)
        {
            return -Football.pitchBounds.y - Soccer.ballPos_init.z;
        }
        else
        {
            return -(Football.pitchBounds.y - Soccer.ballPos_init.z);
        }
    }

    public void onFlick(Vector3 p1, Vector3 p2, float modifier, bool clearPrevSwipe = true, bool autopass = true, bool storeBallPosInit = true)
    {
        // Kicks are taken only while unpaused, or in the tutorial mode that tests controls while
        // paused.
        if (Game_GlobalVar.gamePaused == false || Tutorial_Manager.tutorial_testControlsWhilstPaused)
        {
            if (clearPrevSwipe)
            {
                Game_Controls.clearPrevSwipe(true, "Flick");
            }

            // The kicker's half sets which way Update measures forward distance; NONE stays when
            // no one holds the ball.
            Soccer.ballKickerDirection = Football.Pitch_Half.NONE;
            if (Soccer.matchCurrent.playerInPossession != null)
            {
                Soccer.ballKickerDirection = Soccer.matchCurrent.playerInPossession.team.match_Var.pitchHalf;
            }

            // With storeBallPosInit false the earlier kick origin is kept for distance
            // measurements.
            if (storeBallPosInit)
            {
                Soccer.ballPos_init = Soccer.ball.getPos();
            }
            Soccer.ballDistanceForward = 0.0f;

            // The kick is broadcast before any force is applied.
            Event_Manager.Broadcast_PlayerBallKicked();

            Vector3 dir = p2 - p1;
            dir.Normalize();
            // Atan2(x, y) gives a bearing in degrees, clockwise from the pitch's +z axis; a target
            // at (10, 10) from the origin gives 45.
            float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;

            dir = p2 - p1;
            // Power comes from the unnormalised swipe length, passed through flickPower.
            power = flickPower(dir.magnitude, modifier);

            // A weak flick below 600 with autopass on may become an aimed pass to a teammate; if
            // autoPass takes it, this method adds no force.
            if (power < 600f && autopass)
            {
                if (autoPass(angle, power))
                {
                    return;
                }
            }

            if (Soccer.matchCurrent.playerInPossession != null)
            {
                if (Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null)
                {
                    if (Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Football.Special.BIG_KICK))
                    {
                        // BIG_KICK is applied after the autopass test, so the bonus does not move
                        // a flick across the 600 threshold.
                        power *= (1.0f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Football.Special.BIG_KICK));
                    }
                }
            }

            // (0, 0, power) is rotated about y by the bearing, so power lies along the kick
            // direction in world x and z.
            Vector3 velocity = Quaternion.AngleAxis(angle, Vector3.up) * new Vector3(0, 0, power);

            // Only power above 600 lifts the ball, in proportion to the excess times BallUpwards.
            if (power >= 600.0f)
            {
                velocity.y = (power - 600.0f) * Game.game.gameSettings.BallUpwards;
            }
            // A negative lift is flipped so the ball never gets a downward kick.
            if (velocity.y < 0.0f)
            {
                velocity.y *= -1.0f;
            }

            //cap force in unity
            velocity *= 0.04f;
            // After the 0.04 scale, each axis is clamped; for example, power 1000 at bearing 0
            // with BallUpwards 0.1 gives (0, 40, 1000)×0.04 = (0, 1.6, 40).
            velocity.x = Mathf.Clamp(velocity.x, -100.0f, 100.0f);
            velocity.y = Mathf.Clamp(velocity.y, 0.0f, 100.0f);
            velocity.z = Mathf.Clamp(velocity.z, -100.0f, 100.0f);

            rigid_body.AddForce(velocity, ForceMode.Impulse);
            Debug_Log.Out("Ball.onFlick: force = " + velocity + ", POWER = " + power + ", dir.magnitude = " + dir.magnitude + ", p1 = " + p1 + ", p2 = " + p2 + ", modifier = " + modifier + ", FlickModifier = " + Game.game.gameSettings.FlickModifier + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos(), 2, gameObject, Debug_Log_Color.NONE, false);

            // Holds a time 0.25 s past fixedTime, stored in Soccer.ball_InPossession_Timer.
            Soccer.ball_InPossession_Timer = Time.fixedTime + 0.25f;

            if (Soccer.matchCurrent.playerInPossession != null)
            {
                // The kicker gets a one-second timer, gk_Timer for goalkeepers and
                // noPossession_Timer for others.
                if (Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Football.Pitch_Length.GK)
                {
                    Soccer.matchCurrent.playerInPossession.match_Var.gk_Timer = Time.fixedTime + 1.0f;
                }
                else
                {
                    Soccer.matchCurrent.playerInPossession.match_Var.noPossession_Timer = Time.fixedTime + 1.0f;
                }
            }

            AudioManager.playSoundFromArray(AudioManager.soundFX_kick, Soccer.soccer.audioManager.soundFX_kick_array);
            ball_roll = true;

            // The last holder is stored before possession is cleared below.
            Player.storeLastPlayerInPossession();

            //clear possession and disable playerControl, playerReceivingPass
            Soccer.matchCurrent.playerInPossession = null;
            Soccer.teamPlayer.match_Var.timeNoPossession = 0.0f;
            Soccer.teamOpponent.match_Var.timeNoPossession = 0.0f;
            Soccer.matchCurrent.playerControlTimer = 0.0f;
            Soccer.matchCurrent.playerControlTimer_Client = 0.0f;

            // The ball counts as in play again, which lets Update clear any dead-ball state on the
            // next frame.
            Soccer.matchCurrent.ballInPlay = true;
            Soccer.matchCurrent.teamLastTouched = null;
            Soccer.matchCurrent.restartPlayer = null;
        }
    }

    /// <summary>
    /// A power above zero is used as given with the 0.04 scale, as autoPass does; zero means the
    /// power is worked out from distance and time.
    /// </summary>
    public void forceFlick(Vector3 p1, Vector3 p2, Vector3 p2_movementVector, float p2_velocity, bool throughBall = false, float power = 0.0f)
    {
        if (Game_GlobalVar.gamePaused == false || Tutorial_Manager.tutorial_testControlsWhilstPaused)
        {
            float time = 0.2f;
            float distance = Vector3.Distance(p1, p2);
            float tempModifier = 1.0f;
            bool pow = false;

            Soccer.ballKickerDirection = Football.Pitch_Half.NONE;
            if (Soccer.matchCurrent.playerInPossession != null)
            {
                Soccer.ballKickerDirection = Soccer.matchCurrent.playerInPossession.team.match_Var.pitchHalf;
            }

            Soccer.ballPos_init = Soccer.ball.getPos();
            Soccer.ballDistanceForward = 0.0f;

            Event_Manager.Broadcast_PlayerBallKicked();

            if (power > 0.0f)
            {
                pow = true;
            }

            // Flight time grows with distance: 0.1 + 0.2×distance/20, so 20 units gives 0.3 s and
            // 40 units gives 0.5 s.
            time = 0.1f + (time * (distance / 20.0f)); //add extra time to cross longer distances
            // The target is led ahead of the receiver only while the ball is in play; at restarts
            // it goes straight to p2.
            if (Soccer.matchCurrent.ballInPlay)
            {
                // The receiver's movement (x, z) is remapped into the (x, y) slots of the 2D pass
                // vectors.
                Vector3 temp_movementVector = new Vector3(p2_movementVector.x, p2_movementVector.z, 0.0f);

                //pass ahead of p2, further if p2 is going to run onto ball
                if (distance <= 10.0f || Game_GlobalFunc.RandomRoll(75))
                {
                    throughBall = false;
                }

                if (!throughBall)
                {
                    // A normal pass leads only along pitch length, by 1 to 2 times the movement;
                    // the sideways lead is left as it is.
                    temp_movementVector.y = temp_movementVector.y * UnityEngine.Random.Range(1.0f, 2.0f);
                }
                else
                {
                    // Integer Range(10, 90) gives 10..89, so the modifier is 2.0..9.9; the time
                    // grows by (modifier - 2)/24, so 9.9 gives ×1.33.
                    float throughBall_modifier = 1.0f + UnityEngine.Random.Range(10, 90) / 10.0f;
                    temp_movementVector.y = temp_movementVector.y * throughBall_modifier;
                    time *= (1.0f + ((throughBall_modifier - 2.0f) / 24.0f)) ; //increase time for long pass
                    Debug_Log.Out("Ball.forceFlick: A.I. through ball, throughBall_modifier = " + throughBall_modifier + ", time = " + time, 2, gameObject, Debug_Log_Color.NONE, false);
                }

                //power up ball and then stop p2 at the target
                Vector3 p2_passAhead = temp_movementVector * p2_velocity * time;
                Debug_Log.Out("Ball.forceFlick: p1 = " + p1 + ", p2 = " + p2 + ", temp_movementVector = " + temp_movementVector + ", p2_velocity = " + p2_velocity + ", time = " + time + ", distance = " + distance + ", p2_passAhead = " + p2_passAhead, 2, gameObject, Debug_Log_Color.NONE, false);
                p2 += p2_passAhead;
            }

            Vector3 dir = p2 - p1;
            dir.Normalize();
            float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;

            dir = p2 - p1;
            if (!pow)
            {
                // For example, distance 20 and time 0.3 give 20/0.09 ≈ 222; it is then clamped to
                // 0..1000.
                power = (tempModifier * distance) / (time * time); //distance = 0.5(a * t^2) hence a = 2 * distance / t^2 = tempModifier * (distance / time^2)
            }
            power = Mathf.Clamp(power, 0.0f, 1000.0f);
            Vector3 velocity = Quaternion.AngleAxis(angle, Vector3.up) * new Vector3(0, 0, power);
            if (power >= 600.0f)
            {
                velocity.y = (power - 600.0f) * Game.game.gameSettings.BallUpwards;
            }
            if (velocity.y < 0.0f)
            {
                velocity.y *= -1.0f;
            }
            // Power worked out here is scaled by 0.1 and power passed in by 0.04, so 222 becomes a
            // forward impulse of about 22.
            if (!pow)
            {
                velocity *= 0.1f;
            }
            else
            {
                velocity *= 0.04f;
            }
            
            //cap the force in Unity
            velocity.x = Mathf.Clamp(velocity.x, -100.0f, 100.0f);
            velocity.y = Mathf.Clamp(velocity.y, 0.0f, 100.0f);
            velocity.z = Mathf.Clamp(velocity.z, -100.0f, 100.0f);
            rigid_body.AddForce(velocity, ForceMode.Impulse);
            Debug_Log.Out("Ball.forceFlick: p1 = " + p1 + ", p2 = " + p2 + ", time = " + time + ", power = " + power + ", force = " + velocity + ", distance = " + distance + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos(), 2, gameObject, Debug_Log_Color.NONE, false);

            // After the kick the same timers and possession clearing as onFlick run, so both kick
            // paths leave the match in the same state.
            Soccer.ball_InPossession_Timer = Time.fixedTime + 0.25f;
            if (Soccer.matchCurrent.playerInPossession != null)
            {
                if (Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Football.Pitch_Length.GK)
                {
                    Soccer.matchCurrent.playerInPossession.match_Var.gk_Timer = Time.fixedTime + 1.0f;
                }
                else
                {
                    Soccer.matchCurrent.playerInPossession.match_Var.noPossession_Timer = Time.fixedTime + 1.0f;
                }
            }

            AudioManager.playSoundFromArray(AudioManager.soundFX_kick, Soccer.soccer.audioManager.soundFX_kick_array);
            ball_roll = true;

            Player.storeLastPlayerInPossession();

            //clear possession and disable playerControl, playerReceivingPass
            Soccer.matchCurrent.playerInPossession = null;
            Soccer.teamPlayer.match_Var.timeNoPossession = 0.0f;
            Soccer.teamOpponent.match_Var.timeNoPossession = 0.0f;
            Soccer.matchCurrent.playerControlTimer = 0.0f;
            Soccer.matchCurrent.playerControlTimer_Client = 0.0f;

            Soccer.matchCurrent.ballInPlay = true;
            Soccer.matchCurrent.teamLastTouched = null;
            Soccer.matchCurrent.restartPlayer = null;
        }
    }

    public float flickPower(float magnitude, float modifier)
    {
        float value = 0.0f;
        // Swipe type 1 divides by the modifier and scales by the default over the actual screen
        // inches, so a larger screen gives less power for the same swipe length.
        if (Game_GlobalVar.swipeType == 1)
        {
            value = (magnitude / modifier) * Soccer.saveSettings.setting_FlickSensitivity * (Game.game.gameSettings.Screen_Size_Default / Game_GlobalVar.screenSize_inches);
        }
        else
        {
            float tempScreenSize = 1.0f;

            // A modifier of 1 or less is a normal kick, scaled by the default over the actual
            // screen height, so shorter screens kick harder.
            if (modifier <= 1.0f)
            {
                //increase ball power if device is smaller
                tempScreenSize = Game.game.gameSettings.Screen_Height_Default / Game_GlobalVar.screenHeight;
                value = (magnitude * modifier * Game.game.gameSettings.FlickModifier) * Soccer.saveSettings.setting_FlickSensitivity * tempScreenSize;
            }
            else
            {
                //modifier may be a force of 4.0f / 10.0f for controls practice
                value = (magnitude * modifier * Game.game.gameSettings.FlickModifier);
            }
        }
        // The clamp to 0..1000 keeps flickPower inside the range the 600 lift and autopass
        // thresholds expect.
        value = Mathf.Clamp(value, 0.0f, 1000.0f);
        return value;
    }

    public bool autoPass(float angle, float power)
    {
        // Only player-team teammates are searched, and only while someone holds the ball.
        if (Soccer.teamPlayer.match_Var.players.Length > 0 && Soccer.matchCurrent.playerInPossession != null)
        {
            float deviation = 20.0f;
            // The receiver is cleared first so a stale one is not used when nothing matches.
            Soccer.matchCurrent.playerReceivingPass = null;

            for (int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++)
            {
                Player tempPlayer = Soccer.teamPlayer.match_Var.players[i];
                if (tempPlayer != Soccer.matchCurrent.playerInPossession && tempPlayer.match_Var.onPitch)
                {
                    // The deviation window shrinks to each match, so the closest bearing wins and
                    // ties keep the earlier player. For example, with a kick at 30° and players at
                    // 42° and 35°, the window goes 20 → 12 → 5 and the second player is picked.
                    if (Mathf.Abs(angle - tempPlayer.match_Var.angleFromBall) < deviation)
                    {
                        if (tempPlayer.match_Var.distanceFromBall < 30.0f)
                        {
                            Soccer.matchCurrent.playerReceivingPass = tempPlayer;
                            deviation = Mathf.Abs(angle - tempPlayer.match_Var.angleFromBall);
                        }
                    }
                }
            }
            
            if (Soccer.matchCurrent.playerReceivingPass != null && deviation < 20.0f)
            {
                Vector3 p1 = new Vector3(Soccer.matchCurrent.playerInPossession.transform.position.x, Soccer.matchCurrent.playerInPossession.transform.position.z, 0.0f);
                Vector3 p2 = new Vector3(Soccer.matchCurrent.playerReceivingPass.transform.position.x, Soccer.matchCurrent.playerReceivingPass.transform.position.z, 0.0f);

                // Auto passes start from PassModifier, while AI passes in Update use
                // PassAIModifier; the same slowness, intimidation and TIKI_TAKA factors follow.
                float tempPassModifier = Game.game.gameSettings.PassModifier;
                if (Soccer.matchCurrent.playerInPossession.match_Var.velocity_unmodified <= Soccer.matchCurrent.playerInPossession.match_Var.velocity_lookingForPass)
                {
                    tempPassModifier *= 1.5f;
                }
                if (Soccer.matchCurrent.playerInPossession.match_Var.opponentIntimidation > 0.0f)
                {
                    tempPassModifier *= 1.0f - (2.0f * Soccer.matchCurrent.playerInPossession.match_Var.opponentIntimidation);
                }

                if (Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null)
                {
                    if (Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Football.Special.TIKI_TAKA))
                    {
                        tempPassModifier *= (1.0f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Football.Special.TIKI_TAKA));
                    }
                }

                // A failed roll always makes a mis-pass here; unlike the AI pass in Update there
                // is no debug exemption, and the last argument is 0 instead of 5.
                if (!Soccer.matchCurrent.playerInPossession.rollCompare(Football.Attribute.PASSING, Soccer.matchCurrent.playerInPossession.team.getOpposingTeam().quality, tempPassModifier, Soccer.matchCurrent.playerInPossession, 0, 0))
                {
                    int tempRand = UnityEngine.Random.Range(1, 101);

                    if (tempRand <= 50)
                    {
                        p2.x += UnityEngine.Random.Range(2, 6);
                    }
                    else
                    {
                        p2.x -= UnityEngine.Random.Range(2, 6);
                    }

                    tempRand = UnityEngine.Random.Range(1, 101);
                    if (tempRand <= 50)
                    {
                        p2.y += UnityEngine.Random.Range(2, 6);
                    }
                    else
                    {
                        p2.y -= UnityEngine.Random.Range(2, 6);
                    }

                    tempRand = UnityEngine.Random.Range(1, 101);
                    if (tempRand <= 75)
                    {
                        power *= 1.0f - (UnityEngine.Random.Range(25, 50) * 0.01f);
                    }
                    else
                    {
                        power *= 1.0f + (UnityEngine.Random.Range(20, 40) * 0.01f);
                    }

                    Debug_Log.Out("Ball.autoPass: MIS-PASS!", 2, gameObject, Debug_Log_Color.NONE, false);
                    Soccer.matchCurrent.playerInPossession.add_MatchRating(Football.Match_Rating.MIS_PASS, transform.position);
                }

                Debug_Log.Out("Ball.autoPass: AUTOPASS from = " + p1 + ", to = " + p2 + ", distance from ball = " + Soccer.matchCurrent.playerReceivingPass.match_Var.distanceFromBall + ", tempPassModifier = " + tempPassModifier, 2, gameObject, Debug_Log_Color.NONE, false);
                // The flick power, possibly changed by a mis-pass, is passed on, so forceFlick
                // uses it instead of working out its own.
                forceFlick(p1, p2, Soccer.matchCurrent.playerReceivingPass.match_Var.movementVector, Soccer.matchCurrent.playerReceivingPass.match_Var.velocity, false, power);

                // Returning true tells onFlick that the kick has already been made.
                return true;
            }
        }
        return false;
    }

    public static bool isThroughBall(Player receiver)
    {
        // A through ball needs the ball at least 5 units forward of its origin and a receiver it
        // has passed, in that kicker's attacking area. For example, a kick UP with the ball at z
        // 30 and the receiver at z 20 counts.
        if (Soccer.ballDistanceForward >= 5.0f)
        {
            if (receiver.transform.position.z < Soccer.ball.getPos().z && Soccer.ballKickerDirection == Football.Pitch_Half.UP && receiver.transform.position.z > 10.0f)
            {
                return true;
            }

            if (receiver.transform.position.z > Soccer.ball.getPos().z && Soccer.ballKickerDirection == Football.Pitch_Half.DOWN && receiver.transform.position.z < -10.0f)
            {
                return true;
            }
        }
        return false;
    }

    public void updateShadow()
    {
        // The shadow stays on the ground at y -0.5 beneath the ball.
        shadow.transform.position = new Vector3(transform.position.x, -0.5f, transform.position.z);
        //scale shadow with ball height
        if (transform.position.y > 0.5f)
        {
            // Above 0.5 the scale grows with height, so a ball at y 2 casts a shadow four times
            // its resting size.
            shadow.transform.localScale = shadow_scale * (transform.position.y / 0.5f);
        }
        else
        {
            shadow.transform.localScale = shadow_scale;
        }
    }

    public void updateFire()
    {
        // The effects change only while someone holds the ball; a loose ball keeps whatever effect
        // it had when kicked.
        if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null)
        {
            if (Soccer.matchCurrent.playerInPossession.team.match_Var.abilityMorale != null && Soccer.matchCurrent.playerInPossession.team.match_Var.abilityMorale.ability == Football.Special.ON_FIRE)
            {
                // The isPlaying check makes Play and the trail swap run once, when the ability
                // first applies, not on every frame.
                if (particle_fire.isPlaying == false)
                {
                    particle_fire.Play();
                    particle_smoke.Play();

                    // The normal trail is cleared before it is switched off so no old segment
                    // shows when it comes back.
                    trail_normal.Clear();
                    trail_normal.enabled = false;
                    trail_orange.enabled = true;
                }
            }
            else if (Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.match_Var.abilityMorale != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.match_Var.abilityMorale.ability == Football.Special.ON_FIRE)
            {
                if (particle_fire.isPlaying == false)
                {
                    particle_fire.Play();
                    particle_smoke.Play();

                    trail_normal.Clear();
                    trail_normal.enabled = false;
                    trail_orange.enabled = true;
                }
            }
            else
            {
                // A holder without ON_FIRE ends any fire effect left from the previous holder.
                stopFire();
            }
        }
    }

    public void stopFire()
    {
        // The null check covers calls made before Start has looked up the particle systems;
        // nothing changes unless the fire is playing.
        if (particle_fire != null)
        {
            if (particle_fire.isPlaying == true)
            {
                // Clear removes the live particles at once, so Stop does not leave fire fading
                // behind the ball.
                particle_fire.Clear();
                particle_smoke.Clear();

                particle_fire.Stop();
                particle_smoke.Stop();

                trail_orange.Clear();
                trail_normal.enabled = true;
                trail_orange.enabled = false;
            }
        }
    }

    /// <summary>
    /// Running total of curl impulse size for the current stage in FixedUpdate; it is reset at
    /// halfway, and each stage compares it to its cap before adding.
    /// </summary>
    public static float curl_total_force = 0;
}
