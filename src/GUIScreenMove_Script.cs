/*
 * Snaps its Image's anchored position to the origin once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GUIScreenMove_Script : MonoBehaviour {
	Image screen;
	Vector3 pos01_end;

	// Use this for initialization
	void Start () 
	{
		screen = GetComponent<Image>();

		pos01_end = new Vector3(0,0,0);

		screen.rectTransform.anchoredPosition3D = pos01_end;
	}
}
