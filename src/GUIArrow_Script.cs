/*
 * Shows an arrow on this object's Image that points up in the global yes color when newValue
 * exceeds oldValue, points down in the no color when it is lower, and hides when they are equal.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIArrow_Script : MonoBehaviour {
		
	public Image guiArrow;
	
	public float newValue;
	public float oldValue;
	
	void Start () {
		guiArrow = GetComponent<Image>();
	}
		
	void Update () {
		// For example, newValue 12 and oldValue 10 give 2, so the arrow stays at 0 degrees. A
		// negative difference turns it 180 degrees.
		float difference = this.newValue - this.oldValue;
		if(difference > 0) {
			if(guiArrow.enabled == false) {
				guiArrow.enabled = true;
			}
			guiArrow.color = Game_GlobalVar.ColorYes;
			guiArrow.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}else if(difference < 0) {
			if(guiArrow.enabled == false) {
				guiArrow.enabled = true;
			}
			guiArrow.color = Game_GlobalVar.ColorNo;
			guiArrow.transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
		}else {
			if(guiArrow.enabled == true) {
				guiArrow.enabled = false;
			}
		}
	}
}
