/*
 * Each LateUpdate, colours a Text by the sign of the number parsed from its own content: ColorYes
 * when positive, ColorNo when negative, and no change at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUINegative_Script : MonoBehaviour {
	Text text;
	float number;
	
	Color ColorPositive;
	Color ColorNegative;

	// Use this for initialization
	void Start () 
	{
		text = GetComponent<Text>();
		ColorPositive = Game_GlobalVar.ColorYes;
		ColorNegative = Game_GlobalVar.ColorNo;
	}

	
	// Update is called once per frame
	void LateUpdate () {
		number = Game_GlobalFunc.getNumberFromText(text.text);
	
		if(number > 0)
		{
			if(text.color != ColorPositive)
			{
				text.color = ColorPositive;
			}
		}
		else if(number < 0)
		{
			if(text.color != ColorNegative)
			{
				text.color = ColorNegative;
			}
		}
	}
}
