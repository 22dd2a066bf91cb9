using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: DoShake(amount, time) moves its local position by up to amount
/// on x and y every frame for time seconds, then puts it back.
/// </summary>
public class Camera_Shake : MonoBehaviour
{
	private bool shaking;
	private float shake_amount;
	private float shake_time_end;
	private Vector3 offset;

	public void DoShake(float amount, float time)
	{
		shaking = true;
		shake_amount = amount;
		shake_time_end = Time.time + time;
	}

	// After the cameras have moved for the frame: undo last frame's offset, then add a new one.
	void LateUpdate()
	{
		if (!shaking)
		{
			return;
		}

		transform.localPosition -= offset;
		offset = Vector3.zero;

		if (Time.time < shake_time_end)
		{
			offset = new Vector3(Random.Range(-shake_amount, shake_amount), Random.Range(-shake_amount, shake_amount), 0f);
			transform.localPosition += offset;
		}
		else
		{
			shaking = false;
		}
	}
}
