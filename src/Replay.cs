using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Replay samples of one player slot. A struct, because MP_Manager creates the lists on the raw
/// array elements.
/// </summary>
public struct Replay_Player
{
	public List<Replay_Player_Data> data;
}

/// <summary>
/// One replay sample of a player: match timer, position and Euler angles.
/// </summary>
public class Replay_Player_Data
{
	public float timestamp;
	public Vector3 pos;
	public Vector3 rot;
}

/// <summary>
/// One replay sample of the ball: match timer, position and Euler angles.
/// </summary>
public class Replay_Ball
{
	public float timestamp;
	public Vector3 pos;
	public Vector3 rot;
}
