/*
 * Runs the game's one-time tutorial hints as a set of small state machines, one per hint object.
 * Start finds every Tutorial_Hand_Script in the scene or under GUI_Manager's tutorial screens,
 * stores each in a static field and in the tutorials list. The step methods are meant to be called
 * repeatedly, and each call acts on at most one branch of its step. A step moves from READY to
 * START when its conditions hold, waits for IN_PROGRESS, then closes on a gesture or a continue
 * press. Closing stores a done flag in Soccer.saveSettings and saves it, which keeps the step from
 * starting again. The static timer and flags, canAutoStart and isTutorialRunning are shared by all
 * steps, so only one hint starts while the others are idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static Football;

    /// <summary>
    /// Holds the hint hands as statics so other scripts can read their state, and drives each hint
    /// from one public method per step.
    /// </summary>
    public class Tutorial_Manager : MonoBehaviour
    {
        public Shape_Script Prefab_Shape_Marker;

        /// <summary>
        /// Canvas found by name in Start; null until Start has run.
        /// </summary>
        public static Canvas GUI_World              = null;
        /// <summary>
        /// Only compared and reset in this class. The kick hint needs 0.5 or more, and the sprint
        /// and tackle hints need 1.0 or more. Touches and finished steps set it back to 0, and a
        /// paused sprint step sets it to 3.0.
        /// </summary>
        public static float tutorial_timer          = 0;
        /// <summary>
        /// Static flag read by canAutoStart to allow a week-gated auto start; this class only ever
        /// clears it when a step closes. It is separate from Soccer.saveSettings.tutorial_start,
        /// which records that the first hint is done.
        /// </summary>
        public static bool tutorial_start           = false;
        /// <summary>
        /// When true, canAutoStart returns true whatever the week number or match message, as long
        /// as no step is running. reset sets it to true, and several closing branches set it back
        /// to false.
        /// </summary>
        public static bool tutorial_speed           = false;
        /// <summary>
        /// Set while the swipe, sprint, tackle or no-flick hint is on screen, and cleared when that
        /// step is paused or finished.
        /// </summary>
        public static bool tutorial_testControlsWhilstPaused = false;
        /// <summary>
        /// Player who held the ball when the kick or no-flick hint opened; the sprint hint sets it
        /// to null.
        /// </summary>
        public static Player tutorial_testControl_Player = null;

        /// <summary>
        /// Filled once in Start with all seventeen hands. isTutorialRunning scans only this list,
        /// so a hand missing from it would not block other steps.
        /// </summary>
        public List<Tutorial_Hand_Script> tutorials = new List<Tutorial_Hand_Script>();
        /// <summary>
        /// Each hand carries a state field that the step methods read and write. The statics are
        /// null until Start runs, so no step method may be called before that.
        /// </summary>
        public static Tutorial_Hand_Script start;
        public static Tutorial_Hand_Script swipe_kick;
        public static Tutorial_Hand_Script swipe_tackle;
        public static Tutorial_Hand_Script tap_sprint;
        public static Tutorial_Hand_Script help;
        public static Tutorial_Hand_Script practice;
        public static Tutorial_Hand_Script match;
        public static Tutorial_Hand_Script settings;
        public static Tutorial_Hand_Script tactics_formation;
        public static Tutorial_Hand_Script tactics_tactics;
        public static Tutorial_Hand_Script squad;
        public static Tutorial_Hand_Script squad_swap;
        public static Tutorial_Hand_Script transfers;
        public static Tutorial_Hand_Script transfers_stars;
        public static Tutorial_Hand_Script transfers_sort;
        public static Tutorial_Hand_Script controls;
        public static Tutorial_Hand_Script no_Flick;

        /// <summary>
        /// Static handle to the manager, set in Start. If several instances exist, the last one to
        /// run Start is the one kept.
        /// </summary>
        public static Tutorial_Manager tutorialScript = null;

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        void Start ()
        {
            // Set first so that other scripts can reach this instance through the static even if a
            // later lookup in this method throws.
            tutorialScript = this;

            // GameObject.Find returns only active objects. A missing or inactive object gives
            // null, and the GetComponent call then throws a NullReferenceException.
            GUI_World = GameObject.Find("GUI_World").GetComponent<Canvas>();

            // The start, kick, tackle, sprint and no-flick hands are found with GameObject.Find,
            // so they must be active when Start runs.
            start = GameObject.Find("Tutorial_Hand_Start").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(start);

            swipe_kick = GameObject.Find("Tutorial_Hand_SwipeKick").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(swipe_kick);

            swipe_tackle = GameObject.Find("Tutorial_Hand_SwipeTackle").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(swipe_tackle);

            tap_sprint = GameObject.Find("Tutorial_Hand_Tap").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(tap_sprint);

            // Transform.Find also searches inactive children, so these hands can sit under screens
            // that are hidden. GUI_Manager's screen fields must already be set when this runs.
            help = GUI_Manager.gui_Screen_Tutorial_Help.transform.Find("Tutorial_Hand_Help").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(help);

            practice = GUI_Manager.gui_Screen_Tutorial_Buttons.transform.Find("Tutorial_Hand_Practice").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(practice);

            match = GUI_Manager.gui_Screen_Tutorial_Buttons.transform.Find("Tutorial_Hand_Match").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(match);

            settings = GUI_Manager.gui_Screen_Tutorial_Buttons.transform.Find("Tutorial_Hand_Settings").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(settings);

            tactics_formation = GUI_Manager.gui_Screen_Tutorial_Tactics.transform.Find("Tutorial_Hand_Formation").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(tactics_formation);

            tactics_tactics = GUI_Manager.gui_Screen_Tutorial_Tactics.transform.Find("Tutorial_Hand_Tactics").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(tactics_tactics);

            squad = GUI_Manager.gui_Screen_Tutorial_Squad.transform.Find("Tutorial_Squad").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(squad);

            squad_swap = GUI_Manager.gui_Screen_Tutorial_Squad.transform.Find("Tutorial_Hand_SquadSwap").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(squad_swap);

            transfers = GUI_Manager.gui_Screen_Tutorial_Screens.transform.Find("Tutorial_Transfers").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(transfers);

            transfers_stars = GUI_Manager.gui_Screen_Tutorial_Screens.transform.Find("Tutorial_Transfers_Stars").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(transfers_stars);

            transfers_sort = GUI_Manager.gui_Screen_Tutorial_Screens.transform.Find("Tutorial_Transfers_Sort").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(transfers_sort);

            controls = GUI_Manager.gui_Screen_Tutorial_Screens.transform.Find("Tutorial_Controls").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(controls);

            // The order of the Add calls only affects which hand isTutorialRunning meets first;
            // all of them are scanned.
            no_Flick = GameObject.Find("Tutorial_Hand_NoFlick").GetComponent<Tutorial_Hand_Script>();
            tutorials.Add(no_Flick);
        }

        /// <summary>
        /// First hint. It only acts while Soccer.saveSettings.tutorial_start is false, and a swipe
        /// during IN_PROGRESS ends it for good.
        /// </summary>
        public void tutorial_Start()
        {
            if (!Soccer.saveSettings.tutorial_start)
            {
                // It only starts or resumes in unpaused practice. Any other state drops to the
                // branch that parks a running hint.
                if (Soccer.State == Game_State.PRACTICE && !Game_GlobalVar.gamePaused) {
                    // From READY it opens only when GUI_Manager.Message_Match_Move.OnExit()
                    // returns true.
                    if (start.state == g_TutorialState.READY && GUI_Manager.Message_Match_Move.OnExit()) {
                        start.gameObject.SetActive(true);
                        start.state = g_TutorialState.START;
                    } else if (start.state == g_TutorialState.PAUSED) {
                        start.gameObject.SetActive(true);
                        start.state = g_TutorialState.START;
                    } else if (start.state == g_TutorialState.IN_PROGRESS && Game_GlobalVar.gestureSwipe) {
                        start.state = g_TutorialState.FINISH;
                        Soccer.saveSettings.tutorial_start = true;
                        Soccer.saveSettings.Save(Save_Settings.path);
                    }
                }
                else if (start.state == g_TutorialState.IN_PROGRESS) {
                    // Leaving practice or pausing mid-hint parks the step as PAUSED. The branch
                    // above reopens it once practice runs unpaused again.
                    start.state = g_TutorialState.PAUSED;
                }
            }
        }

        /// <summary>
        /// Kick hint. It needs the first hint to be done, waits for a quiet 0.5 of tutorial_timer
        /// while the player's team has the ball, and closes on a swipe.
        /// </summary>
        public void tutorialAuto_Swipe()
        {
            if (!Soccer.saveSettings.tutorial_swipe_kick)
            {
                if (Soccer.State == Game_State.PRACTICE)
                {
                    // Any drag while READY restarts the wait, so the hint only appears after the
                    // player has not swiped for a while.
                    if (swipe_kick.state == g_TutorialState.READY && Game_Controls.TestMouseDrag()) {
                        tutorial_timer = 0.0F;
                    }
                    else if (swipe_kick.state == g_TutorialState.READY && Soccer.saveSettings.tutorial_start && !Game_GlobalVar.gamePaused && tutorial_timer >= 0.5F && Soccer.matchCurrent != null && Soccer.matchCurrent.teamInPossession != null && Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer && Soccer.matchCurrent.playerInPossession != null)
                    {
                        // For example, with the first hint saved, the game unpaused,
                        // tutorial_timer at 0.6, and a player of Soccer.teamPlayer holding the
                        // ball, every condition holds and the hint opens. The same state with the
                        // timer at 0.4, or with the other team on the ball, leaves it in READY.
                        swipe_kick.gameObject.SetActive(true);
                        swipe_kick.state = g_TutorialState.START;
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(true);
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_Text.text = Strings.getString("S_Tutorial_Swipe_Kick");
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText_Move.Move(true, 0.0F, 0.5F);
                        tutorial_testControlsWhilstPaused = true;
                        tutorial_testControl_Player = Soccer.matchCurrent.playerInPossession;
                    }
                    else if (swipe_kick.state == g_TutorialState.PAUSED)
                    {
                        // A paused hint returns to READY and clears the test-control fields. It
                        // must then meet the full start conditions again, including the timer.
                        tutorial_testControlsWhilstPaused = false;
                        tutorial_testControl_Player = null;
                        swipe_kick.state = g_TutorialState.READY;
                    }
                    else if (swipe_kick.state == g_TutorialState.IN_PROGRESS && !GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.isActiveAndEnabled)
                    {
                        // If the hint text is no longer active while IN_PROGRESS, the step counts
                        // as interrupted. This check comes before the gesture check, so a swipe in
                        // that same call is not counted as completion.
                        swipe_kick.state = g_TutorialState.PAUSED;
                    }
                    else if (swipe_kick.state == g_TutorialState.IN_PROGRESS && Game_GlobalVar.gestureSwipe)
                    {
                        // Completion hides the text, saves the flag that unlocks the sprint hint,
                        // and resets the shared timer and flags for the next step.
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                        swipe_kick.state = g_TutorialState.FINISH;
                        tutorial_timer = 0;
                        tutorial_start = false;
                        tutorial_speed = false;
                        Soccer.saveSettings.tutorial_swipe_kick = true;
                        Soccer.saveSettings.Save(Save_Settings.path);
                        tutorial_testControlsWhilstPaused = false;
                    }
                }
                else if (swipe_kick.state == g_TutorialState.IN_PROGRESS)
                {
                    // Outside practice, a running hint is parked and its text hidden. In practice,
                    // the PAUSED branch then sends it back to READY.
                    swipe_kick.state = g_TutorialState.PAUSED;
                    GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sprint hint. It needs the kick hint to be done and the ball carrier to be moving at half
        /// the top speed or more, and it closes on a tap.
        /// </summary>
        public void tutorialAuto_Sprint()
        {
            if (!Soccer.saveSettings.tutorial_tap_sprint)
            {
                if (Soccer.State == Game_State.PRACTICE)
                {
                    // A press, hold or drag all restart the wait, so the 1.0 threshold is only
                    // reached after a second without touch input.
                    if (tap_sprint.state == g_TutorialState.READY && (Game_Controls.TestMouseDown(string.Empty) || Game_Controls.TestMousePressed(string.Empty) || Game_Controls.TestMouseDrag())) {
                        tutorial_timer = 0.0F;
                    }
                    else if (tap_sprint.state == g_TutorialState.READY && 
                             Soccer.saveSettings.tutorial_swipe_kick && 
                             !Game_GlobalVar.gamePaused && 
                             tutorial_timer >= 1.0F && 
                             Soccer.matchCurrent != null && 
                             Soccer.matchCurrent.playerInPossession != null && 
                             Soccer.matchCurrent.playerInPossession.match_Var.velocity_unmodified >= Game.game.gameSettings.VelocityTop * 0.5F)
                    {
                        // For example, if Game.game.gameSettings.VelocityTop is 8, the player in
                        // possession needs velocity_unmodified of 4 or more. Unlike the kick hint,
                        // this check does not look at which team has the ball.
                        tap_sprint.gameObject.SetActive(true);
                        tap_sprint.state = g_TutorialState.START;
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(true);
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_Text.text = Strings.getString("S_Tutorial_Sprint");
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText_Move.Move(true, 0.0F, 0.5F);
                        tutorial_testControlsWhilstPaused = true;
                        tutorial_testControl_Player = null;
                    }
                    else if (tap_sprint.state == g_TutorialState.PAUSED)
                    {
                        // Clears the test-control fields before the step goes back to READY.
                        tutorial_testControlsWhilstPaused = false;
                        tutorial_testControl_Player = null;
                        tap_sprint.state = g_TutorialState.READY;
                        // Setting the timer to 3.0 puts it past the 1.0 threshold, so after a
                        // pause the hint can reopen at once unless a new touch resets the timer.
                        tutorial_timer = 3.0F; 
                    }
                    else if (tap_sprint.state == g_TutorialState.IN_PROGRESS && !GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.isActiveAndEnabled)
                    {
                        // Same interruption rule as the kick hint: hidden text while IN_PROGRESS
                        // means paused, and this is checked before the tap.
                        tap_sprint.state = g_TutorialState.PAUSED;
                    }
                    else if (tap_sprint.state == g_TutorialState.IN_PROGRESS && Game_GlobalVar.gestureTap)
                    {
                        // A tap ends the step. The saved tutorial_tap_sprint flag gates the
                        // tackle, practice and no-flick steps.
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                        tap_sprint.state = g_TutorialState.FINISH;
                        tutorial_timer = 0;
                        tutorial_start = false;
                        tutorial_speed = false;
                        Soccer.saveSettings.tutorial_tap_sprint = true;
                        Soccer.saveSettings.Save(Save_Settings.path);
                        tutorial_testControlsWhilstPaused = false;
                        Debug_Log.Out("Tutorial_Manager.tutorialAuto_Sprint: tap_sprint.state = " + tap_sprint.state, 3);
                    }
                }
                else if (tap_sprint.state == g_TutorialState.IN_PROGRESS)
                {
                    // Outside practice, a running sprint hint is parked and its text hidden.
                    tap_sprint.state = g_TutorialState.PAUSED;
                    GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Tackle hint. It needs the sprint hint to be done, an opposed practice, the other team on
        /// the ball and the controlled player close to the ball, and it closes on a swipe.
        /// </summary>
        public void tutorialAuto_Tackle()
        {
            if (!Soccer.saveSettings.tutorial_swipe_tackle)
            {
                if (Soccer.State == Game_State.PRACTICE)
                {
                    // The wait restarts on a drag only while the other team holds the ball. Drags
                    // during the player's own possession leave the timer running.
                    if (swipe_tackle.state == g_TutorialState.READY && Game_Controls.TestMouseDrag() && 
                        Soccer.matchCurrent != null && 
                        Soccer.matchCurrent.teamInPossession != null && 
                        Soccer.matchCurrent.teamInPossession != Soccer.teamPlayer && 
                        Soccer.matchCurrent.playerInPossession != null)
                    {
                        tutorial_timer = 0.0F;
                    }
                    else if (swipe_tackle.state == g_TutorialState.READY && 
                             Soccer.saveSettings.tutorial_tap_sprint && 
                             !Game_GlobalVar.gamePaused && 
                             Soccer.saveData.practiceType == Match_Type.PRACTICE_OPPOSED && 
                             tutorial_timer >= 1.0F && 
                             Soccer.matchCurrent != null && 
                             Soccer.matchCurrent.teamInPossession != null && 
                             Soccer.matchCurrent.teamInPossession != Soccer.teamPlayer && 
                             Soccer.matchCurrent.playerInPossession != null && 
                             Soccer.matchCurrent.playerControl != null && 
                             Soccer.matchCurrent.playerControl.match_Var.distanceFromBall <= 5.0F)
                    {
                        // For example, in Match_Type.PRACTICE_OPPOSED with the opponents on the
                        // ball and tutorial_timer at 1.2, a controlled player with a
                        // distanceFromBall of 4.5 gets the hint, while one at 6.0 does not. This
                        // branch does not set tutorial_testControl_Player.
                        swipe_tackle.gameObject.SetActive(true);
                        swipe_tackle.state = g_TutorialState.START;
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(true);
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_Text.text = Strings.getString("S_Tutorial_Swipe_Tackle");
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText_Move.Move(true, 0.0F, 0.5F);
                        tutorial_testControlsWhilstPaused = true;
                    }
                    else if (swipe_tackle.state == g_TutorialState.PAUSED)
                    {
                        // Clears the test-control fields before the step goes back to READY.
                        tutorial_testControlsWhilstPaused = false;
                        tutorial_testControl_Player = null;
                        swipe_tackle.state = g_TutorialState.READY;
                    }
                    else if (swipe_tackle.state == g_TutorialState.IN_PROGRESS && !GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.isActiveAndEnabled)
                    {
                        // Interruption rule as above; it is checked before the swipe gesture.
                        swipe_tackle.state = g_TutorialState.PAUSED;
                    }
                    else if (swipe_tackle.state == g_TutorialState.IN_PROGRESS && Game_GlobalVar.gestureSwipe)
                    {
                        // A swipe ends the step and saves tutorial_swipe_tackle. No other step in
                        // this class waits on that flag.
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                        swipe_tackle.state = g_TutorialState.FINISH;
                        tutorial_timer = 0;
                        tutorial_start = false;
                        tutorial_speed = false;
                        Soccer.saveSettings.tutorial_swipe_tackle = true;
                        Soccer.saveSettings.Save(Save_Settings.path);
                        tutorial_testControlsWhilstPaused = false;
                    }
                }
                else if (swipe_tackle.state == g_TutorialState.IN_PROGRESS)
                {
                    // Outside practice, a running tackle hint is parked and its text hidden.
                    swipe_tackle.state = g_TutorialState.PAUSED;
                    GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Points the player to the practice chooser. The step is gated on the sprint hint being
        /// saved and on canAutoStart with week 0, and it closes on a continue press.
        /// </summary>
        public void tutorialAuto_Practice()
        {
            // canAutoStart(0) makes the week check pass for any week number of 0 or more. The real
            // gate is the static tutorial_start or tutorial_speed flag, together with no other
            // step running.
            if (!Soccer.saveSettings.tutorial_practice && practice.state == g_TutorialState.READY && canAutoStart(0) && !Game_GlobalVar.gamePaused && Soccer.saveSettings.tutorial_tap_sprint && Soccer.State == Game_State.PRACTICE)
            {
                practice.state = g_TutorialState.START;
            }

            // While the state stays START, each call repeats this setup: it reopens the chooser,
            // sets the button to flashing and reshows the text. The setup stops once the state
            // becomes IN_PROGRESS.
            if (practice.state == g_TutorialState.START)
            {
                // The chooser is opened only if it is hidden. Its anchors are then set from the
                // pair chosen by Game_GlobalFunc.is_iPhoneX().
                if (!GUI_Manager.gui_Screen_Practice_Choose.isActiveAndEnabled) {
                    GUI_Manager.gui_Screen_Practice_Choose.gameObject.SetActive(true);
                    if (Game_GlobalFunc.is_iPhoneX()) {
                        GUI_Manager.gui_Screen_Practice_Choose.rectTransform.anchorMin = GUI_Manager.gui_Screen_Practice_Choose_AnchorMin_iPhoneX;
                        GUI_Manager.gui_Screen_Practice_Choose.rectTransform.anchorMax = GUI_Manager.gui_Screen_Practice_Choose_AnchorMax_iPhoneX;
                    } else {
                        GUI_Manager.gui_Screen_Practice_Choose.rectTransform.anchorMin = GUI_Manager.gui_Screen_Practice_Choose_AnchorMin;
                        GUI_Manager.gui_Screen_Practice_Choose.rectTransform.anchorMax = GUI_Manager.gui_Screen_Practice_Choose_AnchorMax;
                    }
                }
                // The real chooser button flashes while the tutorial overlay hides its own copy of
                // that button, below.
                GUI_Manager.gui_Screen_Practice_Choose_Button.state = g_ButtonState.FLASHING;
                GUI_Manager.gui_Screen_Tutorial_Buttons.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_Practice");
                practice.gameObject.SetActive(true);
                // The _iPhoneX copy is hidden only when is_iPhoneX() is true, but the closing
                // branch re-enables both copies whatever it returns.
                GUI_Manager.gui_Screen_Tutorial_Buttons_Practice.gameObject.SetActive(false);
                if (Game_GlobalFunc.is_iPhoneX()) {
                    GUI_Manager.gui_Screen_Tutorial_Buttons_Practice_iPhoneX.gameObject.SetActive(false);
                }
                // Hides the other two button hands so only the practice hand shows on the shared
                // buttons screen.
                match.gameObject.SetActive(false);
                settings.gameObject.SetActive(false);
            }
            else if (practice.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // A continue press restores the overlay button copies, closes the buttons screen
                // and stops the flashing.
                GUI_Manager.gui_Screen_Tutorial_Buttons_Practice.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons_Practice_iPhoneX.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons.gameObject.SetActive(false);
                GUI_Manager.gui_Screen_Practice_Choose_Button.state = g_ButtonState.DEFAULT;
                // The step returns to READY rather than FINISH. The saved tutorial_practice flag
                // is what keeps the gate from passing again, and that flag unlocks the match step.
                practice.state = g_TutorialState.READY;
                tutorial_timer = 0;
                tutorial_start = false;
                Soccer.saveSettings.tutorial_practice = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Points the player to the match button on the bottom bar, in the same way as the practice
        /// step. It is gated on the practice step being saved.
        /// </summary>
        public void tutorialAuto_Match()
        {
            // The same canAutoStart(0) gate as the practice step, so it waits for tutorial_start
            // or tutorial_speed and for every other hand to be idle.
            if (!Soccer.saveSettings.tutorial_match && match.state == g_TutorialState.READY && canAutoStart(0) && !Game_GlobalVar.gamePaused && Soccer.saveSettings.tutorial_practice && Soccer.State == Game_State.PRACTICE)
            {
                match.state = g_TutorialState.START;
            }

            // Repeats on each call while in START: it shows the bottom bar if hidden, flashes the
            // match button and shows the text.
            if (match.state == g_TutorialState.START)
            {
                // The bottom bar is switched on here because the flashing button lives on it.
                if (!GUI_Manager.guiBarBottom.isActiveAndEnabled) {
                    GUI_Manager.guiBarBottom.gameObject.SetActive(true);
                }
                GUI_Manager.gui_Button_BarBottom_Match.state = g_ButtonState.FLASHING;
                GUI_Manager.gui_Screen_Tutorial_Buttons.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_Match");
                match.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons_Match.gameObject.SetActive(false);
                practice.gameObject.SetActive(false);
                settings.gameObject.SetActive(false);
            }
            else if (match.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // A continue press undoes the START setup and saves tutorial_match, which unlocks
                // the settings step.
                GUI_Manager.gui_Screen_Tutorial_Buttons_Match.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons.gameObject.SetActive(false);
                GUI_Manager.gui_Button_BarBottom_Match.state = g_ButtonState.DEFAULT;
                match.state = g_TutorialState.READY;
                tutorial_timer = 0;
                tutorial_start = false;
                Soccer.saveSettings.tutorial_match = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Two-page hint on the tactics screen: formation first, then tactics. The pages are
        /// chained through tactics_formation reaching END.
        /// </summary>
        public void tutorial_Tactics()
        {
            // It starts only the first time the tactics screen is active after the flag was
            // cleared, and it has no practice-state or timer gate.
            if (!Soccer.saveSettings.tutorial_tactics && GUI_Manager.gui_Screen_Tactics.isActiveAndEnabled && tactics_formation.state == g_TutorialState.READY)
            {
                // A first hint that is still running is paused so that its hand does not overlap
                // this screen.
                if (start.state == g_TutorialState.IN_PROGRESS)
                {
                    start.state = g_TutorialState.PAUSED;
                }
                tactics_formation.state = g_TutorialState.START;
            }
            // Repeats on each call while in START, like the other button steps. It hides the
            // second page's hand, shirt and circle until page two.
            if (tactics_formation.state == g_TutorialState.START)
            {
                if (!GUI_Manager.gui_Screen_Tactics_Choose.isActiveAndEnabled) {
                    GUI_Manager.gui_Screen_Tactics_Choose.gameObject.SetActive(true);
                    if (Game_GlobalFunc.is_iPhoneX()) {
                        // The tactics chooser is given the practice chooser's anchor pairs.
                        GUI_Manager.gui_Screen_Tactics_Choose.rectTransform.anchorMin = GUI_Manager.gui_Screen_Practice_Choose_AnchorMin_iPhoneX;
                        GUI_Manager.gui_Screen_Tactics_Choose.rectTransform.anchorMax = GUI_Manager.gui_Screen_Practice_Choose_AnchorMax_iPhoneX;
                    } else {
                        GUI_Manager.gui_Screen_Tactics_Choose.rectTransform.anchorMin = GUI_Manager.gui_Screen_Practice_Choose_AnchorMin;
                        GUI_Manager.gui_Screen_Tactics_Choose.rectTransform.anchorMax = GUI_Manager.gui_Screen_Practice_Choose_AnchorMax;
                    }
                }
                GUI_Manager.gui_Screen_Tactics_Choose_Button.state = g_ButtonState.FLASHING;
                GUI_Manager.gui_Screen_Tutorial_Tactics.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_Tactics_Formation");
                tactics_formation.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons_Tactics.gameObject.SetActive(false);
                if (Game_GlobalFunc.is_iPhoneX()) {
                    GUI_Manager.gui_Screen_Tutorial_Buttons_Tactics_iPhoneX.gameObject.SetActive(false);
                }
                tactics_tactics.gameObject.SetActive(false);
                GUI_Manager.gui_Screen_Tutorial_Tactics_Shirt.gameObject.SetActive(false);
                GUI_Manager.gui_Screen_Tutorial_Tactics_Circle.gameObject.SetActive(false);
            }
            else if (tactics_formation.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // A continue press on page one stops the flashing and restores the overlay button
                // copies.
                GUI_Manager.gui_Screen_Tactics_Choose_Button.state = g_ButtonState.DEFAULT;
                GUI_Manager.gui_Screen_Tutorial_Buttons_Tactics.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons_Tactics_iPhoneX.gameObject.SetActive(true);
                // END counts as idle for isTutorialRunning. The next branch waits for the text
                // panel to finish leaving before it opens page two.
                tactics_formation.state = g_TutorialState.END;
                tactics_formation.gameObject.SetActive(false);
            }
            else if (tactics_formation.state == g_TutorialState.END && !GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.isActiveAndEnabled)
            {
                // Runs whenever formation is END and the text panel is inactive. Because this
                // branch is tested before the page-two completion check, that check is reached
                // only while the text panel is active.
                showTextStringAndContinue("S_Tutorial_Tactics_Tactics");
                GUI_Manager.gui_Screen_Tutorial_Tactics.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Tactics_Shirt.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Tactics_Circle.gameObject.SetActive(true);
                tactics_tactics.gameObject.SetActive(true);
                tactics_tactics.state = g_TutorialState.START;
            }
            else if (tactics_tactics.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // Closing page two returns both hands to READY and saves tutorial_tactics, so the
                // first branch stays closed afterwards.
                GUI_Manager.gui_Screen_Tutorial_Tactics.gameObject.SetActive(false);
                tactics_tactics.state = g_TutorialState.READY;
                tactics_formation.state = g_TutorialState.READY;
                Soccer.saveSettings.tutorial_tactics = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Two-page hint on the squad or ratings screen: first an explanation, then the swap
        /// button. It uses the same END chaining as the tactics step.
        /// </summary>
        public void tutorial_Squad()
        {
            if (!Soccer.saveSettings.tutorial_squad)
            {
                // Either screen triggers it, but only when the game state is not
                // Game_State.SHOW_RATINGS.
                if (GUI_Manager.gui_Screen_Squad.isActiveAndEnabled || GUI_Manager.gui_Screen_Squad_Ratings.isActiveAndEnabled)
                {
                    // Only a READY squad hand can start, so a page that is already open is not
                    // restarted.
                    if (squad.state == g_TutorialState.READY && Soccer.State != Game_State.SHOW_RATINGS)
                    {
                        if (start.state == g_TutorialState.IN_PROGRESS)
                        {
                            start.state = g_TutorialState.PAUSED;
                        }
                        squad.state = g_TutorialState.START;
                    }
                }
            }
            
            // Repeats on each call while in START. It shows page one and keeps the swap button and
            // its hand hidden until page two.
            if (squad.state == g_TutorialState.START)
            {
                GUI_Manager.gui_Screen_Tutorial_Squad.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_Squad_01");
                squad.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Squad_SwapButton.gameObject.SetActive(false);
                squad_swap.gameObject.SetActive(false);
            }
            else if (squad.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // END with the squad hand hidden. The next branch waits until the text panel has
                // left before it opens page two.
                squad.state = g_TutorialState.END;
                squad.gameObject.SetActive(false);
            }
            else if (squad.state == g_TutorialState.END && !GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.isActiveAndEnabled)
            {
                // Page two shows the swap button and starts squad_swap. This branch fires again
                // whenever squad is END and the text panel is inactive.
                showTextStringAndContinue("S_Tutorial_Squad_02");
                GUI_Manager.gui_Screen_Tutorial_Squad_SwapButton.gameObject.SetActive(true);
                squad_swap.gameObject.SetActive(true);
                squad_swap.state = g_TutorialState.START;
            }
            else if (squad_swap.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // Closing page two returns both hands to READY and saves tutorial_squad.
                GUI_Manager.gui_Screen_Tutorial_Squad.gameObject.SetActive(false);
                squad.state = g_TutorialState.READY;
                squad_swap.state = g_TutorialState.READY;
                Soccer.saveSettings.tutorial_squad = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Three-page hint on the transfers screen: text, then a stars panel, then a sort text.
        /// Each page opens only after the previous one has reached END and its panel has left.
        /// </summary>
        public void tutorial_Transfers()
        {
            // It starts only on the first visit to the transfers screen after the flag was
            // cleared, and it pauses a running first hint.
            if (!Soccer.saveSettings.tutorial_transfers && GUI_Manager.gui_Screen_Transfers.isActiveAndEnabled && transfers.state == g_TutorialState.READY)
            {
                if (start.state == g_TutorialState.IN_PROGRESS)
                {
                    start.state = g_TutorialState.PAUSED;
                }
                transfers.state = g_TutorialState.START;
            }
            // Repeats on each call while in START, reopening the screens overlay and the first
            // text.
            if (transfers.state == g_TutorialState.START)
            {
                GUI_Manager.gui_Screen_Tutorial_Screens.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_Transfers");
                transfers.gameObject.SetActive(true);
            }
            else if (transfers.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // This page's hand is left active. The overlay is hidden as a whole when the last
                // page closes.
                transfers.state = g_TutorialState.END;
            }
            else if (transfers.state == g_TutorialState.END && !GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.isActiveAndEnabled && transfers_stars.state == g_TutorialState.READY)
            {
                // The stars_READY guard makes this run once: after it, transfers_stars is no
                // longer READY, so the branch stops matching while transfers stays END.
                showStarsAndContinue();
                transfers_stars.gameObject.SetActive(true);
                transfers_stars.state = g_TutorialState.START;
            }
            else if (transfers_stars.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // Moves the stars panel out. The sort page waits until that panel is inactive.
                GUI_Manager.gui_Screen_Tutorial_Stars_Move.Move(false, 0.0F, 0.5F);
                transfers_stars.state = g_TutorialState.END;
            }
            else if (transfers_stars.state == g_TutorialState.END && !GUI_Manager.gui_Screen_Tutorial_Stars_Move.isActiveAndEnabled && transfers_sort.state == g_TutorialState.READY)
            {
                // Runs once, guarded by transfers_sort being READY, just as the stars page is
                // guarded.
                showTextStringAndContinue("S_Tutorial_Transfers_Sort");
                transfers_sort.gameObject.SetActive(true);
                transfers_sort.state = g_TutorialState.START;
            }
            else if (transfers_sort.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // The last page hides the overlay, returns all three hands to READY and saves
                // tutorial_transfers.
                GUI_Manager.gui_Screen_Tutorial_Screens.gameObject.SetActive(false);
                transfers.state = g_TutorialState.READY;
                transfers_stars.state = g_TutorialState.READY;
                transfers_sort.state = g_TutorialState.READY;
                Soccer.saveSettings.tutorial_transfers = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Three-page explanation of the match controls, shown during a running match. The pages
        /// are chained through the IN_PROGRESS, IN_PROGRESS_PART02 and IN_PROGRESS_PART03 states.
        /// </summary>
        public void tutorialMatch_Controls()
        {
            // It starts only while Soccer.State is Game_State.IN_PROGRESS, and it is not gated by
            // canAutoStart or by the pause flag.
            if (!Soccer.saveSettings.tutorial_controls && Soccer.State == Game_State.IN_PROGRESS && controls.state == g_TutorialState.READY)
            {
                controls.state = g_TutorialState.START;
            }
            // While in START, the page is rebuilt on each call, but only while the match message
            // panel is inactive.
            if (controls.state == g_TutorialState.START && !GUI_Manager.Message_Match_Move.isActiveAndEnabled)
            {
                GUI_Manager.gui_Screen_Tutorial_Screens.gameObject.SetActive(true);
                string blueString, redString;
                // The colour names and rich-text colours follow setting_AltPlayerColors: yellow
                // and magenta when it is set, blue and red otherwise. blueString and redString
                // hold whichever pair was chosen.
                if (Soccer.saveSettings.setting_AltPlayerColors) {
                    blueString = Game_GlobalFunc.textAddSpaces(Strings.getString("S_TutorialColor_Yellow"), 1);
                    redString = Game_GlobalFunc.textAddSpaces(Strings.getString("S_TutorialColor_Purple"), 1);
                    showTextAndContinue(Strings.getString("S_Tutorial_MatchControls_01") + " <b><i><color=yellow>" + blueString + "</color></i></b> \n\n"
                                        + Strings.getString("S_Tutorial_MatchControls_02") + " <b><i><color=magenta>" + redString + "</color></i></b>");
                } else {
                    blueString = Game_GlobalFunc.textAddSpaces(Strings.getString("S_TutorialColor_Blue"), 1);
                    redString = Game_GlobalFunc.textAddSpaces(Strings.getString("S_TutorialColor_Red"), 1);
                    showTextAndContinue(Strings.getString("S_Tutorial_MatchControls_01") + " <b><i><color=blue>" + blueString + "</color></i></b> \n\n"
                                        + Strings.getString("S_Tutorial_MatchControls_02") + " <b><i><color=red>" + redString + "</color></i></b>");
                }
                // The page text is built from two localized lines, each followed by a bold,
                // italic, coloured team colour name.
                controls.gameObject.SetActive(true);
            }
            else if (controls.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // Each continue press shows the next page and moves the state one part further, so
                // one press advances only one page.
                GUI_Manager.gui_Screen_Tutorial_Screens.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_MatchControls_03");
                controls.state = g_TutorialState.IN_PROGRESS_PART02;
            }
            else if (controls.state == g_TutorialState.IN_PROGRESS_PART02 && GUI_OnClick.checkGameContinue(false, true))
            {
                // Third page; the next continue press closes the step.
                GUI_Manager.gui_Screen_Tutorial_Screens.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_MatchControls_04");
                controls.state = g_TutorialState.IN_PROGRESS_PART03;
            }
            else if (controls.state == g_TutorialState.IN_PROGRESS_PART03 && GUI_OnClick.checkGameContinue(false, true))
            {
                // The final press hides the overlay, returns to READY and saves tutorial_controls.
                GUI_Manager.gui_Screen_Tutorial_Screens.gameObject.SetActive(false);
                controls.state = g_TutorialState.READY;
                Soccer.saveSettings.tutorial_controls = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Points the player to the settings button on the top bar, in the same way as the match
        /// step. It is gated on the match step being saved and on week 2 or later.
        /// </summary>
        public void tutorialAuto_Settings()
        {
            // canAutoStart(2, true) passes when tutorial_start is set, the week number is 2 or
            // more and the match message reports OnExit. It also passes when tutorial_speed is
            // set, whatever the week.
            if (!Soccer.saveSettings.tutorial_settings && settings.state == g_TutorialState.READY && canAutoStart(2, true) && !Game_GlobalVar.gamePaused && Soccer.saveSettings.tutorial_match&& Soccer.State == Game_State.PRACTICE)
            {
                settings.state = g_TutorialState.START;
            }

            if (settings.state == g_TutorialState.START)
            {
                // The top bar and the cash bar are switched on together, but only when the top bar
                // is hidden.
                if (!GUI_Manager.guiBarTop.isActiveAndEnabled) {
                    GUI_Manager.guiBarTop.gameObject.SetActive(true);
                    GUI_Manager.guiBarCash.gameObject.SetActive(true);
                }
                GUI_Manager.gui_Button_BarTop_Settings.state = g_ButtonState.FLASHING;
                GUI_Manager.gui_Screen_Tutorial_Buttons.gameObject.SetActive(true);
                showTextStringAndContinue("S_Tutorial_Settings");
                settings.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons_Settings.gameObject.SetActive(false);
                practice.gameObject.SetActive(false);
                match.gameObject.SetActive(false);
            }
            else if (settings.state == g_TutorialState.IN_PROGRESS && GUI_OnClick.checkGameContinue(false, true))
            {
                // A continue press undoes the START setup and saves tutorial_settings, which
                // unlocks the help step.
                GUI_Manager.gui_Screen_Tutorial_Buttons_Settings.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Buttons.gameObject.SetActive(false);
                GUI_Manager.gui_Button_BarTop_Settings.state = g_ButtonState.DEFAULT;
                settings.state = g_TutorialState.READY;
                tutorial_timer = 0;
                tutorial_start = false;
                Soccer.saveSettings.tutorial_settings = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// Shows the help panel after the settings step. It uses the same week-2 gate as settings
        /// but without the match-message check.
        /// </summary>
        public void tutorialAuto_Help()
        {
            // canAutoStart(2) with the default false flag, so the week test does not wait for the
            // match message.
            if (!Soccer.saveSettings.tutorial_help && help.state == g_TutorialState.READY && canAutoStart(2) && !Game_GlobalVar.gamePaused && Soccer.saveSettings.tutorial_settings && Soccer.State == Game_State.PRACTICE)
            {
                help.state = g_TutorialState.START;
            }

            // Builds the text page directly instead of through showTextStringAndContinue, because
            // it must also switch on the help screen and its text panel.
            if (help.state == g_TutorialState.START)
            {
                // Repeats on each call while in START, like the other steps.
                GUI_Manager.gui_Screen_Tutorial_Help.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_ScreenText.gameObject.SetActive(true);
                GUI_Manager.gui_Screen_Tutorial_Text.text = Strings.getString("S_Tutorial_Help");
                GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.Move(true, 0.0F, 0.5F);
                GUI_Manager.Button_Continue_Tutorial.gameObject.SetActive(true);
                GUI_Manager.Button_Continue_Tutorial_Move.Move(true, 1.0F, 0.5F);
            }
            else if (help.state == g_TutorialState.IN_PROGRESS && Game_GlobalVar.gameContinue)
            {
                // Reads Game_GlobalVar.gameContinue directly and clears it, so the same press is
                // consumed here and not seen again by later checks.
                Game_GlobalVar.gameContinue = false;
                GUI_Manager.gui_Screen_Tutorial_Help.gameObject.SetActive(false);
                GUI_Manager.gui_Screen_Tutorial_ScreenText.gameObject.SetActive(false);
                GUI_Manager.Button_Continue_Tutorial_Move.Move(false, 0.0F, 0.5F);
                help.state = g_TutorialState.READY;
                tutorial_timer = 0;
                tutorial_start = false;
                tutorial_speed = false;
                Soccer.saveSettings.tutorial_help = true;
                Soccer.saveSettings.Save(Save_Settings.path);
            }
        }

        /// <summary>
        /// No-flick hint. It is opened only by tutorialStart_NoFlick; this method handles pausing
        /// and completion.
        /// </summary>
        public void tutorialAuto_NoFlick()
        {
            if (!Soccer.saveSettings.tutorial_no_flick)
            {
                if (Soccer.State == Game_State.PRACTICE)
                {
                    // A paused hint goes back to READY and clears the test-control fields. Only
                    // another tutorialStart_NoFlick call can reopen it.
                    if (no_Flick.state == g_TutorialState.PAUSED)
                    {
                        tutorial_testControlsWhilstPaused = false;
                        tutorial_testControl_Player = null;
                        no_Flick.state = g_TutorialState.READY;
                    }
                    else if (no_Flick.state == g_TutorialState.IN_PROGRESS && !GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.isActiveAndEnabled)
                    {
                        // Hidden text while IN_PROGRESS counts as interrupted, and this is checked
                        // before the gesture.
                        no_Flick.state = g_TutorialState.PAUSED;
                    }
                    else if (no_Flick.state == g_TutorialState.IN_PROGRESS && 
                        !Game_GlobalVar.gestureFlick && Game_GlobalVar.gestureSwipe)
                    {
                        // It ends only on a swipe that is not also a flick, and then saves
                        // tutorial_no_flick.
                        GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                        no_Flick.state = g_TutorialState.FINISH;
                        tutorial_timer = 0;
                        tutorial_start = false;
                        tutorial_speed = false;
                        Soccer.saveSettings.tutorial_no_flick = true;
                        Soccer.saveSettings.Save(Save_Settings.path);
                        tutorial_testControlsWhilstPaused = false;
                        Debug_Log.Out("Tutorial_Manager.tutorialAuto_NoFlick: no_Flick.state = " + no_Flick.state, 3);
                    }
                }
                else if (no_Flick.state == g_TutorialState.IN_PROGRESS)
                {
                    // Outside practice, a running hint is parked and its text hidden.
                    no_Flick.state = g_TutorialState.PAUSED;
                    GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Opens the no-flick hint on request. With fromDebugScript true, the gameplay gate is
        /// skipped and only the practice and not-yet-done checks apply.
        /// </summary>
        public void tutorialStart_NoFlick(bool fromDebugScript = false)
        {
            // Called outside practice it does nothing.
            if (Soccer.State != Game_State.PRACTICE) {
                return; }

            if (Soccer.saveSettings.tutorial_no_flick) {
                return; }

            // The normal path requires the sprint hint to be done, this hand to be READY, no
            // pause, no other step running and the player's team in possession.
            if (!fromDebugScript)
            {
                if (!(  Soccer.saveSettings.tutorial_tap_sprint && 
                        no_Flick.state == g_TutorialState.READY && 
                        !Game_GlobalVar.gamePaused && 
                        !isTutorialRunning() && 
                        Soccer.matchCurrent != null && 
                        Soccer.matchCurrent.playerInPossession != null && 
                        Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer)) 
                {   return;
                }
            }

            // Clears the swipe flag and the kick power before opening, so that a swipe already
            // recorded is not taken by tutorialAuto_NoFlick as completing the new hint.
            Game_GlobalVar.gestureSwipe = false;
            Game_Controls.ballKickPower = 0.0F;

            // Opens the hint with the same text-panel setup as the kick hint and records the ball
            // carrier for the test-control fields.
            no_Flick.gameObject.SetActive(true);
            no_Flick.state = g_TutorialState.START;
            GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText.gameObject.SetActive(true);
            GUI_Manager.gui_Screen_Tutorial_NoBkg_Text.text = Strings.getString("S_Tutorial_NoFlick");
            GUI_Manager.gui_Screen_Tutorial_NoBkg_ScreenText_Move.Move(true, 0.0F, 0.5F);
            tutorial_testControlsWhilstPaused = true;
            tutorial_testControl_Player = Soccer.matchCurrent.playerInPossession;
        }
        
        /// <summary>
        /// Shows a random localized tip with a bold, italic prefix and picks the anchor pair for
        /// the tip panel.
        /// </summary>
        public void showTip() {
            // The integer Random.Range excludes its upper bound, so it returns 1 to 28. A roll of
            // 5 gives "S_Tip_1000005", and the ids run from "S_Tip_1000001" to "S_Tip_1000028".
            string stringID = "S_Tip_" + (1000000 + Random.Range(1, 29)).ToString();
            
            GUI_Manager.Message_Tip_Text_01.text = "<b><i>" + Strings.getString("S_Tip") + ": </i></b>";
            GUI_Manager.Message_Tip_Text_02.text = Strings.getString(stringID);
            
            // The tip panel's anchors are set after its Move call starts.
            GUI_Manager.Message_Tip_Move.Move(true, 0.5F, 0.5F);
            
            // The anchor pair depends on Game_GlobalFunc.is_iPhoneX().
            if (Game_GlobalFunc.is_iPhoneX()) {
                GUI_Manager.Message_Tip.rectTransform.anchorMin = GUI_Manager.Message_Tip_AnchorMin_iPhoneX;
                GUI_Manager.Message_Tip.rectTransform.anchorMax = GUI_Manager.Message_Tip_AnchorMax_iPhoneX;
            } else {
                GUI_Manager.Message_Tip.rectTransform.anchorMin = GUI_Manager.Message_Tip_AnchorMin;
                GUI_Manager.Message_Tip.rectTransform.anchorMax = GUI_Manager.Message_Tip_AnchorMax;
            }
        }

        /// <summary>
        /// Clears every hint so that the whole sequence can run again. It saves the settings and
        /// then posts a Game_State.PRACTICE_INIT notification.
        /// </summary>
        public void reset()
        {
            // Clears the request flag first, so the reset is stored as handled when the settings
            // are saved below.
            Soccer.saveSettings.reset_tutorial = false;
            tutorial_timer = 0;
            tutorial_start=false;
            // With tutorial_speed set, canAutoStart ignores week numbers, so the button steps can
            // follow each other without waiting for later weeks.
            tutorial_speed = true;
            start.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_start = false;
            swipe_kick.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_swipe_kick = false;
            swipe_tackle.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_swipe_tackle = false;
            tap_sprint.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_tap_sprint = false;
            practice.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_practice = false;
            match.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_match = false;
            settings.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_settings = false;
            tactics_formation.state = g_TutorialState.READY;
            tactics_tactics.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_tactics = false;
            squad.state = g_TutorialState.READY;
            squad_swap.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_squad = false;
            transfers.state = g_TutorialState.READY;
            transfers_stars.state = g_TutorialState.READY;
            transfers_sort.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_transfers = false;
            help.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_help = false;
            controls.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_controls = false;
            no_Flick.state = g_TutorialState.READY;
            Soccer.saveSettings.tutorial_no_flick = false;
            // A single save after all flags are cleared writes the whole reset at once.
            Soccer.saveSettings.Save(Save_Settings.path);
            // Posts PRACTICE_INIT after saving, so any listener reads the cleared flags.
            Game_NotificationsManager.Notifications.PostNotification(Game_State.PRACTICE_INIT, 0);
        }

        /// <summary>
        /// Shows ready-made text in the tutorial text panel and moves the panel and the continue
        /// button in. It is used where the text is built at runtime.
        /// </summary>
        public void showTextAndContinue(string text)
        {
            GUI_Manager.gui_Screen_Tutorial_Text.text = text;
            GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.Move(true, 0.0F, 0.5F);
            GUI_Manager.Button_Continue_Tutorial_Move.Move(true, 1.0F, 0.5F);
        }

        /// <summary>
        /// Same as showTextAndContinue, but looks the text up by string id.
        /// </summary>
        public void showTextStringAndContinue(string stringID)
        {
            GUI_Manager.gui_Screen_Tutorial_Text.text = Strings.getString(stringID);
            GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.Move(true, 0.0F, 0.5F);
            GUI_Manager.Button_Continue_Tutorial_Move.Move(true, 1.0F, 0.5F);
        }

        /// <summary>
        /// Swaps the text panel for the stars panel and brings in the continue button. The
        /// transfers step waits for the stars panel to become inactive before its last page.
        /// </summary>
        public void showStarsAndContinue()
        {
            GUI_Manager.gui_Screen_Tutorial_ScreenText_Move.Move(false, 0.0F, 0.5F);
            GUI_Manager.gui_Screen_Tutorial_Stars_Move.Move(true, 0.0F, 0.5F);
            GUI_Manager.Button_Continue_Tutorial_Move.Move(true, 1.0F, 0.5F);
        }

        /// <summary>
        /// Gate shared by the button and help steps. It returns false while any step is running;
        /// otherwise it returns true for tutorial_start with a high enough week, or for
        /// tutorial_speed.
        /// </summary>
        public bool canAutoStart(int weekNumber=0, bool messageMatchExit=false)
        {
            // Checked first, so tutorial_speed cannot start a step while another one is on screen.
            if (isTutorialRunning()) {
                return false; }
            
            // With messageMatchExit set, the week-gated path also needs
            // Message_Match_Move.OnExit() to return true, but the tutorial_speed path does not.
            if (messageMatchExit) {
                if (tutorial_start && Soccer.saveData.weekNum >= weekNumber && GUI_Manager.Message_Match_Move.OnExit()) { return true; }
                if (tutorial_speed) { return true; }
            } else {
                // For example, canAutoStart(2) with tutorial_start true and weekNum 1 fails this
                // test. It then returns true only if tutorial_speed is set.
                if (tutorial_start && Soccer.saveData.weekNum >= weekNumber) { return true; }
                if (tutorial_speed) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Reports whether any hand in the tutorials list is in a state other than READY or END.
        /// START, IN_PROGRESS, the part states, PAUSED and FINISH all count as running.
        /// </summary>
        public bool isTutorialRunning()
        {
            if (tutorials.Count>0) {
                for (int i=0; i<tutorials.Count; i++) {
                    // Returns at the first hand found running. An empty list counts as nothing
                    // running.
                    if (tutorials[i].state != g_TutorialState.READY && tutorials[i].state != g_TutorialState.END) {
                        return true; } } }
            return false;
        }
    }
