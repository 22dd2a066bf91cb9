using UnityEngine;

// Used to check against app timestamp for apps install.
public class Build_Date
{
	/// <summary>
	/// Lines 0, 1 and 2 of the asset hold the build date, build number and version. The save is
	/// rewritten only when the date or version differs from the stored values.
	/// </summary>
	public static void UpdateBuildDate ()
	{
		// Read App date and build number.
		Game_GlobalVar.buildDateAndNumber = Game_GlobalFunc.readLinesFromTextAsset(Soccer.soccer.buildDateFile);
		
        // Is save data older than app build?
		if (Game_GlobalVar.buildDateAndNumber[0] == null
			|| Soccer.saveData.buildDate != Game_GlobalVar.buildDateAndNumber[0]
			|| Soccer.saveData.versionNumber != Game_GlobalVar.buildDateAndNumber[2])
		{
			Soccer.saveData.buildDate = Game_GlobalVar.buildDateAndNumber[0];
			// getNumberFromText returns a non-integer type, so its result is cast to int for the
			// stored build number.
			Soccer.saveData.buildNumber = (int)Game_GlobalFunc.getNumberFromText(Game_GlobalVar.buildDateAndNumber[1]);
			Soccer.saveData.versionNumber = Game_GlobalVar.buildDateAndNumber[2];
			Soccer.saveData.Save(Save_Data.path);
		}
	}
}
