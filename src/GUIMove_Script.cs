/*
 * Slides a UI Image between an off-screen start point and an on-screen end point, and optionally
 * out to a separate exit point, by recomputing an anchored position every frame. Start fills in
 * any zero start or end position from the chosen screen side. Move then arms a timed window, and
 * Update interpolates with Game_GlobalFunc.move inside that window and snaps to the target once it
 * has passed. While moving it can set the shared Game_GlobalVar.gamePaused_GUIMove flag, and a
 * finished exit hides the object and can raise Game_GlobalVar.FakeEvent_GUIMoveExit, which OnExit
 * reports.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GUIMove_Script : MonoBehaviour {
	public Image parent;
	public g_ScreenSide screenSide;
	public g_ScreenSide exitSide;
	public bool pauseMatchWhenMoving;
	public bool isRow;
	/// <summary>
	/// Length in seconds of the last move; set by Move and reused for the automatic exit in Update.
	/// </summary>
	float moveDuration;
	public bool callbackOnExit;

	[HideInInspector]
	public bool isMoving;
	[HideInInspector]
	public bool moveDirection;
	[HideInInspector]
	public g_ScreenSide currentSide;
	[HideInInspector]
	public float pos01_time_start;
	[HideInInspector]
	public float pos01_time_end;

	// Positions (anchoredPosition3D); a zero start or end is filled in by Start
	public Vector3 pos01_start;
	public Vector3 pos01_end;
	[HideInInspector]
	public Vector3 pos01_exit;
	[HideInInspector]
	public Vector3 pos;

	/// <summary>
	/// Seconds after pos01_time_end before Update starts an exit by itself; zero turns this off.
	/// </summary>
	float waitBeforeExitDuration;


	// Use this for initialization
	void Start () 
	{
		parent = GetComponent<Image>();

		isMoving = false;

		// Rows keep their current y so that only x changes; other panels use y of 0.
		float y = 0f;
		if(isRow)
		{
			y = parent.rectTransform.anchoredPosition3D.y;
		}
		// The start is placed 1000 units past the chosen side, using the global screen sizes for
		// RIGHT and TOP; with screenWidth 1920, a RIGHT start has x 2920, and CENTER falls through
		// to the origin.
		if(pos01_start == Vector3.zero)
		{
			if(screenSide == g_ScreenSide.LEFT)
			{
				pos01_start = new Vector3(-1000f, y, 0f);
			}
			else if(screenSide == g_ScreenSide.RIGHT)
			{
				pos01_start = new Vector3(Game_GlobalVar.screenWidth+1000, y, 0f);
			}
			else if(screenSide == g_ScreenSide.TOP)
			{
				pos01_start = new Vector3(0f, Game_GlobalVar.screenHeight+1000, 0f);
			}
			else if(screenSide == g_ScreenSide.BOTTOM)
			{
				pos01_start = new Vector3(0f, -1000f, 0f);
			}
			else
			{
				pos01_start = new Vector3(0f, 0f, 0f);
			}

			parent.rectTransform.anchoredPosition3D = pos01_start;
			pos = pos01_start;
		}

		if(pos01_end == Vector3.zero)
		{
			pos01_end = new Vector3(0, y, 0);
		}

		// With a CENTER exit side, pos01_exit is left unset and moving out returns to pos01_start
		// instead.
		if(exitSide != g_ScreenSide.CENTER)
		{
			if(exitSide == g_ScreenSide.LEFT)
			{
				pos01_exit = new Vector3(-1000f, y, 0f);
			}
			else if(exitSide == g_ScreenSide.RIGHT)
			{
				pos01_exit = new Vector3(Game_GlobalVar.screenWidth+1000, y, 0f);
			}
			else if(exitSide == g_ScreenSide.TOP)
			{
				pos01_exit = new Vector3(0f, Game_GlobalVar.screenHeight+1000, 0f);
			}
			else if(exitSide == g_ScreenSide.BOTTOM)
			{
				pos01_exit = new Vector3(0f, -1000f, 0f);
			}
			else
			{
				pos01_exit = new Vector3(0f, 0f, 0f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isMoving)
		{
			// Until a delayed move begins, the panel is held at the position the move starts from.
			if(pos01_time_start > Time.fixedTime)
			{
				pos = moveDirection ? pos01_start : pos01_end;
				currentSide = screenSide;
			}

			// The shared pause flag is set on every frame of the move, not only at its start.
			if(pauseMatchWhenMoving && !Game_GlobalVar.gamePaused_GUIMove)
			{
				Game_GlobalVar.gamePaused_GUIMove = true;
			}

			//move out
			if(!moveDirection)
			{
				if(Time.fixedTime >= pos01_time_start && Time.fixedTime <= pos01_time_end)
				{
					if(exitSide == g_ScreenSide.CENTER)
					{
						pos = Game_GlobalFunc.move(pos01_end, pos01_start, pos01_time_start, pos01_time_end);
					}
					else
					{
						pos = Game_GlobalFunc.move(pos01_end, pos01_exit, pos01_time_start, pos01_time_end);
					}
				}
		
				// The time_end > 0 check keeps anything from snapping before the first Move. A
				// finished exit resets pos to pos01_start, even if the exit side differs, so the
				// next move in begins from there.
				if(pos01_time_end > 0 && Time.fixedTime > pos01_time_end)
				{
					pos = pos01_start;
					isMoving = false;

					if(pauseMatchWhenMoving)
					{
						Game_GlobalVar.gamePaused_GUIMove = false;
					}

					if(callbackOnExit)
					{
						Game_GlobalVar.FakeEvent_GUIMoveExit = true;
					}

					// parent is this object's own Image, so deactivating it also stops this Update
					// until Move reactivates it.
					parent.gameObject.SetActive(false);
				}
			}
			//move in
			else
			{
				if(Time.fixedTime >= pos01_time_start && Time.fixedTime <= pos01_time_end)
				{
					pos = Game_GlobalFunc.move(pos01_start, pos01_end, pos01_time_start, pos01_time_end);
				}
		
				if(pos01_time_end > 0 && Time.fixedTime > pos01_time_end)
				{
					pos = pos01_end;
					isMoving = false;
				}
			}
		}		
		else if(pos01_time_end > 0 && Time.fixedTime > pos01_time_end && pos != pos01_end)
		{
			pos = pos01_end;
		}

		if(parent.rectTransform.anchoredPosition3D != pos)
		{
			parent.rectTransform.anchoredPosition3D = pos;
		}

		// Checked every frame. Starting the exit pushes pos01_time_end forward, so the check next
		// passes only after that exit plus the wait.
		if(waitBeforeExitDuration > 0 && Time.fixedTime > (pos01_time_end + waitBeforeExitDuration))
		{
			isMoving = true;
			moveDirection = false;
			pos01_time_start = Time.fixedTime;
			pos01_time_end = pos01_time_start + moveDuration;
			currentSide = exitSide;

			AudioManager.playSound(AudioManager.soundFX_GUI_disappear);
		}

	}

	/// <summary>
	/// true moves in and false moves out; for example, Move(true, 1, 0.5) at fixedTime 10 gives a
	/// window from 11 to 11.5, and Update holds the panel at pos01_start until 11.
	/// </summary>
	public void Move(bool direction, float waitBeforeMoveDuration = 0f, float duration = 0.5f)
	{
		bool moveIn = true;

		// Moving in snaps the panel to its start and reactivates it before the window opens.
		if(direction == moveIn && parent != null)
		{
			parent.rectTransform.anchoredPosition3D = pos01_start;

			if(!parent.isActiveAndEnabled)
			{
				parent.gameObject.SetActive(true);
			}
		}

		isMoving = true;
		moveDirection = direction;
		moveDuration = duration;
		pos01_time_start = Time.fixedTime + waitBeforeMoveDuration;
		pos01_time_end = pos01_time_start + moveDuration;

		if(direction)
		{
			currentSide = g_ScreenSide.CENTER;
		}
		else
		{
			currentSide = screenSide;
		}

		if(direction)
		{
			AudioManager.playSound(AudioManager.soundFX_GUI_appear);
		}
		else
		{
			AudioManager.playSound(AudioManager.soundFX_GUI_disappear);
		}
	}

	/// <summary>
	/// Only stores the delay; Update measures it from pos01_time_end.
	/// </summary>
	public void WaitThenExit(float duration = 1f)
	{
		waitBeforeExitDuration = duration;
	}

	/// <summary>
	/// Reports the shared flag, which this class sets but never clears.
	/// </summary>
	public bool OnExit()
	{
		return Game_GlobalVar.FakeEvent_GUIMoveExit;
	}
}
