/*
 * Turns mouse, touch and keyboard input into per-frame gesture flags, swipe data and kick power,
 * and drives developer hotkeys and a debug camera nudge. Each Update clears the tap, swipe and
 * flick flags, then runs the mouse swipe tracker, the click, raycast and key handler, and the
 * camera move, in that order. A swipe is recorded in the static gestureSwipe from press to
 * release, rotated by the camera's yaw unless setting_Camera is RIGHT. On release, handleSwipe
 * measures the swipe's duration and how far it bends from a straight line. State is shared through
 * Game_GlobalVar, Soccer and Ball statics.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Game_Controls : MonoBehaviour
{
    public static bool lastSwipeIsKick = false;

    // The current swipe (a struct; reset on each press)
    public static Gesture_Swipe gestureSwipe;

    /// <summary>
    /// Time.timeSinceLevelLoad at the press. handleSwipe subtracts it to get the swipe duration.
    /// </summary>
    float m_startTime;
    /// <summary>
    /// Stays false while the pointer is inside the comfort box around the press point. Only a
    /// release with this set true is handled as a swipe.
    /// </summary>
    bool m_couldbeswipe;
    Vector3 m_touchStart;   // press position
    Vector3 m_touchEnd;     // release position

    /// <summary>
    /// Compared with the squared acceleration magnitude, so 5 matches about 2.24 g.
    /// </summary>
    float shakeThreshold = 5f;

    /// <summary>
    /// Half-size in pixels of the box around the press point. A move of (8, 12) counts as a swipe
    /// because 12 exceeds 10, while (8, 9) does not.
    /// </summary>
    public float comfortZone_y = 10.0f;
    public float comfortZone_x = 10.0f;
    public float comfortZone_deviation = 5f;
    public static float ballKickPower = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The flags are cleared first so each lasts one frame. UpdateWindowsInput must run before
        // UpdateControlGame, because the tap test there reads the gestureSwipe flag that a release
        // sets.
        Game_GlobalVar.gestureTap = false;
        Game_GlobalVar.gestureSwipe = false;
        Game_GlobalVar.gestureFlick = false;

        UpdateWindowsInput();

        UpdateControlGame();

        UpdateScrollAndZoom();
    }

    /// <summary>
    /// True only on the frame the left button goes down, with the press position stored in
    /// mouse_Pos_init. On other frames mouse_Pos_init is reset to zero, and fromMethod never
    /// changes the result.
    /// </summary>
    public static bool TestMouseDown(string fromMethod = "")
    {
        Game_GlobalVar.mouse_Pos_init = Vector2.zero;
        if (fromMethod != string.Empty)
        {
        }
        if (Input.GetMouseButtonDown(0))
        {
            Game_GlobalVar.mouse_Pos_init = Input.mousePosition;
            return true;
        }
        else if (Input.touchCount > 0)
        {
            Vector2 p = Input.GetTouch(0).position;
            TouchPhase t = Input.GetTouch(0).phase;
            if (Input.GetMouseButtonDown(0))
            {
                Game_GlobalVar.mouse_Pos_init = p;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only on the frame the left button is released, with the release position stored in
    /// mouse_Pos. Right and middle releases return false.
    /// </summary>
    public static bool TestMousePressed(string fromMethod = "")
    {
        Game_GlobalVar.mouse_Pos = Vector2.zero;
        if (fromMethod != string.Empty)
        {
        }
        if (Input.GetMouseButtonUp(0))
        {
            Game_GlobalVar.mouse_Pos = Input.mousePosition;
            return true;
        }
        else if (Input.GetMouseButtonUp(1))
        {
        }
        else if (Input.GetMouseButtonUp(2))
        {
        }
        return false;
    }

    public static bool TestMouseDrag()
    {
        if (Input.GetMouseButton(0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Replaces gestureSwipe with a fresh value and an empty sample list, so the previous time and
    /// deviation are dropped. It keeps the press point for the comfort test and the start time for
    /// the duration.
    /// </summary>
    void initSwipe()
    {
        gestureSwipe = default(Gesture_Swipe);
        gestureSwipe.touches = new List<Vector3>();

        m_touchStart = Input.mousePosition;
        m_couldbeswipe = true;
        m_startTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// Runs on the release of a possible swipe. It records the duration and the ball position at
    /// release. Under 0.1 s the swipe also counts as a flick, which shows a hint if the player's
    /// team has the ball and starts the no-flick tutorial.
    /// </summary>
    void handleSwipe()
    {
        // consider a swipe that was too short a 'tap'
        Game_GlobalVar.gestureSwipe = true;

        gestureSwipe.time = Time.timeSinceLevelLoad - m_startTime;
        gestureSwipe.ball_pos_init = Soccer.ball.getPos();

        if (gestureSwipe.time < 0.1f)
        {
            Debug_Log.Out("Game_Controls.handleSwipe: gestureSwipe.time = " + gestureSwipe.time);
            // The hint needs a current match with a player in possession, and shows only when that
            // possession is the human team's.
            if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null)
            {
                if (Soccer.matchCurrent.teamInPossession == Soccer.teamPlayer)
                {
                    GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Flick", null), 3f, false, false, Game_GlobalVar.ColorNo, Game_GlobalVar.ColorDefault);
                }
            }
            Game_GlobalVar.gestureFlick = true;
            Tutorial_Manager.tutorialScript.tutorialStart_NoFlick();
        }

        // this generates a deviation angle depending upon halfway point of ball movement stored with touches
        if (gestureSwipe.touches.Count > 0)
        {
            // this finds the touch with the highest deviation
            float greatest_raw = 0f;
            // Each sample is measured against the line from the first to the last sample, and the
            // farthest one sets greatest_deviation. The cross product with the unit direction
            // gives the perpendicular distance: samples (0,0), (5,3), (10,0) give 3 for the middle
            // one. When the first and last samples coincide every distance is 0 and the deviation
            // stays 0.
            for (int i = 0; i < gestureSwipe.touches.Count; i++)
            {
                Vector3 test_vector = gestureSwipe.touches[gestureSwipe.touches.Count - 1] - gestureSwipe.touches[0];
                Vector3 likeLine_point = gestureSwipe.touches[0];
                Ray likeLine = new Ray(likeLine_point, test_vector);
                float d = (Vector3.Cross(likeLine.direction, gestureSwipe.touches[i] - likeLine.origin)).magnitude;

                if (Mathf.Abs(d) > greatest_raw)
                {
                    greatest_raw = Mathf.Abs(d);
                    // The sign combines the side of the line (cross z) with whether the point lies
                    // above the first sample. The middle point in the example gives +3.
                    if ((Vector3.Cross(likeLine.direction, gestureSwipe.touches[i] - likeLine.origin)).z >= 0f)
                    {
                        // to the right
                        if (gestureSwipe.touches[i].y >= gestureSwipe.touches[0].y)
                        {
                            gestureSwipe.greatest_deviation = d;
                        }
                        else
                        {
                            gestureSwipe.greatest_deviation = -d;
                        }
                    }
                    else
                    {
                        // to the left
                        if (gestureSwipe.touches[i].y >= gestureSwipe.touches[0].y)
                        {
                            gestureSwipe.greatest_deviation = -d;
                        }
                        else
                        {
                            gestureSwipe.greatest_deviation = d;
                        }
                    }

                    // Damped by BallCurlDampen and clamped to −20..20, so 3 with a damping of 0.5
                    // becomes 1.5.
                    gestureSwipe.greatest_deviation *= Game.game.gameSettings.BallCurlDampen;
                    gestureSwipe.greatest_deviation = Mathf.Clamp(gestureSwipe.greatest_deviation, -20f, 20f);
                }
            }
        }
    }

    /// <summary>
    /// Drops the recorded samples and zeroes Ball's total curl force. The bend force is kept when
    /// clearBendForce is false, and neither force changes if the list is null or already empty.
    /// </summary>
    public static void clearPrevSwipe(bool clearBendForce = true, string reason = "")
    {
        lastSwipeIsKick = false;
        if (gestureSwipe.touches != null)
        {
            if (gestureSwipe.touches.Count > 0)
            {
                gestureSwipe.touches.Clear();
                Ball.curl_total_force = 0;
                if (clearBendForce) Ball.curl_bend_force = 0;
            }
        }
    }

    /// <summary>
    /// The press starts a swipe. Each held frame adds a sample, updates kick power and may raise a
    /// hold, and the release calls handleSwipe if the pointer left the comfort box.
    /// </summary>
    void UpdateWindowsInput()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            initSwipe();
        }

        if (Input.GetButton("Fire1"))
        {
            Vector3 curr_pos = Input.mousePosition;
            Vector3 delta = curr_pos - m_touchStart;

            // Leaving the box on either axis marks a possible swipe and coming back inside clears
            // it, so a drag that ends near its start is not a swipe.
            if (delta != Vector3.zero)
            {
                // y checker - if the mouse/touch is in a zone in the center of the screen this ISN'T a swipe
                float difference_y = Mathf.Abs(curr_pos.y - m_touchStart.y);
                float difference_x = Mathf.Abs(curr_pos.x - m_touchStart.x);
                if (difference_y < comfortZone_y && difference_x < comfortZone_x)
                {
                    m_couldbeswipe = false;
                }
                else
                {
                    m_couldbeswipe = true;
                }
            }
            else
            {
                float difference_y = Mathf.Abs(curr_pos.y - m_touchStart.y);
                float difference_x = Mathf.Abs(curr_pos.x - m_touchStart.x);
                if (difference_y < comfortZone_y && difference_x < comfortZone_x)
                {
                    m_couldbeswipe = false;
                }
            }

            // Samples are rotated by the camera's yaw so swipe directions follow the view. The
            // comfort checks above use the unrotated position.
            if (Soccer.saveSettings.setting_Camera != e_Camera.RIGHT)
            {
                curr_pos = (Vector3)Game_GlobalFunc.AngleRotate(curr_pos, Camera.main.transform.rotation.eulerAngles.y);
            }

            gestureSwipe.touches.Add(curr_pos);
            if (gestureSwipe.touches.Count >= 2)
            {
                // Power comes from the straight distance between the first and latest sample, not
                // the path length.
                ballKickPower = Soccer.ball.flickPower((gestureSwipe.touches[gestureSwipe.touches.Count - 1] - gestureSwipe.touches[0]).magnitude, 1f);
            }

            // A hold needs at least 0.75 s of press time, counted in UpdateControlGame, while the
            // pointer is still inside the comfort box.
            if (Game_GlobalVar.mouseDown_time >= 0.75f && m_couldbeswipe == false)
            {
                Game_GlobalVar.gestureHold = true;
            }
        }
        // A release inside the box skips handleSwipe. Its samples stay until the next press resets
        // them.
        if (Input.GetButtonUp("Fire1") && m_couldbeswipe)
        {
            m_touchEnd = Input.mousePosition;
            handleSwipe();
        }
    }

    /// <summary>
    /// Handles the first finger. Began starts a swipe, Moved re-tests the box, and Stationary
    /// clears the swipe until a later Moved sets it again. Unlike the mouse path, the sample is
    /// added after handleSwipe, so the release point is not among the samples it measures.
    /// </summary>
    void UpdateTouchInput()
    {
        Vector3 acceleration = Input.acceleration;
        if (acceleration.x > 0.1f || acceleration.x < -0.1f || acceleration.y > 0.1f || acceleration.y < -0.1f || acceleration.z > 0.1f || acceleration.z < -0.1f)
        {
        }
        if (Input.acceleration.sqrMagnitude > shakeThreshold)
        {
            Debug_Log.Out("Game_Control.UpdateTouchInput: device shaken, magnitude = " + Input.acceleration.sqrMagnitude, e_Debug_Level.MID);
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            Vector2 touchPos = touch.position;

            if (touch.phase == TouchPhase.Began)
            {
                initSwipe();
            }

            if (touch.phase == TouchPhase.Moved)
            {
                float difference_y = Mathf.Abs(touchPos.y - m_touchStart.y);
                float difference_x = Mathf.Abs(touchPos.x - m_touchStart.x);
                if (difference_y < comfortZone_y && difference_x < comfortZone_x)
                {
                    m_couldbeswipe = false;
                }
                else
                {
                    m_couldbeswipe = true;
                }
            }

            if (touch.phase == TouchPhase.Stationary)
            {
                m_couldbeswipe = false;
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (m_couldbeswipe)
                {
                    m_touchEnd.y = touchPos.y;
                    m_touchEnd.x = touchPos.x;
                    handleSwipe();
                }
            }

            if (Soccer.saveSettings.setting_Camera != e_Camera.RIGHT) touchPos = Game_GlobalFunc.AngleRotate(touchPos, Camera.main.transform.rotation.eulerAngles.y);

            gestureSwipe.touches.Add(touchPos);
        }
    }

    void UpdateControlGame()
    {
        Ray ray;
        RaycastHit hit;

        // Press frame: the hit object becomes selectedObject_init, and a miss leaves the previous
        // value. The hold flag and the press timer restart.
        if (TestMouseDown("Game_Controls.UpdateControlGame"))
        {
            ray = Camera.main.ScreenPointToRay(Game_GlobalVar.mouse_Pos_init);
            if (Physics.Raycast(ray, out hit))
            {
                Game_GlobalVar.selectedObject_init = hit.collider.gameObject;
            }
            Game_GlobalVar.gestureHold = false;
            Game_GlobalVar.mouseDown_time = 0;
        }
        // Release frame: the hit becomes selectedObject, and the release counts as a tap unless it
        // ended a swipe this frame.
        if (TestMousePressed("Game_Controls.UpdateControlGame"))
        {
            ray = Camera.main.ScreenPointToRay(Game_GlobalVar.mouse_Pos);
            if (Physics.Raycast(ray, out hit))
            {
                Game_GlobalVar.selectedObject = hit.collider.gameObject;
            }
            if (Game_GlobalVar.gestureSwipe == false) Game_GlobalVar.gestureTap = true;
            Game_GlobalVar.gestureHold = false;
            Game_GlobalVar.mouseDown_time = 0;
        }
        if (Input.GetButton("Fire1"))
        {
            Game_GlobalVar.mouseDown_time += Time.deltaTime;
        }

        // In a debug game, Space requests a pause (1) or an unpause (2) through gameDebugPaused,
        // depending on gamePaused.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Game_GlobalVar.currentGameState == g_GameState.GAME)
            {
                if (Game_GlobalVar.debug)
                {
                    if (Game_GlobalVar.gamePaused == false)
                    {
                        Game_GlobalVar.gameDebugPaused = 1;
                    }
                    else
                    {
                        Game_GlobalVar.gameDebugPaused = 2;
                    }
                }
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Soccer.BackButton();
        }

        // Runs every frame, and Debug_Keys tests the debug flag itself.
        Debug_script.Debug_Keys();
    }

    /// <summary>
    /// The arrow keys act only on the frame they are pressed. Whenever a main camera exists, their
    /// x and y are replaced by the axis values, so only the page keys' z survives. At 60 fps a step
    /// is 10 × 0.0167 ≈ 0.17 units.
    /// </summary>
    void UpdateScrollAndZoom()
    {
        if (Game_GlobalVar.debug && Game_GlobalVar.currentGameState == g_GameState.GAME)
        {

            int CamMoveSpeed = 10;

            float move = (CamMoveSpeed * Time.deltaTime);
            Vector3 v = Vector3.zero;
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                v = new Vector3(-move, 0.0f, 0.0f);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                v = new Vector3(move, 0.0f, 0.0f);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                v = new Vector3(0.0f, move, 0.0f);
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                v = new Vector3(0.0f, -move, 0.0f);
            }

            if (Input.GetKey(KeyCode.PageUp))
            {
                v = new Vector3(0.0f, 0.0f, -move);
            }
            if (Input.GetKey(KeyCode.PageDown))
            {
                v = new Vector3(0.0f, 0.0f, move);
            }

            float h = Input.GetAxis("Horizontal");
            float ver = Input.GetAxis("Vertical");

            if (Camera.main != null)
            {
                v = new Vector3(move * h, move * ver, v.z);
            }

            if (Game_GlobalVar.network == false)
            {
                Camera.main.transform.Translate(v);
                if (Camera.main == Soccer.Camera_Corner)
                {
                }
                if (v.x > 0.1f || v.y > 0.1f || v.z > 0.1f || v.x < -0.1f || v.y < -0.1f || v.z < -0.1f)
                {
                }
            }
        }
    }
}
