/*
 * Runs one footballer each frame. Update refreshes its distances to the ball and goal and its
 * offside flag. It then settles goalkeeper saves, loose-ball pickups and tackles against the
 * shared match state in Soccer.matchCurrent. After that, MoveAndKick picks a target, a speed and a
 * facing, moves the player, records replay frames and copies the pose to network proxies. Start
 * must run before Update and MoveAndKick, because it looks up the child objects they use. Every
 * dice roll goes through rollCompare or rollAttributeRange, which read stats through getAttribute.
 * Event_Manager callbacks reset per-player timers when possession changes or the ball is kicked.
 */
using UnityEngine;
using System.Collections.Generic;
using static Football;

public partial class Player : MonoBehaviour {
	/// <summary>
	/// Owning team, compared by reference with Soccer.teamPlayer and Soccer.teamOpponent to choose
	/// colours, attacking direction, league help and which roster to scan.
	/// </summary>
	public Team team;
	[HideInInspector]
	public Player_Text_Script playerText;
	/// <summary>
	/// Child "Rotation" transform that receives every facing, slide tilt and dive tilt, so the root
	/// transform carries only position.
	/// </summary>
	public GameObject playerRotation;
	/// <summary>
	/// Result of the per-frame Slerp in MoveAndKick, written straight back to playerRotation.
	/// </summary>
	private Quaternion playerRotationTemp;
	/// <summary>
	/// Orientation that playerRotation eases toward. It is set from the look direction, tilted -90
	/// about x for a slide or 90 about z for a dive, and reset to identity when either ends.
	/// </summary>
	public Quaternion playerLookAtTemp;
	[HideInInspector]
	public MeshRenderer[] allRenderers;
	[HideInInspector]
	public MeshRenderer mesh;
	/// <summary>
	/// Full material set of the mesh, captured in Start.
	/// </summary>
	public Material[] materials_high;
	/// <summary>
	/// One-slot array that Start fills with the mesh's first material.
	/// </summary>
	public Material[] materials_low = new Material[1];
	[HideInInspector]
	public MeshFilter[] allFilters;
	
	/// <summary>
	/// First ParticleSystem found in the children; updateFire plays it while an ON_FIRE morale
	/// applies and stops it otherwise.
	/// </summary>
	public ParticleSystem particle_fire;
	/// <summary>
	/// Renderer of the fire particles, enabled and disabled together with Play and Stop.
	/// </summary>
	public Renderer particle_fire_renderer;

	/// <summary>
	/// Trail shown while slide_direction is non-zero and hidden once the slide flag clears.
	/// </summary>
	public TrailRenderer trail_slide;
	/// <summary>
	/// Trail shown when a speed recalculation finds trail_sprint_on set.
	/// </summary>
	public TrailRenderer trail_sprint;
	/// <summary>
	/// Raised by a successful sprint or by an ability speed boost; read and cleared at the end of
	/// each speed recalculation in MoveAndKick, so it lasts a single recalculation.
	/// </summary>
	public bool trail_sprint_on;

	[HideInInspector]
	public SpriteRenderer pointer;
	[HideInInspector]
	public SpriteRenderer fakeShadow;
		
	[HideInInspector]
	public Collider colliderComponent;
	
	/// <summary>
	/// Skin colour slot, kept next to the other colour fields.
	/// </summary>
	[HideInInspector]
	public Color colorSkin;
	/// <summary>
	/// Shorts colour slot.
	/// </summary>
	[HideInInspector]
	public Color colorShorts;
	/// <summary>
	/// Boots colour slot.
	/// </summary>
	[HideInInspector]
	public Color colorBoots;
	/// <summary>
	/// Last body colour written to the mesh material; resetColor compares against it to skip
	/// redundant material writes.
	/// </summary>
	[HideInInspector]
	public Color colorPlayer;
	/// <summary>
	/// Last colour written to the pointer sprite, cached for the same reason as colorPlayer.
	/// </summary>
	[HideInInspector]
	public Color colorPointer;

	// Per-match state; a struct field, so each Player has its own from creation
	[HideInInspector]
	public Player_Match_Var match_Var;
   	   
    /// <summary>
    /// Subscribes the three match-event handlers. OnDisable and OnDestroy remove the same three, so
    /// an inactive player stops reacting to broadcasts.
    /// </summary>
    void OnEnable () {
        Event_Manager.GetPossession += OnGetPossession;
        Event_Manager.ClearPossession += OnClearPossession;
        Event_Manager.BallKicked += OnBallKicked;
    }

    /// <summary>
    /// Unsubscribing here keeps a disabled player's timers untouched by possession and kick events.
    /// </summary>
    void OnDisable () {
		Event_Manager.GetPossession -= OnGetPossession;
		Event_Manager.ClearPossession -= OnClearPossession;
		Event_Manager.BallKicked -= OnBallKicked;
	}
    
    /// <summary>
    /// The text object is not parented to the player, so it would outlive it without this call.
    /// </summary>
    void OnDestroy() {
        if(playerText != null) Destroy(playerText.gameObject);
        
		// Removing a handler that is not subscribed has no effect in C#, so unsubscribing again
		// after OnDisable does no harm.
		Event_Manager.GetPossession -= OnGetPossession;
        Event_Manager.ClearPossession -= OnClearPossession;
        Event_Manager.BallKicked -= OnBallKicked;
    }
    
	// Use this for initialization
	void Start () {        
		// The text is spawned at the origin and turned 90 degrees about x so it lies flat on the
		// ground plane.
		playerText = Instantiate(Soccer.soccer.Prefab_Player_Text, Vector3.zero, Quaternion.identity) as Player_Text_Script;
		playerText.transform.rotation = Quaternion.Euler(90f, 0, 0);
        
        // From here on Start relies on this hierarchy: a "Rotation" child holding "Mesh",
        // "Trail_Slide", "Trail_Sprint", "Collision" and "Player_Line", plus root children
        // "Pointer" and "Shadow". A missing child throws at its lookup.
        playerRotation = transform.Find("Rotation").gameObject;

		if(team == Soccer.teamPlayer) {
			// The index is 0-based, so the first player's text is named "PlayerText TeamPlayer 1".
			playerText.transform.name = "PlayerText TeamPlayer " + (match_Var.index+1);
		} else {
			playerText.transform.name = "PlayerText TeamOpponent " + (match_Var.index+1);
		}

		// Collected before the later lookups, so it includes every MeshRenderer in the hierarchy,
		// not only the body mesh.
		allRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		mesh = transform.Find("Rotation").transform.Find("Mesh").GetComponent<MeshRenderer>();
       	// Both material arrays are filled from the same mesh: the high set keeps all slots and the
       	// low set keeps slot 0.
       	materials_high = mesh.materials;
		materials_low[0] = mesh.materials[0];
		// Provisional tint; the resetColor call at the end of Start replaces it with the keeper or
		// team colour.
		mesh.material.color = Game_GlobalVar.ColorPlayer;
		allFilters = gameObject.GetComponentsInChildren<MeshFilter>();
        
        // Fire particles start stopped; updateFire starts them only when an ON_FIRE morale is
        // active.
        particle_fire = GetComponentInChildren<ParticleSystem>();            
		particle_fire_renderer = particle_fire.GetComponent<Renderer>();        
        particle_fire.Stop();
       
		trail_slide = transform.Find("Rotation").transform.Find ("Trail_Slide").GetComponent<TrailRenderer>();
		// Both trails stay off until a slide or a sprint turns them on in MoveAndKick.
		trail_slide.enabled = false;
		trail_sprint = transform.Find("Rotation").transform.Find ("Trail_Sprint").GetComponent<TrailRenderer>();
		trail_sprint.enabled = false;
        
		pointer = transform.Find("Pointer").GetComponent<SpriteRenderer>();
		fakeShadow = transform.Find("Shadow").GetComponent<SpriteRenderer>();
		// Off until Update sees Soccer.fakePlayerShadows set.
		fakeShadow.enabled = false;
		
		colliderComponent = transform.Find("Rotation").transform.Find ("Collision").GetComponent<Collider>();    
		
		// Dashed line from the player to its move target, configured once here; debug() shows it
		// only while player debugging is on.
		match_Var.line = transform.Find("Rotation").transform.Find ("Player_Line").GetComponent<ShapeDashed_Script>();
		match_Var.line.type = ShapeDashed_Script.shapeType.DASHED_LINE;
		match_Var.line.color = Color.white;
		match_Var.line.widthOfLine = 0.2f;

		// Unity instance ID, used as this player's identifier in the pass logs.
		match_Var.ID = GetInstanceID();
        
		// Rotation easing rate. MoveAndKick slerps by rotSpeed times deltaTime, so at 60 fps each
		// frame closes about 10/60, or one sixth, of the remaining angle.
		match_Var.rotSpeed = 10f;
		// 1 is neutral. Sprint, slide and dive overwrite it, and the next speed recalculation
		// multiplies it into velocity and then resets it to 1.
		match_Var.controlSpeedModifier = 1f;
		
		// Created once here and cleared and refilled by MoveAndKick whenever this player holds the
		// ball, so the lists are reused rather than rebuilt.
		match_Var.teammates_PassGood = new List<Player>();
		match_Var.teammates_PassBad = new List<Player>();
		
		// 1 leaves attributes unscaled in getAttribute. 0.9 and 0.5 are the other values
		// getInPositionModifier produces, and resetColor tints for those in debug mode.
		match_Var.inPositionModifier = 1f;
		
		// Players start on the pitch; an off-pitch player is skipped by distance rankings and by
		// the teammate and opponent counts.
		match_Var.onPitch = true;
		
		match_Var.speed_Modifier = 1f;

		// Vector3.zero means "no dribble checkpoint yet"; the dribble rating in Update checks for
		// it before measuring distance.
		match_Var.positionLastDribbleCheck = Vector3.zero;
		match_Var.dribbleCheckCount = 0;
		
		// Applies the keeper or team colour now that mesh and pointer are assigned.
		resetColor();
	}
	
