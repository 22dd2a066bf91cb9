/*
 * Binds one history-table row to its Image and to eleven child Text cells (Text_01 to Text_11)
 * when it starts. After that, it sets the row's background back to the shared primary color every
 * frame. Other code fills in the cells and moves the row through these public fields; this script
 * only looks them up.
 */
using UnityEngine;
using UnityEngine.UI;

public class Row_History_Script : MonoBehaviour {

	[HideInInspector]public Image row;
	[HideInInspector]public Text column_01;
	[HideInInspector]public Text column_02;
	[HideInInspector]public Text column_03;
	[HideInInspector]public Text column_04;
	[HideInInspector]public Text column_05;
	[HideInInspector]public Text column_06;
	[HideInInspector]public Text column_07;
	[HideInInspector]public Text column_08;
	[HideInInspector]public Text column_09;
	[HideInInspector]public Text column_10;
	[HideInInspector]public Text column_11;

	[HideInInspector]public GUIMove_Script moveScript;

    void Start()
    {
        row = GetComponent<Image>();

        // Each Find needs a child with exactly this name under the row. If one is missing,
        // GetComponent is called on null and Start throws.
        column_01 = row.transform.Find("Text_01").GetComponent<Text>();
        column_02 = row.transform.Find("Text_02").GetComponent<Text>();
        column_03 = row.transform.Find("Text_03").GetComponent<Text>();
        column_04 = row.transform.Find("Text_04").GetComponent<Text>();
        column_05 = row.transform.Find("Text_05").GetComponent<Text>();
        column_06 = row.transform.Find("Text_06").GetComponent<Text>();
        column_07 = row.transform.Find("Text_07").GetComponent<Text>();
        column_08 = row.transform.Find("Text_08").GetComponent<Text>();
        column_09 = row.transform.Find("Text_09").GetComponent<Text>();
        column_10 = row.transform.Find("Text_10").GetComponent<Text>();
        column_11 = row.transform.Find("Text_11").GetComponent<Text>();

        moveScript = GetComponent<GUIMove_Script>();
    }

    // Update is called once per frame
    void Update()
    {
        if (row.color != Game_GlobalVar.ColorPrimary) { row.color = Game_GlobalVar.ColorPrimary; }
    }
}
