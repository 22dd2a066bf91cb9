/* Text_Fade.cs
 *
 * This script is used for animating text fade in / fade out
 */

using UnityEngine;
using UnityEngine.UI;

public class Text_Fade : MonoBehaviour
{
	public bool fadeIn = true;
	public float duration = 1f;
	public float delayBeforeFade;
	private Game_GlobalFunc.Lerp_Type lerpType = Game_GlobalFunc.Lerp_Type.SMOOTHSTEP_EXPONENTIAL;

	private Text text;
	private Color color;
	private float timeStart, timeEnd;

	void Start()
	{
		text = GetComponent<Text>();
		color = text.color;
		// Both times use the fixed-time clock; with a delay of 0.5 and a duration of 1, the fade
		// runs from 0.5 to 1.5 seconds after Start.
		timeStart = Time.fixedTime + delayBeforeFade;
		timeEnd = timeStart + duration;
	}

	void Update()
	{
		// Once the end time passes, alpha is no longer written and keeps its last value.
		if (timeEnd >= Time.fixedTime)
		{
			if (fadeIn)
			{
				color.a = Game_GlobalFunc.lerp(0, 1, timeStart, timeEnd, lerpType);
			}
			else
			{
				color.a = Game_GlobalFunc.lerp(1, 0, timeStart, timeEnd, lerpType);
			}

			text.color = color;
		}
	}
}
