/*
 * Drives one row of a fixtures table in a Unity UI. On Start it caches the row's background image
 * and its seven child column components, then registers itself in GUI_Manager's row array. Each
 * frame it recolours the background and keeps its visibility in step with the visible flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Row_Fixture_Script : MonoBehaviour
{
	[HideInInspector]
	public Image row;

	/// <summary>
	/// Slot this row takes in GUI_Manager.gui_Screen_FixturesRow, so it must fall inside that
	/// array's bounds.
	/// </summary>
	public int rowNumber;

	public bool highlighted;

	public bool visible = true;

	[HideInInspector]
	public Image column_01;

	[HideInInspector]
	public Text column_02;

	[HideInInspector]
	public Text column_03;

	[HideInInspector]
	public Text column_04;

	[HideInInspector]
	public Text column_05;

	[HideInInspector]
	public Text column_06;

	[HideInInspector]
	public Image column_07;

	[HideInInspector]
	public GUIMove_Script moveScript;

	private void Start()
	{
		row = GetComponent<Image>();

		// Find matches direct children by exact name, so a renamed child makes Find return null
		// and the GetComponent call throw.
		column_01 = row.transform.Find("Image_01").GetComponent<Image>();

		column_02 = row.transform.Find("Text_02").GetComponent<Text>();

		column_03 = row.transform.Find("Text_03").GetComponent<Text>();

		column_04 = row.transform.Find("Text_04").GetComponent<Text>();

		column_05 = row.transform.Find("Text_05").GetComponent<Text>();

		column_06 = row.transform.Find("Text_06").GetComponent<Text>();

		column_07 = row.transform.Find("Image_07").GetComponent<Image>();

			moveScript = GetComponent<GUIMove_Script>();
			
		GUI_Manager.gui_Screen_FixturesRow[rowNumber] = this;
	}

	private void Update()
	{
		if (row.color != Game_GlobalVar.ColorPrimary)
		{
			row.color = Game_GlobalVar.ColorPrimary;
		}
		
		// Applied after the primary-colour reset, so highlight wins for as long as the flag stays
		// set.
		if (highlighted == true)
		{
			row.color = Game_GlobalVar.ColorHighlight;
		}
		
		// The row object itself stays active so Update keeps running; only its image and
		// children are hidden or shown.
		if (row.enabled != visible)
		{
			row.enabled = visible;
			foreach (Transform child in row.transform)
			{
				child.gameObject.SetActive(visible);
			}
		}
	}
}
