using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The current swipe (Game_Controls.gestureSwipe) and the curl it gives the kicked ball. A struct,
/// because Game_Controls resets it with default(Gesture_Swipe) and then sets the touches list.
/// </summary>
public struct Gesture_Swipe
{
	public List<Vector3> touches;           // swipe points, rotated by the camera yaw
	public float time;                      // swipe duration (under 0.1 s is a flick)
	public Vector3 ball_pos_init;           // ball position at the end of the swipe
	public float greatest_deviation;        // signed curl, clamped to +-20
	public Vector3 ball_velocity_init;      // ball velocity on the first moving frame (zero = unset)
	public float distance_end;              // predicted roll-out distance
	public float distance;                  // distance travelled
	public float distance_progress;         // distance / distance_end
	public bool force_init;
	public bool force_halfway;
	public Vector3 force_perpendicular;     // sideways curl impulse
}
