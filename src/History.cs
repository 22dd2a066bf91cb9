/*
 * Keeps one record per finished season for the player's team, stored in Soccer.historyList and
 * serialized as a List of History. AddHistory snapshots the league position, results and cash, and
 * inserts the record at the front, so the newest season comes first. Save copies the previous save
 * to a backup, then writes either a plain XML file or an entry inside the single compressed save
 * archive. Load compares its argument with path and path_backup, so both must be set first; it
 * falls back to the backup once and then to an empty list.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class History {

	// LOAD & SAVE PATHS //
	public static string saveFile = "HISTORY.xml";
	public static string saveFile_backup = "HISTORY.old";
	public static string path;
	public static string path_backup;

	// USING BACKUP? //
	public static bool usingBackup = false;
	public static bool corruptBackup = false;

	// PROPERTIES //
	public int year;
	public int position;
	public s_Country country;
	public int league;
	public int played;
	public int won;
	public int drawn;
	public int lost;
	public int goalsScored;
	public int goalsConceded;
	public int goalDifference;
	public int points;
	public int cash_start;
	public int cash_end;

	// XML FUNCTIONS //
	public static void Save (string savePath = "") {
		Debug_Log.Out ("History.Save: path = " + savePath);

		// Copy the existing save to the backup if it exists.
		if (Game_GlobalVar.compressSaveSingleFile == false) {
			if (File.Exists (savePath)) {
				if (new System.IO.FileInfo (savePath).Length > 0) {
					File.Copy (path, path_backup, true);
				}
			}
		} else {
			if (Game_GlobalFunc.zipFileContains (Game_GlobalVar.saveFile, saveFile)) {
				if (Game_GlobalFunc.zipFileSize (Game_GlobalVar.saveFile, saveFile) > 0) {
					Game_GlobalFunc.Copy (Game_GlobalVar.saveFile, saveFile, saveFile_backup);
				}
			}			
		}

		// Create a memory stream and save the file to it.
		if (Game_GlobalVar.compressSave == false) {
			XmlSerializer serializer = new XmlSerializer (typeof (List <History>));
			Encoding savefileEncoding = Encoding.GetEncoding ("UTF-8");
			using (var stream = new StreamWriter (savePath, false, savefileEncoding)) {
				serializer.Serialize (stream, Soccer.historyList);
			}
		} else {
			MemoryStream memoryStream = new MemoryStream ();
			XmlTextWriter writer = new XmlTextWriter (memoryStream, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			XmlSerializer serializer = new XmlSerializer (typeof (List <History>));
			serializer.Serialize (writer, Soccer.historyList);
			// The flush pushes the buffered XML into memoryStream, and the rewind lets Compress
			// read it from the first byte.
			writer.Flush ();
			memoryStream.Seek (0, SeekOrigin.Begin);
			Game_GlobalFunc.Compress (memoryStream, Game_GlobalVar.saveFile, saveFile, savePath);
			memoryStream.Close ();
			memoryStream.Dispose ();
		}
	}

	public static List <History> Load (string loadPath = "") {
		Debug_Log.Out ("History.Load: path = " + loadPath);

		// Work out if we are reading the backup save or not.   
		if (loadPath == path_backup) usingBackup = true;
		else usingBackup = false;

		// Attempt to read the saved file.
		try {
			// Does the save file exist? - no
			if (Game_GlobalVar.compressSaveSingleFile == false) {
				if (loadPath == path && !File.Exists (path)) {
					Debug_Log.Out ("History.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load (path_backup);
				} else if (loadPath == path_backup && !File.Exists (path_backup)) {
					Debug_Log.Out ("History.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					corruptBackup = true;
					return new List <History> {};
				}
			} else {
				if (loadPath == path && !Game_GlobalFunc.zipFileContains (Game_GlobalVar.saveFile, saveFile)) {
					Debug_Log.Out ("History.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load (path_backup);
				} else if (loadPath == path_backup && !Game_GlobalFunc.zipFileContains (Game_GlobalVar.saveFile, saveFile_backup)) {
					Debug_Log.Out ("History.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					corruptBackup = true;
					return new List <History> {};
				}
			}
			
			// Yes.
			if (Game_GlobalVar.compressSave == false) {
				XmlSerializer serializer = new XmlSerializer (typeof (List <History>));
				using (FileStream streamSave = new FileStream (loadPath, FileMode.Open)) {
					List <History> saveFromFile = (serializer.Deserialize (streamSave) as List <History>);
					return saveFromFile;
				}
			} else {
				XmlSerializer serializer = new XmlSerializer (typeof (List <History>));
				MemoryStream memoryStream = new MemoryStream ();
				Game_GlobalFunc.Extract (memoryStream, Game_GlobalVar.saveFile, usingBackup ? saveFile_backup : saveFile, loadPath);
				memoryStream.Seek (0, SeekOrigin.Begin);
				List <History> saveFromFile = (serializer.Deserialize (memoryStream) as List <History>);
				memoryStream.Close ();
				memoryStream.Dispose ();
				return saveFromFile;
			}
		} catch (Exception e) {
			Debug_Log.Out ("History.Load: warning could not be loaded! = " + e.Message, 4, null, Debug_Log_Color.ORANGE);
			if (loadPath == path) {
				Debug_Log.Out ("History.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load (path_backup);
			} else {
				Debug_Log.Out ("History.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
				corruptBackup = true;
				return new List <History> {};
			}
		}
	}

	// GENERAL FUNCTIONS //
	public static void AddHistory () {
		// Sorts the league first so that the shared leagueTable order is current. The position is
		// 1-based and stays 0 when the table is empty or the player's team is not found. For
		// example, a team in the third row gets position 3.
		History history = new History ();
		League.sortLeague (Soccer.currentLeague);
		int pos = 0;
		if (GUI_Manager.leagueTable.Count > 0) {
			for (int i = 1; i <= GUI_Manager.leagueTable.Count; i ++) {
				Team team = GUI_Manager.leagueTable [i - 1];
				if (team.team == Soccer.teamPlayer.team) {
					pos = i;
					break;
				}
			}
		}
		history.year = Soccer.saveData.seasonYear;
		history.position = pos;
		history.country = Soccer.currentLeague.country;
		history.league = Soccer.currentLeague.league;
		history.played = Soccer.teamPlayer.played;
		history.won = Soccer.teamPlayer.won;
		history.drawn = Soccer.teamPlayer.drawn;
		history.lost = Soccer.teamPlayer.lost;
		history.goalsScored = Soccer.teamPlayer.goalsScored;
		history.goalsConceded = Soccer.teamPlayer.goalsConceded;
		history.goalDifference = Soccer.teamPlayer.goalDifference;
		history.points = Soccer.teamPlayer.points;
		history.cash_start = Soccer.saveData.cash_startSeason;
		history.cash_end = Soccer.saveData.cash;
		// Inserting at index 0 keeps the list newest-first.
		Soccer.historyList.Insert (0, history);		
	}
}
