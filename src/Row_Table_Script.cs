/*
 * Binds one league-table row to ten Text cells and a club-name editor, and registers it in
 * GUI_Manager.gui_Screen_TableRow under its rowNumber. Each frame it sets its color and shows or
 * hides itself from visible. Editing stores the new name through Save_EditClubName, then redraws
 * the whole table with GUI_Manager.screen_Table.
 */
using UnityEngine;
using UnityEngine.UI;

public class Row_Table_Script : MonoBehaviour {

	[HideInInspector]public Image row;
	/// <summary>
	/// This value is used as the slot index in gui_Screen_TableRow and, minus one, as the index
	/// into GUI_Manager.leagueTable.
	/// </summary>
	public int rowNumber;
	/// <summary>
	/// Rows start hidden until other code sets visible, and Update then applies it.
	/// </summary>
	public bool visible = false;
    public bool highlighted = false;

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

	public InputField editClubName;
	public Image editClubName_FinishEdit;
	[HideInInspector]public GUIMove_Script moveScript;

    void Start()
    {
        row = GetComponent<Image>();

        editClubName = row.transform.Find("InputField_ClubName").GetComponent<InputField>();
		// The editor and its finish-edit image stay hidden until the name is clicked.
		editClubName.gameObject.SetActive(false);
        editClubName_FinishEdit = row.transform.Find("Image_FinishEdit").GetComponent<Image>();
		editClubName_FinishEdit.gameObject.SetActive(false);
        
        column_01  = row.transform.Find("Text_01").GetComponent<Text>();
        column_02  = row.transform.Find("Text_02").GetComponent<Text>();
        column_03  = row.transform.Find("Text_03").GetComponent<Text>();
        column_04  = row.transform.Find("Text_04").GetComponent<Text>();
        column_05  = row.transform.Find("Text_05").GetComponent<Text>();
        column_06  = row.transform.Find("Text_06").GetComponent<Text>();
        column_07  = row.transform.Find("Text_07").GetComponent<Text>();
		column_08  = row.transform.Find("Text_08").GetComponent<Text>();
        column_09  = row.transform.Find("Text_09").GetComponent<Text>();
        column_10  = row.transform.Find("Text_10").GetComponent<Text>();

		moveScript = GetComponent<GUIMove_Script>();

        GUI_Manager.gui_Screen_TableRow[rowNumber] = this;
    }

    /// <summary>
    /// The club-name editor: the name's button opens it with the club's name, and the field's end of
    /// edit keeps the new name for this row's club (Save_EditClubName) and shows it in the table.
    /// </summary>
    public void OnClick_EditClubName()
    {
        // Column 2 holds the club name shown, so the editor opens with it.
        editClubName.text = column_02.text;
        editClubName.gameObject.SetActive(true);
        editClubName_FinishEdit.gameObject.SetActive(true);
    }

    public void OnEndEdit_ClubName(string nameEdit)
    {
        // rowNumber is one-based here, so row 1 edits leagueTable[0]. The name is stored and
        // applied, and then the table is rebuilt so the new name appears.
        Save_EditClubName.add_EditClubName(GUI_Manager.leagueTable[rowNumber - 1].team, nameEdit);
        Save_EditClubName.use_EditClubName();
        editClubName.gameObject.SetActive(false);
        editClubName_FinishEdit.gameObject.SetActive(false);
        GUI_Manager.screen_Table();
    }

    // Update is called once per frame
    void Update()
    {
        // Primary is set first and highlight second, so a highlighted row ends the frame
        // highlighted.
        if(row.color != Game_GlobalVar.ColorPrimary) { row.color = Game_GlobalVar.ColorPrimary; }
        if (highlighted && row.color != Game_GlobalVar.ColorHighlight) { row.color = Game_GlobalVar.ColorHighlight; }
        // Once hidden, Update no longer runs on this object, so showing the row again needs
        // activation from outside.
        if (row.isActiveAndEnabled != visible) { row.gameObject.SetActive(visible); }
    }
}
