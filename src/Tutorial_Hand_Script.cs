/*
 * Animates a tutorial hand graphic through a per-frame state machine in Update. READY hides
 * everything. START shows the hand, prepares the motion window, marker and pulse ring, then moves
 * to IN_PROGRESS. IN_PROGRESS slides the hand from move_start to move_end over move_duration and
 * loops, drags the marker along, grows the pulse ring and swaps the two images to mimic tapping.
 * PAUSED hides the visuals, and FINISH deactivates the object and moves to END. Nothing here sets
 * START or PAUSED, so those come from other code writing the public state field.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Tutorial_Hand_Script : MonoBehaviour {

	public Image gImage_01;
	public Image gImage_02;

	/// <summary>
	/// Starts hidden; the READY branch keeps images, marker and pulse disabled every frame until
	/// state changes.
	/// </summary>
	public g_TutorialState state = g_TutorialState.READY;

	// Movement
	public GameObject move_start;
	public GameObject move_end;
	public float move_duration = 1.0f;

	private float move_timer_start;
	private float move_timer_end;

	// Marker
	public GameObject gMarker;
	private MeshRenderer gMarker_rend;

	public bool gMarker_trail = false;
	private TrailRenderer gMarker_trail_rend;

	public bool gMarker_pulse = false;
	public Shape_Script gMarker_pulse_script;

	private Color gMarker_color = Game_GlobalVar.ColorHighlight_Default;
	private float gMarker_pulse_radius = 1.5f;

	private float tap_timer = 0.0f;

	/// <summary>
	/// Written by the IN_PROGRESS branch and applied to both the hand image and the marker at the
	/// end of that branch.
	/// </summary>
	private Vector3 pos;             // current hand position
	private Vector3 gMarker_offset;  // from the hand image to the marker

	void Start() {
		if (gImage_01 != null) {
			// Start position
			pos = gImage_01.transform.position;

			// Set to same relative position as image to marker
			if (gMarker != null) {
				gMarker_rend = gMarker.GetComponent<MeshRenderer>();

				// Computed once, from the positions the image and marker have at Start.
				gMarker_offset = gImage_01.transform.position - gMarker.transform.position;
				// Requires the marker to have a child named Trail that carries a TrailRenderer.
				gMarker_trail_rend = gMarker.transform.Find("Trail").GetComponent<TrailRenderer>();
			}
		}

		// Secondary image disable
		if (gImage_02 != null) {
			gImage_02.enabled = false;
		}
	}

	void Update () {
		if (state == g_TutorialState.READY) {
			// Disable all images
			if (gImage_01 != null) {
				gImage_01.enabled = false;
			}

			if (gImage_02 != null) {
				gImage_02.enabled = false;
			}

			// Disable marker
			if (gMarker != null) {
				gMarker_rend.enabled = false;
			}

			if (gMarker_pulse_script != null) {
				gMarker_pulse_script.lineRenderer.enabled = false;
				gMarker_pulse_script.rend.enabled = false;
			}
		}
		else if (state == g_TutorialState.START) {
			state = g_TutorialState.IN_PROGRESS;

			if (gMarker != null) {
				gMarker_rend.enabled = true;
			}

			if (gImage_01 != null) {
				gImage_01.enabled = true;

				if (gImage_02 != null) {
					gImage_02.enabled = false;
				}

				// Prepare next move coordinates and time
				if (move_start != null && move_end != null) {
					pos = gImage_01.transform.position;

					// The motion window uses fixed time; with move_duration 1.0 and fixedTime 3.0,
					// the hand travels until fixedTime exceeds 4.0.
					move_timer_start = Time.fixedTime;
					move_timer_end = move_timer_start + move_duration;   // Duration of the move
				}

				// Marker
				if (gMarker != null && gMarker_trail == true) {
					gMarker_rend.material.color = gMarker_color;

					// Initialize marker
					gMarker.gameObject.SetActive (true);
					gMarker.transform.position = gImage_01.transform.position + gMarker_offset;
				} else if (gMarker != null && gMarker_pulse == true) {
					gMarker_rend.material.color = gMarker_color;

					// Initialize marker
					gMarker.gameObject.SetActive (true);
					gMarker.transform.position = gImage_01.transform.position + gMarker_offset;
				} else if (gMarker != null) {
					// Reached only with a marker assigned; a marker is only shown
					// with trail or pulse on.
					gMarker.gameObject.SetActive (false);
				}

				if (gMarker_pulse_script != null) {
					gMarker_pulse_script.lineRenderer.enabled = true;
					gMarker_pulse_script.rend.enabled = true;

					gMarker_pulse_script.setColor (gMarker_color, gMarker_color, "Tutorial_Pulse");

					// The ring starts collapsed and grows from zero in IN_PROGRESS.
					gMarker_pulse_script.radiusOfCircle = 0.0f;
					gMarker_pulse_script.gameObject.layer = 5;		// UI
				}
			}
		}
		else if (state == g_TutorialState.IN_PROGRESS) {
			// Marker
			if (gMarker != null && gMarker_trail == false && gMarker_pulse == false) {
				// Checks the trail's enabled flag, so the clear-and-hide runs once rather than
				// every frame.
				if (gMarker_trail_rend.enabled == true) {
					gMarker_trail_rend.Clear ();
					gMarker_trail_rend.enabled = false;
					gMarker.gameObject.SetActive (false);	// Disable marker
				}
			} else if (gMarker != null && (gMarker_trail == true || gMarker_pulse == true)) {
				if (gMarker_trail_rend.enabled == false) {
					gMarker.gameObject.SetActive (true);
					gMarker_trail_rend.Clear ();
					gMarker_trail_rend.enabled = true;
				}
			}

			if (move_start != null && move_end != null) {
				// Once fixed time passes the window end, the hand jumps back to move_start and a
				// new window starts on the next frame.
				if (Time.fixedTime <= move_timer_end) {
					pos = Game_GlobalFunc.move(move_start.transform.position, move_end.transform.position, move_timer_start, move_timer_end);

					// The trail is cleared before being enabled, so the jump back to the start
					// point leaves no streak.
					if (gMarker_trail_rend != null && gMarker_trail_rend.enabled == false) {
						gMarker_trail_rend.Clear ();
						gMarker_trail_rend.enabled = true;
					}
				} else {	// Make stuff go back to beginning
					// Hides the trail for the frame of the jump, and the branch above turns it
					// back on.
					if (gMarker_trail_rend != null && gMarker_trail_rend.enabled == true) {
						gMarker_trail_rend.Clear ();
						gMarker_trail_rend.enabled = false;
					}

					pos = move_start.transform.position;

					move_timer_start = Time.fixedTime;
					move_timer_end = move_timer_start + move_duration;
				}
			}

			// Pulse marker
			if (gMarker_pulse_script != null && gMarker != null) {
				if (gMarker_pulse == false) {
					gMarker_pulse_script.lineRenderer.enabled = false;
					gMarker_pulse_script.rend.enabled = false;
				} else {
					gMarker_pulse_script.lineRenderer.enabled = true;
					gMarker_pulse_script.rend.enabled = true;

					// Pulse marker
					if (Time.deltaTime > 0) {
						// The radius grows 4 units per second. Starting from 0 it reaches 1.5
						// after about 0.375 s, then cycles from 0.5 to 1.5 every 0.25 s.
						gMarker_pulse_script.radiusOfCircle += (4.0f * Time.deltaTime);
					}

					// The pulse radius is 1.5 and the ring restarts at 0.5, not at zero.
					if (gMarker_pulse_script.radiusOfCircle >= gMarker_pulse_radius) {
						gMarker_pulse_script.radiusOfCircle = 0.5f;
					}

					// Specify color scheme overrides
					g_ColorScheme theme = GUI_Manager.getColorScheme ();
					// These two schemes draw the ring with 10 points and the others with 60.
					if (theme == g_ColorScheme.BLOCKY || theme == g_ColorScheme.PASSY) {
						gMarker_pulse_script.pointsInCircle = 10;
					} else {
						gMarker_pulse_script.pointsInCircle = 60;
					}
				}
			}

			// Set image
			if (gImage_01 != null) {
				gImage_01.transform.position = pos;
			}

			// Set marker
			if (gMarker != null) {
				gMarker.transform.position = pos - gMarker_offset;
			}

			// Double tap
			if (gImage_01 != null && gImage_02 != null) {
				// The timer accumulates frame time, and once it reaches 0.5 s the two images swap.
				// At 60 fps that is about every 30 frames.
				if (tap_timer >= 0.5f) {
					if (gImage_01.enabled) {
						gImage_01.enabled = false;
						gImage_02.enabled = true;
					} else {
						gImage_01.enabled = true;
						gImage_02.enabled = false;
					}

					// Resetting to zero rather than subtracting 0.5 drops the overshoot, so each
					// swap interval runs slightly over 0.5 s.
					tap_timer = 0.0f;
				} else {
					tap_timer += Time.deltaTime;
				}
			}
		}
		else if (state == g_TutorialState.PAUSED) {
			// Hiding runs once, on the first paused frame that still shows an image; unset
			// images, marker and trail are skipped.
			if ((gImage_01 != null && gImage_01.enabled) || (gImage_02 != null && gImage_02.enabled)) {
				// Disable all images
				if (gImage_01 != null) {
					gImage_01.enabled = false;
				}

				if (gImage_02 != null) {
					gImage_02.enabled = false;
				}

				if (gMarker_trail_rend != null) {
					gMarker_trail_rend.Clear ();
					gMarker_trail_rend.enabled = false;
				}
				if (gMarker != null) {
					gMarker.gameObject.SetActive (false);
				}
			}

			// The pulse ring is hidden on every paused frame, not only on the first one.
			if (gMarker_pulse_script != null) {
				gMarker_pulse_script.lineRenderer.enabled = false;
				gMarker_pulse_script.rend.enabled = false;
			}
		}
		else if (state == g_TutorialState.FINISH) {
			if (gMarker_pulse_script != null) {
				gMarker_pulse_script.lineRenderer.enabled = false;
				gMarker_pulse_script.rend.enabled = false;
			}

			// A deactivated GameObject gets no Update calls, so the END branch runs only if the
			// object is activated again.
			this.gameObject.SetActive (false);
			state = g_TutorialState.END;
		}
		else if (state == g_TutorialState.END) {
			// Do nothing
		}
	}
}
