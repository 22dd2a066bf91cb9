/*
 * Tints this object's Image with the global cash color once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIImage_Cash : MonoBehaviour
{
    Image icon;
	// Use this for initialization
	void Start ()
    {
        icon = GetComponent<Image>();
        icon.color = Game_GlobalVar.ColorCash;
	}
}
