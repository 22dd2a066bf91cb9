using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Drives one transfer table row. Colour, visibility and the star bar are re-applied every frame
/// from the public fields, so other code sets the fields rather than the components.
/// </summary>
public class Row_Transfers_Script : MonoBehaviour
{
	//----------------------------------
	// Properties
	//----------------------------------

	// The Image component (the row itself on the GUI)
	[HideInInspector]
	public Image row;

	/// <summary>
	/// Index of this row in GUI_Manager.gui_Row_Transfers_List, set in Start, so each row needs its
	/// own value within that list's range.
	/// </summary>
	public int rowNumber;
	public bool visible = true;
	public bool starBar_visible = true;

	// The Button
	private Button button;

	// GameObjects text inside of the row
	[HideInInspector]
	public Text column_week, column_01, column_02, column_03, column_04, column_05, column_06;

	// The Star Bar GUI Object
	[HideInInspector]
	public GUIBar_Star_Script bar_star;

	[HideInInspector]
	public GUIMove_Script moveScript;

	/// <summary>
	/// Color.clear means no override, and the row falls back to ColorPrimary. Any other value
	/// replaces it every frame.
	/// </summary>
	[HideInInspector]
	public Color overrideColor = Color.clear;


	//----------------------------------
	// Common Functions
	//----------------------------------
	void Start ()
	{
		row 		= GetComponent<Image>();
		// Start expects children named "Button", "Text_Week", "Text_01" to "Text_06" and
		// "GUIBar_Star". A missing one throws here.
		button		= row.transform.Find("Button").GetComponent<Button>();

		column_week = row.transform.Find("Text_Week").GetComponent<Text>();
		column_01   = row.transform.Find("Text_01").GetComponent<Text>();
		column_02   = row.transform.Find("Text_02").GetComponent<Text>();
		column_03   = row.transform.Find("Text_03").GetComponent<Text>();
		column_04   = row.transform.Find("Text_04").GetComponent<Text>();
		column_05   = row.transform.Find("Text_05").GetComponent<Text>();
		column_06   = row.transform.Find("Text_06").GetComponent<Text>();
		bar_star   	= row.transform.Find("GUIBar_Star").GetComponent<GUIBar_Star_Script>();

		moveScript 	= GetComponent<GUIMove_Script>();

		row.color	= Game_GlobalVar.ColorPrimary;

		// Add this listing of this instantiated row to a pointer in GUI_Manager object
		GUI_Manager.gui_Row_Transfers_List[rowNumber] = this;
	}

	void Update()
	{
		// Display the override color
		if (overrideColor != Color.clear)
		{
			if (row.color != overrideColor) { row.color = overrideColor; }
		}
		else
		{
			if (row.color != Game_GlobalVar.ColorPrimary) { row.color = Game_GlobalVar.ColorPrimary; }
		}

		// If output for this row's visibility changes, then effect the actual row prefab component visibility
		if (row.isActiveAndEnabled != visible)
		{
			row.gameObject.SetActive(visible);
		}

		// Handled star bar separately
		if (row.IsActive())
		{
			// The star bar is only synced while the row is active, so a change made while hidden
			// takes effect once the row is shown.
			if (starBar_visible == true && bar_star.isActiveAndEnabled == false)
			{
				bar_star.setVisible(true);
			}
			else if (starBar_visible == false && bar_star.isActiveAndEnabled == true)
			{
				bar_star.setVisible(false);
			}
		}
	}

	#region Row Action Functions

	/// <summary>
	/// Records this row as the clicked one. OnClick_Clear resets both fields together.
	/// </summary>
	public void OnClick_Button()
	{
		GUI_Manager.RowSquadTransfersButton_Clicked = true;
		GUI_Manager.RowSquadTransfersButton_Click = this;
	}

	public void OnClick_Clear()
	{
		GUI_Manager.RowSquadTransfersButton_Clicked = false;
		GUI_Manager.RowSquadTransfersButton_Click = null;
	}

	#endregion
}
