/*
 * Pops a labelled Image in by scaling it from zero to full size after an optional delay. Expand
 * sets the label, zeroes the scale and records a start and end time; Update then drives localScale
 * with moveExponential only while Time.fixedTime lies between them.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GUIExpand_Script : MonoBehaviour {

    public Image parent;
    public Text text;

    float expandDuration;

    [HideInInspector]
    public float expand_time_start;

    [HideInInspector]
    public float expand_time_end;

    Vector3 scale_current;

	// Update is called once per frame
	void Update () {
        if (expand_time_start > 0)
        {
            if (Time.fixedTime >= expand_time_start && Time.fixedTime <= expand_time_end)
            {
                scale_current = Game_GlobalFunc.moveExponential(Vector3.zero, Vector3.one, expand_time_start, expand_time_end);
                parent.rectTransform.localScale = scale_current;
            }
        }

	}

    public void Expand(string textExpand = "Score", float waitBeforeExpand = 0, float duration = 0.75f)
    {
        parent = GetComponent<Image>();
        text = transform.Find("Text").GetComponent<Text>();
        parent.rectTransform.localScale = Vector3.zero;
        text.text = textExpand;
        parent.gameObject.SetActive(true);

        expandDuration = duration;
        
        // Example: called at fixedTime 10 with a 0.5 wait and 0.75 duration, scaling runs from
        // 10.5 to 11.25.
        expand_time_start = Time.fixedTime + waitBeforeExpand;
        expand_time_end = expand_time_start + expandDuration;
    }
}
