/*
 * Shows current as a bar by stretching the Bar child's right anchor to current / max and printing
 * the number. When compare is set, it marks the gap to compare_with_value with the Difference
 * image: a no-colored segment extends past the bar's end when current is lower, and a yes-colored
 * segment is cut back from the bar's end when current is equal or higher.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIBar_Script : MonoBehaviour {

	private Image bar;
	private Image difference;
	private Text text_Value;

	public float min;
	public float max;
	public float current;
	public float compare_with_value;

	public bool compare;

	void Start () {
		bar = transform.Find("Bar").GetComponent<Image>();
		difference = transform.Find("Difference").GetComponent<Image>();
		text_Value = transform.Find("Text_Value").GetComponent<Text>();
	}

	void Update () {
		// Bar
		bar.rectTransform.anchorMax = new Vector2(Mathf.Clamp(current / max, 0.0f, 1.0f), 1.0f);
		text_Value.text = current.ToString();
		
		if (compare) {
			// Difference with compare_with_value
			float c = current - compare_with_value;
			difference.enabled = true;
			if(c < 0) {
				difference.color = Game_GlobalVar.ColorNo;
				// With max 100, current 40 and compare_with_value 60, the bar ends at 0.4 and the
				// segment spans 0.4 to 0.6, clamped to the 0..1 anchor range.
				difference.rectTransform.anchorMax = new Vector2(Mathf.Clamp(bar.rectTransform.anchorMax.x + Mathf.Abs(c) / max, 0.0f, 1.0f), 1.0f);
				difference.rectTransform.anchorMin = new Vector2(Mathf.Clamp(bar.rectTransform.anchorMax.x, 0.0f, 1.0f), 0.0f);
			}else {
				difference.color = Game_GlobalVar.ColorYes;
				difference.rectTransform.anchorMax = new Vector2(Mathf.Clamp(bar.rectTransform.anchorMax.x, 0.0f, 1.0f), 1.0f);
				difference.rectTransform.anchorMin = new Vector2(Mathf.Clamp(bar.rectTransform.anchorMax.x - Mathf.Abs(c) / max, 0.0f, 1.0f), 0.0f);
			}
		}else {
			difference.enabled = false;
		}
	}
}
