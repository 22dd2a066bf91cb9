/*
 * Drives one row of the squad ratings list. On start it looks up its child widgets by name, sets
 * the primary color and registers itself in GUI_Manager.gui_Row_Squad_RatingsList. Each frame it
 * recomputes its color, visibility, star bar and swap button. Clicks only write static GUI_Manager
 * fields (the clicked row, or a swap from/to pair); other code consumes these, and every row reads
 * them back to highlight itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Row_Squad_Ratings_Script : MonoBehaviour {

	[HideInInspector]public Image row;
	/// <summary>
	/// This is the index of the row's slot in the shared list and the number matched against the
	/// swap from/to fields. Rows numbered 12 or more have their swap button disabled while
	/// Soccer.SubsRemaining is zero or less, and set back to default when subs remain and the row
	/// is active.
	/// </summary>
	public int rowNumber;
	public bool copy = false;
	public bool highlighted = false;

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

	[HideInInspector]public GUIBar_Star_Script bar_star;
	public bool 		visible = true;
	public bool 		starBar_visible = true;
	[HideInInspector]public GUIButton_Script swap;

	[HideInInspector]public Image 		status;
	[HideInInspector]public Text 		status_text;

	[HideInInspector]public Image 		formation;
	[HideInInspector]public Text 		formation_text;

	[HideInInspector]public GUIMove_Script moveScript;

	/// <summary>
	/// Color.clear means no override, so the row uses the primary color.
	/// </summary>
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
		
		bar_star 	= row.transform.Find("GUIBar_Star").GetComponent<GUIBar_Star_Script>();
		swap 		= row.transform.Find("Button_Swap").GetComponent<GUIButton_Script>();

		status 		= row.transform.Find("Status").GetComponent<Image>();
		status_text 		= status.transform.Find("Text").GetComponent<Text>();

		formation 	= row.transform.Find("Formation").GetComponent<Image>();
		formation_text 		= formation.transform.Find("Text").GetComponent<Text>();

		moveScript = GetComponent<GUIMove_Script>();

		row.color = Game_GlobalVar.ColorPrimary;

		// A copy with a negative rowNumber stays out of the list. Any other row takes the slot for
		// its number and replaces whatever was there.
		if (!copy || rowNumber >= 0)	{ GUI_Manager.gui_Row_Squad_RatingsList[rowNumber] = this;	}
    }

    // Update is called once per frame
    void Update()
    {
		// customized row color
		if (overrideColor != Color.clear )	{ if (row.color != overrideColor) { row.color = overrideColor; } }
		else { if(row.color != Game_GlobalVar.ColorPrimary) { row.color = Game_GlobalVar.ColorPrimary; }  }

		// Later checks win. The override or primary color is set first, then either swap end or
		// highlighted turns the row to ColorHighlight. For example, row 3 with a red override
		// shows the highlight while RowSquadRatingsSwap_From is 3.
		if (swapFrom || GUI_Manager.RowSquadRatingsSwap_From == rowNumber) {	if(row.color != Game_GlobalVar.ColorHighlight) { row.color = Game_GlobalVar.ColorHighlight; } }
		if (swapTo || GUI_Manager.RowSquadRatingsSwap_To == rowNumber) {	if(row.color != Game_GlobalVar.ColorHighlight) { row.color = Game_GlobalVar.ColorHighlight; } }
		if (highlighted && row.color != Game_GlobalVar.ColorHighlight) { row.color = Game_GlobalVar.ColorHighlight; }

		if (row.IsActive() != visible)	{
			gameObject.SetActive(visible);
		}

		if (row.IsActive() && starBar_visible &&! bar_star.isActiveAndEnabled)	{
			bar_star.setVisible(true);
		}
		else if (row.IsActive() && !starBar_visible && bar_star.isActiveAndEnabled)	{
			bar_star.setVisible(false);
		}

		// swaps remaining
		if (Soccer.SubsRemaining <= 0 && rowNumber >= 12) { if (swap.state != g_ButtonState.DISABLED) swap.state = g_ButtonState.DISABLED;	}
		else if (Soccer.SubsRemaining > 0 && rowNumber >= 12 && row.IsActive() && swap.state == g_ButtonState.DISABLED) swap.state = g_ButtonState.DEFAULT;
    }


	public void OnClick_Button()
	{	GUI_Manager.RowSquadRatingsButton_Clicked = true;
		GUI_Manager.RowSquadRatingsButton_Click = this;
	}

	
	public void OnClick_Button_Clear()
	{	GUI_Manager.RowSquadRatingsButton_Clicked = false;
		GUI_Manager.RowSquadRatingsButton_Click = null;
	}

	/// <summary>
	/// The first call arms a swap from this row. The second call disarms it and, only if it comes
	/// from another row, sets the target and RowSquadRatingsSwapDo. For example, row 2 then row 14
	/// gives From 2, To 14, Do true. Row 2 twice gives Do false with From still 2, so row 2 stays
	/// highlighted until OnClick_Swap_Clear.
	/// </summary>
	public void OnClick_Swap()
	{
		if (! GUI_Manager.RowSquadRatingsSwap)
		{	
			GUI_Manager.RowSquadRatingsSwap = true;
			GUI_Manager.RowSquadRatingsSwapDo = false;
			GUI_Manager.RowSquadRatingsSwap_From = rowNumber;
			GUI_Manager.RowSquadRatingsSwap_To = -1;
		}
		else {
			GUI_Manager.RowSquadRatingsSwap = false;

			if (rowNumber != GUI_Manager.RowSquadRatingsSwap_From) {
				GUI_Manager.RowSquadRatingsSwapDo = true;	
				GUI_Manager.RowSquadRatingsSwap_To = rowNumber;
			}	
		}
	}

	/// <summary>
	/// Resets all four shared swap fields, which drops every swap highlight on the next frame.
	/// </summary>
	public static void OnClick_Swap_Clear()
	{
		GUI_Manager.RowSquadRatingsSwap = false;
		GUI_Manager.RowSquadRatingsSwapDo = false;
		GUI_Manager.RowSquadRatingsSwap_To = -1;
		GUI_Manager.RowSquadRatingsSwap_From = -1;
	}

}