	// Update is called once per frame
	void Update () {
        bool player_override = false;
        if(Debug_Log.log.filter_by_player_name != string.Empty && name == Debug_Log.log.filter_by_player_name) {
            player_override = true;
        }
        
		// Only the first renderer's mode is checked, so all renderers are rewritten just when the
		// setting flips, not every frame.
		if(Soccer.debugPlayerShadows == false) {
			if(allRenderers[0].shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.On) {
				foreach(MeshRenderer r in allRenderers) {
					r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
					r.receiveShadows = false;
				}
			}
		} else {
			if(allRenderers[0].shadowCastingMode != UnityEngine.Rendering.ShadowCastingMode.On) {
				foreach(MeshRenderer r in allRenderers) {
					r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
					r.receiveShadows = true;
				}
			}
		}
        
		// The sprite shadow is switched only on a mismatch between the setting and its state, so
		// unchanged frames write nothing.
		if(Soccer.fakePlayerShadows == true && fakeShadow.enabled == false) {
			fakeShadow.enabled = true;		
		} else if(Soccer.fakePlayerShadows == false && fakeShadow.enabled == true) {
			fakeShadow.enabled = false;
		}

		// The pointer copies only the body's yaw and stays pinned at y -0.5, whatever the body's
		// tilt or height.
		pointer.transform.eulerAngles = new Vector3(90f, playerRotation.transform.eulerAngles.y, 0);
		pointer.transform.position = new Vector3(pointer.transform.position.x, -0.5f, pointer.transform.position.z);
	    
        // Networked client path. The body eases toward the server's proxy object for this index,
        // then only colours and fire are refreshed and no match logic runs.
        if(Soccer.State == Game_State.MP_JOIN) {
			if(Soccer.match_MP != null && Soccer.match_MP.interpolate_players && team.match_Var.MPObjects[match_Var.index] != null) {
				// sendInterval is the Lerp fraction, so a value of 0.1 closes 10% of the gap per
				// frame, whatever the frame rate.
				transform.position = Vector3.Lerp(transform.position, team.match_Var.MPObjects[match_Var.index].transform.position, team.match_Var.MPObjects[match_Var.index].networkTransform.sendInterval);
				transform.rotation = Quaternion.Lerp(transform.rotation, team.match_Var.MPObjects[match_Var.index].transform.rotation, team.match_Var.MPObjects[match_Var.index].networkTransform.sendInterval);
			}
			
			resetColor_MPClient();
			updateFire();
			return;
		} else {

			// Nothing below can run without an active ball, since every branch reads its position.
			if(Soccer.ball == null || Soccer.ball.isActiveAndEnabled == false) {
				return;
			}

			// During replays and the kick-off wait the name label is hidden and fire visuals keep
			// updating, but no simulation runs.
			if(Soccer.State == Game_State.REPLAY_INIT || Soccer.State == Game_State.REPLAY || Soccer.State == Game_State.KICK_OFF_WAIT) {
				if(playerText.Name.gameObject.activeSelf) playerText.Name.gameObject.SetActive(false);
				updateFire();
				return;
			}
            
			// Off-pitch players report a distance of 1000, so the 2-unit pickup range and the
			// closest-player logic never select them.
			if(match_Var.onPitch == false) {
				match_Var.distanceFromBall = 1000f;
				match_Var.distanceFromBall_Horiz_prev = match_Var.distanceFromBall_Horiz;
				match_Var.distanceFromBall_Horiz = 1000f;
				return;
			}

			// While paused, only the name-label handling after this block still runs.
			if(Game_GlobalVar.gamePaused == false) {
           	 	// normal game state updates
				if(Soccer.State == Game_State.IN_PROGRESS || Soccer.State == Game_State.PRACTICE) {

					// Ball distances refresh when the player is past its stop window, is a
					// goalkeeper, or is the restart taker. A player still stopped by a slide or
					// dive is refreshed only while moving; otherwise it counts as 1000 away and
					// cannot pick up the ball.
					if(Time.fixedTime > match_Var.stop_Timer_end || match_Var.pitchPosition.lengthways == Pitch_Length.GK || Soccer.matchCurrent.restartPlayer == this) {
						match_Var.distanceFromBall = Mathf.Abs(Vector3.Distance(Soccer.ball.getPos(), transform.position));
						// The previous horizontal distance is kept before overwriting, so other
						// code can tell whether the player is closing on the ball.
						match_Var.distanceFromBall_Horiz_prev = match_Var.distanceFromBall_Horiz;
						// The horizontal distance ignores height, so a lofted ball can be within 2
						// units horizontally while the 3D distance is larger.
						match_Var.distanceFromBall_Horiz = Vector2.Distance(new Vector2(Soccer.ball.getPos().x, Soccer.ball.getPos().z), new Vector2(transform.position.x, transform.position.z));
					} else if(match_Var.velocity > 0) {
						match_Var.distanceFromBall = Mathf.Abs(Vector3.Distance(Soccer.ball.getPos(), transform.position));
						match_Var.distanceFromBall_Horiz_prev = match_Var.distanceFromBall_Horiz;
						match_Var.distanceFromBall_Horiz = Vector2.Distance(new Vector2(Soccer.ball.getPos().x, Soccer.ball.getPos().z), new Vector2(transform.position.x, transform.position.z));
					} else {
						match_Var.distanceFromBall = 1000f;
						match_Var.distanceFromBall_Horiz_prev = match_Var.distanceFromBall_Horiz;
						match_Var.distanceFromBall_Horiz = 1000f;
					}

					// The offside check runs every frame before the possession logic, and an
					// offside player is then given 1000 distances, which blocks pickups.
					Abilities_Manager.Check_Member_OnFire(this);
                   	checkOnside();
                    	
                   	if(match_Var.isOffside) {
                       	match_Var.distanceFromBall = 1000f;
                      	match_Var.distanceFromBall_Horiz_prev = match_Var.distanceFromBall_Horiz;
                       	match_Var.distanceFromBall_Horiz = 1000f;
                    }
       
                   	// Positive when the player is further forward than the ball. For an UP team, a
                   	// player at z 30 with the ball at z 20 gives 10; a DOWN team uses the opposite
                   	// sign.
                   	match_Var.aheadOfBall = 0;
                    if(team.match_Var.pitchHalf == Pitch_Half.UP) {
                     	match_Var.aheadOfBall = transform.position.z - Soccer.ball.getPos().z;
                   	} else {
                       	match_Var.aheadOfBall = -(transform.position.z - Soccer.ball.getPos().z);
                   	}
					
					// Angle in the x-z plane from the ball carrier to this player; 0 when nobody
					// holds the ball.
					if(Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null) {
						Vector2 v_01 = new Vector2(Soccer.matchCurrent.playerInPossession.transform.position.x, Soccer.matchCurrent.playerInPossession.transform.position.z);
						Vector2 v_02 = new Vector2(transform.position.x, transform.position.z);
						match_Var.angleFromBall = Game_GlobalFunc.Angle(v_01, v_02);
					} else {
						match_Var.angleFromBall = 0;
					}

					// Intimidation is reset every frame. Only the carrier, or the
					// client-controlled player, refreshes it and the goal, teammate and opponent
					// figures below; everyone else keeps the values from their last time on the
					// ball.
					match_Var.opponentIntimidation = 0;
			
					if(Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null) {
						if(this == Soccer.matchCurrent.playerInPossession || this == Soccer.matchCurrent.playerControl_Client) {
							match_Var.distanceToGoal = getDistanceToGoal();
							match_Var.teammatesAhead = getTeammatesAhead();
							match_Var.opponentsAhead = getOpponentsAhead();
							match_Var.distanceClosestOpponent = getDistanceClosestOpponent();
							match_Var.distanceClosestTeammate = getDistanceClosestTeammate();
                			match_Var.opponentIntimidation = getHighestIntimidationOpponent();
						}
					}
					
					// The pitch-position percentages are refreshed for every on-pitch player;
					// tackle abilities, clearances and the look-for-pass rule read them.
					match_Var.playerOnPitchPercentage = Soccer.playerOnPitchPercentage(team, this);
					match_Var.playerWidthPercentage = Soccer.playerWidthPercentage(team, this);
					
					if(Soccer.matchCurrent.playerInPossession != null && this == Soccer.matchCurrent.playerInPossession) {
						if(colliderComponent.enabled == true) colliderComponent.enabled = false;  // the players doesn't own the ball prevent the ball hitting collider droping the ball at the players feet
					} else if(match_Var.noPossession_Timer > Time.fixedTime && colliderComponent.enabled == true) {
						colliderComponent.enabled = false;
					} else if(Time.fixedTime >= match_Var.noPossession_Timer && colliderComponent.enabled == false) {
						colliderComponent.enabled = true;
					}
					
                	// Ball contests run while the ball is live, and for the designated restart
                	// taker during a dead ball.
                	if(Soccer.matchCurrent.ballInPlay || (!Soccer.matchCurrent.ballInPlay && Soccer.matchCurrent.restartPlayer == this)) {
						// The do/while(false) lets any branch break out of the whole contest. That
						// skips the possession release and the missed-ball reset that follow
						// inside it.
						do {
						// goalkeeper handling the ball in own goal area
						if((match_Var.pitchPosition.lengthways == Pitch_Length.GK) && isInOwnGoalArea()) {
							if(Time.fixedTime >= match_Var.gk_Timer || Soccer.matchCurrent.restartPlayer == this) {
								// Reach is 2 units in 3D, or 2 units horizontally while a dive
								// attempt is under way.
								if((match_Var.distanceFromBall < 2f) || (match_Var.gk_Dive_AttemptMade && match_Var.distanceFromBall_Horiz < 2f)) {
									if(Soccer.matchCurrent.playerInPossession == null) {
										// Loose ball last held by an opponent: treated as a shot,
										// with odds set by how far the ball travelled.
										if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0] != this && Soccer.matchCurrent.playersPrevPossession[0].team != team) {
											Player shooter = Soccer.matchCurrent.playersPrevPossession[0];
											bool saveSuccess = false;
											// Long shots of 25 or more use positive save
											// modifiers: +4 when the keeper's team leads by 3 or
											// more, 7 at +2, 10 at +1, and 12 when level or
											// behind.
											if(Soccer.ballDistance >= 25f) {
												if(testGKSaveShot(4, 7, 10, 12, 0f)) saveSuccess = true;
												
												if(saveSuccess) {
													// Every save path repeats the same steps: rate both
													// players, hand possession to the keeper, broadcast
													// it, then stop play for a goal kick from hand.
													add_MatchRating(Match_Rating.SAVE);
													shooter.add_MatchRating(Match_Rating.LOST_POSSESSION);
													
													Soccer.ball.ball_roll = false;
													Soccer.matchCurrent.playerInPossession = this;
													Soccer.matchCurrent.teamInPossession = team;
													Soccer.teammateToPassTo = null;
													match_Var.positionLastDribbleCheck = transform.position;
													match_Var.justGotPossession = true;
													Abilities_Manager.clearReceiverBonus(shooter);
													Event_Manager.Broadcast_PlayerGetPossession();
													
													// With the ball dead and restartPlayer set to this
													// keeper, later frames send the keeper through the
													// restart branch of MoveAndKick.
													Soccer.matchCurrent.ballInPlay = false;
													Soccer.matchCurrent.deadBall = DeadBall.GOAL_KICK_HAND;
													Soccer.matchCurrent.restartTeam = this.team;
													Soccer.matchCurrent.restartPlayer = this;
	                         						Soccer.matchCurrent.playerReceivingPass = null;
	                        						Soccer.analytics.shot_GK_Saved++;
													
													Team.resetSpeedAllPlayers("LOOSE BALL");
													
													// Debug log of the save, recording the ball's travel
													// distance, speed and the keeper's distances.
													Debug_Log.Out("Player.Update: GK saves shot from very long distance! ball travel distance = " + Soccer.ballDistance + ", distanceFromBall = " + match_Var.distanceFromBall + ", distanceFromBall_Horiz = " + match_Var.distanceFromBall_Horiz + ", ball speed = " + Soccer.ball.rigid_body.velocity.magnitude + ", shooter closest opponent dist = " + shooter.getDistanceClosestOpponent() + ", time = " + Time.fixedTime + ", timer = " + match_Var.gk_Timer + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos(), 2, gameObject);
													
													if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
														Achievement_Manager.updateAchievementCounter(AchievementID.SAVE);
													}
												}
											} else if(Soccer.ballDistance < 25 && Soccer.ballDistance >= 15 && Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly != null && Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly.haveAbility(Football.Special.LONGSHOTS)) {
												if(testGKSaveShot(-15, -8, -3, 0, Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly.getAbilityBonus(Special.LONGSHOTS))) saveSuccess = true;
												
												if(saveSuccess) {
													add_MatchRating(Match_Rating.SAVE);
													shooter.add_MatchRating(Match_Rating.LOST_POSSESSION);

													Soccer.ball.ball_roll = false;
													Soccer.matchCurrent.playerInPossession = this;
													Soccer.matchCurrent.teamInPossession = team;
													Soccer.teammateToPassTo = null;
													match_Var.positionLastDribbleCheck = transform.position;
													match_Var.justGotPossession = true;
													// Every save path clears receiver bonuses before
													// broadcasting the possession change.
													Abilities_Manager.clearReceiverBonus();
													Event_Manager.Broadcast_PlayerGetPossession();
													
													Soccer.matchCurrent.ballInPlay = false;
													Soccer.matchCurrent.deadBall = DeadBall.GOAL_KICK_HAND;
													Soccer.matchCurrent.restartTeam = this.team;
													Soccer.matchCurrent.restartPlayer = this;
	                        						Soccer.matchCurrent.playerReceivingPass = null;
	                        						Soccer.analytics.shot_GK_Saved++;
													
													Team.resetSpeedAllPlayers("LOOSE BALL");

													Debug_Log.Out("Player.Update: GK saves shot from player with LONGSHOT ability! ball travel distance = " + Soccer.ballDistance + ", distanceFromBall = " + match_Var.distanceFromBall + ", distanceFromBall_Horiz = " + match_Var.distanceFromBall_Horiz + ", ball speed = " + Soccer.ball.rigid_body.velocity.magnitude + ", shooter closest opponent dist = " + shooter.getDistanceClosestOpponent() + ", time = " + Time.fixedTime + ", timer = " + match_Var.gk_Timer + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos(), 2, gameObject);
													
													if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
														Achievement_Manager.updateAchievementCounter(AchievementID.SAVE);
													}
												}
											} else if(Soccer.ballDistance < 25) {
												if(Soccer.ball.rigid_body.velocity.magnitude < 5f) {
													saveSuccess = true;
												} else if(testGKSaveShot(-15, -8, -3, 0)) {
													saveSuccess = true;
												}
												
												if(saveSuccess) {
													add_MatchRating(Match_Rating.SAVE);
													shooter.add_MatchRating(Match_Rating.LOST_POSSESSION);

													Soccer.ball.ball_roll = false;
													Soccer.matchCurrent.playerInPossession = this;
													Soccer.matchCurrent.teamInPossession = team;
													Soccer.teammateToPassTo = null;
													match_Var.positionLastDribbleCheck = transform.position;
													match_Var.justGotPossession = true;
													Abilities_Manager.clearReceiverBonus();
													Event_Manager.Broadcast_PlayerGetPossession();
													
													Soccer.matchCurrent.ballInPlay = false;
													Soccer.matchCurrent.deadBall = DeadBall.GOAL_KICK_HAND;
													Soccer.matchCurrent.restartTeam = this.team;
													Soccer.matchCurrent.restartPlayer = this;
	                        						Soccer.matchCurrent.playerReceivingPass = null;
	                        						Soccer.analytics.shot_GK_Saved++;
													
													Team.resetSpeedAllPlayers("LOOSE BALL");

													Debug_Log.Out("Player.Update: GK saves shot! ball travel distance = " + Soccer.ballDistance + ", distanceFromBall = " + match_Var.distanceFromBall + ", distanceFromBall_Horiz = " + match_Var.distanceFromBall_Horiz + ", ball speed = " + Soccer.ball.rigid_body.velocity.magnitude + ", shooter closest opponent dist = " + shooter.getDistanceClosestOpponent() + ", time = " + Time.fixedTime + ", timer = " + match_Var.gk_Timer + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos(), 2, gameObject);
													
													if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
														Achievement_Manager.updateAchievementCounter(AchievementID.SAVE);
													}
												}
											}
											
											// On a miss the keeper cannot try again for 0.75
											// seconds. The ball is flicked along the keeper's
											// movement vector, and the keeper's team becomes the
											// last to touch it.
											if(saveSuccess == false) {
												Soccer.analytics.shot_GK_Missed++;
												match_Var.gk_Timer = Time.fixedTime + 0.75f;
												
												Debug_Log.Out("Player.Update: GK misses save! ball travel distance = " + Soccer.ballDistance + ", distanceFromBall = " + match_Var.distanceFromBall + ", distanceFromBall_Horiz = " + match_Var.distanceFromBall_Horiz + ", ball speed = " + Soccer.ball.rigid_body.velocity.magnitude + ", shooter closest opponent dist = " + shooter.getDistanceClosestOpponent() + ", time = " + Time.fixedTime + ", timer = " + match_Var.gk_Timer + ", Soccer.ballPos_init = " + Soccer.ballPos_init + ", ball pos = " + Soccer.ball.getPos(), 2, gameObject);
												
												Soccer.ball.onFlick(match_Var.movementVector, match_Var.movementVector * 10f, 4f, false);
												Soccer.matchCurrent.teamLastTouched = team;
											} else {
												// A successful save clears gk_Timer, so the throttle
												// does not carry into later contests.
												match_Var.gk_Timer = 0f;
											}
			                            } else {
			                                // Ball last played by a teammate, or with no history:
			                                // the keeper gathers it if it moves slower than 10 or
			                                // wins a GOALKEEPING roll with +20.
			                                if(Soccer.ball.rigid_body.velocity.magnitude < 10f || rollCompare(Attribute.GOALKEEPING, team.getOpposingTeam().quality, Game.game.gameSettings.SaveModifier, this, 0, 20)) {
												Soccer.ball.ball_roll = false;
												Soccer.matchCurrent.playerInPossession = this;
												Soccer.matchCurrent.teamInPossession = team;
												Soccer.teammateToPassTo = null;
												match_Var.positionLastDribbleCheck = transform.position;
												match_Var.justGotPossession = true;
												Abilities_Manager.clearReceiverBonus();
												Event_Manager.Broadcast_PlayerGetPossession();

	                                			// Play stops for a hand restart only if an opponent
	                                			// touched the ball last; a back pass from a teammate
	                                			// leaves the ball in play.
	                                			if(Soccer.matchCurrent.teamLastTouched != team && Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0].team != team) {
	                                                // not a back pass
	                                				Soccer.matchCurrent.ballInPlay = false;
	                                				Soccer.matchCurrent.deadBall = DeadBall.GOAL_KICK_HAND;
	                                				Soccer.matchCurrent.restartTeam = this.team;
	                                				Soccer.matchCurrent.restartPlayer = this;

	                                				Debug_Log.Out("Player.Update: GK picks up ball as it is not a back-pass!", 3, gameObject);
	                                            }
	                        					
	                        					// The pass receiver is cleared and the keeper's
	                        					// throttle reset whether or not play stops.
	                        					Soccer.matchCurrent.playerReceivingPass = null;
	                        					Soccer.analytics.shot_GK_Saved++;
	                        					
	                        					match_Var.gk_Timer = 0f;
														
												Team.resetSpeedAllPlayers("LOOSE BALL");

												Debug_Log.Out("Player.Update: GK saves shot!", 3, gameObject);
	                                		} else {
	                                			Soccer.analytics.shot_GK_Missed++;
												match_Var.gk_Timer = Time.fixedTime + 0.75f;
												
												Debug_Log.Out("Player.Update: GK misses save!", 3, gameObject);
												
												Soccer.ball.onFlick(match_Var.movementVector, match_Var.movementVector * 10f, 4f, false);
												Soccer.matchCurrent.teamLastTouched = team;
	                                		}
	                            		}
	                				} else if(Soccer.matchCurrent.restartPlayer != this && Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0].team != team) {
			                        	Soccer.ball.ball_roll = false;
										Soccer.matchCurrent.playerInPossession = this;
										Soccer.matchCurrent.teamInPossession = team;
										Soccer.teammateToPassTo = null;
										match_Var.positionLastDribbleCheck = transform.position;
										match_Var.justGotPossession = true;
										Abilities_Manager.clearReceiverBonus();
										Event_Manager.Broadcast_PlayerGetPossession();
										
                                    	Soccer.matchCurrent.ballInPlay = false;
                                    	Soccer.matchCurrent.deadBall = DeadBall.GOAL_KICK_HAND;
                                    	Soccer.matchCurrent.restartTeam = this.team;
                                    	Soccer.matchCurrent.restartPlayer = this;
                                    	
                        				Soccer.matchCurrent.playerReceivingPass = null;
                        				Soccer.analytics.shot_GK_Saved++;
                        				
                        				// A short 0.25-second throttle follows this pickup.
                        				match_Var.gk_Timer = Time.fixedTime + 0.25f;
										
										Team.resetSpeedAllPlayers("LOOSE BALL");

										Debug_Log.Out("Player.Update: GK picks up ball after a missed save, , time = " + Time.fixedTime + ", timer = " + match_Var.gk_Timer, 3, gameObject);
										
										if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
											Achievement_Manager.updateAchievementCounter(AchievementID.SAVE);
										}
                    				}

									// A keeper in its own area within reach always ends the
									// contest here, so the generic pickup and tackle rules below
									// never apply to it.
									break;
                				}
							}
						}
						
						// looking to make an interception, picking up the ball when player not in possession
						if(!match_Var.isOffside && (Soccer.matchCurrent.restartPlayer == this || (Time.fixedTime >= match_Var.noPossession_Timer && Time.fixedTime >= Soccer.ball_InPossession_Timer && match_Var.distanceFromBall < 2f))) {
							if(Soccer.matchCurrent.playerInPossession == null) {                                
								// loose ball, pickup the ball
								if(Soccer.ball.rigid_body.velocity.magnitude < 2f || !Soccer.matchCurrent.ballInPlay || match_Var.missedBall_count >= 1 || (Soccer.ball.getPos().y <= 1.5f && Soccer.ball.rigid_body.velocity.magnitude < 25f && rollCompare(Attribute.SKILL, team.getOpposingTeam().quality, Game.game.gameSettings.ControlModifier, this, 0, 5))) {
									// Losing a loose ball to the other side rates the opponent who
									// last held it.
									if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0] != this && Soccer.matchCurrent.playersPrevPossession[0].team != team) {
										Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Match_Rating.LOST_POSSESSION);
									}
									
									// pickup the ball
									if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0] != this && Soccer.matchCurrent.playersPrevPossession[0].team == team) {
										if(Soccer.matchCurrent.playerReceivingPass == null || Soccer.matchCurrent.playerReceivingPass != this) {
                                            if(Ball.isThroughBall(this)) {
                                                Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Match_Rating.THROUGH_BALL, transform.position);
												
												if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
													Achievement_Manager.updateAchievementCounter(AchievementID.THROUGH_BALL);
												}

                                                // A collector with RECEIVER gets a bonus that later
                                                // raises its velocity and its shooting accuracy.
                                                if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.RECEIVER)) {
													match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus = match_Var.member_MatchOnly.getAbilityBonus(Special.RECEIVER);
												}
                                            }
                                        }
									}
									
									Soccer.ball.ball_roll = false;
									Soccer.matchCurrent.playerInPossession = this;
									// The AI kick timer restarts on every pickup, so an AI carrier
									// waits a league-dependent delay before choosing a kick.
									Soccer.kick_Check_Timer = kickTimerAI();
									Abilities.checkTurnover_QuickCounter(team);
									Soccer.matchCurrent.teamInPossession = team;
									Soccer.teammateToPassTo = null;
									match_Var.positionLastDribbleCheck = transform.position;
									match_Var.justGotPossession = true;
									match_Var.missedBall_count = 0;
									Abilities_Manager.clearReceiverBonus();
									Event_Manager.Broadcast_PlayerGetPossession();
									
									Team.resetSpeedAllPlayers("LOOSE BALL");
									
									// Any collection from a teammate rates that teammate for a
									// pass, through balls included; this runs after possession is
									// assigned.
									if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0] != this && Soccer.matchCurrent.playersPrevPossession[0].team == team) {
										Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Match_Rating.PASS, Soccer.matchCurrent.playersPrevPossession[0].transform.position);
									}
									
									Soccer.matchCurrent.playerReceivingPass = null;
								} else { 
									// A failed pickup is punished only for a low, controllable
									// ball; otherwise nothing happens and the player can try again
									// next frame.
									if(Soccer.ball.getPos().y <= 1.5f && Soccer.ball.rigid_body.velocity.magnitude < 25f) {
										add_MatchRating(Match_Rating.MIS_CONTROL);
										
										// fail to pickup the ball
										Vector3 destroy_pos_01 = transform.position;
										// Integer Random.Range excludes its upper bound, so each
										// offset is -10 to 9.
										destroy_pos_01.x += UnityEngine.Random.Range(-10, 10);
										destroy_pos_01.y += UnityEngine.Random.Range(-10, 10);
										
										Soccer.ball.onFlick(transform.position, destroy_pos_01, 2.5f, false);
										// A 0.1-second lockout and slowdown follow. The raised
										// missedBall_count makes the next in-range attempt succeed
										// automatically.
										match_Var.noPossession_Timer = Time.fixedTime + 0.1f;
										match_Var.slowed_Timer = Time.fixedTime + 0.1f;
										match_Var.missedBall_count++;
										
										Team.resetSpeedAllPlayers("CAN'T CONTROL LOOSE BALL");
									}
								}
							} else if(Soccer.matchCurrent.playerInPossession.team != team && Soccer.matchCurrent.playerInPossession != this) {  // player in possession is not a team mate
								// Slide tackle window: stop_Timer_end is in the future and the
								// player is still moving, which is the state doSlideTackle creates
								// before its stop window begins.
								if(match_Var.stop_Timer_end >= Time.fixedTime && match_Var.velocity > 0f) {
									bool onlyLosePossession = false;
									// With PARK_THE_BUS and every teammate in their own half, the
									// tackle wins whatever the rolls.
									if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.PARK_THE_BUS) && team.match_Var.allPlayersInOwnHalf) {
										onlyLosePossession = true;
									}
									// Each attribute roll spans 0 to 30. The tackler's base is
									// STRENGTH plus TACKLING, and GOALKEEPING counts only for a
									// keeper.
									float opponent_Roll_str = rollAttributeRange(Attribute.STRENGTH, 0, 30, this);
									float opponent_Roll_tackle = rollAttributeRange(Attribute.TACKLING, 0, 30, this);
									float opponent_Roll_gk = rollAttributeRange(Attribute.GOALKEEPING, 0, 30, this);
									float opponent_Roll = opponent_Roll_str + opponent_Roll_tackle;
									// When the carrier is not on the wing, a keeper adds its
									// GOALKEEPING roll, while defenders and midfielders (not F or
									// AM) scale by TacklingSlideModifier. Against a winger none of
									// this applies.
									if(Soccer.matchCurrent.playerInPossession.isOnWing() == false) {
										if(match_Var.pitchPosition.lengthways == Pitch_Length.GK) {
											opponent_Roll += opponent_Roll_gk;
										} else if(match_Var.pitchPosition.lengthways != Pitch_Length.F && match_Var.pitchPosition.lengthways != Pitch_Length.AM) {
											opponent_Roll *= Game.game.gameSettings.TacklingSlideModifier;
										}
									}

									// Ability boosts multiply the tackler's roll by 1 plus the
									// bonus: BODY_ON_THE_LINE within the first 0.25 of
									// playerOnPitchPercentage, and BOSS_THE_BACK_FOUR,
									// BOSS_THE_MIDFIELD or IN_THE_POCKET when the carrier plays in
									// the matching line.
									if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.BODY_ON_THE_LINE) && match_Var.playerOnPitchPercentage <= 0.25f) {
										opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.BODY_ON_THE_LINE));
									}

									if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_BACK_FOUR) && Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Pitch_Length.D) {
										opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_BACK_FOUR));
									}
									
									if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_MIDFIELD) && Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Pitch_Length.M) {
										opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_MIDFIELD));
									}

									if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.IN_THE_POCKET) && Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Pitch_Length.F) {
										opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.IN_THE_POCKET));
									}

									// The carrier's base is STRENGTH plus SKILL. The tackler is
									// passed as league modifier, so league help follows the
									// tackler's team.
									float tacklee_Roll_str = Soccer.matchCurrent.playerInPossession.rollAttributeRange(Attribute.STRENGTH, 0, 30, this);
									float tacklee_Roll_skl = Soccer.matchCurrent.playerInPossession.rollAttributeRange(Attribute.SKILL, 0, 30, this);
									float tacklee_Roll = tacklee_Roll_str + tacklee_Roll_skl;
									// A carrier on the wing multiplies its roll by WingModifier.
									if(Soccer.matchCurrent.playerInPossession.isOnWing() == true) {
										tacklee_Roll *= Game.game.gameSettings.WingModifier;
									}

									// The carrier gets the same BOSS and IN_THE_POCKET boosts when
									// the tackler plays in the matching line.
									if(Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_BACK_FOUR) && match_Var.pitchPosition.lengthways == Pitch_Length.D) {
										tacklee_Roll *= (1f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_BACK_FOUR));
									}

									if(Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_MIDFIELD) && match_Var.pitchPosition.lengthways == Pitch_Length.M) {
										tacklee_Roll *= (1f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_MIDFIELD));
									}

									if(Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Special.IN_THE_POCKET) && match_Var.pitchPosition.lengthways == Pitch_Length.F) {
										tacklee_Roll *= (1f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Special.IN_THE_POCKET));
									}
									
									// Example: tackler 18+12=30 against carrier 16+10=26 wins. The
									// carrier gets a 1-second lockout and slowdown, and possession
									// clears the next time the carrier's Update fails the pickup
									// gate.
									if(opponent_Roll > tacklee_Roll || onlyLosePossession) {  // tackle wins
										Soccer.matchCurrent.playerInPossession.match_Var.noPossession_Timer = Time.fixedTime + 1f;
										Soccer.matchCurrent.playerInPossession.match_Var.slowed_Timer = Time.fixedTime + 1f;
										Soccer.matchCurrent.teamInPossession = null;
										Soccer.matchCurrent.playerControlTimer = 0f;
										Soccer.matchCurrent.playerControlTimer_Client = 0f;
										Team.resetSpeedAllPlayers("SLIDING TACKLE");
										
										Debug_Log.Out("Player.Update: SLIDING TACKLE MADE - tackler: name = " + name + ", tk = " + getAttribute(Attribute.TACKLING) + ", tk roll = " + opponent_Roll_tackle + ", str = " + getAttribute(Attribute.STRENGTH) + ", str roll = " + opponent_Roll_str + ", gk = " + getAttribute(Attribute.GOALKEEPING) + ", gk roll = " + opponent_Roll_gk + ", ROLL = " + opponent_Roll + ", Tacklee str = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.STRENGTH) + ", str roll = " + tacklee_Roll_str + ", Tacklee skl = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.SKILL) + ", skl roll = " + tacklee_Roll_skl + ", ROLL = " + tacklee_Roll, 2, gameObject);
										// The ball is flicked along the tackler's movement vector,
										// and the tackler's team becomes the last to touch it.
										Soccer.ball.onFlick(match_Var.movementVector, match_Var.movementVector*10f, 3f, false);
										Soccer.matchCurrent.teamLastTouched = team;
										
										// The most recent entry in the possession history is rated
										// as losing the ball.
										if(Soccer.matchCurrent.playersPrevPossession.Count > 0)	Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Match_Rating.LOST_POSSESSION);
										add_MatchRating(Match_Rating.TACKLE);
										
										if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
											Achievement_Manager.updateAchievementCounter(AchievementID.SLIDER);
										}
                                    } else {  // tackle loses
                                    	// A failed slide locks the tackler out of pickups and
                                    	// slows it for 1 second.
                                    	match_Var.noPossession_Timer = Time.fixedTime + 1f;
                            			match_Var.slowed_Timer = Time.fixedTime + 1f;
                            			
                            			add_MatchRating(Match_Rating.TACKLE_MISSED);
										Soccer.matchCurrent.playerInPossession.add_MatchRating(Match_Rating.TACKLE_AVOIDED);
										
										if(Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
											Achievement_Manager.updateAchievementCounter(AchievementID.TACKLE_AVOIDED);
										}

                                    	Debug_Log.Out("Player.Update: SLIDING TACKLE MISSED - tackler: name = " + name + ", tk = " + getAttribute(Attribute.TACKLING) + ", tk roll = " + opponent_Roll_tackle + ", str = " + getAttribute(Attribute.STRENGTH) + ", str roll = " + opponent_Roll_str + ", gk = " + getAttribute(Attribute.GOALKEEPING) + ", gk roll = " + opponent_Roll_gk + ", ROLL = " + opponent_Roll + ", Tacklee str = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.STRENGTH) + ", str roll = " + tacklee_Roll_str + ", Tacklee skl = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.SKILL) + ", skl roll = " + tacklee_Roll_skl + ", ROLL = " + tacklee_Roll, 2, gameObject);
									}
									match_Var.tackle_Timer = Time.fixedTime + 1f; // disallow tackles for an extended period after slide attempt
								} else if(Time.fixedTime >= match_Var.tackle_Timer && Soccer.matchCurrent.timeLastTackle <= Time.fixedTime - 1f) {
									// A player still inside a stop window cannot make a standing
									// tackle.
									if(Time.fixedTime >= match_Var.stop_Timer_end) {
										bool onlyLosePossession = false;
										if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.PARK_THE_BUS) && team.match_Var.allPlayersInOwnHalf) {
											onlyLosePossession = true;
										}
										float opponent_Roll_str = rollAttributeRange(Attribute.STRENGTH, 0, 30, this);
										float opponent_Roll_tackle = rollAttributeRange(Attribute.TACKLING, 0, 30, this);
										float opponent_Roll_gk = rollAttributeRange(Attribute.GOALKEEPING, 0, 30, this);
										float opponent_Roll = opponent_Roll_str + opponent_Roll_tackle;
										if(Soccer.matchCurrent.playerInPossession.isOnWing() == false) {
											if(match_Var.pitchPosition.lengthways == Pitch_Length.GK) {
												// A standing keeper's GOALKEEPING roll is scaled by
												// TacklingGKModifier before being added.
												opponent_Roll += opponent_Roll_gk * Game.game.gameSettings.TacklingGKModifier;
											} else if(match_Var.pitchPosition.lengthways != Pitch_Length.F && match_Var.pitchPosition.lengthways != Pitch_Length.AM) {
												opponent_Roll *= Game.game.gameSettings.TacklingSlideModifier;
											}
										}
								
										if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.BODY_ON_THE_LINE) && match_Var.playerOnPitchPercentage <= 0.25f) {
											opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.BODY_ON_THE_LINE));
										}

										if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_BACK_FOUR) && Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Pitch_Length.D) {
											opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_BACK_FOUR));
										}
										
										if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_MIDFIELD) && Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Pitch_Length.M) {
											opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_MIDFIELD));
										}

										if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.IN_THE_POCKET) && Soccer.matchCurrent.playerInPossession.match_Var.pitchPosition.lengthways == Pitch_Length.F) {
											opponent_Roll *= (1f + match_Var.member_MatchOnly.getAbilityBonus(Special.IN_THE_POCKET));
										}
										
										// Check boost to be able to pass tackles - applied to per league setting and 5th leafue or lower
										if(!Soccer.isServer && League.findLeague(Soccer.teamPlayer.team).league >= 5) {
											if(team == Soccer.teamPlayer) {
												if(Soccer.saveData.seasonNum <= 1 && Soccer.saveData.weekNum <= 5) {
													opponent_Roll *= Game.game.gameSettings.PlayerHelpTackleWinModfier_League05_Beginner;
												} else {
													opponent_Roll *= Game.game.gameSettings.PlayerHelpTackleWinModfier_League05;
												}
											} else {
												if(Soccer.saveData.seasonNum <= 1 && Soccer.saveData.weekNum <= 5) {
													opponent_Roll *= Game.game.gameSettings.PlayerHelpTackleAvoidModfier_League05_Beginner;
												} else {
													opponent_Roll *= Game.game.gameSettings.PlayerHelpTackleAvoidModfier_League05;
												}
											}
										}
										
										float tacklee_Roll_str = Soccer.matchCurrent.playerInPossession.rollAttributeRange(Attribute.STRENGTH, 0, 30, this);
										float tacklee_Roll_skl = Soccer.matchCurrent.playerInPossession.rollAttributeRange(Attribute.SKILL, 0, 30, this);
										float tacklee_Roll = tacklee_Roll_str + tacklee_Roll_skl;
										if(Soccer.matchCurrent.playerInPossession.isOnWing() == true) {
											tacklee_Roll *= Game.game.gameSettings.WingModifier;
										}
										
										if(Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_BACK_FOUR) && match_Var.pitchPosition.lengthways == Pitch_Length.D) {
											tacklee_Roll *= (1f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_BACK_FOUR));
										}
										
										if(Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Special.BOSS_THE_MIDFIELD) && match_Var.pitchPosition.lengthways == Pitch_Length.M) {
											tacklee_Roll *= (1f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Special.BOSS_THE_MIDFIELD));
										}

										if(Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.haveAbility(Special.IN_THE_POCKET) && match_Var.pitchPosition.lengthways == Pitch_Length.F) {
											tacklee_Roll *= (1f + Soccer.matchCurrent.playerInPossession.match_Var.member_MatchOnly.getAbilityBonus(Special.IN_THE_POCKET));
										}
										
										// Unlike a slide, a winning standing tackle hands
										// possession to the tackler at once.
										if(opponent_Roll > tacklee_Roll || onlyLosePossession) {  // tackle wins
											Soccer.matchCurrent.playerInPossession.match_Var.noPossession_Timer = Time.fixedTime + 1f;
											Soccer.matchCurrent.playerInPossession.match_Var.slowed_Timer = Time.fixedTime + 1f;
											Soccer.ball.ball_roll = false;

											// The carrier is pushed onto the possession history
											// before being replaced, so the history's front entry
											// is the player who lost the ball.
											storeLastPlayerInPossession();
											Soccer.matchCurrent.playerInPossession = this;
											Soccer.kick_Check_Timer = kickTimerAI();
											Abilities.checkTurnover_QuickCounter(team);
											Soccer.matchCurrent.teamInPossession = team;
											match_Var.positionLastDribbleCheck = transform.position;
											match_Var.justGotPossession = true;
											// Stamps the shared cooldown that blocks any standing
											// tackle for the next second.
											Soccer.matchCurrent.timeLastTackle = Time.fixedTime;
	                                        Abilities_Manager.clearReceiverBonus();
											Event_Manager.Broadcast_PlayerGetPossession();
	                                        
											Team.resetSpeedAllPlayers("TACKLE");
											
											Debug_Log.Out("Player.Update: TACKLE MADE - tackler: name = " + name + ", tk = " + getAttribute(Attribute.TACKLING) + ", tk roll = " + opponent_Roll_tackle + ", str = " + getAttribute(Attribute.STRENGTH) + ", str roll = " + opponent_Roll_str + ", gk = " + getAttribute(Attribute.GOALKEEPING) + ", gk roll = " + opponent_Roll_gk + ", ROLL = " + opponent_Roll + ", Tacklee str = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.STRENGTH) + ", str roll = " + tacklee_Roll_str + ", Tacklee skl = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.SKILL) + ", skl roll = " + tacklee_Roll_skl + ", ROLL = " + tacklee_Roll, 2, gameObject);
	
											if(Soccer.matchCurrent.playersPrevPossession.Count > 0) Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Match_Rating.LOST_POSSESSION);
											add_MatchRating(Match_Rating.TACKLE);
										} else {  // tackle loses
											// A failed standing tackle gives the tackler the same
											// 1-second lockout and slowdown as a failed slide.
											match_Var.noPossession_Timer = Time.fixedTime + 1f;
											match_Var.slowed_Timer = Time.fixedTime + 1f;
											
											add_MatchRating(Match_Rating.TACKLE_MISSED);
											Soccer.matchCurrent.playerInPossession.add_MatchRating(Match_Rating.TACKLE_AVOIDED);
											
											if(Soccer.matchCurrent.playerInPossession.team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
												Achievement_Manager.updateAchievementCounter(AchievementID.TACKLE_AVOIDED);
											}

											Debug_Log.Out("Player.Update: TACKLE MISSED - tackler: name = " + name + ", tk = " + getAttribute(Attribute.TACKLING) + ", tk roll = " + opponent_Roll_tackle + ", str = " + getAttribute(Attribute.STRENGTH) + ", str roll = " + opponent_Roll_str + ", gk = " + getAttribute(Attribute.GOALKEEPING) + ", gk roll = " + opponent_Roll_gk + ", ROLL = " + opponent_Roll + ", Tacklee str = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.STRENGTH) + ", str roll = " + tacklee_Roll_str + ", Tacklee skl = " + Soccer.matchCurrent.playerInPossession.getAttribute(Attribute.SKILL) + ", skl roll = " + tacklee_Roll_skl + ", ROLL = " + tacklee_Roll, 2, gameObject);
										}
										match_Var.tackle_Timer = Time.fixedTime + 1f;
									}
								}
							}
							
							// The contest branch always breaks out, so a player that passes the
							// gate never reaches the possession release.
							break;
						}
						
						// Reached when this player holds the ball but did not pass the gate:
						// locked out, offside, or more than 2 units from the ball. Possession is
						// released and recorded in history.
						if(Soccer.matchCurrent.playerInPossession == this) {
							storeLastPlayerInPossession();
							Soccer.matchCurrent.playerInPossession = null;
							// Both teams' no-possession times and the control timers reset
							// whenever a holder loses the ball this way.
							Soccer.teamPlayer.match_Var.timeNoPossession = 0;
							Soccer.teamOpponent.match_Var.timeNoPossession = 0;
							Soccer.matchCurrent.playerControlTimer = 0;
							Soccer.matchCurrent.playerControlTimer_Client = 0;
							// Clears the dribble checkpoint so the next holder starts fresh.
							match_Var.positionLastDribbleCheck = Vector3.zero;
							match_Var.dribbleCheckCount = 0;
						}

						// reset consecutive controls
						if(match_Var.missedBall_count > 0 && match_Var.distanceFromBall >= 5) {
							match_Var.missedBall_count = 0;
						}
						} while(false);
                    }
                    
					// Movement, AI kick choices, rotation and replay recording happen every live
					// frame after the contests above.
					MoveAndKick();
					
					// Member-level bookkeeping runs only for players backed by a squad member.
					if(match_Var.member_MatchOnly != null && match_Var.onPitch) {
						match_Var.member_MatchOnly.Match_Update();
						
						// The 60-minute rating is awarded once per member, guarded by
						// played_60mins.
						if(match_Var.member_MatchOnly.match_Var.played_60mins == false && match_Var.member_MatchOnly.match_Var.time_played >= 60f) {
							match_Var.member_MatchOnly.match_Var.played_60mins = true;
							add_MatchRating(Match_Rating.PLAYED_60_MINS);
							// Logs a warning when recorded playing time exceeds the match clock.
							if(Soccer.matchCurrent.match_timer < 60f) Debug_Log.Out("Player.Update: Warning too much time on pitch!!! Player = " + name + ", has played = " + match_Var.member_MatchOnly.match_Var.time_played + ", is more then match timer = " + Soccer.matchCurrent.match_timer, 4, null, Debug_Log_Color.RED);
						}
					
						// check for dribble rating
						if(Soccer.matchCurrent.playerInPossession == this && match_Var.positionLastDribbleCheck != Vector3.zero && Vector3.Distance(match_Var.positionLastDribbleCheck, transform.position) >= Game.game.gameSettings.rating_dribble_distance) {
							int modifier = 0;
							if(match_Var.dribbleCheckCount <= 0) {
								modifier = modifier + 2;
							} else {
								modifier = modifier + 5;
							}
							
							if(isOnWing()) modifier = modifier + 5;
							
							if(rollCompare(Attribute.DRIBBLING, team.getOpposingTeam().quality, Game.game.gameSettings.SprintModifier, this, 0, modifier)) {
								// rate dribble
								add_MatchRating(Match_Rating.DRIBBLE);
								match_Var.dribbleCheckCount++;
							} else {
								// loose ball, allow pickup
								match_Var.noPossession_Timer = Time.fixedTime + 1f;
								match_Var.slowed_Timer = Time.fixedTime + 1f;
								add_MatchRating(Match_Rating.LOST_CONTROL);
								
								// lose control of ball
								Vector3 destroy_pos_01 = transform.position;
								// Integer offsets of -10 to 9 on x and y.
								destroy_pos_01.x += UnityEngine.Random.Range(-10, 10);
								destroy_pos_01.y += UnityEngine.Random.Range(-10, 10);
								
								Soccer.ball.onFlick(transform.position, destroy_pos_01, 3.5f, false);
								Soccer.matchCurrent.teamInPossession = null;
								Soccer.matchCurrent.playerControlTimer = 0f;
								Soccer.matchCurrent.playerControlTimer_Client = 0f;

								Team.resetSpeedAllPlayers("LOSE CONTROL WHILST DRIBBLING");
							}
							// The checkpoint moves to the current position whether the roll passed
							// or failed.
							match_Var.positionLastDribbleCheck = transform.position;
						}
					}
                    
                    // Fire visuals refresh only on live frames; paused frames skip it.
                    updateFire();
                }
			}
		}
        
		// The name label follows the carrier; changeText runs only when the label is turned on,
		// not every frame.
		if(match_Var.member_MatchOnly != null && Soccer.matchCurrent.playerInPossession == this && playerText != null) {
			playerText.transform.position = transform.position;

			if(!playerText.Name.gameObject.activeSelf) {
				playerText.Name.gameObject.SetActive(true);
				playerText.NameOutline.changeText(match_Var.member_MatchOnly.getNameSurname());
			}
		} else if(playerText.Name.gameObject.activeSelf) {
			playerText.Name.gameObject.SetActive(false);			
		}
	}
	
	/// <summary>
	/// Runs after every Update, turning the shadow to the sun's yaw plus 180 degrees.
	/// </summary>
	void LateUpdate() {
		if(fakeShadow.enabled) fakeShadow.transform.rotation = Quaternion.Euler(90f, Soccer.Sun.transform.rotation.eulerAngles.y + 180f, 0f); // set shadow
	}
	
	void MoveAndKick() {
		// goingForBall is recomputed every frame and is set only by branches that steer at the
		// ball or an interception point.
		match_Var.goingForBall = false;

        // Base speed times the user's speed setting. Each speed roll below is multiplied by this
        // value.
        float tempVelocity = Game.game.gameSettings.SpeedBase * Soccer.saveSettings.setting_SpeedModifier;
		
		bool movePositionTarget = false;
		Vector3 pos_getAction = Vector3.zero;
		Vector3 onBall_pos_getAction = Vector3.zero;
		float distance;
		
		// Nearby-teammate count, filled only for the restart taker or the carrier; the restart
		// wait and the opposition ratio read it.
		int numPressing = 0;
		bool headless_chicken = false;
		float headless_chicken_bonus = 0;
		
		// HEADLESS_CHICKEN widens the random run offsets here and later multiplies velocity by the
		// same bonus.
		if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.HEADLESS_CHICKEN)) {
			headless_chicken_bonus = match_Var.member_MatchOnly.getAbilityBonus(Special.HEADLESS_CHICKEN);
			headless_chicken = true;
		}
		
		if(Soccer.matchCurrent.restartPlayer == this || Soccer.matchCurrent.playerInPossession == this) {
			numPressing = Soccer.getNumberNearbyTeammates();
		}
		
		// Run offsets are re-rolled every 0.25 to 1 second. Integer Random.Range excludes its
		// maximum, so Range(-2, 3) gives -2 to 2.
		if(Time.fixedTime >= match_Var.runForward_Timer) {
			match_Var.runForward_Timer = Time.fixedTime + Random.Range(0.25f, 1f);
			if(match_Var.pitchPosition.lengthways == Pitch_Length.GK) {
				if(headless_chicken) {
					match_Var.runForward_X = Random.Range(-5, 6) * (1f + headless_chicken_bonus);
					match_Var.runForward_Y = Random.Range(-5, 6) * (1f + headless_chicken_bonus);

					match_Var.onBall_runForward_X = Random.Range(-5, 6) * (1f + headless_chicken_bonus);
					match_Var.onBall_runForward_Y = Random.Range(-5, 6) * (1f + headless_chicken_bonus);
				} else {
					match_Var.runForward_X = Random.Range(-2, 3);
					match_Var.runForward_Y = Random.Range(-2, 3);
					
					match_Var.onBall_runForward_X = Random.Range(-2, 3);
					// A keeper within 10 of either end of pitchBounds only moves the carrier
					// target by 0 to 2 along z.
					if(transform.position.z > Football.pitchBounds.height*0.5f-10 || transform.position.z < Football.pitchBounds.y+10) {
						match_Var.onBall_runForward_Y = Random.Range(0, 3);
					} else {
						match_Var.onBall_runForward_Y = Random.Range(-2, 3);
					}
				}
			} else {
				if(headless_chicken) {
					match_Var.runForward_X = Random.Range(-15, 16) * (1f + headless_chicken_bonus);
					match_Var.runForward_Y = Random.Range(-10, 11) * (1f + headless_chicken_bonus);
					
					match_Var.onBall_runForward_X = Random.Range(-15, 16) * (1f + headless_chicken_bonus);
					match_Var.onBall_runForward_Y = Random.Range(-15, 16) * (1f + headless_chicken_bonus);
				} else {
					// Central defenders drift sideways by only -2 to 2; other outfield players
					// drift -15 to 15.
					if(match_Var.pitchPosition.lengthways == Pitch_Length.D && match_Var.pitchPosition.across == Pitch_Across.CC) {
						if(team.match_Var.pitchHalf == Pitch_Half.UP) {
							match_Var.runForward_X = Random.Range(-2, 3);
						} else {
							match_Var.runForward_X = Random.Range(-2, 3);
						}
					} else {
						match_Var.runForward_X = Random.Range(-15, 16);
					}
					
					if(match_Var.pitchPosition.lengthways == Pitch_Length.D && match_Var.pitchPosition.across == Pitch_Across.CC) {
						if(team.match_Var.pitchHalf == Pitch_Half.UP) {
							match_Var.runForward_Y = Random.Range(-8, 6);
						} else {
							match_Var.runForward_Y = Random.Range(-5, 9);
						}
					}
					
					if(match_Var.pitchPosition.lengthways == Pitch_Length.M && match_Var.pitchPosition.across == Pitch_Across.CC) {
						if(team.match_Var.pitchHalf == Pitch_Half.UP) {
							match_Var.runForward_Y = Random.Range(-7, 8);
						} else {
							match_Var.runForward_Y = Random.Range(-7, 8);
						}
					}
	
					// Forwards get a direction-biased forward range, -8 to 5 for UP and -5 to 8
					// for DOWN; every other outfield position ends with -10 to 10.
					if(match_Var.pitchPosition.lengthways == Pitch_Length.F) {
						if(team.match_Var.pitchHalf == Pitch_Half.UP) {
							match_Var.runForward_Y = Random.Range(-8, 6);
						} else {
							match_Var.runForward_Y = Random.Range(-5, 9);
						}
					} else {
						match_Var.runForward_Y = Random.Range(-10, 11);
					}
					
					// During corners and throw-ins every outfield player's forward drift shrinks
					// to -2 to 2.
					if(Soccer.matchCurrent.deadBall == DeadBall.CORNER || Soccer.matchCurrent.deadBall == DeadBall.THROW_IN) {
						match_Var.runForward_Y = Random.Range(-2, 3);
					}
	
					// Carrier offsets: sideways -8 to 8, forward 0 to 18, or 1 to 18 with fewer
					// than two teammates ahead, so a lone carrier always pushes on.
					match_Var.onBall_runForward_X = Random.Range(-8, 9);
					if(match_Var.teammatesAhead >= 2) {
						match_Var.onBall_runForward_Y = Random.Range(0, 19);
					} else {
						match_Var.onBall_runForward_Y = Random.Range(1, 19);
					}
				}
			}
		}
		
		Vector3 ballPos = Soccer.ball.getPos();
		
		// Off-ball target: the formation position from pos_target plus this player's drift.
		Vector3 pos_target = match_Var.pos_target;
	    pos_target.x += match_Var.runForward_X;
	    pos_target.z += match_Var.runForward_Y;
	    
	    // Carrier targets are relative to the current position. The opposite-direction copy flips
	    // the forward offset so DOWN teams advance toward smaller z.
	    Vector3 on_ball_pos_target = new Vector3(transform.position.x + match_Var.onBall_runForward_X, 0, transform.position.z + match_Var.onBall_runForward_Y);
	    Vector3 on_ball_pos_target_opposite_dir = new Vector3(transform.position.x + match_Var.onBall_runForward_X, 0, transform.position.z - match_Var.onBall_runForward_Y);
	    
	    Vector3 pos_intercepting = Vector3.zero;
		
		// Same value as pos_target, used for players waiting at a dead ball.
		Vector3 pos_target_temp = match_Var.pos_target;
	    pos_target_temp.x += match_Var.runForward_X;
	    pos_target_temp.z += match_Var.runForward_Y;
	    
	    // Colour is refreshed every frame so debug tints and keeper colours follow state changes.
	    resetColor();
	    
	    // Pass lists are emptied every frame, and only the carrier's branch refills them.
	    if(match_Var.teammates_PassGood.Count > 0) match_Var.teammates_PassGood.Clear();
	    if(match_Var.teammates_PassBad.Count > 0) match_Var.teammates_PassBad.Clear();
	    
		// Target selection. Each branch sets pos_getAction and either marks a return to position
		// or the chase of a ball.
		if(Soccer.matchCurrent.ballInPlay == false && Soccer.matchCurrent.restartPlayer != this) {
			pos_getAction = pos_target_temp;
			movePositionTarget = true;
		} else if(Soccer.matchCurrent.ballInPlay == false && (Soccer.matchCurrent.restartPlayer == this && (Soccer.getNumberTeammatesOnPitch() > 1 && numPressing <= 0 && Soccer.matchCurrent.restartTime < 5f || Soccer.matchCurrent.restartTime < 1f))) { // player who is supposed to start a dead ball
			// do nothing, let player set ball when ready
		} else if(Soccer.matchCurrent.teamInPossession == null) {  // loose ball
			// No team in possession: the numPlayersPressing closest players chase, except a keeper
			// more than 10 away.
			if(team.match_Var.playersByDistance != null && team.match_Var.playersByDistance[0] != null && checkByDistance(team.match_Var.numPlayersPressing)) { // if player is one of closest to ball
				if(match_Var.pitchPosition.lengthways == Pitch_Length.GK && match_Var.distanceFromBall > 10) {
					pos_getAction = pos_target;
					movePositionTarget = true;
				} else {
					pos_getAction = ballPos;
					match_Var.goingForBall = true;
				}
			} else { // if not hold position
				pos_getAction = pos_target;
				movePositionTarget = true;
			}
		} else if(Soccer.matchCurrent.teamInPossession != team) {  // not in possession
			// A sliding player's target is replaced below by its slide path.
			if(match_Var.slide_direction != Vector3.zero) {  // is slide tackling
				pos_getAction = Vector3.zero;
			} else if(Soccer.matchCurrent.playerInPossession == null) {  // ball is loose
				// Keeper dive: the ball is loose and live, the keeper is in its own area no more
				// than 3 ahead of the ball, within 5 of it, past its stop window, and the ball
				// moves at 15 or more.
				if(Soccer.matchCurrent.ballInPlay && match_Var.pitchPosition.lengthways == Pitch_Length.GK && isInOwnGoalArea() && match_Var.aheadOfBall <= 3 && match_Var.distanceFromBall <= 5 && Time.fixedTime >= match_Var.stop_Timer_end) {
					if(Soccer.ball.rigid_body.velocity.magnitude >= 15f) {
						 // goalkeeper dives towards the ball
						float timer = 0f;
						bool GK_successful = false;
						pos_getAction = ballPos;
						match_Var.goingForBall = true;
						
						// A ball 25 or more from goal is always a successful dive; closer shots
						// need testGKDiveShot.
						if(Soccer.ball.ballDistanceToGoal() >= 25f || testGKDiveShot()) {
							GK_successful = true;
							match_Var.gk_Dive_AttemptMade = true;
							match_Var.gk_DiveBad_Offset = 0f;
							match_Var.gk_Dive = GK_successful;
							// Zeroing speedCheck_Timer forces a speed recalculation this frame, so
							// the dive modifier applies at once.
							match_Var.speedCheck_Timer = 0f;
							match_Var.controlSpeedModifier = Game.game.gameSettings.GKDiveModifier_Success;
							// The keeper keeps moving for 0.25 seconds, then is held still until
							// stop_Timer_end: 0.5 to 1 second after a good dive, 0.75 to 1.5 after
							// a bad one.
							match_Var.stop_Timer_start = Time.fixedTime + 0.25f;
							timer = UnityEngine.Random.Range(0.5f, 1f);
							match_Var.stop_Timer_end = Time.fixedTime + timer;
						} else {
							GK_successful = false;
							match_Var.gk_Dive_AttemptMade = true;
							match_Var.gk_DiveBad_Offset = 0f;
							match_Var.gk_Dive = GK_successful;
							match_Var.speedCheck_Timer = 0f;
							match_Var.controlSpeedModifier = Game.game.gameSettings.GKDiveModifier_Fail;
							match_Var.stop_Timer_start = Time.fixedTime + 0.25f;
							timer = UnityEngine.Random.Range(0.75f, 1.5f);
							match_Var.stop_Timer_end = Time.fixedTime + timer;
						}

						Debug_Log.Out("Player.MoveAndKick: GK diving towards ball. Ball velocity = " + Soccer.ball.rigid_body.velocity.magnitude + ", ballDistanceToGoal = " + Soccer.ball.ballDistanceToGoal() + ", GK_successful = " + GK_successful + ", GK_recovery = " + timer + ", Dive speed modifier = " + match_Var.controlSpeedModifier, 2, gameObject);
						
						// A dive at a ball last held by an opponent credits that player with a
						// SHOT, and counts it in analytics when that player is on the human team.
						if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playerInPossession == null && Soccer.matchCurrent.playersPrevPossession[0].team != team) {
							Soccer.matchCurrent.playersPrevPossession[0].add_MatchRating(Match_Rating.SHOT);
							if(Soccer.matchCurrent.playersPrevPossession[0].team == Soccer.teamPlayer) {
								Soccer.analytics.shot_Player++;
							}
						}
					}
				}
				
				// After any dive setup, the closest pressers or the team's controlled player chase
				// the loose ball.
				if(checkByDistance(team.match_Var.numPlayersPressing) || (Soccer.matchCurrent.playerControl != null && Soccer.matchCurrent.playerControl == this)) {
					if(match_Var.pitchPosition.lengthways == Pitch_Length.GK && match_Var.distanceFromBall > 10) {
						pos_getAction = pos_target;
						movePositionTarget = true;
					} else {
						pos_getAction = ballPos;
						match_Var.goingForBall = true;
					}
				} else {
					pos_getAction = pos_target;
					movePositionTarget = true;
				}
			} else {  // opponent player in possession of ball
				if(checkByDistance(team.match_Var.numPlayersPressing) || (Soccer.matchCurrent.playerControl != null && Soccer.matchCurrent.playerControl == this)) {
					if(match_Var.pitchPosition.lengthways == Pitch_Length.GK && match_Var.distanceFromBall > 10) {
						pos_getAction = pos_target;
						movePositionTarget = true;
					} else {
						// The chaser aims at an interception point from both players' movement
						// vectors and effective speeds, not at the carrier's current spot.
						pos_intercepting = Game_GlobalFunc.moveToIntercept(gameObject, match_Var.movementVector, match_Var.speed_Modifier*match_Var.velocity, Soccer.matchCurrent.playerInPossession.gameObject, Soccer.matchCurrent.playerInPossession.match_Var.movementVector, Soccer.matchCurrent.playerInPossession.match_Var.speed_Modifier*Soccer.matchCurrent.playerInPossession.match_Var.velocity);
						
						pos_getAction = pos_intercepting;
						match_Var.goingForBall = true;
					}
				} else {
					pos_getAction = pos_target;
					movePositionTarget = true;
				}
			}
		} else if(Soccer.matchCurrent.playerInPossession == this) {  // player is in possession
			// UP teams advance along +z and DOWN teams along -z.
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				pos_getAction = on_ball_pos_target;
			} else {
				pos_getAction = on_ball_pos_target_opposite_dir;
			}
			
			// Pass candidates are rebuilt each frame while this player carries the ball.
			Soccer.getGoodTeammatesAvailable(ref match_Var.teammates_PassGood);
			Soccer.getBadTeammatesAvailable(ref match_Var.teammates_PassBad);
			
			// Opponents near the carrier per nearby teammate. Three opponents against two
			// teammates gives 1.5; with no nearby teammates the ratio stays 0.
			float numberNearbyOpposition = 0;
			if(numPressing > 0) {
				numberNearbyOpposition = Soccer.getNumberNearbyOpposition() / (numPressing*1f);
			}
			
			// Outside server mode, AI decisions run for any carrier not on the human team, once
			// kick_Check_Timer has passed and no dive is under way; the timer is re-armed
			// immediately.
			if(!Soccer.isServer && Soccer.matchCurrent.playerInPossession.team != Soccer.teamPlayer && Time.fixedTime >= Soccer.kick_Check_Timer && !match_Var.gk_Dive_AttemptMade) { // ai controlled kick option
				Soccer.kick_Check_Timer = kickTimerAI();

				// A value from 0 to 99. A carrier slowed to look for a pass has it multiplied by
				// 1.5 and capped at 100, so 50 becomes 75 and tips toward passing.
				int randomPass = Random.Range(0, 100);
				if(match_Var.velocity_unmodified <= match_Var.velocity_lookingForPass) {
					randomPass = (int)(randomPass * 1.5f);
					randomPass = Mathf.Clamp(randomPass, 0, 100);
				}
				
				// In the passing debug mode only a pass is chosen, and the rest of MoveAndKick is
				// skipped.
				if(Game_GlobalVar.debug && Game_GlobalVar.testAIPassing) {
                    AI_getTeammatePassTo();
                    return;
                } 

                if(!Soccer.matchCurrent.ballInPlay) {  // dead ball option
					if(Soccer.matchCurrent.restartPlayer.team == Soccer.teamOpponent && Soccer.matchCurrent.deadBall == DeadBall.PENALTY) {
				    	// shoot at goal
				    	AI_getShootAt();
				    } else if(Soccer.matchCurrent.deadBall == DeadBall.GOAL_KICK_HAND && match_Var.teammates_PassGood.Count <= 7) {  // punt ball before opposite team setup
				    	if(Soccer.matchCurrent.restartTime > 3f || (match_Var.distanceClosestOpponent >= 10 && match_Var.distanceClosestTeammate >= 10)) {
					    	AI_getLongKickTowards(true);
				    	}
			    	} else if(Soccer.matchCurrent.deadBall == DeadBall.GOAL_KICK && match_Var.teammates_PassGood.Count <= 7) {
			    		AI_getLongKickTowards(true);
				    } else if(match_Var.teammates_PassBad.Count <= 0 && match_Var.teammates_PassGood.Count <= 0) {
						AI_getLongKickTowards(true);
					} else if(Soccer.matchCurrent.deadBall == DeadBall.CORNER && randomPass < 90) {
						AI_getCross();
					} else if(isNearTouchline() && match_Var.teammates_PassGood.Count <= 0) {
						AI_getCross();
					} else {
					    AI_getTeammatePassTo();
				    }
			    } else {
					// In open play a keeper with 7 or fewer good options always punts.
					if(match_Var.pitchPosition.lengthways == Pitch_Length.GK && match_Var.teammates_PassGood.Count <= 7) {  // punt ball before opposite team setup
				    	Debug_Log.Out("Player.MoveAndKick: Long Kick - Goalkeeper Clearance", 2, gameObject);
				    	AI_getLongKickTowards(true);
				    } else if((numberNearbyOpposition == 0 || numberNearbyOpposition > 0.5) && randomPass < 90 && match_Var.playerOnPitchPercentage <= 0.3333f) {  // AI clearances
	            		if(randomPass < 25) { // AI long clearence
	            			Debug_Log.Out("Player.MoveAndKick: Long Kick - Clearance", 2, gameObject);
	            			AI_getLongKickTowards(true);    
	            		} else { // AI medium clearence
	            			Debug_Log.Out("Player.MoveAndKick: Medium Kick - Clearance", 2, gameObject);
							AI_getLongKickTowards(false);
						}
					} else if(match_Var.opponentsAhead <= 1 && match_Var.distanceToGoal < 15) {  // AI shoot
				    	if(!isTooWideToShoot()) {
		    				Debug_Log.Out("Player.MoveAndKick: Shoot - easy shot", 2, gameObject);
		            		AI_getShootAt(5);
		            	} else {
							Debug_Log.Out("Player.MoveAndKick: too wide to shoot, pass", 2, gameObject);
		            		AI_getTeammatePassTo();
	            		}
				    } else {
						// AI apply general shooting / passing principals
					    if(randomPass < 25) {  // shoot at goal
		                    if(match_Var.teammatesAhead <= 1 && match_Var.distanceToGoal < 25 || match_Var.distanceToGoal < 15) {  // opponent goal is near and no teammates in the way
                        		if(!isTooWideToShoot()) {
		            				Debug_Log.Out("Player.MoveAndKick: Shoot - normal shot", 2, gameObject);
		            				AI_getShootAt();
		            			} else {
		            				if(isNearTouchline()) {
										Debug_Log.Out("Player.MoveAndKick: cross ball", 2, gameObject);
										if(match_Var.teammates_PassGood.Count > 0 && randomPass < 80) {
											AI_getTeammatePassTo();
										} else {
			            					AI_getCross();
			            				}
		            				} else {
		            					Debug_Log.Out("Player.MoveAndKick: too wide to shoot, pass", 2, gameObject);
		            					AI_getTeammatePassTo();
	            					}
	            				}
                    		}
				        } else if(randomPass >= 60) {
							// Pass length: the user's pass-length setting times
							// PassLengthAIModifier, boosted by 1.5 when the carrier slowed to look
							// for a pass.
							float l_AI_number = Game.game.gameSettings.PassLengthAIModifier;
							if(match_Var.velocity_unmodified <= match_Var.velocity_lookingForPass) l_AI_number *= 1.5f;
						
							// Two PASSING rolls choose the option. Failing the +5 roll means a
							// long ball, and failing the +0 roll as well means a weaker pass at
							// modifier 0.75.
							if(!rollCompare(Attribute.PASSING, team.getOpposingTeam().quality, Soccer.saveSettings.setting_PassLength * l_AI_number, this, 0, 5)) {  // long pass or cross
								if(!rollCompare(Attribute.PASSING, team.getOpposingTeam().quality, Soccer.saveSettings.setting_PassLength * l_AI_number, this, 0, 0)) {  // worse long pass or cross
									if(isNearTouchline()) {
										Debug_Log.Out("Player.MoveAndKick: Cross Ball - Fail pass check", 2, gameObject);
										AI_getCross();
									} else if(match_Var.teammatesAhead <= 2) {
										Debug_Log.Out("Player.MoveAndKick: Pass Forwards - Fail pass check", 2, gameObject);
										AI_getTeammatePassTo(0.75f, true);
									} else {
										Debug_Log.Out("Player.MoveAndKick: Pass - Fail pass check", 2, gameObject);
										AI_getTeammatePassTo(0.75f);
									}
								} else if(isNearTouchline()) {
									Debug_Log.Out("Player.MoveAndKick: Cross Ball - Fail pass check", 2, gameObject);
									AI_getCross();
								} else if(match_Var.teammatesAhead > 2 && randomPass >= 95) {
									Debug_Log.Out("Player.MoveAndKick: Long Kick - Fail pass check", 2, gameObject);
									AI_getLongKickTowards();
								}
							} else if(isNearTouchline() && match_Var.teammates_PassGood.Count <= 0) {
								Debug_Log.Out("Player.MoveAndKick: Cross Ball - no passes available", 2, gameObject);
								AI_getCross();
							} else if(match_Var.teammatesAhead <= Game.game.gameSettings.passBackTeammatesAhead) {
									Debug_Log.Out("Player.MoveAndKick: Pass Forwards - normal pass", 2, gameObject);
									AI_getTeammatePassTo(1f,true);
							} else {
								Debug_Log.Out("Player.MoveAndKick: Pass - normal pass", 2, gameObject);
								AI_getTeammatePassTo();
							}
						}
					}
				}
			}
		} else if(Soccer.matchCurrent.playerInPossession == null) {
			// Own team in possession with the ball loose, as during a pass. The controlled player
			// goes for the ball.
			if(Soccer.matchCurrent.playerControl != null && Soccer.matchCurrent.playerControl == this) {  // team control leader, go to the ball
				pos_getAction = ballPos;
				match_Var.goingForBall = true;
			} else if((this == Soccer.teammateToPassTo || this == Soccer.matchCurrent.playerReceivingPass) && Time.fixedTime >= Soccer.ball_InPossession_Timer) {  // been instructed to receive pass
				pos_getAction = ballPos;
				match_Var.goingForBall = true;
			} else if(team.match_Var.playersByDistance[0] != null && team.match_Var.playersByDistance[1] != null && Soccer.matchCurrent.playersPrevPossession.Count > 0 && Soccer.matchCurrent.playersPrevPossession[0] == team.match_Var.playersByDistance[0] && team.match_Var.playersByDistance[1] == this && Time.fixedTime >= Soccer.ball_InPossession_Timer) {
				pos_getAction = ballPos;
				match_Var.goingForBall = true;
			} else if(match_Var.pitchPosition.lengthways == Pitch_Length.GK && match_Var.distanceFromBall > 10) {  // stay back at in goal
				pos_getAction = pos_target;
				movePositionTarget = true;
			} else if(team.match_Var.playersByDistance[0] != null && checkByDistance(team.match_Var.numPlayersPressing) && Time.fixedTime >= match_Var.noPossession_Timer) {  // if one of the first closest players to ball, chase it
				pos_getAction = ballPos;
				match_Var.goingForBall = true;
			} else {  // otherwise go in support
				pos_getAction = pos_target;
				movePositionTarget = true;
			}
		} else {  // teammate in possesion
			// hold ground
			pos_getAction = pos_target;
			movePositionTarget = true;
		}

		// Distance to the chosen target selects the speed band below.
		distance = Vector3.Distance(pos_getAction, transform.position);

		// The restart taker is frozen and any slide or dive state is cleared before the restart.
		if(Soccer.matchCurrent.restartPlayer == this) {
			Soccer.matchCurrent.restartPlayer.match_Var.velocity = 0f;
			Soccer.matchCurrent.restartPlayer.match_Var.velocity_unmodified = 0f;
			Soccer.matchCurrent.restartPlayer.match_Var.slide = false;
			Soccer.matchCurrent.restartPlayer.match_Var.slide_direction = Vector3.zero;
			Soccer.matchCurrent.restartPlayer.match_Var.gk_Dive_AttemptMade = false;
			Soccer.matchCurrent.restartPlayer.match_Var.gk_DiveBad_Offset = 0f;
			Soccer.matchCurrent.restartPlayer.match_Var.gk_Dive = false;
		} else if(Time.fixedTime >= match_Var.stop_Timer_start && Time.fixedTime <= match_Var.stop_Timer_end) {
        	match_Var.velocity = 0f;
			match_Var.velocity_unmodified = 0f;
        	match_Var.slide_direction = Vector3.zero;
        } else if(Time.fixedTime >= match_Var.speedCheck_Timer) {
    		// speed calculation
    		if(Soccer.matchCurrent.playerInPossession == this) {
        		// The carrier's speed is rolled between 25% and 100% of VelocityTop.
        		match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.25f, Game.game.gameSettings.VelocityTop, this);
                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;

				match_Var.velocity_lookingForPass = Game.game.gameSettings.VelocityTop*0.5f;
				// A carrier at or past 0.5 by playerOnPitchPercentage, with more than 3 teammates
				// ahead and a roll no higher than half of VelocityTop, creeps at 0.1. That same
				// threshold makes AI passing likelier.
				if(match_Var.velocity_unmodified <= match_Var.velocity_lookingForPass && match_Var.playerOnPitchPercentage >= 0.5f && match_Var.teammatesAhead > 3f) {
					Debug_Log.Out("Player.MoveAndKick: Midfield stop and look for pass. Prev vel = " + match_Var.velocity + ", vel unmodified = " + match_Var.velocity_unmodified + ", pitch percentage = " + match_Var.playerOnPitchPercentage, 2);
					match_Var.velocity = 0.1f;
				}
			} else {
				// Teammates of the carrier from 5 behind to 10 ahead of the ball roll 50% to 100%
				// of top speed.
				if(team == Soccer.matchCurrent.teamInPossession && (match_Var.aheadOfBall >= -5f && match_Var.aheadOfBall < 10f)) {
            		match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.5f, Game.game.gameSettings.VelocityTop, this);
            		match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	        	} else if(distance <= 10) {  // immediate vicinity
	        		match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.4f, Game.game.gameSettings.VelocityTop, this);
	                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	        	} else if(distance <= 20) {  // very close proximity
	        		match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.6f, Game.game.gameSettings.VelocityTop, this);
	                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	            } else if(distance <= 30) {  // quite close proximity
	            	match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.675f, Game.game.gameSettings.VelocityTop, this);
	                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	            } else if(distance <= 40) {
	            	match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.75f, Game.game.gameSettings.VelocityTop, this);
	                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	        	} else if(Soccer.matchCurrent.ballInPlay == false) {
	        		match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, Game.game.gameSettings.VelocityTop*0.75f, Game.game.gameSettings.VelocityTop, this);
	                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	    		} else {  // far proximity
	    			// Beyond 40 in open play the range is 0.5 to 85% of VelocityTop.
	    			match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, 0.5f, Game.game.gameSettings.VelocityTop * 0.85f, this);
	                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	        	}
	        }
	        
	        // A slowed player's earlier roll is replaced by one between 0 and 0.5.
	        if(match_Var.slowed_Timer >= Time.fixedTime) {
	        	match_Var.velocity_unmodified = rollAttributeRange(Attribute.SPEED, 0f, 0.5f, this);
                match_Var.velocity = tempVelocity * match_Var.velocity_unmodified;
	        }
	        
	        // effect team morale
	        if(team.match_Var.abilityMorale != null && team.match_Var.abilityMorale.ability == Special.ON_FIRE) {
	        	match_Var.velocity *= 1f + (Game.game.gameSettings.AbilityOnFireModifier_Velocity * team.match_Var.abilityMorale.bonus);
	        }
			
			// effect player morale
			if(match_Var.member_MatchOnly != null && match_Var.wonTurnover && match_Var.member_MatchOnly.haveAbility(Special.QUICK_COUNTER)) {
				// QUICK_COUNTER and ACCELERATION boost only the re-roll that follows a turnover or
				// a fresh possession, because both flags are cleared at the end of this method.
				match_Var.velocity *= 1f + (Game.game.gameSettings.AbilityQuickCounterModifier_Velocity * match_Var.member_MatchOnly.getAbilityBonus(Special.QUICK_COUNTER));
				trail_sprint_on = true;
			}
			
			if(match_Var.member_MatchOnly != null && match_Var.justGotPossession && match_Var.member_MatchOnly.haveAbility(Special.ACCELERATION)) {
				match_Var.velocity *= 1f + (Game.game.gameSettings.AbilityAccelerationModifier_Velocity * match_Var.member_MatchOnly.getAbilityBonus(Special.ACCELERATION));
				trail_sprint_on = true;
			}
			
			if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.HEADLESS_CHICKEN)) {
				match_Var.velocity *= 1f + headless_chicken_bonus;
			}
			
			// effect player sprinting modifier
	        if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus > 0) {
	        	match_Var.velocity *= 1f + match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus;
	        }
	        
			// GEGENPRESS boosts the host's or the client's controlled player while an opponent
			// holds the ball.
			if(this == Soccer.matchCurrent.playerControl && match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.GEGENPRESS) && Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team != team) {
				match_Var.velocity *= 1f + match_Var.member_MatchOnly.getAbilityBonus(Special.GEGENPRESS);
			}
			
			if(this == Soccer.matchCurrent.playerControl_Client && match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.GEGENPRESS) && Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.team != team) {
				match_Var.velocity *= 1f + match_Var.member_MatchOnly.getAbilityBonus(Special.GEGENPRESS);
			}
			
			// League speed modifer - only works for 5th league or below
			if(!Soccer.isServer && team != null && team != Soccer.teamPlayer && League.findLeague(Soccer.teamPlayer.team).league >= 5) {
				if(Soccer.saveData.seasonNum <= 1 && Soccer.saveData.weekNum <= 5) {
					match_Var.velocity *= Game.game.gameSettings.PlayerHelpSpeedModfier_League05_Beginner;
				} else {
					match_Var.velocity *= Game.game.gameSettings.PlayerHelpSpeedModfier_League05;
				}
			}

			// In practice the AI keeper runs at 75% speed.
			if(match_Var.pitchPosition.lengthways == Pitch_Length.GK && team != Soccer.teamPlayer && Soccer.State == Game_State.PRACTICE) {
				match_Var.velocity *= 0.75f;
			}
        	
        	// The next re-roll comes after a random interval between the two SpeedCheckTimer
        	// settings.
        	match_Var.speedCheck_Timer = Time.fixedTime + Random.Range(Game.game.gameSettings.SpeedCheckTimer_min, Game.game.gameSettings.SpeedCheckTimer_max);
        	// The control modifier is applied last and reset to 1 below, so a sprint or slide
        	// affects exactly one roll.
        	match_Var.velocity *= match_Var.controlSpeedModifier;
        	
        	// add lazy factor and fatigue takeover, AI has to out speed the player sprinting to capitalise but deduct potential from player
    		if(match_Var.controlSpeedModifier == Game.game.gameSettings.SprintModifier_Fail) {
    			match_Var.speedCheck_Timer += 0.75f;
    			match_Var.sprint_Timer = match_Var.speedCheck_Timer;
    		}
        	
        	if(trail_sprint_on) {
        		if(!trail_sprint.enabled) {
                	// The trail is cleared before it is enabled, so it does not draw a streak from
                	// its last position.
                	trail_sprint.Clear();
                	trail_sprint.enabled = true;
                	Debug_Log.Out("Player.MoveAndKick: sprinting = " + name + ", new vel = " + match_Var.velocity + ", prev vel = " + (tempVelocity * Game.game.gameSettings.VelocityTop), 2);
            	}
        	} else {
        		if(trail_sprint.enabled) {
        			trail_sprint.Clear();
					trail_sprint.enabled = false;
				}
        	}
			
			match_Var.controlSpeedModifier = 1f;
			trail_sprint_on = false;
		}
		
		// Once the stop window ends, dive state is cleared and the body returns upright.
		if(match_Var.gk_Dive_AttemptMade && Time.fixedTime > match_Var.stop_Timer_end) {
			match_Var.gk_Dive_AttemptMade = false;
			match_Var.gk_DiveBad_Offset = 0f;
			match_Var.gk_Dive = false;
			playerLookAtTemp = Quaternion.Euler(0, 0, 0);
		}
		
		if(match_Var.gk_Dive_AttemptMade) {
			Vector3 rotationVec = playerRotation.transform.eulerAngles;
			// A dive lays the body sideways by rolling it 90 degrees about z.
			playerLookAtTemp = Quaternion.Euler(rotationVec.x, rotationVec.y, 90);
		}
		
		if(match_Var.slide_direction != Vector3.zero) {
			if(!trail_slide.enabled) {
                trail_slide.Clear();
                trail_slide.enabled = true;
            }
			
			if(trail_sprint.enabled) {
        		trail_sprint.Clear();
				trail_sprint.enabled = false;
			}
			
			// Sliding moves the target ahead along the slide direction by the current effective
			// speed.
			pos_getAction = new Vector3(transform.position.x, 0, transform.position.z) + (match_Var.slide_direction * match_Var.speed_Modifier * match_Var.velocity);
		} else {
			// The slide trail stays on until the slide flag itself clears.
			if(trail_slide.enabled && match_Var.slide == false) {
				trail_slide.Clear();
				trail_slide.enabled = false;
			}
		}
		
		// A slide ends when its stop window has passed.
		if(match_Var.slide && Time.fixedTime > match_Var.stop_Timer_end) {
			match_Var.slide = false;
			match_Var.slide_direction = Vector3.zero;
			playerLookAtTemp = Quaternion.Euler(0, 0, 0);
		}
		
		if(match_Var.slide) {
			Vector3 rotationVec = playerRotation.transform.eulerAngles;
			playerLookAtTemp = Quaternion.Euler(-90, rotationVec.y, rotationVec.z);
		}
		
		// A bad dive shifts the target sideways by a random offset of about plus or minus
		// GKDiveBadModifier. It is picked once per dive, and a result of 0 is picked again next
		// frame.
		if(match_Var.gk_Dive_AttemptMade && match_Var.gk_Dive == false) {
			if(match_Var.gk_DiveBad_Offset == 0f) {
				match_Var.gk_DiveBad_Offset = UnityEngine.Random.Range(1, Game.game.gameSettings.GKDiveBadModifier*2+1) - Game.game.gameSettings.GKDiveBadModifier;
			}
			pos_getAction = new Vector3(pos_getAction.x + match_Var.gk_DiveBad_Offset, pos_getAction.y, pos_getAction.z);
		}
		
		if(match_Var.isOffside) {
			// Offside players have their target pulled back by keepOnside.
			pos_getAction = Soccer.keepOnside(pos_getAction, team);
		}
		
		if(match_Var.reset_pos == false) {
			// Targets are clamped 1 unit inside pitchBounds. reset_pos pins the target to the
			// current position for one frame.
			match_Var.pos_move = new Vector3(Mathf.Clamp(pos_getAction.x, Football.pitchBounds.x + 1, Football.pitchBounds.x - 1f + Football.pitchBounds.width), pos_getAction.y, Mathf.Clamp(pos_getAction.z, Football.pitchBounds.y + 1f, Football.pitchBounds.y - 1f + Football.pitchBounds.height));
		} else {
			match_Var.pos_move = new Vector3(transform.position.x, 0f, transform.position.z);
		}

		match_Var.reset_pos = false;
					
		// move players to position
		Vector3 tempVec = Vector3.zero;
		// MoveTowards never overshoots pos_move, and zero velocity leaves the player in place.
		tempVec = Vector3.MoveTowards(transform.position, match_Var.pos_move, match_Var.speed_Modifier * match_Var.velocity * Time.deltaTime);
		
		if(Soccer.matchCurrent.ballInPlay || (!Soccer.matchCurrent.ballInPlay && Soccer.matchCurrent.restartPlayer != this)) {  // don't look at ball when its about to kick off, prob not possible though
			Vector3 tempVec2 = Vector3.zero;
			// No facing during a stop window. Players returning to position face the ball; chasers
			// face where they are going.
			if(Time.fixedTime >= match_Var.stop_Timer_start && Time.fixedTime <= match_Var.stop_Timer_end) {
				match_Var.lookAtVector = Vector3.zero;
        	} else if(movePositionTarget) {
				tempVec2 = transform.position;
				tempVec2.y = Soccer.ball.getPos().y;
				match_Var.lookAtVector = (Soccer.ball.getPos() - tempVec2).normalized;
			} else {
				tempVec2 = transform.position;
				tempVec2.y = match_Var.pos_move.y;
				match_Var.lookAtVector = (match_Var.pos_move - tempVec2).normalized;
			}
			
			match_Var.lookAtVector.y = 0;
			
			// A zero look vector would make LookRotation invalid, so the previous orientation is
			// kept instead.
			if(match_Var.lookAtVector != Vector3.zero) playerLookAtTemp = Quaternion.LookRotation(match_Var.lookAtVector);
			
			// The movement direction feeds interception prediction and ball flicks.
			match_Var.movementVector = (match_Var.pos_move - new Vector3(transform.position.x, 0, transform.position.z)).normalized;
			
			// A diving keeper is lifted to 1.5 until the stop window begins and then drops to 0. A
			// slider stays at 0, and a runner stays at 1.
			if(match_Var.velocity > 0f) {
				if(!float.IsNaN(tempVec.x) && !float.IsNaN(tempVec.z)) {
					if(match_Var.gk_Dive_AttemptMade) {
						float height = 0f;
						if(Time.fixedTime < match_Var.stop_Timer_start) {
							height = 1.5f;
						}
						transform.position = new Vector3(tempVec.x, height, tempVec.z);
					} else if(match_Var.slide) {
						transform.position = new Vector3(tempVec.x, 0, tempVec.z);
					} else {
						transform.position = new Vector3(tempVec.x, 1, tempVec.z);
					}
				}
			} else if(playerRotation.transform.eulerAngles.z > 0f) { // reset to ground if standing but having fell over
				if(!float.IsNaN(tempVec.x) && !float.IsNaN(tempVec.z)) {
					transform.position = new Vector3(tempVec.x, 0, tempVec.z);
				}
			}
		} else if(!Soccer.matchCurrent.ballInPlay && Soccer.matchCurrent.restartPlayer == this && match_Var.pitchPosition.lengthways == Pitch_Length.GK) {  // goalkeeper looks down pitch prior to restart
			Vector3 tempVec2 = Vector3.zero;
			if(Soccer.matchCurrent.restartTeam.match_Var.pitchHalf == Pitch_Half.UP) {
				tempVec2 = new Vector3(transform.position.x, 1f, transform.position.z + 100f);
				match_Var.lookAtVector = (tempVec2 - transform.position).normalized;
			} else {
				tempVec2 = new Vector3(transform.position.x, 1f, transform.position.z - 100f);
				match_Var.lookAtVector = (tempVec2 - transform.position).normalized;
			}
			
			match_Var.lookAtVector.y = 0;
			
			if(match_Var.lookAtVector != Vector3.zero) playerLookAtTemp = Quaternion.LookRotation(match_Var.lookAtVector);
			if(match_Var.gk_Dive_AttemptMade == false && match_Var.slide == false) transform.position = new Vector3(tempVec.x, 1, tempVec.z);
		} else {
			// Throw-in and corner takers face the x = 0 line at their own z.
			if(!Soccer.matchCurrent.ballInPlay && Soccer.matchCurrent.restartPlayer == this) {
				if(Soccer.matchCurrent.deadBall == DeadBall.THROW_IN || Soccer.matchCurrent.deadBall == DeadBall.CORNER) {
					Vector3 tempVec2 = Vector3.zero;
					tempVec2 = new Vector3(0, 1f, transform.position.z);
					match_Var.lookAtVector = (tempVec2 - transform.position).normalized;
					if(match_Var.lookAtVector != Vector3.zero) playerLookAtTemp = Quaternion.LookRotation(match_Var.lookAtVector);
				}
			}
			
			// A penalty taker faces 100 units down the pitch toward the restarting team's
			// attacking end.
			if(!Soccer.matchCurrent.ballInPlay && Soccer.matchCurrent.restartPlayer == this && Soccer.matchCurrent.deadBall == DeadBall.PENALTY) {
				Vector3 tempVec2 = Vector3.zero;
				if(Soccer.matchCurrent.restartTeam.match_Var.pitchHalf == Pitch_Half.UP) {
					tempVec2 = new Vector3(transform.position.x, 1f, transform.position.z+100);
					match_Var.lookAtVector = (tempVec2 - transform.position).normalized;
				} else {
					tempVec2 = new Vector3(transform.position.x, 1f, transform.position.z-100);
					match_Var.lookAtVector = (tempVec2 - transform.position).normalized;
				}
				
				if(match_Var.lookAtVector != Vector3.zero) playerLookAtTemp = Quaternion.LookRotation(match_Var.lookAtVector);
			}
		}
		
		// Eases the body toward playerLookAtTemp at rotSpeed times deltaTime per frame.
		playerRotationTemp = Quaternion.Slerp(playerRotation.transform.rotation, playerLookAtTemp, match_Var.rotSpeed*Time.deltaTime);
    	playerRotation.transform.rotation = playerRotationTemp;
			
		// Both one-frame flags are cleared after the speed logic used them.
		match_Var.wonTurnover = false;
		match_Var.justGotPossession = false;
    	
    	debug();
    	
    	// While the match clock runs, each frame's position and body rotation are added to the
    	// replay track for this player's index.
    	if(Soccer.matchCurrent.match_timer > 0f) {
	    	if(team == Soccer.teamPlayer) {
			    Replay_Player_Data replayData = new Replay_Player_Data();
			    replayData.timestamp = Soccer.matchCurrent.match_timer;
			    replayData.pos = transform.position;
			    replayData.rot = playerRotation.transform.eulerAngles;
			    MP_Manager.Replay_TeamPlayer[match_Var.index].data.Add(replayData);
		    } else if(team == Soccer.teamOpponent) {
			    Replay_Player_Data replayData = new Replay_Player_Data();
			    replayData.timestamp = Soccer.matchCurrent.match_timer;
			    replayData.pos = transform.position;
			    replayData.rot = playerRotation.transform.eulerAngles;
			    MP_Manager.Replay_TeamOpponent[match_Var.index].data.Add(replayData);
		    }
		}
		
		// On the server the pose is copied to the network proxy, which clients ease toward in
		// Update's MP_JOIN branch.
		if(Soccer.isServer && team.match_Var.MPObjects[match_Var.index] != null) {
			team.match_Var.MPObjects[match_Var.index].transform.position = transform.position;
			team.match_Var.MPObjects[match_Var.index].transform.rotation = playerRotation.transform.rotation;
		}
	}
	
	public void checkOnside() {
		// The flag clears first, so every early return below leaves the player onside.
		match_Var.isOffside = false;

		// The human team is never offside when the opponents have one or no players on the pitch.
		if(team == Soccer.teamPlayer && Soccer.teamOpponent.NumberOnPitchPlayers() <= 1) {
			return;
		}
		
		if(Soccer.matchCurrent != null) {
			if(Soccer.matchCurrent.playerInPossession == this) {
				return;
			}
			
			if(Soccer.matchCurrent.playersPrevPossession.Count > 0 && this == Soccer.matchCurrent.playersPrevPossession[0]) {
				return;
			}
			
			// Defenders are onside while an opponent holds the ball.
			if(team != Soccer.matchCurrent.teamInPossession && Soccer.matchCurrent.playerInPossession != null) {
				return;
			}
			
			if(Soccer.matchCurrent.deadBall == DeadBall.THROW_IN) {
				return;
			}
			
			// A player in its own half is onside: z at or below 0 for UP teams, at or above 0 for
			// DOWN.
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				if(transform.position.z <= 0) return;
			}
			
			if(team.match_Var.pitchHalf == Pitch_Half.DOWN) {
				if(transform.position.z >= 0) return;
			}	
			
			// A player level with or behind the ball is onside.
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				if(Soccer.ball.getPos().z >= transform.position.z) return;
			}
			
			if(team.match_Var.pitchHalf == Pitch_Half.DOWN) {
				if(Soccer.ball.getPos().z <= transform.position.z) return;
			}

			// With the ball in flight from its team, a player who was not beyond the defending
			// last man when the ball was kicked stays onside.
			if(team == Soccer.matchCurrent.teamInPossession && Soccer.matchCurrent.playerInPossession == null) {
				if(team.match_Var.pitchHalf == Pitch_Half.UP && match_Var.pos_ball_kicked.z <= Soccer.teamOpponent.match_Var.lastManPosition_BallKicked) return;
				if(team.match_Var.pitchHalf == Pitch_Half.DOWN && match_Var.pos_ball_kicked.z >= Soccer.teamOpponent.match_Var.lastManPosition_BallKicked) return;
			}
		}
		
		if(team == Soccer.teamPlayer) {
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer && team.match_Var.pitchHalf == Pitch_Half.UP && Soccer.matchCurrent.playerInPossession != null) {
				// Behind the carrier means onside.
				if(Soccer.matchCurrent.playerInPossession.transform.position.z > transform.position.z) {
					match_Var.isOffside = false;
					return;
				}
			}
			
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer && team.match_Var.pitchHalf == Pitch_Half.DOWN && Soccer.matchCurrent.playerInPossession != null) {
				if(Soccer.matchCurrent.playerInPossession.transform.position.z < transform.position.z) {
					match_Var.isOffside = false;
					return;
				}
			}

			// After a forward kick, a player beyond both the last-man line snapshotted at the kick
			// and the current line is offside, provided the snapshot line was further forward.
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer && team.match_Var.pitchHalf == Pitch_Half.UP && match_Var.pos_ball_kicked.z > Soccer.ballPos_init.z) {
				if(transform.position.z > Soccer.teamOpponent.match_Var.lastManPosition_BallKicked && Soccer.teamOpponent.match_Var.lastManPosition_BallKicked > Soccer.teamOpponent.match_Var.lastManPosition) {
					if(transform.position.z > Soccer.teamOpponent.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
				}
			}
			
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer && team.match_Var.pitchHalf == Pitch_Half.DOWN && match_Var.pos_ball_kicked.z < Soccer.ballPos_init.z) {
				if(transform.position.z < Soccer.teamOpponent.match_Var.lastManPosition_BallKicked && Soccer.teamOpponent.match_Var.lastManPosition_BallKicked < Soccer.teamOpponent.match_Var.lastManPosition) {
					if(transform.position.z < Soccer.teamOpponent.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
				}
			}
			
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				// Final rule: beyond the opponents' current last man is offside. An UP player at z
				// 31 against a last man at 30 is flagged.
				if(transform.position.z > Soccer.teamOpponent.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
			}
			
			if(team.match_Var.pitchHalf == Pitch_Half.DOWN) {
				if(transform.position.z < Soccer.teamOpponent.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
			} 
		} else {
			// The other side uses the same rules, measured against Soccer.teamPlayer's last-man
			// lines.
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamOpponent && team.match_Var.pitchHalf == Pitch_Half.UP && Soccer.matchCurrent.playerInPossession != null) {
				if(Soccer.matchCurrent.playerInPossession.transform.position.z > transform.position.z) {
					match_Var.isOffside = false;
					return;
				}
			}
			
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamOpponent && team.match_Var.pitchHalf == Pitch_Half.DOWN && Soccer.matchCurrent.playerInPossession != null) {
				if(Soccer.matchCurrent.playerInPossession.transform.position.z < transform.position.z) {
					match_Var.isOffside = false;
					return;
				}
			}
			
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamOpponent && team.match_Var.pitchHalf == Pitch_Half.UP && match_Var.pos_ball_kicked.z > Soccer.ballPos_init.z) {
				if(transform.position.z > Soccer.teamPlayer.match_Var.lastManPosition_BallKicked && Soccer.teamPlayer.match_Var.lastManPosition_BallKicked > Soccer.teamPlayer.match_Var.lastManPosition) {
					if(transform.position.z > Soccer.teamPlayer.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
				}
			}
			
			if(Soccer.matchCurrent.teamInPossession == Soccer.teamOpponent && team.match_Var.pitchHalf == Pitch_Half.DOWN && match_Var.pos_ball_kicked.z < Soccer.ballPos_init.z) {
				if(transform.position.z < Soccer.teamPlayer.match_Var.lastManPosition_BallKicked && Soccer.teamPlayer.match_Var.lastManPosition_BallKicked < Soccer.teamPlayer.match_Var.lastManPosition) {
					if(transform.position.z < Soccer.teamPlayer.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
				}
			}
			
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				if(transform.position.z > Soccer.teamPlayer.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
			}
			
			if(team.match_Var.pitchHalf == Pitch_Half.DOWN) {
				if(transform.position.z < Soccer.teamPlayer.match_Var.lastManPosition) { match_Var.isOffside = true; return; }
			} 
		}
	}
	
	public float kickTimerAI() {
		// Returns an absolute fixedTime deadline for AI kick decisions, drawn from the league's
		// range. The human team, and leagues other than 1 to 5, get 0, meaning the next check is
		// due at once.
		float kickTimer = 0f;
		
		if(team != Soccer.teamPlayer) {
			if(Soccer.currentLeague.league <= 1) {
				kickTimer = Time.fixedTime + Random.Range(Game.game.gameSettings.AI_KickTimer_League01_min, Game.game.gameSettings.AI_KickTimer_League01_max);
			} else if(Soccer.currentLeague.league == 2) {
				kickTimer = Time.fixedTime + Random.Range(Game.game.gameSettings.AI_KickTimer_League02_min, Game.game.gameSettings.AI_KickTimer_League02_max);
			} else if(Soccer.currentLeague.league == 3) {
				kickTimer = Time.fixedTime + Random.Range(Game.game.gameSettings.AI_KickTimer_League03_min, Game.game.gameSettings.AI_KickTimer_League03_max);
			} else if(Soccer.currentLeague.league == 4) {
				kickTimer = Time.fixedTime + Random.Range(Game.game.gameSettings.AI_KickTimer_League04_min, Game.game.gameSettings.AI_KickTimer_League04_max);
			} else if(Soccer.currentLeague.league == 5) {
				kickTimer = Time.fixedTime + Random.Range(Game.game.gameSettings.AI_KickTimer_League05_min, Game.game.gameSettings.AI_KickTimer_League05_max);
			}
		}
		
		return kickTimer;
	}
	
	public bool rollCompare(Attribute attribute, int compare, float modifier = 1f, Player leagueModifer = null, int addToRange = 0, int addModifier = 0) {
		// Attribute contest. A skewed roll of this player's capped attribute, times modifier plus
		// flat bonuses, must reach a skewed roll of compare. Both values are capped at 30 plus
		// addToRange.
		int attributeTempValue = getAttribute(attribute) + addToRange;
		int abilityTempValue = 0;			
		int moraleTempValue = 0;
		int moraleMemberTempValue = 0;
		int moraleTempValue_Highest = 0;
		int attributeTempMaxValue = 30 + addToRange;
		int random_01 = 0;
		
		int tempLeague = 0;
		
		// An attribute of 35 with addToRange 0 is capped to 30, and so is a compare value of 40.
		if(attributeTempValue > attributeTempMaxValue) {
			attributeTempValue = attributeTempMaxValue;
		}
		
		int teamAttributeTempMaxValue = attributeTempMaxValue;
		int random_02 = 0;
		
		compare += addToRange;
		
		if(compare > teamAttributeTempMaxValue) {
			compare = teamAttributeTempMaxValue;
		}
		
		if(match_Var.member_MatchOnly != null) {
			float memberBonus = match_Var.member_MatchOnly.getAbilityBonusHighest(this);

			// The ability bonus is a truncated share of the attribute, at least plus or minus 1
			// whenever the bonus is non-zero. An attribute of 20 with a 0.03 bonus gives 0.6,
			// which becomes 1.
			abilityTempValue = (int) (attributeTempValue*memberBonus);
			
			if(abilityTempValue == 0 && memberBonus > 0) {
				abilityTempValue = 1;
			} else if(abilityTempValue == 0 && memberBonus < 0) {
				abilityTempValue = -1;
			}
		}
		
		if(team.match_Var.abilityMorale != null) {
			float moraleBonus = team.match_Var.abilityMorale.bonus;
			
			moraleTempValue = (int) (attributeTempValue*moraleBonus);
			
			if(moraleTempValue == 0 && moraleBonus > 0) {
				moraleTempValue = 1;
			} else if(moraleTempValue == 0 && moraleBonus < 0){
				moraleTempValue = -1;
			}
		}
		
		if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.abilityMorale != null) {
			float moraleMemberBonus = match_Var.member_MatchOnly.match_Var.abilityMorale.bonus;
			
			moraleMemberTempValue = (int) (attributeTempValue*moraleMemberBonus);
			
			if(moraleMemberTempValue == 0 && moraleMemberBonus > 0) {
				moraleMemberTempValue = 1;
			} else if(moraleMemberTempValue == 0 && moraleMemberBonus < 0){
				moraleMemberTempValue = -1;
			}
		}
		
		// Only the larger of team and member morale counts; they are not summed.
		if(moraleMemberTempValue > moraleTempValue) moraleTempValue_Highest = moraleMemberTempValue;
		else moraleTempValue_Highest = moraleTempValue;
		
		// Outside server mode, league help from the save's league is added when the passed player
		// is on the human team and subtracted otherwise.
		if(leagueModifer != null && !Soccer.isServer) {
			tempLeague = Soccer.saveData.league;
			
			if(leagueModifer.team == Soccer.teamPlayer) {
				if(tempLeague <= 1) {
					addModifier += Game.game.gameSettings.PlayerHelpAddModfier_League01;
				} else if(tempLeague == 2) {
					addModifier += Game.game.gameSettings.PlayerHelpAddModfier_League02;
				} else if(tempLeague == 3) {
					addModifier += Game.game.gameSettings.PlayerHelpAddModfier_League03;
				} else if(tempLeague == 4) {
					addModifier += Game.game.gameSettings.PlayerHelpAddModfier_League04;
				} else if(tempLeague >= 5) {
					addModifier += Game.game.gameSettings.PlayerHelpAddModfier_League05;
				}
			} else {
				if(tempLeague <= 1) {
					addModifier -= Game.game.gameSettings.PlayerHelpAddModfier_League01;
				} else if(tempLeague == 2) {
					addModifier -= Game.game.gameSettings.PlayerHelpAddModfier_League02;
				} else if(tempLeague == 3) {
					addModifier -= Game.game.gameSettings.PlayerHelpAddModfier_League03;
				} else if(tempLeague == 4) {
					addModifier -= Game.game.gameSettings.PlayerHelpAddModfier_League04;
				} else if(tempLeague >= 5) {
					addModifier -= Game.game.gameSettings.PlayerHelpAddModfier_League05;
				}
			}
		}
		
		// The modifier scales only the random part; the flat bonuses are added after scaling, and
		// the sum is truncated to int.
		random_01 = (int)(Game_GlobalFunc.RandomSkew(0, attributeTempValue, attributeTempValue) * modifier + addModifier + abilityTempValue + moraleTempValue_Highest);
		random_02 = Game_GlobalFunc.RandomSkew(0, compare, compare);
		
		// Negative results are floored at 0, and ties favour this player because the test is
		// greater-than-or-equal.
		if(random_01 < 0) {
			random_01 = 0;
		}
		
		if(random_02 < 0) {
			random_02 = 0;
		}

		if(random_01 >= random_02) {
			Debug_Log.Out("Player.rollCompare: TRUE, attribute = " + attribute + ", name = " + name + ", tempRandom_01 = " + random_01 + "(is greater?), tempRandom_02 = " + random_02 + ", tempAttribute = " + attributeTempValue + ", compare = " + compare + ", modifier = " + modifier + ", add = " + addToRange + ", addModifier = " + addModifier + ", tempBonus = " + abilityTempValue + ", tempMoraleBonus = " + moraleTempValue_Highest, 1, gameObject);
			return true;
		} else {
			Debug_Log.Out("Player.rollCompare: FALSE, attribute = " + attribute + ", name = " + name + ", tempRandom_01 = " + random_01 + "(is greater?), tempRandom_02 = " + random_02 + ", tempAttribute = " + attributeTempValue + ", compare = " + compare + ", modifier = " + modifier + ", add = " + addToRange + ", addModifier = " + addModifier + ", tempBonus = " + abilityTempValue, 1, gameObject);
			return false;
		}
	}
	
	public float rollAttributeRange(Attribute attribute, float min = 0, float max = 30, Player leagueModifer = null) {
		// Returns a float between min and max from a skewed roll of the attribute, after adding
		// the ability bonus and league help to the attribute itself.
		int attributeTempValue = getAttribute(attribute);
		int abilityTempValue = 0;			
		int moraleTempValue = 0;
		int moraleMemberTempValue = 0;
		int moraleTempValue_Highest = 0;
		int attributeTempMaxValue = 30;
		float tempValue = 0f;
		int tempLeague = 0;
		
		if(match_Var.member_MatchOnly != null) {
			float memberBonus = match_Var.member_MatchOnly.getAbilityBonusHighest(this);

			abilityTempValue = (int) (attributeTempValue*memberBonus);
			
			if(abilityTempValue == 0 && memberBonus > 0) {
				abilityTempValue = 1;
			} else if(abilityTempValue == 0 && memberBonus < 0) {
				abilityTempValue = -1;
			}
			
			// Unlike rollCompare, the ability bonus is added into the attribute itself.
			attributeTempValue += abilityTempValue;
		}
		
		if(team.match_Var.abilityMorale != null) {
			float moraleBonus = team.match_Var.abilityMorale.bonus;
			
			moraleTempValue = (int) (attributeTempValue*moraleBonus);
			
			if(moraleTempValue == 0 && moraleBonus > 0) {
				moraleTempValue = 1;
			} else if(moraleTempValue == 0 && moraleBonus < 0){
				moraleTempValue = -1;
			}
		}
		
		if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.abilityMorale != null) {
			float moraleMemberBonus = match_Var.member_MatchOnly.match_Var.abilityMorale.bonus;
			
			moraleMemberTempValue = (int) (attributeTempValue*moraleMemberBonus);
			
			if(moraleMemberTempValue == 0 && moraleMemberBonus > 0) {
				moraleMemberTempValue = 1;
			} else if(moraleMemberTempValue == 0 && moraleMemberBonus < 0){
				moraleMemberTempValue = -1;
			}
		}
		
		if(moraleMemberTempValue > moraleTempValue) moraleTempValue_Highest = moraleMemberTempValue;
		else moraleTempValue_Highest = moraleTempValue;
		
		// League help here moves the attribute directly rather than a flat roll bonus.
		if(leagueModifer != null && !Soccer.isServer) {
			tempLeague = Soccer.saveData.league;
			
			if(leagueModifer.team == Soccer.teamPlayer) {
				if(tempLeague <= 1) {
					attributeTempValue += Game.game.gameSettings.PlayerHelpAddModfier_League01;
				} else if(tempLeague == 2) {
					attributeTempValue += Game.game.gameSettings.PlayerHelpAddModfier_League02;
				} else if(tempLeague == 3) {
					attributeTempValue += Game.game.gameSettings.PlayerHelpAddModfier_League03;
				} else if(tempLeague == 4) {
					attributeTempValue += Game.game.gameSettings.PlayerHelpAddModfier_League04;
				} else if(tempLeague >= 5) {
					attributeTempValue += Game.game.gameSettings.PlayerHelpAddModfier_League05;
				}
			} else {
				if(tempLeague <= 1) {
					attributeTempValue -= Game.game.gameSettings.PlayerHelpAddModfier_League01;
				} else if(tempLeague == 2) {
					attributeTempValue -= Game.game.gameSettings.PlayerHelpAddModfier_League02;
				} else if(tempLeague == 3) {
					attributeTempValue -= Game.game.gameSettings.PlayerHelpAddModfier_League03;
				} else if(tempLeague == 4) {
					attributeTempValue -= Game.game.gameSettings.PlayerHelpAddModfier_League04;
				} else if(tempLeague >= 5) {
					attributeTempValue -= Game.game.gameSettings.PlayerHelpAddModfier_League05;
				}
			}
		}

		// The attribute is floored at 1, so the skew always has a positive centre.
		if(attributeTempValue < 1) attributeTempValue = 1;
		
		// An attribute above 30 stretches the scale, and a default max of 30 follows it, so an
		// attribute of 34 with defaults can return up to 34.
		if(attributeTempValue > attributeTempMaxValue && attributeTempValue > 30) {
			attributeTempMaxValue = attributeTempValue;
			
			if(max == 30) max = attributeTempValue;
		}
		
		tempValue = Game_GlobalFunc.RandomSkew(0, attributeTempMaxValue, attributeTempValue);
		// Linear map from the roll to the range. With min 2.5, max 10, scale 30 and a roll of 15,
		// the result is 2.5 + 0.25 × 15 = 6.25.
		tempValue = min + ((max-min)/attributeTempMaxValue)*tempValue;
		
		return tempValue;
	}
	
	public bool testGKDiveShot() {
		// Dive success is a GOALKEEPING roll against the opposing team's quality with
		// GKDiveModifier added; an AI keeper in practice loses 15.
		int tempModifier = 0;
		
		tempModifier = Game.game.gameSettings.GKDiveModifier;
		
		if(team != Soccer.teamPlayer && Soccer.State == Game_State.PRACTICE) {
			tempModifier -= 15;
		}
		
		if(rollCompare(Attribute.GOALKEEPING, team.getOpposingTeam().quality, Game.game.gameSettings.SaveModifier, this, 0, tempModifier)) {
			return true;
		}

		return false;
	}
	
	public bool testGKSaveShot(int GoalsAheadModifier_03 = 0, int GoalsAheadModifier_02 = 0, int GoalsAheadModifier_01 = 0, int GoalsAheadModifier_00 = 0, float longShotModifer = 0f) {
		int tempModifier = 0;
		
		if(team != Soccer.teamPlayer && Soccer.State == Game_State.PRACTICE) {
			tempModifier -= 20;
			Debug_Log.Out("Player.testGKSaveShot: AI practice keeper, tempModifier = " + tempModifier, 3);
		}
		
		// The modifier follows the keeper's team's goal difference: 3 or more ahead, 2, 1, then
		// level or behind, taking the four arguments in that order.
		if(Soccer.matchCurrent.GetGoalDifference(team) >= 3) {
			tempModifier = GoalsAheadModifier_03;
		} else if(Soccer.matchCurrent.GetGoalDifference(team) == 2) {
			tempModifier = GoalsAheadModifier_02;
		} else if(Soccer.matchCurrent.GetGoalDifference(team) == 1) {
			tempModifier = GoalsAheadModifier_01;
		} else if(Soccer.matchCurrent.GetGoalDifference(team) <= 0) {
			tempModifier = GoalsAheadModifier_00;
		}
		Debug_Log.Out("Player.testGKSaveShot: goal difference, tempModifier = " + tempModifier, 2);
		
		// increase chance of scoring if the shooter has no opposition in immediate vicinity
		if(Soccer.matchCurrent != null && Soccer.matchCurrent.type != Match_Type.PRACTICE_UNOPPOSED && Soccer.ballDistance < 15f) {
			if(Soccer.matchCurrent.playersPrevPossession[0] != null && Soccer.matchCurrent.playersPrevPossession[0].match_Var.distanceClosestOpponent >= 7.5f) {
				tempModifier -= 4;
			} else if(Soccer.matchCurrent.playersPrevPossession[0] != null && Soccer.matchCurrent.playersPrevPossession[0].match_Var.distanceClosestOpponent >= 5f) {
				tempModifier -= 2;
			} else if(Soccer.matchCurrent.playersPrevPossession[0] != null && Soccer.matchCurrent.playersPrevPossession[0].match_Var.distanceClosestOpponent >= 3f) {
				tempModifier -= 1;
			}
		}
		Debug_Log.Out("Player.testGKSaveShot: shooter in the open, tempModifier = " + tempModifier, 2);
		
		// modify AI chance of scoring
		if(team == Soccer.teamPlayer) {	
			// A keeper on the human team loses ScoreAIModifier more.
			tempModifier -= Game.game.gameSettings.ScoreAIModifier;
			Debug_Log.Out("Player.testGKSaveShot: AI increased chance of scoring, tempModifier = " + tempModifier, 2);
		}
		
		if(Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly != null && Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus > 0) {
			longShotModifer += Soccer.matchCurrent.playersPrevPossession[0].match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus;
			Debug_Log.Out("Player.testGKSaveShot: Receiver special ability increased chance of scoring, longShotModifer = " + longShotModifer, 2);
		}

		// The keeper must beat the shooter's SHOOTING times 1 plus longShotModifer. A shooting of
		// 20 with 0.2 gives a compare of 24.
		if(rollCompare(Attribute.GOALKEEPING, (int)(Soccer.matchCurrent.playersPrevPossession[0].getAttribute(Attribute.SHOOTING)*(1f+longShotModifer)), Game.game.gameSettings.SaveModifier, this, 0, tempModifier)) {
			return true;
		}
			   
		return false;
	}
	
	public void showPlayer(bool active) {
		// With draw quality above 0, showing a player means only the scheme mesh is visible;
		// hiding turns every renderer off.
		if(active == true && Soccer.saveSettings.setting_DrawQuality > 0) {
			useSchemeMesh();
		} else {
			foreach(Renderer r in allRenderers) {
				if(r.enabled == true) r.enabled = false;
			}
		}
	}

	public void useSchemeMesh() {
		// Only renderers named "Mesh" or parented to "Mesh" stay on; every other renderer in
		// allRenderers is turned off.
		foreach(Renderer r in allRenderers) {
			if(r.gameObject.transform.name == "Mesh") {
				if(r.enabled == false) r.enabled = true;	
			} else if(r.gameObject.transform.parent.name == "Mesh") {
				if(r.enabled == false) r.enabled = true;  // players lines
			} else {
				if(r.enabled == true) r.enabled = false;
			}
		}
	}

	public void stopDrawPlayerMesh(bool hide) {
		// At draw quality 0 or below, renderers are hidden when asked. At higher quality, unhiding
		// reapplies the scheme mesh while the pointer is visible.
		foreach(Renderer r in allRenderers) {
			if(r.GetType() == typeof(TrailRenderer)) {
				break;
			}
			
			if(r.GetType() == typeof(SpriteRenderer)) {
				if(r.enabled == false) r.enabled = true;
			} else if(Soccer.saveSettings.setting_DrawQuality <= 0) {
				if(hide && r.enabled == true) r.enabled = false;
			} else {
				if(!hide && pointer.enabled == true) useSchemeMesh();
			}
		}
	}
	
	public void resetColor() {
		// Priority chain: debug tints first, then the keeper colour, then the team colour. Each
		// write happens only when the cached colour differs; the colour-blind variants are written
		// on every call.
		if(Game_GlobalVar.debug && match_Var.isOffside) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorDisabled)) {
				mesh.material.color = Game_GlobalVar.ColorDisabled;
				
				colorPlayer = Game_GlobalVar.ColorDisabled;
			}
		} else if(Game_GlobalVar.debug && Soccer.isServer == false && Soccer.matchCurrent != null && Soccer.matchCurrent.playerControl_Client != null && Soccer.matchCurrent.playerControl_Client == this) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorQuality_04)) {
				mesh.material.color = Game_GlobalVar.ColorQuality_04;
				
				colorPlayer = Game_GlobalVar.ColorQuality_04;
			}
		} else if(Game_GlobalVar.debug && match_Var.inPositionModifier == 0.9f) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorPlayerDebug)) {
				mesh.material.color = Game_GlobalVar.ColorPlayerDebug;
				
				colorPlayer = Game_GlobalVar.ColorPlayerDebug;
			}
		} else if(Game_GlobalVar.debug && match_Var.inPositionModifier == 0.5f) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorBronze)) {
				mesh.material.color = Game_GlobalVar.ColorBronze;
				
				colorPlayer = Game_GlobalVar.ColorBronze;
			}
		} else if(Game_GlobalVar.debug && match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.underSpecialAffectingAllAttributes) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorQuality_06)) {
				mesh.material.color = Game_GlobalVar.ColorQuality_06;
				
				colorPlayer = Game_GlobalVar.ColorQuality_06;
			}
		} else if(Game_GlobalVar.debug && match_Var.opponentIntimidation > 0f) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorBlack)) {
				mesh.material.color = Game_GlobalVar.ColorBlack;
				
				colorPlayer = Game_GlobalVar.ColorBlack;
			}
		} else if(Game_GlobalVar.debug && match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus > 0) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorQuality_06)) {
				mesh.material.color = Game_GlobalVar.ColorQuality_06;
				
				colorPlayer = Game_GlobalVar.ColorQuality_06;
			}
		} else if(Game_GlobalVar.debug && team.match_Var.allPlayersInOwnHalf && match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.haveAbility(Special.PARK_THE_BUS)) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorQuality_06)) {
				mesh.material.color = Game_GlobalVar.ColorQuality_06;
				
				colorPlayer = Game_GlobalVar.ColorQuality_06;
			}
		} else if(match_Var.pitchPosition.lengthways == Pitch_Length.GK) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorGK)) {
				mesh.material.color = Game_GlobalVar.ColorGK;
				
				colorPlayer = Game_GlobalVar.ColorGK;
			}
			
			Color tempCol;
			if(team == Soccer.teamPlayer) {
				tempCol = Game_GlobalVar.ColorPlayer;
			} else {
				tempCol = Game_GlobalVar.ColorPlayerOpponent;
			}

			if(!Game_GlobalFunc.ColorsAreSame(colorPointer, tempCol, false)) {
				pointer.color = tempCol;
				
				colorPointer = tempCol;
			}
		} else if(team == Soccer.teamPlayer) {
			if(Soccer.saveSettings.setting_AltPlayerColors) {
				mesh.material.color = Game_GlobalVar.ColorPlayer_ColorBlind;
			
				colorPlayer = Game_GlobalVar.ColorPlayer_ColorBlind;
			} else if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorPlayer)) {
				mesh.material.color = Game_GlobalVar.ColorPlayer;
		
				colorPlayer = Game_GlobalVar.ColorPlayer;
			} 
			
			if(!Game_GlobalFunc.ColorsAreSame(colorPointer, Game_GlobalVar.ColorPlayer, false)) {
				Color tempCol = Game_GlobalVar.ColorPlayer;
				pointer.color = tempCol;

				colorPointer = tempCol;
			}
		} else {  // Team.OPPONENT
			if(Soccer.saveSettings.setting_AltPlayerColors) {
				mesh.material.color = Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
			
				colorPlayer = Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
			} else if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorPlayerOpponent)) {
				mesh.material.color = Game_GlobalVar.ColorPlayerOpponent;
		
				colorPlayer = Game_GlobalVar.ColorPlayerOpponent;
			}
			
			if(!Game_GlobalFunc.ColorsAreSame(colorPointer, Game_GlobalVar.ColorPlayerOpponent, false)) {
				Color tempCol = Game_GlobalVar.ColorPlayerOpponent;
				pointer.color = tempCol;

				colorPointer = tempCol;
			}
		}
	}
	
	public void resetColor_MPClient() {
		// Client-side colouring: debug highlights for pass candidates and the controlled player,
		// then index 0 gets the keeper colour, then team colours.
		if(Game_GlobalVar.debug && Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null && Soccer.matchCurrent.playerInPossession.match_Var.teammates_PassGood.Contains(this)) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorHighlight)) {
				mesh.material.color = Game_GlobalVar.ColorHighlight;
		
				colorPlayer = Game_GlobalVar.ColorHighlight;
			}
		} else if(Game_GlobalVar.debug && Soccer.matchCurrent != null && Soccer.matchCurrent.playerControl != null && Soccer.matchCurrent.playerControl == this) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorPlayerDebug)) {
				mesh.material.color = Game_GlobalVar.ColorPlayerDebug;
				colorPlayer = Game_GlobalVar.ColorPlayerDebug;
			}
		} else if(match_Var.index == 0) {
			if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorGK)) {
				mesh.material.color = Game_GlobalVar.ColorGK;
		
				colorPlayer = Game_GlobalVar.ColorGK;
			}
		} else if(team == Soccer.teamPlayer) {
			if(Soccer.saveSettings.setting_AltPlayerColors) {
				mesh.material.color = Game_GlobalVar.ColorPlayer_ColorBlind;
			
				colorPlayer = Game_GlobalVar.ColorPlayer_ColorBlind;
			} else if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorPlayer)) {
				mesh.material.color = Game_GlobalVar.ColorPlayer;
		
				colorPlayer = Game_GlobalVar.ColorPlayer;
			} 
			
			if(!Game_GlobalFunc.ColorsAreSame(colorPointer, Game_GlobalVar.ColorPlayer, false)) {
				Color tempCol = Game_GlobalVar.ColorPlayer;
				pointer.color = tempCol;

				colorPointer = tempCol;
			}
		} else if(team == Soccer.teamOpponent) {
			if(Soccer.saveSettings.setting_AltPlayerColors) {
				mesh.material.color = Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
			
				colorPlayer = Game_GlobalVar.ColorPlayerOpponent_ColorBlind;
			} else if(!Game_GlobalFunc.ColorsAreSame(colorPlayer, Game_GlobalVar.ColorPlayerOpponent)) {
				mesh.material.color = Game_GlobalVar.ColorPlayerOpponent;
		
				colorPlayer = Game_GlobalVar.ColorPlayerOpponent;
			}
			
			if(!Game_GlobalFunc.ColorsAreSame(colorPointer, Game_GlobalVar.ColorPlayerOpponent, false)) {
				Color tempCol = Game_GlobalVar.ColorPlayerOpponent;
				pointer.color = tempCol;

				colorPointer = tempCol;
			}
		}
	}
	
	public void updateFire() {
		// Fire plays while team morale or the member's own morale is ON_FIRE. Clear before Stop
		// removes particles already emitted.
		if(team.match_Var.abilityMorale != null && team.match_Var.abilityMorale.ability == Special.ON_FIRE) {
			if(!particle_fire.isPlaying) {
				particle_fire_renderer.enabled = true;
				particle_fire.Play();
			}
		} else if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.abilityMorale != null && match_Var.member_MatchOnly.match_Var.abilityMorale.ability == Special.ON_FIRE) {
			if(!particle_fire.isPlaying) {
				particle_fire_renderer.enabled = true;
				particle_fire.Play();
			}
		} else {
			if(particle_fire.isPlaying) {
				particle_fire_renderer.enabled = false;
				particle_fire.Clear();
				particle_fire.Stop();
			}
		}
	}
	
	public void debug() {
		// In player-debug mode, the dashed line runs from the player to pos_move and the text
		// shows the movement vector and velocity.
		if(Game_GlobalVar.debug && Game_GlobalVar.playerDebug) {
			if(!match_Var.line.isActiveAndEnabled) match_Var.line.gameObject.SetActive(true);
			
			match_Var.line.linePointA = transform.position;
			match_Var.line.linePointB = match_Var.pos_move;
		} else {
			if(match_Var.line.isActiveAndEnabled) match_Var.line.gameObject.SetActive(false);
		}
		
		if(Game_GlobalVar.debug && Game_GlobalVar.playerDebug) {
			playerText.transform.position = transform.position;

			if(match_Var.member_MatchOnly != null) {
				if(!playerText.Debug.gameObject.activeSelf) playerText.Debug.gameObject.SetActive(true);
				playerText.Debug.text = "move vector = " + match_Var.movementVector.ToString() + ", vel = " + match_Var.velocity;
			} else {	
				if(!playerText.Debug.gameObject.activeSelf) playerText.Debug.gameObject.SetActive(true);
				playerText.Debug.text = "move vector = " + match_Var.movementVector.ToString() + ", vel = " + match_Var.velocity;
			}
		} else {
			// Leaving debug mode hides all four text parts, the name included; Update shows the
			// name again for the carrier.
			if(playerText.Debug.gameObject.activeSelf) {
				playerText.Number.gameObject.SetActive(false);
                playerText.Name.gameObject.SetActive(false);
                playerText.Pos.gameObject.SetActive(false);
				playerText.Debug.gameObject.SetActive(false);
			}
		}
	}
	
	// checks nums of players closest to ball, i.e. 1st, 2nd, 3rd, possibly need to transfer to be a player vs team stat
	public bool checkByDistance(int num)
	{
		// True if this player is among the first num on-pitch entries of playersByDistance. Each
		// off-pitch entry widens the window by one: with num 2 and index 0 off the pitch, indices
		// 1 and 2 are checked. If widening reaches Length-1, the result is false.
		bool returnBool = false;

		for(int i = 0; i < num; i++) {
			Player tempPlayer = team.match_Var.playersByDistance[i];
			
			if(tempPlayer != null) {
				if(!tempPlayer.match_Var.onPitch) {
					if(num < team.match_Var.playersByDistance.Length-1) {
						num++;
					} else {
						return false;
					}
				} else if(this == team.match_Var.playersByDistance[i]) {
					return true;
				}
			}
		}
		
		return returnBool;
	}
	
	public bool checkByFurthestForward(int num) {
		// Same windowed check over playersByFurthestForward, returning false at once when num is
		// not below the list count.
		bool returnBool = false;
		
		if(num >= team.match_Var.playersByFurthestForward.Count) return false;
		
		for(int i = 0; i < num; i++) {
			Player tempPlayer = team.match_Var.playersByFurthestForward[i];
			
			if(!tempPlayer.match_Var.onPitch) {
				if(num < team.match_Var.playersByFurthestForward.Count-1) {
					num++;
				} else {
					return false;
				}
			} else if(this == team.match_Var.playersByFurthestForward[i]) {
				return true;
			}
		}
		
		return returnBool;
	}

	public bool checkByFurthestBack(int num) {
		// Walks playersByFurthestForward from its last entry backwards to find the rearmost
		// players.
		bool returnBool = false;
		
		if(num >= team.match_Var.playersByFurthestForward.Count) return false;
		
		for(int i = team.match_Var.playersByFurthestForward.Count-1; i >= team.match_Var.playersByFurthestForward.Count-num; i--) {
			Player tempPlayer = team.match_Var.playersByFurthestForward[i];
			
			if(!tempPlayer.match_Var.onPitch) {
				if(num < team.match_Var.playersByFurthestForward.Count-1) {
					num++;
				} else {
					return false;
				}
			} else if(this == team.match_Var.playersByFurthestForward[i]) {
				return true;
			}
		}
		
		return returnBool;
	}
	
	public int getAttribute(Attribute attribute) {
		// Without a squad member, every attribute is the team quality, raised by team morale and
		// floored. With a member, the matching stat is used, and an unlisted attribute gives 0.
		int returnInt = 0;
		
		if(match_Var.member_MatchOnly == null) {
			if(team.match_Var.abilityMorale != null) {
				returnInt = Mathf.FloorToInt(team.quality * (1f + team.match_Var.abilityMorale.bonus));
			} else {
				returnInt = team.quality;
			}
		} else {
			if(attribute == Attribute.GOALKEEPING) {
				returnInt = match_Var.member_MatchOnly.goalkeeping;
			} else if(attribute == Attribute.TACKLING) {
				returnInt = match_Var.member_MatchOnly.tackling;
			} else if(attribute == Attribute.PASSING) {
				returnInt = match_Var.member_MatchOnly.passing;
			} else if(attribute == Attribute.SHOOTING) {
				returnInt = match_Var.member_MatchOnly.shooting;
			} else if(attribute == Attribute.STRENGTH) {
				returnInt = match_Var.member_MatchOnly.strength;
			} else if(attribute == Attribute.DRIBBLING) {
				returnInt = match_Var.member_MatchOnly.dribbling;
			} else if(attribute == Attribute.SKILL) {
				returnInt = match_Var.member_MatchOnly.skill;
			} else if(attribute == Attribute.SPEED) {
				returnInt = match_Var.member_MatchOnly.speed;
			}
		}
		
		// The out-of-position scale truncates with a floor of 1: 17 × 0.9 gives 15.
		if(match_Var.inPositionModifier != 1) {
			returnInt = (int)(returnInt * match_Var.inPositionModifier);
			
			if(returnInt < 1) returnInt = 1;
		}
		
		return returnInt;
	}
	
	public float getInPositionModifier() {
		// 1 for a player with no member or in its primary position, 0.9 for a secondary position,
		// 0.5 otherwise.
		float returnFloat = 0.5f;
		
		if(match_Var.member_MatchOnly == null) {
			returnFloat = 1f;
		} else if(isMemberPositionEqualsPlayerPosition(match_Var.member_MatchOnly.position_primary)) {
			returnFloat = 1.0f;
		} else if(match_Var.member_MatchOnly.positions_secondary != null && match_Var.member_MatchOnly.positions_secondary.Count > 0) {
			for(int i = 0; i < match_Var.member_MatchOnly.positions_secondary.Count; i++) {
				if(isMemberPositionEqualsPlayerPosition(match_Var.member_MatchOnly.positions_secondary[i])) {
					returnFloat = 0.9f;
					break;
				}
			}
		}
		
		return returnFloat;
	}
	
	public bool isMemberPositionEqualsPlayerPosition (Football.Position memberPosition) {
		// Maps a member position onto a line and lane. NONE never matches, and a centre forward
		// matches any lane in the forward line.
		if(memberPosition == Football.Position.NONE) {
			return false;
		} else if(memberPosition == Football.Position.GK && match_Var.pitchPosition.lengthways == Pitch_Length.GK) {
			return true;
		} else if(memberPosition == Football.Position.LB && match_Var.pitchPosition.lengthways == Pitch_Length.D && match_Var.pitchPosition.across == Pitch_Across.L) {
			return true;
		} else if(memberPosition == Football.Position.LWB && match_Var.pitchPosition.lengthways == Pitch_Length.DM && match_Var.pitchPosition.across == Pitch_Across.L) {
			return true;
		} else if(memberPosition == Football.Position.CB && match_Var.pitchPosition.lengthways == Pitch_Length.D && (match_Var.pitchPosition.across == Pitch_Across.CL || match_Var.pitchPosition.across == Pitch_Across.CC || match_Var.pitchPosition.across == Pitch_Across.CR)) {
			return true;
		} else if(memberPosition == Football.Position.RB && match_Var.pitchPosition.lengthways == Pitch_Length.D && match_Var.pitchPosition.across == Pitch_Across.R) {
			return true;
		} else if(memberPosition == Football.Position.RWB && match_Var.pitchPosition.lengthways == Pitch_Length.DM && match_Var.pitchPosition.across == Pitch_Across.R) {
			return true;
		} else if(memberPosition == Football.Position.LM && match_Var.pitchPosition.lengthways == Pitch_Length.M && match_Var.pitchPosition.across == Pitch_Across.L) {
			return true;
		} else if(memberPosition == Football.Position.RM && match_Var.pitchPosition.lengthways == Pitch_Length.M && match_Var.pitchPosition.across == Pitch_Across.R) {
			return true;
		} else if(memberPosition == Football.Position.DM && match_Var.pitchPosition.lengthways == Pitch_Length.DM && (match_Var.pitchPosition.across == Pitch_Across.CL || match_Var.pitchPosition.across == Pitch_Across.CC || match_Var.pitchPosition.across == Pitch_Across.CR)) {
			return true;
		} else if(memberPosition == Football.Position.CM && match_Var.pitchPosition.lengthways == Pitch_Length.M && (match_Var.pitchPosition.across == Pitch_Across.CL || match_Var.pitchPosition.across == Pitch_Across.CC || match_Var.pitchPosition.across == Pitch_Across.CR)) {
			return true;
		} else if(memberPosition == Football.Position.AM && match_Var.pitchPosition.lengthways == Pitch_Length.AM && (match_Var.pitchPosition.across == Pitch_Across.CL || match_Var.pitchPosition.across == Pitch_Across.CC || match_Var.pitchPosition.across == Pitch_Across.CR)) {
			return true;
		} else if(memberPosition == Football.Position.LW && match_Var.pitchPosition.lengthways == Pitch_Length.AM && match_Var.pitchPosition.across == Pitch_Across.L) {
			return true;
		} else if(memberPosition == Football.Position.RW && match_Var.pitchPosition.lengthways == Pitch_Length.AM && match_Var.pitchPosition.across == Pitch_Across.R) {
			return true;
		} else if(memberPosition == Football.Position.CF && match_Var.pitchPosition.lengthways == Pitch_Length.F && (match_Var.pitchPosition.across == Pitch_Across.L || match_Var.pitchPosition.across == Pitch_Across.CL || match_Var.pitchPosition.across == Pitch_Across.CC || match_Var.pitchPosition.across == Pitch_Across.CR || match_Var.pitchPosition.across == Pitch_Across.R)) {
			return true;
		}

		Debug_Log.Out("Player.isMemberPositionEqualsPlayerPosition: out of position! player = " + name + ", position = " + memberPosition.ToString(), 3, null, Debug_Log_Color.ORANGE);
		return false;
	}
	
	public void add_MatchRating(Match_Rating rating, Vector3 pos = default(Vector3)) {
		int bonus = 0;
		// Ratings apply only to on-pitch players. Each scoring case bumps a team total, adds a
		// bonus and shows a score message before the member is rated.
		if(match_Var.onPitch) {
			bool oppositeDirection = true;

			// A body yaw in the range 90 to 270 degrees counts as facing the opposite way for the
			// message layout.
			if(playerRotation.transform.eulerAngles.y >= 90 && playerRotation.transform.eulerAngles.y < 270) {
				oppositeDirection = true;
			} else if(playerRotation.transform.eulerAngles.y >= -270 && playerRotation.transform.eulerAngles.y < -90) {
				oppositeDirection = true;
			} else {
				oppositeDirection = false;
			}

			bool posRight = false;

			// A pos equal to Vector3.zero counts as not given, so the side comes from the player's
			// own x.
			if(pos != default(Vector3)) {
				if(pos.x >= 0f) {
					posRight = true;
				} else {
					posRight = false;
				}
			} else {
				if(transform.position.x >= 0f) {
					posRight = true;
				} else {
					posRight = false;
				}
			}
			
			switch(rating) {
				case Match_Rating.NONE:
					break;
				case Match_Rating.PASS:
                    team.match_Var.passTotal++;
					// The combo counts up before the bonus, so a third consecutive pass scores
					// bonus_pass × 3.
					team.match_Var.passCombo++;
					string messageText = Strings.getString("S_Message_Pass") + "   x" + team.match_Var.passCombo;
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_pass * team.match_Var.passCombo, "S_Message_Pass");
					GUI_Manager.addScoreMessage(messageText, bonus, pos, team, oppositeDirection, posRight);
					break;
				case Match_Rating.THROUGH_BALL:
					team.match_Var.throughBallTotal++;
					string messageText_3 = Strings.getString("S_Message_ThroughBall");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_throughBall, "S_Message_ThroughBall");   // one - two bonus for through ball
					GUI_Manager.addScoreMessage(messageText_3, bonus, pos, team, oppositeDirection, posRight);
					break;
				case Match_Rating.MIS_PASS:
					team.match_Var.MisPassTotal++;
					string messageText2 = Strings.getString("S_Message_MisPass");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_misPass, "S_Message_MisPass");
					GUI_Manager.addScoreMessage(messageText2, bonus, pos, team, oppositeDirection, posRight);
					break;
				case Match_Rating.TACKLE:
					team.match_Var.tackleTotal++;
					string messageText5 = Strings.getString("S_Message_Tackle");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_tackle, "S_Message_Tackle");
					GUI_Manager.addScoreMessage(messageText5, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.TACKLE_MISSED:
					team.match_Var.tackleMissedTotal++;
					string messageText6 = Strings.getString("S_Message_Missed");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_tackleMissed, "S_Message_Missed");
					GUI_Manager.addScoreMessage(messageText6, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				// A SHOT changes no team totals; it still reaches the member rating below.
				case Match_Rating.SHOT:
					break;
				case Match_Rating.GOAL:
					team.match_Var.goalTotal++;
					string messageText7 = Strings.getString("S_Message_Goal");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_goal, "S_Message_Goal");
					GUI_Manager.addScoreMessage(messageText7, bonus, Vector3.zero, team, oppositeDirection, posRight);
					
					// Goal achievements compare team.team values and apply only to the human side
					// in a live match.
					if(team.team == Soccer.teamPlayer.team && Soccer.State == Game_State.IN_PROGRESS) {
						if(team.match_Var.passCombo >= 5) Achievement_Manager.CompleteAchievement(AchievementID.JUST_LIKE_BRAZIL, false, false);
						if(match_Var.distanceClosestOpponent >= 5f) Achievement_Manager.CompleteAchievement(AchievementID.IN_THE_OPEN, false, false);
						if(Ball.curl_bend_force >= 8f) Achievement_Manager.CompleteAchievement(AchievementID.BEND_IT_LIKE_BECKS, false, false);
						Debug_Log.Out("Achievement_Manager.add_MatchRating: Ball.curl_bend_force = " + Ball.curl_bend_force, 3);
					}
					break;
				case Match_Rating.ASSIST:
					break;
				case Match_Rating.SAVE:
					team.match_Var.saveTotal++;
					string messageText8 = Strings.getString("S_Message_Save");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_save, "S_Message_Save");
					GUI_Manager.addScoreMessage(messageText8, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.GOAL_CONCEDED:
					// Only a goalkeeper records a conceded goal.
					if(match_Var.pitchPosition.lengthways == Pitch_Length.GK) {
						team.match_Var.goalConcededTotal++;
						string messageText9 = Strings.getString("S_Message_Conceded");
						bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_goalConceded, "S_Message_Conceded");
						GUI_Manager.addScoreMessage(messageText9, bonus, Vector3.zero, team, oppositeDirection, posRight);
					}
					break;
				case Match_Rating.LOST_POSSESSION:
					// Losing possession resets the pass combo.
					team.match_Var.passCombo = 0;
					team.match_Var.lostPossessionTotal++;
					string messageText10 = Strings.getString("S_Message_Possession");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_lostPossession, "S_Message_Possession");
					GUI_Manager.addScoreMessage(messageText10, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.TACKLE_AVOIDED:
					team.match_Var.tackleAvoidedTotal++;
					string messageText11 = Strings.getString("S_Message_Tackle") + " " + Strings.getString("S_Message_Avoided");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_tackleAvoided, "S_Message_Avoided");
					GUI_Manager.addScoreMessage(messageText11, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.DRIBBLE:
					team.match_Var.dribbleTotal++;
					string messageText12 = Strings.getString("S_Message_Dribble");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_dribble, "S_Message_Dribble");
					GUI_Manager.addScoreMessage(messageText12, bonus, transform.position, team, oppositeDirection, posRight);
					
					if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
						Achievement_Manager.updateAchievementCounter(AchievementID.DRIBBLER);
					}
					break;
				case Match_Rating.LOST_CONTROL:
					team.match_Var.lostControlTotal++;
					string messageText14 = Strings.getString("S_Message_ControlBad");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_lostControl, "S_Message_ControlBad");
					GUI_Manager.addScoreMessage(messageText14, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.MIS_CONTROL:
					team.match_Var.misControlTotal++;
					string messageText15 = Strings.getString("S_Message_ControlBad");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_misControl, "S_Message_ControlBad");
					GUI_Manager.addScoreMessage(messageText15, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.SPEED:
					team.match_Var.speedTotal++;
					string messageText16 = Strings.getString("S_Message_Speed");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_speed, "S_Message_Speed");
					GUI_Manager.addScoreMessage(messageText16, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.LAZY:
					team.match_Var.lazyTotal++;
					string messageText17 = Strings.getString("S_Message_Lazy");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_lazy, "S_Message_Lazy");
					GUI_Manager.addScoreMessage(messageText17, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.LAZY_TOO_MUCH_SPRINT:
					team.match_Var.lazyTotal++;
					string messageText18 = Strings.getString("S_Message_Lazy");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_lazy, "S_Message_Lazy");
					GUI_Manager.addScoreMessage(messageText18, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.FOUL:
					break;
				case Match_Rating.CARD_YELLOW_FIRST:
					break;
				case Match_Rating.CARD_RED_SECOND_YELLOW:
					break;	
				case Match_Rating.CARD_RED_STRAIGHT:
					break;
				case Match_Rating.OWN_GOAL:
					team.match_Var.goalOwnTotal++;
					string messageText24 = Strings.getString("S_Message_OwnGoal");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_goalOwn, "S_Message_OwnGoal");
					GUI_Manager.addScoreMessage(messageText24, bonus, transform.position, team, oppositeDirection, posRight);
					break;
				case Match_Rating.CLEAN_SHEET:
					team.match_Var.cleanSheetTotal++;
					string messageText25 = Strings.getString("S_Message_CleanSheet");
					bonus = team.AddMatchBonus(Game.game.gameSettings.bonus_cleanSheet, "S_Message_CleanSheet");
					GUI_Manager.addScoreMessage(messageText25, bonus, transform.position, team, oppositeDirection, posRight);
					break;
			}
			
			add_MatchRatingMember(rating);
			
			// Any positive bonus during a live match triggers the BigTime ability check.
			if(bonus > 0 && Soccer.State == Game_State.IN_PROGRESS) {
				Abilities_Manager.checkBigTime(this);
			}
		}
	}
	
	public static void add_MatchRatingGroup(Match_Rating rating, bool GK = false, bool DEF = false, bool MID = false, bool ATK = false) {
		// Rates every human-team player whose line is enabled; DM, M and AM all count as midfield.
		if(Soccer.teamPlayer.match_Var.players.Length > 0) {
			for(int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++) {
				Player tempPlayer = Soccer.teamPlayer.match_Var.players[i];
				
				if(tempPlayer.match_Var.pitchPosition.lengthways == Pitch_Length.GK && GK) {
					tempPlayer.add_MatchRating(rating);
				} else if(tempPlayer.match_Var.pitchPosition.lengthways == Pitch_Length.D && DEF) {
					tempPlayer.add_MatchRating(rating);
				} else if(tempPlayer.match_Var.pitchPosition.lengthways == Pitch_Length.DM && MID) {
					tempPlayer.add_MatchRating(rating);
				} else if(tempPlayer.match_Var.pitchPosition.lengthways == Pitch_Length.M && MID) {
					tempPlayer.add_MatchRating(rating);
				} else if(tempPlayer.match_Var.pitchPosition.lengthways == Pitch_Length.AM && MID) {
					tempPlayer.add_MatchRating(rating);
				} else if(tempPlayer.match_Var.pitchPosition.lengthways == Pitch_Length.F && ATK) {
					tempPlayer.add_MatchRating(rating);
				}
			}
		}
	}
		
	public void add_MatchRatingMember (Match_Rating rating) {
		// Forwards the rating to the squad member when one exists.
		if(match_Var.member_MatchOnly != null) {
			match_Var.member_MatchOnly.add_MatchRating(rating);
		}
	}
				
	public void doSprint (bool playerInitiated = false) {
		// Sprints need a live ball and an expired sprint_Timer. Each attempt forces a speed
		// re-roll and blocks another sprint for 0.5 seconds.
		if(Soccer.matchCurrent.ballInPlay && Time.fixedTime >= match_Var.sprint_Timer) {
			int modifier = 0;
			float speedModifier = Game.game.gameSettings.SprintModifier;
			
            match_Var.speedCheck_Timer = 0; // allow for speed boost
			match_Var.sprint_Timer = Time.fixedTime + 0.5f;

			// A player-initiated sprint is logged. The log length sets the modifier: 1 gives +3, 2
			// gives +1, 3 gives -1, 4 gives -3 with 75% strength, 5 or more gives minus the count
			// with half strength. A sixth sprint therefore rolls at -6 with half SprintModifier.
			if(playerInitiated == true) {
				Soccer.Sprints_Timer_LastSprint = Soccer.Sprints_Timer;
				Soccer.Sprints_Player.Add(Soccer.Sprints_Timer);

				if(Soccer.Sprints_Player.Count <= 1) {
					modifier = modifier + 3;
				} else if(Soccer.Sprints_Player.Count == 2) {
					modifier++;
				} else if(Soccer.Sprints_Player.Count == 3) {
					modifier--;
				} else if(Soccer.Sprints_Player.Count == 4) {
					modifier = modifier - 3;
					speedModifier *= 0.75f;
				} else if(Soccer.Sprints_Player.Count >= 5) {
					modifier = modifier - Soccer.Sprints_Player.Count;
					speedModifier = speedModifier * 0.5f;
				}
			}

			// A player on the wing gets +5 to the sprint roll.
			if(isOnWing()) modifier = modifier + 5;
			
			// During the sprint tutorial step a sprint always succeeds, at 1.4 times the success
			// modifier.
			if(Tutorial_Manager.tutorial_testControlsWhilstPaused && Tutorial_Manager.tap_sprint.state == g_TutorialState.IN_PROGRESS) {
				match_Var.controlSpeedModifier = Game.game.gameSettings.SprintModifier_Success * 1.4f;
				add_MatchRating(Match_Rating.SPEED);
				trail_sprint_on = true;
			} else if(Game_GlobalFunc.RandomRollAbility(this, Special.LAZY)) {
				match_Var.controlSpeedModifier = Game.game.gameSettings.SprintModifier_Fail;
				add_MatchRating(Match_Rating.LAZY);
			} else if(rollCompare(Attribute.SPEED, team.getOpposingTeam().quality, speedModifier, this, 0, modifier)) {
				match_Var.controlSpeedModifier = Game.game.gameSettings.SprintModifier_Success;
				add_MatchRating(Match_Rating.SPEED);
				trail_sprint_on = true;
				if(team == Soccer.teamPlayer && Soccer.State == Game_State.IN_PROGRESS) {
					Achievement_Manager.updateAchievementCounter(AchievementID.SPEED);
				}
			} else if(match_Var.member_MatchOnly != null) {
				int random_01 = (int) match_Var.member_MatchOnly.potential + modifier;
				int random_02 = Game_GlobalFunc.RandomSkew(0, (int)match_Var.member_MatchOnly.potential, team.getOpposingTeam().quality);
				
				// From the fourth sprint on (modifier below -2), the opposing roll is multiplied
				// by 1.5.
				if(modifier < -2) {
					random_02 = (int) (random_02 * 1.5f);
				}
				
				if(random_01 <= random_02) {
					match_Var.controlSpeedModifier = Game.game.gameSettings.SprintModifier_Fail;
					
					if(Soccer.Sprints_Player.Count >= 5) {
						add_MatchRating(Match_Rating.LAZY_TOO_MUCH_SPRINT);
					} else {
						add_MatchRating(Match_Rating.LAZY);
					}
                }
            }
        }
	}
	
	public void doSlideTackle (Vector3 slideDirection, float slideModifier = 1f) {
		// Ignored while a slide is under way. The input's x and y become world x and z, and a
		// speed re-roll with SlideTackleModifier is forced.
		if(match_Var.slide == false) {
           	match_Var.speedCheck_Timer = 0;
			match_Var.controlSpeedModifier = Game.game.gameSettings.SlideTackleModifier;
			slideDirection.Normalize();
           	match_Var.slide_direction = new Vector3(slideDirection.x, 0, slideDirection.y);
	   		// The slide moves until stop_Timer_start, 0.15 × slideModifier from now. The player
	   		// then stands until the end time 1 to 2 seconds away, and Update's slide-tackle test
	   		// applies from the start of the slide until that end time.
	   		match_Var.stop_Timer_start = Time.fixedTime + 0.15f * slideModifier;
  		 	match_Var.stop_Timer_end = Time.fixedTime + Random.Range(1f,2f);
        	match_Var.slide = true;
			AudioManager.playSound(AudioManager.soundFX_slide);
 		}
	}
	
	public void AI_getTeammatePassTo(float modifier = 1f, bool onlyPlayersAhead = false) {
		// Debug mode always picks a good target and skips the roll.
		if(Game_GlobalVar.debug && Game_GlobalVar.testAIPassing) {
			if(match_Var.teammates_PassGood.Count > 0) {
				Soccer.teammateToPassTo = match_Var.teammates_PassGood[Game_GlobalFunc.RandomSkew(0,match_Var.teammates_PassGood.Count-1, 0, "Pass To")];  // pass to a random player
				Debug_Log.Out ("Player.AI_getTeammatePassTo: debug GOOD pass to = " + Soccer.teammateToPassTo.match_Var.ID + ", pass = " + getAttribute(Attribute.PASSING) + ", aheadOfBall = " + Soccer.teammateToPassTo.match_Var.aheadOfBall + ", distance = " + Soccer.teammateToPassTo.match_Var.distanceFromBall + ", angle = " + Soccer.teammateToPassTo.match_Var.angleFromBall, 1, gameObject);
			} else {
				Debug_Log.Out ("Player.AI_getTeammatePassTo: no one available for debug GOOD pass", 1, gameObject);
			}
			
			return;
		}

		// A carrier slowed to look for a pass gets a 1.5 times better roll.
		if(match_Var.velocity_unmodified <= match_Var.velocity_lookingForPass) modifier *= 1.5f;
		
		// The PASSING roll is against 75% of the opposing quality truncated, so quality 20 gives
		// 15. Failing picks from the bad list, passing from the good list.
		if(!rollCompare(Attribute.PASSING, (int)(0.75f*team.getOpposingTeam().quality), modifier, this)) {
			if(match_Var.teammates_PassBad.Count > 0 && onlyPlayersAhead == true) {
				// Teammates behind the ball are removed when only forward passes are wanted; the
				// loop runs backwards so RemoveAt does not skip entries.
				for(int i = match_Var.teammates_PassBad.Count-1; i >= 0; i--) {
					if(match_Var.teammates_PassBad[i].match_Var.aheadOfBall < 0) {
						match_Var.teammates_PassBad.RemoveAt(i);
					}
				}
			}
			
			if(match_Var.teammates_PassBad.Count > 0) {
				// The bad pick uses a Gaussian index. With no candidates, teammateToPassTo keeps
				// its previous value.
				Soccer.teammateToPassTo = match_Var.teammates_PassBad[Game_GlobalFunc.RandomGaussian(0,match_Var.teammates_PassBad.Count-1, "Pass To")];
				Debug_Log.Out ("Player.AI_getTeammatePassTo: BAD pass to = " + Soccer.teammateToPassTo.match_Var.ID + ", pass = " + getAttribute(Attribute.PASSING) + ", aheadOfBall = " + Soccer.teammateToPassTo.match_Var.aheadOfBall + ", distance = " + Soccer.teammateToPassTo.match_Var.distanceFromBall + ", angle = " + Soccer.teammateToPassTo.match_Var.angleFromBall, 1, gameObject);
			} else {
				Debug_Log.Out ("Player.AI_getTeammatePassTo: no one available for BAD pass", 1, gameObject);
			}
		} else {
			if(match_Var.teammates_PassGood.Count > 0 && onlyPlayersAhead == true) {
				for(int i = match_Var.teammates_PassGood.Count-1; i >= 0; i--) {
					if(match_Var.teammates_PassGood[i].match_Var.aheadOfBall < 0) {
						match_Var.teammates_PassGood.RemoveAt(i);
					}
				}
			}
			
			if(match_Var.teammates_PassGood.Count > 0) {
				Soccer.teammateToPassTo = match_Var.teammates_PassGood[Game_GlobalFunc.RandomSkew(0,match_Var.teammates_PassGood.Count-1, 0, "Pass To")];
				Debug_Log.Out ("Player.passToTeammate: GOOD pass to = " + Soccer.teammateToPassTo.match_Var.ID + ", pass = " + getAttribute(Attribute.PASSING) + ", aheadOfBall = " + Soccer.teammateToPassTo.match_Var.aheadOfBall + ", distance = " + Soccer.teammateToPassTo.match_Var.distanceFromBall + ", angle = " + Soccer.teammateToPassTo.match_Var.angleFromBall, 1, gameObject);
			} else {
				Debug_Log.Out ("Player.passToTeammate: no one available for GOOD pass", 1, gameObject);
			}
		}
	}
	
	public void AI_getShootAt(int onTarget_Modifier = 0) {
		// Sets Soccer.kickAt to a point on or wide of the target goal.
		bool onTarget = false;
		
		// chance to shoot on target
		float l_accuracy = Soccer.saveSettings.setting_AI_ShootingAccuracy * Game.game.gameSettings.ShootAIModifier;

		if(match_Var.member_MatchOnly != null && match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus > 0f) {
			l_accuracy *= 1f + match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus;
		}

		if(Soccer.matchCurrent != null) {
			// On-target rolls get +15 when 3 or more behind, +10 at -2, +5 at -1 and +2 when
			// level, plus onTarget_Modifier. A team that is ahead gets no on-target roll.
			if(Soccer.matchCurrent.GetGoalDifference(team) <= -3 && rollCompare(Attribute.SHOOTING, team.getOpposingTeam().quality, l_accuracy, this, 0, 15 + onTarget_Modifier)) {
				onTarget = true;
			} else if(Soccer.matchCurrent.GetGoalDifference(team) == -2 && rollCompare(Attribute.SHOOTING, team.getOpposingTeam().quality, l_accuracy, this, 0, 10 + onTarget_Modifier)) {
				onTarget = true;
			} else if(Soccer.matchCurrent.GetGoalDifference(team) == -1 && rollCompare(Attribute.SHOOTING, team.getOpposingTeam().quality, l_accuracy, this, 0, 5 + onTarget_Modifier)) {
				onTarget = true;
			} else if(Soccer.matchCurrent.GetGoalDifference(team) <= 0 && rollCompare(Attribute.SHOOTING, team.getOpposingTeam().quality, l_accuracy, this, 0, 2 + onTarget_Modifier)) {
				onTarget = true;
			}
		}
		
		if(onTarget) {
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				// A float range scaled by 10 and divided by 10, so the aim falls between the
				// goal's left edge and 0.75 short of its right edge.
				Soccer.kickAt = new Vector3(Football.pitchGoalDown.x + (Random.Range(0, (Football.pitchGoalDown.width-0.75f)*10)/10), 1, Football.pitchGoalDown.y);
			} else {
				Soccer.kickAt = new Vector3(Football.pitchGoalUp.x + (Random.Range(0, (Football.pitchGoalDown.width-0.75f)*10)/10), 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height);
			}
			
			Soccer.analytics.shot_AI_onTarget++;
			Debug_Log.Out("Player.shoot: shooting on TARGET", 2, gameObject);
		} else {
			// Misses split evenly: 1 to 9 units left of the goal or right of it.
			int randomShot = Random.Range(0,100);
			
			if(randomShot < 50) {
				if(team.match_Var.pitchHalf == Pitch_Half.UP) {
					Soccer.kickAt = new Vector3(Football.pitchGoalDown.x - Random.Range(1,10), 1, Football.pitchGoalDown.y);
				} else {
					Soccer.kickAt = new Vector3(Football.pitchGoalUp.x - Random.Range(1,10), 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height);
				}
				
				Soccer.analytics.shot_AI_offTarget++;
				Debug_Log.Out("Player.shoot: shooting WIDE left", 2, gameObject);
			} else {
				if(team.match_Var.pitchHalf == Pitch_Half.UP) {
					Soccer.kickAt = new Vector3(Football.pitchGoalDown.x + Football.pitchGoalUp.width + Random.Range(1,10), 1, Football.pitchGoalDown.y);
				} else {
					Soccer.kickAt = new Vector3(Football.pitchGoalUp.x + Football.pitchGoalUp.width + Random.Range(1,10), 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height);
				}
				
				Soccer.analytics.shot_AI_offTarget++;
				Debug_Log.Out("Player.shoot: shooting WIDE right", 2, gameObject);
			}
		}
	}
	
	// technical AI 
	public void AI_getLongKickTowards(bool kickLong = true) {
		// Sets Soccer.kickLong and a long-kick target 20 along z from the target goal's y edge.
		// Values 0 to 39 go left of the goal by 1 to 19, 40 to 79 go right, and 80 to 99 fall
		// across its width.
		int randomShot = Random.Range(0,100);
		Soccer.kickLong = kickLong;
		
		if(randomShot < 40) {
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				Soccer.longKick = new Vector3(Football.pitchGoalDown.x - Random.Range(1,20), 1, Football.pitchGoalDown.y - 20);
			} else {
				Soccer.longKick = new Vector3(Football.pitchGoalUp.x - Random.Range(1,20), 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height + 20);
			}
			
			Debug_Log.Out("Player.longKick: long kick left", 2, gameObject);
		} else if(randomShot < 80) {
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				Soccer.longKick = new Vector3(Football.pitchGoalDown.x + Football.pitchGoalUp.width + Random.Range(1,20), 1, Football.pitchGoalDown.y - 20);
			} else {
				Soccer.longKick = new Vector3(Football.pitchGoalUp.x + Football.pitchGoalUp.width + Random.Range(1,20), 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height + 20);
			}
			
			Debug_Log.Out("Player.longKick: long kick right", 2, gameObject);
		} else if(randomShot >= 80) {
			if(team.match_Var.pitchHalf == Pitch_Half.UP) {
				Soccer.longKick = new Vector3(Football.pitchGoalDown.x + ((Random.Range(0,Football.pitchGoalDown.width*10))/10), 1, Football.pitchGoalDown.y - 20);
			} else {
				Soccer.longKick = new Vector3(Football.pitchGoalUp.x + ((Random.Range(0,Football.pitchGoalUp.width*10))/10), 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height + 20);
			}
			
			Debug_Log.Out("Player.longKick: long kick center", 2, gameObject);
		}
	}
	
	// main AI
	public void AI_getCross() {
		// The cross target is x from -5 to 4, at a z taken from pitchBounds.y shifted by 0 to 9.
		if(team.match_Var.pitchHalf == Pitch_Half.UP) {
			Soccer.longKick = new Vector3(Random.Range(0,10)-5, 1, -Football.pitchBounds.y - Random.Range(0,10));
		} else {
			Soccer.longKick = new Vector3(Random.Range(0,10)-5, 1, Football.pitchBounds.y + Random.Range(0,10));
		}
		
		Debug_Log.Out("Player.AI_getCross: cross ball into center", 2, gameObject);
	}
	
	public float getDistanceToGoal() {
		// Distance from the player to the centre of the goal its team attacks, at x 0 and height
		// 1.
		float distance = 0f;
		
		if(team.match_Var.pitchHalf == Pitch_Half.UP) {
			distance = Vector3.Distance(transform.position, new Vector3(0, 1, Football.pitchGoalDown.y));
		} else {
			distance = Vector3.Distance(transform.position, new Vector3(0, 1, Football.pitchGoalUp.y + Football.pitchGoalUp.height));
		}
		
		return distance;
	}
	
	public int getTeammatesAhead() {
		// Counts own-team players further forward than this one; off-pitch players and the player
		// itself are never counted.
		int returnInt = 0;
        
		if(team == Soccer.teamOpponent) {
			for(int i = 0; i < Soccer.teamOpponent.match_Var.players.Length; i++) {
				Player tempPlayer = Soccer.teamOpponent.match_Var.players[i];
				if(isPlayerBehind(tempPlayer)) returnInt++;
			}	
		} else {
			for(int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++) {
				Player tempPlayer = Soccer.teamPlayer.match_Var.players[i];
				if(isPlayerBehind(tempPlayer)) returnInt++;
			}
		}
		
		return returnInt;
	}
	
	public int getOpponentsAhead() {
		// Counts opposing on-pitch players further forward than this one, along this player's
		// attacking direction.
		int returnInt = 0;
		
		if(team == Soccer.teamPlayer) {
			for(int i = 0; i < Soccer.teamOpponent.match_Var.players.Length; i++) {
				Player tempPlayer = Soccer.teamOpponent.match_Var.players[i];
				if(isPlayerBehind(tempPlayer)) returnInt++;
			}	
		} else {
			for(int i = 0; i < Soccer.teamPlayer.match_Var.players.Length; i++) {
				Player tempPlayer = Soccer.teamPlayer.match_Var.players[i];
				if(isPlayerBehind(tempPlayer)) returnInt++;
			}
		}
		
		return returnInt;
	}
	
	public bool isPlayerBehind(Player compareWith) {
		// True when compareWith is on the pitch and further forward: greater z for UP, smaller z
		// for DOWN.
		if(team.match_Var.pitchHalf == Pitch_Half.UP) {
			if(compareWith.match_Var.onPitch) if(transform.position.z < compareWith.transform.position.z) return true;
		} else {
			if(compareWith.match_Var.onPitch) if(transform.position.z > compareWith.transform.position.z) return true;
		}
			
		return false;
	}
	
	public float getDistanceClosestOpponent() {
		// 0 serves as "no distance yet", so the nearest opponent wins and an empty roster returns
		// 0; off-pitch opponents are included.
		Team tempTeam;
		float tempFloat = 0f;
		float tempFloat_02 = 0f;
		
		if(team == Soccer.teamPlayer) {
			tempTeam = Soccer.teamOpponent;
		} else {
			tempTeam = Soccer.teamPlayer;
		}

		for(int i = 0; i < tempTeam.match_Var.players.Length; i++) {
			Player tempPlayer = tempTeam.match_Var.players[i];
			if(tempPlayer != this) {
				tempFloat_02 = Vector3.Distance(transform.position, tempPlayer.transform.position);
                
                if(tempFloat == 0f || tempFloat_02 < tempFloat) tempFloat = tempFloat_02;
			}
		}
            
        return tempFloat;
	}
	
	public float getDistanceClosestTeammate() {
		// Same nearest-distance scan over the player's own team, skipping itself.
		float tempFloat = 0f;
		float tempFloat_02 = 0f;

		for(int i = 0; i < team.match_Var.players.Length; i++) {
			Player tempPlayer = team.match_Var.players[i];
			if(tempPlayer != this) {
				tempFloat_02 = Vector3.Distance(transform.position, tempPlayer.transform.position);
                
                if(tempFloat == 0f || tempFloat_02 < tempFloat) tempFloat = tempFloat_02;
			}
		}
            
        return tempFloat;
	}

	public float getHighestIntimidationOpponent() {
        // Returns the highest INTIMIDATE bonus among opposing members within 5 units, or 0 when
        // none is close.
        Team tempTeam;
		float tempFloat = 0f;
		float tempFloat_02 = 0f;
		float tempFloat_03 = 0f;
		
		if(team == Soccer.teamPlayer) {
			tempTeam = Soccer.teamOpponent;
		} else {
			tempTeam = Soccer.teamPlayer;
		}

		for(int i = 0; i < tempTeam.match_Var.players.Length; i++) {
			Player tempPlayer = tempTeam.match_Var.players[i];
            
			if(tempPlayer != this && tempPlayer.match_Var.member_MatchOnly != null) {
				tempFloat_02 = tempPlayer.match_Var.member_MatchOnly.getAbilityBonus(Special.INTIMIDATE);
                
                if(tempFloat_02 > tempFloat) {
					tempFloat_03 = Vector3.Distance(transform.position, tempPlayer.transform.position);
					
					if(tempFloat_03 <= 5f) tempFloat = tempFloat_02;
				}
			}
		}
            
        return tempFloat;
	}
	
	public bool isOnWing() {
		// True only for left or right lane players within 10 of a side of pitchBounds.
		bool returnBool = false;
		
		if(match_Var.pitchPosition.across == Pitch_Across.L || match_Var.pitchPosition.across == Pitch_Across.R) {
			if(transform.position.x <= Football.pitchBounds.xMin + 10 || transform.position.x > Football.pitchBounds.xMax - 10) return true;
		}
		
		return returnBool;
	}

	public bool isTooWideToShoot() {
		// Too wide means within 2 of either end of pitchBounds, or within 15 of either side.
		bool returnBool = false;
		
		if(transform.position.z <= Football.pitchBounds.yMin + 2 || transform.position.z > Football.pitchBounds.yMax - 2) return true; // near to by lines
		if(transform.position.x <= Football.pitchBounds.xMin + 15 || transform.position.x > Football.pitchBounds.xMax - 15) return true; // near to touchlines
		
		return returnBool;
	}
	
	public bool isNearTouchline() {
		// Compares z with yMax - 5 for UP teams and with yMin + 5 for DOWN teams.
		bool returnBool = false;
		
		if(team.match_Var.pitchHalf == Pitch_Half.UP) {
			if(transform.position.z >= Football.pitchBounds.yMax - 5) return true;
		} 
		
		if(team.match_Var.pitchHalf == Pitch_Half.DOWN) {
			if(transform.position.z <= Football.pitchBounds.yMin + 5) return true;
		} 
		
		return returnBool;
	}

	public bool isInOwnGoalArea() {
		// Tests the player's x and z against its own goal-area rectangle.
		if(team.match_Var.pitchHalf == Pitch_Half.DOWN) {
			if(Football.pitchGoalAreaDown.Contains(new Vector2(transform.position.x, transform.position.z))) return true;
		} else if(team.match_Var.pitchHalf == Pitch_Half.UP) {
			if(Football.pitchGoalAreaUp.Contains(new Vector2(transform.position.x, transform.position.z))) return true;
		}

		return false;
	}
	
	public static void storeLastPlayerInPossession() {
		// Puts the current holder at the front of the possession history unless it is already
		// there; no holder means no change.
		if(Soccer.matchCurrent.playerInPossession != null) {
			if(Soccer.matchCurrent.playersPrevPossession.Count <= 0) {
				Soccer.matchCurrent.playersPrevPossession.Add(Soccer.matchCurrent.playerInPossession);
			} else if(Soccer.matchCurrent.playerInPossession != Soccer.matchCurrent.playersPrevPossession[0]) {
				Soccer.matchCurrent.playersPrevPossession.Insert(0, Soccer.matchCurrent.playerInPossession);
			}
		}
	}
    
	void OnGetPossession() {
		// When any player gains possession, every subscribed player's tackle cooldown is pushed
		// 0.25 seconds ahead.
		match_Var.tackle_Timer = Time.fixedTime + 0.25f;
    }
    
    void OnClearPossession() {
		// Clearing possession lifts this player's pickup lockout.
		match_Var.noPossession_Timer = 0;
    }
    
    void OnBallKicked() {
		// Records where this player stood and the opposing last-man line at the kick; checkOnside
		// compares against both snapshots.
		match_Var.pos_ball_kicked = transform.position;
        team.getOpposingTeam().match_Var.lastManPosition_BallKicked = team.getOpposingTeam().match_Var.lastManPosition;
        
        // Outfield players cannot pick up for at least 0.5 seconds after any kick; a longer
        // lockout is kept.
        if(match_Var.pitchPosition.lengthways != Pitch_Length.GK) {
            if(match_Var.noPossession_Timer < Time.fixedTime + 0.5f) match_Var.noPossession_Timer = Time.fixedTime + 0.5f;
        }
    }
}
