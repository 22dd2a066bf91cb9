/*
 * Fades a text label and its outline as a target object comes near it on screen. Start caches the
 * label's child Text, that Text's Outline and their starting alphas. Each frame Update projects
 * the label through the overlay camera and the target through the main camera, measures their
 * screen distance in pixels, and inside 100 pixels scales both alphas by distance over 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIFadeNearObject_Script : MonoBehaviour
{
    public GameObject fadeNearThisObject;

    RectTransform rectTransform;

    Text text;
    Color textColor;
    float alpha_init;
    float alpha_current;

    Outline outline;
    Color outlineColor;
    float alphaOutline_init;

    float distance_fade = 100;

    public Vector2 posObj_01;
    public Vector2 posObj_02;
    public float distance;

    // Use this for initialization
    void Start ()
    {
        rectTransform = GetComponent<RectTransform>();

        text = GetComponentInChildren<Text>();
        // Text RGB is cached only here, so later changes to the text's RGB are overwritten; the
        // outline color is re-read before each write.
        textColor = text.color;
        alpha_init = text.color.a;

        outline = text.GetComponent<Outline>();
        outlineColor = outline.effectColor;
        alphaOutline_init = outline.effectColor.a;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (fadeNearThisObject != null)
        {
            Vector3 cameraPos_01 = Soccer.Object_GUI_Overlay_Camera.WorldToScreenPoint(rectTransform.position);
            posObj_01 = new Vector2(cameraPos_01.x, cameraPos_01.y);

            Vector3 cameraPos_02 = Camera.main.WorldToScreenPoint(fadeNearThisObject.transform.position);
            posObj_02 = new Vector2(cameraPos_02.x, cameraPos_02.y);

            distance = Vector2.Distance(posObj_01, posObj_02);

            if (distance <= distance_fade)
            {
                //Fade Normal Flash Color
                alpha_current = distance / distance_fade;

                // Example: 25 pixels away gives a factor of 0.25, so a text alpha of 0.8 becomes
                // 0.2; at zero distance the label is fully transparent.
                textColor.a = alpha_current * alpha_init;
                text.color = textColor;

                outlineColor = outline.effectColor;
                outlineColor.a = alpha_current * alphaOutline_init;
                outline.effectColor = outlineColor;
            }
            else
            {
                // Restores the starting alphas once on leaving range, then sets alpha_current so
                // later frames skip this block.
                if (alpha_current != alpha_init)
                {
                    alpha_current = alpha_init;

                    textColor.a = alpha_init;
                    text.color = textColor;

                    outlineColor = outline.effectColor;
                    outlineColor.a = alphaOutline_init;
                    outline.effectColor = outlineColor;
                }
            }
        }
    }
}
