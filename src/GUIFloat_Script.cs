/*
 * Floats an Image from a world position diagonally across the overlay canvas and then hides it.
 * Float converts the world point to canvas units, computes start and end positions and records
 * three times; Update moves the Image between them with moveExponential and deactivates it once
 * the last time has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GUIFloat_Script : MonoBehaviour {

    public Image parent;

    float floatDuration;

    [HideInInspector]
    public float float_time_start;

    [HideInInspector]
    public float float_time_stop;

    [HideInInspector]
    public float float_time_end;

    // Float path (anchoredPosition)
    Vector3 pos;
    Vector3 pos_start;
    Vector3 pos_end;

    // Use this for initialization
    void Awake ()
    {
        parent = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (float_time_start > 0)
        {
            if (Time.fixedTime >= float_time_start && Time.fixedTime <=  float_time_stop)
            {
                // The curve is timed to float_time_end, but updates stop at float_time_stop, so
                // the Image holds its last position during waitEnd.
                pos = Game_GlobalFunc.moveExponential(pos_start, pos_end, float_time_start, float_time_end);
                parent.rectTransform.anchoredPosition = pos;
            }
        }
        if (float_time_end > 0)
        {
            if(Time.fixedTime > float_time_end && parent.isActiveAndEnabled)
            {
                parent.gameObject.SetActive(false);
            }
        }
    }

    public void Float(
        Vector3 posStart,
        bool up = true,
        bool left = false,
        float waitBeforeFloat = 0, 
        float duration = 1, 
        float waitEnd = 0.25f, 
        float floatDistance = 100)
    {
        //Adjust for the scaled ui scaling of the screen.
        pos_start = RectTransformUtility.WorldToScreenPoint(Camera.main, posStart) / GUI_Manager.GUI_Overlay.scaleFactor;

        parent.rectTransform.anchoredPosition = pos_start;

        //Corrected for centering.
        if (left)
        {
            pos_start.x = pos_start.x - 40;
        }
        else
        {
            pos_start.x = pos_start.x + 40;
        }

        pos = pos_start;
        pos_end = pos_start;

        // The end lies 110 units beyond the shifted start horizontally and floatDistance above or
        // below it; with defaults, going up and right, it ends 150 right of and 100 above the
        // projected point.
        if (left)
        {
            pos_end.x = pos_start.x - 110;
        }
        else
        {
            pos_end.x = pos_start.x + 110;
        }

        if (up)
        {
            
            pos_end.y = pos_start.y + floatDistance;
        }
        else
        {
            pos_end.y = pos_start.y - floatDistance;
        }

        parent.gameObject.SetActive(true);

        floatDuration = duration;

        float_time_start = Time.fixedTime + waitBeforeFloat;
        float_time_stop = float_time_start + floatDuration;
        // Example: called at fixedTime 5 with defaults gives start 5, stop 6 and end 6.25.
        float_time_end = float_time_start + floatDuration + waitEnd;
    }
}
