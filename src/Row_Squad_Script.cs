/*
 * Drives one row of the squad list. On start it looks up its text cells, star bar, swap button,
 * status and formation badges and progress arrow by name, then registers itself in
 * GUI_Manager.gui_Row_Squad_List. Each frame it settles its color, visibility and star bar. Clicks
 * only write static GUI_Manager fields, which other code consumes; a swap takes two OnClick_Swap
 * calls, and OnClick_Swap_Clear undoes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Row_Squad_Script : MonoBehaviour {

	[HideInInspector]public Image row;
	/// <summary>
	/// This is the slot in GUI_Manager.gui_Row_Squad_List and the number matched against
	/// RowSquadSwap_From and RowSquadSwap_To to decide highlighting.
	/// </summary>
	public int rowNumber;
	public bool copy = false;

	[HideInInspector]public Button button;
	[HideInInspector]public bool mouseOver = false;
	[HideInInspector]public bool swapFrom = false;	
	[HideInInspector]public bool swapTo = false;	

	[HideInInspector]public Text column_01;
	[HideInInspector]public Text column_02;
	[HideInInspector]public Text column_03;
	[HideInInspector]public Text column_04;
	[HideInInspector]public Text column_05;
	[HideInInspector]public Text column_06;
	[HideInInspector]public Text column_07;

	[HideInInspector]public GUIBar_Star_Script bar_star;
	public bool 		visible = true;
	public bool 		starBar_visible = true;
	[HideInInspector]public GUIButton_Script swap;

	[HideInInspector]public Image 		status;
	[HideInInspector]public Text 		status_text;

	[HideInInspector]public Image 		formation;
	[HideInInspector]public Text 		formation_text;
	[HideInInspector]public GUIArrow_Script 	progress;

	[HideInInspector]public GUIMove_Script moveScript;

	[HideInInspector]public Color overrideColor = Color.clear;

    void Start()
    {
        row = GetComponent<Image>();

        button = row.transform.Find("Button").GetComponent<Button>();

        column_01  = row.transform.Find("Text_01").GetComponent<Text>();
        column_02  = row.transform.Find("Text_02").GetComponent<Text>();
        column_03  = row.transform.Find("Text_03").GetComponent<Text>();
        column_04  = row.transform.Find("Text_04").GetComponent<Text>();
        column_05  = row.transform.Find("Text_05").GetComponent<Text>();
        column_06  = row.transform.Find("Text_06").GetComponent<Text>();
        column_07  = row.transform.Find("Text_07").GetComponent<Text>();

		bar_star 	= row.transform.Find("GUIBar_Star").GetComponent<GUIBar_Star_Script>();
		swap 		= row.transform.Find("Button_Swap").GetComponent<GUIButton_Script>();
		
		status 		= row.transform.Find("Status").GetComponent<Image>();
		status_text 		= status.transform.Find("Text").GetComponent<Text>();

		formation 	= row.transform.Find("Formation").GetComponent<Image>();
		formation_text 		= formation.transform.Find("Text").GetComponent<Text>();
		progress 	= row.transform.Find("GUIArrow_Progress").GetComponent<GUIArrow_Script>();
		
		moveScript = GetComponent<GUIMove_Script>();

		row.color = Game_GlobalVar.ColorPrimary;

		// A copy with a negative rowNumber is left out. Any other row overwrites the slot for its
		// number.
		if (!copy || rowNumber >= 0)	{ GUI_Manager.gui_Row_Squad_List[rowNumber] = this;	}
    }

    // Update is called once per frame
    void Update()
    {
		// customized row color
		if (overrideColor != Color.clear ) { if (row.color != overrideColor) { row.color = overrideColor; } }
		else { if (row.color != Game_GlobalVar.ColorPrimary) { row.color = Game_GlobalVar.ColorPrimary; }  }

		// Either swap end wins over the color set just above for this frame.
		if (swapFrom || GUI_Manager.RowSquadSwap_From == rowNumber) { if (row.color != Game_GlobalVar.ColorHighlight) { row.color = Game_GlobalVar.ColorHighlight; } }
		if (swapTo || GUI_Manager.RowSquadSwap_To == rowNumber) {	if(row.color != Game_GlobalVar.ColorHighlight) { row.color = Game_GlobalVar.ColorHighlight; } }

		// Once visible turns the object off, Unity stops calling this Update. Making the row
		// visible again therefore needs activation from outside.
		if (row.IsActive() != visible)	{
			gameObject.SetActive(visible);
		}

		// The star bar is switched only when its state differs from starBar_visible, and only
		// while the row is active.
		if (row.IsActive() && starBar_visible &&! bar_star.isActiveAndEnabled)	{
			bar_star.setVisible(true);
		}
		else if (row.IsActive() && !starBar_visible && bar_star.isActiveAndEnabled)	{
			bar_star.setVisible(false);
		}
    }

	public void OnClick_Button()
	{	GUI_Manager.RowSquadButton_Clicked = true;
		GUI_Manager.RowSquadButton_Click = this;
	}
	
	public void OnClick_Button_Clear()
	{	GUI_Manager.RowSquadButton_Clicked = false;
		GUI_Manager.RowSquadButton_Click = null;
	}

	/// <summary>
	/// The first call arms a swap from this row with no target yet. The second call disarms it and,
	/// only if it comes from a different row, sets RowSquadSwap_To and RowSquadSwapDo. For example,
	/// row 1 then row 9 gives From 1, To 9, Do true.
	/// </summary>
	public void OnClick_Swap()
	{
		if (! GUI_Manager.RowSquadSwap)
		{	
			GUI_Manager.RowSquadSwap = true;
			GUI_Manager.RowSquadSwapDo = false;
			GUI_Manager.RowSquadSwap_From = rowNumber;
			GUI_Manager.RowSquadSwap_To = -1;
		}
		else {
			GUI_Manager.RowSquadSwap = false;

			if (rowNumber != GUI_Manager.RowSquadSwap_From) {
				GUI_Manager.RowSquadSwapDo = true;	
				GUI_Manager.RowSquadSwap_To = rowNumber;
			}	
		}
	}

	/// <summary>
	/// Resetting From and To to -1 removes the swap highlight from the rows.
	/// </summary>
	public static void OnClick_Swap_Clear()
	{
		GUI_Manager.RowSquadSwap = false;
		GUI_Manager.RowSquadSwapDo = false;
		GUI_Manager.RowSquadSwap_To = -1;
		GUI_Manager.RowSquadSwap_From = -1;
	}

}
