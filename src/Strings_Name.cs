using UnityEngine;
using System.Collections.Generic;

public class Strings_Name
{
    public static Dictionary<string, string> playerNames = new Dictionary<string, string>();


	// Call this function to read the csv file
	public static void LoadPlayerNames()
    {
		// Loads only once. Later calls do nothing while the dictionary holds entries.
		if (playerNames.Count == 0)
		{
			// Read the lines of the player names text asset
			string[] lineArray = Game_GlobalFunc.parseCSV(Soccer.soccer.playerNames);
			string[] parameterArray = null;

			if (lineArray.Length > 0)
			{
				for (int i = 0; i < lineArray.Length; i++)
				{
					//Split the parameter
					parameterArray = lineArray[i].Trim().Split(","[0]);

					if (parameterArray[0] != string.Empty && parameterArray.Length > 1 && !playerNames.ContainsKey(parameterArray[0]))
					{
						playerNames.Add(parameterArray[0], parameterArray[1]);
					}
				}
			}
			lineArray = null;
			parameterArray = null;
		}
    }


	// Use this function to get a string from the dictionary
	// returns empty string if the string is not found
	public static string getString(string name)
	{
		// If no string found, then return an empty string
		string result = string.Empty;

		if (name == null)
		{
			return result;
		}

		if (playerNames.ContainsKey(name))
		{
			result = playerNames[name];
		}
		else
		{
			Debug_Log.Out("Strings_Name.getString: Warning! Missing name = " + name, 4, null, Debug_Log_Color.RED);
		}
		return result;
	}
}
