/*
 * Makes a UI Text flash: alpha starts at zero when startInvisible is set, then, after
 * delayBeforeFlash seconds of fixed time, every frame takes it from Game_GlobalFunc.textFlash
 * based on the original alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_Flash : MonoBehaviour
{
	public float delayBeforeFlash;
	public bool  startInvisible = true;

	private Text text;
	private Color color;
	private float initAlpha;
	private float timeStart;

	void Start()
	{
		text = GetComponent<Text>();
		color = text.color;
		initAlpha = text.color.a;

		if (startInvisible)
		{
			color.a = 0f;
		}

		timeStart = Time.fixedTime + delayBeforeFlash;
		text.color = color;
	}

	void Update()
	{
		if (Time.fixedTime > timeStart)
		{
			color.a = Game_GlobalFunc.textFlash(initAlpha, 3f);
			text.color = color;
		}
	}
}
