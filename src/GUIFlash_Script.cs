/*
 * Makes an Image, or a Text when the object has no Image, pulse by setting its alpha from
 * Game_GlobalFunc.textFlash each frame while startFlashing is on. When flashing is turned off, the
 * alpha captured in Start is written back once the current alpha differs from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIFlash_Script : MonoBehaviour
{
    Image parent;
    Text text;
    Color color;

    public bool startFlashing = true;

    float initAlpha = 1;
    
    // Use this for initialization
    void Start ()
    {
        parent = GetComponent<Image>();

        // An Image takes precedence; text is then never looked up, so only the Image is updated.
        if (parent == null)
        {
            text = GetComponent<Text>();
            color = text.color;
            initAlpha = text.color.a;
        }
        else
        {
            color = parent.color;
            initAlpha = parent.color.a;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (startFlashing)
        {
            //Fade Normal Flash Color
            color.a = Game_GlobalFunc.textFlash();

            if (parent != null)
            {
                parent.color = color;
            }

            if (text != null)
            {
                text.color = color;
            }
        }
        else
        {
            if (!startFlashing)
            {
                if(initAlpha != (parent != null ? parent.color.a : text.color.a))
                {
                    color.a = initAlpha;

                    if (parent != null)
                    {
                        parent.color = color;
                    }
                    if (text != null)
                    {
                        text.color = color;
                    }
                }
            }

        }
    }
}
