using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localised text table. Each key maps to columns 0 to 21 of its row, with column 0 being the key
/// itself. getString indexes the row directly with setting_Language's integer value.
/// </summary>
public class Strings
{
    public static Dictionary<string, string[]> strings = new Dictionary<string, string[]>();

	// Call this function to read the csv file
	public static void LoadAllStrings()
	{


		// Loads only once. Later calls do nothing while the dictionary holds entries.
		if (strings.Count == 0)
		{
			// Read the lines of the strings text asset
			string[] lineArray = Game_GlobalFunc.parseCSV(Soccer.soccer.strings);
			string[] parameterArray = null;

			if (lineArray.Length > 0)
			{
				for (int i = 0; i < lineArray.Length; i++)
				{
					//Split the parameter
					parameterArray = lineArray[i].Trim(' ', '\r', '\n').Split("\t"[0]);

					if (parameterArray[0] != string.Empty)
					{
						// A row with fewer than 22 columns, or a repeated key, throws. The catch
						// logs it and skips only that row, and the first occurrence of a key is
						// kept.
						try
						{
							strings.Add(
								parameterArray[0],
								new string[] {
									parameterArray[0],
									parameterArray[1],
									parameterArray[2],
									parameterArray[3],
									parameterArray[4],
									parameterArray[5],
									parameterArray[6],
									parameterArray[7],
									parameterArray[8],
									parameterArray[9],
									parameterArray[10],
									parameterArray[11],
									parameterArray[12],
									parameterArray[13],
									parameterArray[14],
									parameterArray[15],
									parameterArray[16],
									parameterArray[17],
									parameterArray[18],
									parameterArray[19],
									parameterArray[20],
									parameterArray[21]
								}
							);
						}
						catch (System.Exception e)
						{
							Debug_Log.Out("Strings.LoadAllStrings: Exception caught = " + e, 4, null, Debug_Log_Color.RED);
						}
					}
				}
			}
			lineArray = null;
			parameterArray = null;
		}
	}


	// Use this function to get a string from the dictionary
	// returns empty string if the string is not found
	public static string getString(string name, GameObject parent=null)
	{
		// If no string found, then return an empty string
		string result = string.Empty;

		// A null name returns empty without logging. An unknown key logs and returns empty.
		if (name == null)
		{
			return result;
		}

		if (strings.ContainsKey(name))
		{
			// Specifically for dev testing on iOS, to ensure no error would occur
			// "strings.get[key].Length" isn't always the same on all platforms (for some reason)
			if ((int)Soccer.saveSettings.setting_Language > strings[name].Length - 1)
			{
				Soccer.saveSettings.setting_Language = g_Localization.ENGLISH;
				Debug_Log.Out("Strings.getString: Warning! Language not found, resetting to default = " + Soccer.saveSettings.setting_Language, 4, null, Debug_Log_Color.RED);

				// The above passed language will not store properly, it will always return to 0 short of a reset of that game object
				if (GUI_OnSlider.guiSlider_Setting_Language != null)
				{
					GUI_OnSlider.guiSlider_Setting_Language.value = (int)Soccer.saveSettings.setting_Language;
				}
			}

			result = strings[name][(int) Soccer.saveSettings.setting_Language];

			// Three spellings of the newline marker are accepted, including one with a space and
			// one with a full-width ＃.
			result = result.Replace("<#NEWLINE>", "\n");
			result = result.Replace("<# NEWLINE>", "\n");
			result = result.Replace("<＃NEWLINE>", "\n");
		}
		else
		{
			if (parent == null)
			{
				Debug_Log.Out("Strings.getString: Warning! Missing string = " + name + ", language = " + Soccer.saveSettings.setting_Language, 4, null, Debug_Log_Color.RED);
			}
			else
			{
				Debug_Log.Out("Strings.getString: Warning! Missing string = " + name + ", language = " + Soccer.saveSettings.setting_Language + ", gameObject = " + parent.name, 4, null, Debug_Log_Color.RED);
			}
		}
		return result;
	}

	public static string getStringWithObject(string name, GameObject parent)
	{
	    return getString(name, parent);
	}
}
