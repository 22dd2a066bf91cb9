/*
 * Keeps the set of team formations and saves them as XML. Each Tactic describes eleven player
 * slots, and each slot has a band along the pitch and a lane across it. Init builds one Tactic per
 * built-in Football.Formation into the Soccer.tactics dictionary, and InitTactic then fills in
 * each one's name and default layout. Save copies the dictionary into Soccer.tacticsList and
 * serializes that list, either to a plain file or as an entry inside the archive named by
 * Game_GlobalVar.saveFile. Load returns the stored list and falls back to the backup copy when the
 * main one is missing or fails to parse; convertListToDict rebuilds the dictionary from
 * Soccer.tacticsList. getFormationPosition turns one slot into a Position, and tactic_TimeUsed
 * adds match time to the player's formation for an achievement that needs three formations over a
 * threshold.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Text;

/// <summary>
/// Saved by XmlSerializer as a List&lt;Tactic&gt;, which writes the public instance fields below
/// and skips the static ones, so paths, flags and currentPlayerTactic never reach the save data.
/// </summary>
[Serializable()]
public class Tactic
{
	/// <summary>
	/// Main file location in uncompressed mode. Load compares its argument with this exact string
	/// to decide whether a failure may fall back to path_backup.
	/// </summary>
	public static string path;
	/// <summary>
	/// Backup location. Load treats an argument equal to this as the last resort and returns an
	/// empty list instead of recursing again.
	/// </summary>
	public static string path_backup;
	/// <summary>
	/// Entry names looked up inside the archive Game_GlobalVar.saveFile when compressSaveSingleFile
	/// is set. Load extracts saveFile_backup instead of saveFile when usingBackup is true.
	/// </summary>
	public static string saveFile = "TACTICS.xml";
	public static string saveFile_backup = "TACTICS.old";
	/// <summary>
	/// Set at the start of every Load call, including the recursive fallback call. It is true only
	/// when the requested path equals path_backup, and the compressed read uses it to choose the
	/// archive entry.
	/// </summary>
	public static bool usingBackup = false;

	/// <summary>
	/// Cache of the Tactic the player is using. tactic_TimeUsed refreshes it whenever its formation
	/// no longer matches Soccer.saveData.formation. It is the same object stored in Soccer.tactics,
	/// so time added through it shows there too.
	/// </summary>
	public static Tactic currentPlayerTactic;

    /// <summary>
    /// Key of this Tactic in Soccer.tactics. convertListToDict re-keys loaded entries by this
    /// field, so two loaded tactics with the same formation make Dictionary.Add throw.
    /// </summary>
    public Football.Formation formation;
	public string name;
    
	/// <summary>
	/// The two arrays are read in parallel: index i in both describes the same one of eleven slots,
	/// and index 0 is GK with CC in every built-in layout. getFormationPosition maps each pair of
	/// values to a Position.
	/// </summary>
	public Football.Pitch_Length[] formation_length_default;
	public Football.Pitch_Across[] formation_across_default;

	/// <summary>
	/// Attack and defence layouts use the same parallel eleven-slot scheme. InitAttackDef fills
	/// them with NONE, and getFormationPosition turns a NONE band into Position.NONE.
	/// </summary>
	public Football.Pitch_Length[] formation_length_attack;
	public Football.Pitch_Across[] formation_across_attack;

	public Football.Pitch_Length[] formation_length_def;
	public Football.Pitch_Across[] formation_across_def;

	/// <summary>
	/// Match time counted while this formation was in use. Being a public field, it is written into
	/// the XML and survives save and load; clear_TimeUsed zeroes it.
	/// </summary>
	public float achievement_timeUsed;

	/// <summary>
	/// Writes every Tactic in Soccer.tactics to savePath. It first backs up the existing data, then
	/// rebuilds Soccer.tacticsList from the dictionary, then serializes that list either as plain
	/// UTF-8 XML or into the compressed archive.
	/// </summary>
	public static void Save(string savePath = "")
	{
		Debug_Log.Out ("Tactic.Save: path = " + savePath, 3);
		// compressSaveSingleFile decides where the backup lives: a separate file, or an entry in
		// the archive. It is checked independently of compressSave, which decides how the new data
		// is written.
		if (!Game_GlobalVar.compressSaveSingleFile) {
			//back up a copy of the save
			if (File.Exists (savePath)) {
				FileInfo file = new FileInfo (savePath);
				// Only a non-empty file triggers the backup copy, so an empty file at savePath
				// does not replace an earlier backup. The copy goes from path to path_backup and
				// overwrites it.
				if (file.Length > 0) {
					File.Copy (path, path_backup, true);
				}
			}
		} else {
			// Same rule inside the archive: Game_GlobalFunc.Copy is called with saveFile and
			// saveFile_backup only when that entry exists and its size is above zero.
			if (Game_GlobalFunc.zipFileContains (Game_GlobalVar.saveFile, saveFile)) {
				long fileSize = Game_GlobalFunc.zipFileSize (Game_GlobalVar.saveFile, saveFile);
				if (fileSize > 0) {
					Game_GlobalFunc.Copy (Game_GlobalVar.saveFile, saveFile, saveFile_backup);
				}
			}
		}

		// The serializer works on the list, not the dictionary, so the list is rebuilt here.
		// Without this step, changes made through Soccer.tactics since the last conversion would
		// not be written.
		convertDictToList();

		if (!Game_GlobalVar.compressSave) {
			XmlSerializer serializer = new XmlSerializer (typeof(List<Tactic>));
			Encoding enc = Encoding.GetEncoding ("UTF-8");
			// With append set to false, any existing file is truncated, so the result holds
			// exactly one serialized list.
			using (StreamWriter sw = new StreamWriter (savePath, false, enc)) {
				serializer.Serialize (sw, Soccer.tacticsList);
			}
		} else {
			// Serializes into memory first so the bytes can be handed to Game_GlobalFunc.Compress
			// together with the archive and entry names.
			MemoryStream stream = new MemoryStream (); 
			XmlTextWriter writer = new XmlTextWriter (stream, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			XmlSerializer serializer = new XmlSerializer (typeof(List<Tactic>));
			serializer.Serialize (writer, Soccer.tacticsList);
			// Flush moves the writer's buffered output into the MemoryStream, and rewinding to
			// position 0 lets Compress read from the start. Skipping either step would give it
			// incomplete or no data.
			writer.Flush ();
			stream.Seek (0, SeekOrigin.Begin);
			Game_GlobalFunc.Compress (stream, Game_GlobalVar.saveFile, saveFile, savePath);
			stream.Close ();
			stream.Dispose ();
		}
	}

	/// <summary>
	/// Returns the tactics stored at loadPath, or an empty list when neither the main data nor the
	/// backup can be read. A missing or unreadable main source leads to one recursive call with
	/// path_backup, and that call never recurses again, so there are at most two attempts. Trace:
	/// main file corrupt, exception, Load(path_backup), backup missing, empty list.
	/// </summary>
	public static List<Tactic> Load(string loadPath = "")
	{
		Debug_Log.Out ("Tactic.Load: path = " + loadPath, 3);
		if (loadPath == path_backup) {
			usingBackup = true;
		} else {
			usingBackup = false;
		}
		// Existence is checked before reading, so a missing main source goes straight to the
		// backup without an exception. Any exception thrown later in this block lands in the catch
		// below.
		try {
			if (!Game_GlobalVar.compressSaveSingleFile) {
				// Existence is checked only when loadPath equals path or path_backup. Any other
				// path goes straight to reading, and a failure there returns an empty list from
				// the catch.
				if (loadPath == path) {
					//if file is missing, load backup
					if (!File.Exists (path)) {
						Debug_Log.Out ("Tactic.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
						return Load (path_backup);
					}
				}
				if (loadPath == path_backup) {
					if (!File.Exists (path_backup)) {
						Debug_Log.Out ("Tactic.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
						return new List<Tactic> ();
					}
				}
			} else {
				// In single-file mode the checks look for the entry inside Game_GlobalVar.saveFile
				// rather than for loadPath on disk.
				if (loadPath == path) {
					//if file is missing, load backup
					if (!Game_GlobalFunc.zipFileContains (Game_GlobalVar.saveFile, saveFile)) {
						Debug_Log.Out ("Tactic.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
						return Load (path_backup);
					}
				}
				if (loadPath == path_backup) {
					if (!Game_GlobalFunc.zipFileContains (Game_GlobalVar.saveFile, saveFile_backup)) {
						Debug_Log.Out ("Tactic.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
						return new List<Tactic> ();
					}
				}
			}

			// The compressSave flag picks the format: plain XML is read directly from loadPath;
			// otherwise the chosen entry is extracted into memory first.
			if (!Game_GlobalVar.compressSave) {
				XmlSerializer serializer = new XmlSerializer (typeof(List<Tactic>));
				// FileMode.Open throws if the file is absent. For the main path, the catch turns
				// that into a backup attempt.
				using (FileStream stream = new FileStream (loadPath, FileMode.Open)) {
					return (serializer.Deserialize (stream) as List<Tactic>);
				}
			} else {
				XmlSerializer serializer = new XmlSerializer (typeof(List<Tactic>));
				MemoryStream stream = new MemoryStream (); 
				// usingBackup chooses saveFile_backup or saveFile as the entry to extract. The
				// rewind afterwards lets the serializer start from the first byte.
				Game_GlobalFunc.Extract (stream, Game_GlobalVar.saveFile, (usingBackup ? saveFile_backup : saveFile), loadPath);
				stream.Seek (0, SeekOrigin.Begin);
				List<Tactic> data = (serializer.Deserialize (stream) as List<Tactic>);
				stream.Close ();
				stream.Dispose ();
				return data;
			}
		} catch (Exception e) {
			// Any failure to open, extract or parse ends up here, whichever mode is active.
			Debug_Log.Out ("Tactic.Load: warning could not be loaded! = " + e.Message, 4, null, Debug_Log_Color.ORANGE);
			//if file is corrupted, load the backup
			if (loadPath == path) {
				Debug_Log.Out ("Tactic.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load (path_backup);
			} else {
				Debug_Log.Out ("Tactic.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
				return new List<Tactic> ();
			}
		}
	}

	/// <summary>
	/// Rebuilds Soccer.tactics from scratch with one Tactic for each of 25 built-in formations,
	/// from FOUR_FOUR_TWO to CUSTOM_01. Each starts with NONE attack and defence layouts and
	/// achievement_timeUsed at 0. InitTactic then sets the names and default layouts.
	/// </summary>
	public static void Init()
	{
		// Clearing first is needed because Dictionary.Add throws on a key that is already present,
		// which a second Init call would otherwise hit.
		if (Soccer.tactics.Count > 0) {
			Soccer.tactics.Clear ();
		}

		// The same local is reused for every formation, but each block assigns a new instance, so
		// every dictionary value is a distinct object.
		Tactic tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_FOUR_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_FOUR_ONE_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_ONE_FOUR_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_FIVE_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_ONE_TWO_ONE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_TWO_THREE_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_ONE_THREE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_THREE_ONE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_THREE_TWO_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_THREE_THREE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FIVE_THREE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FIVE_FOUR_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.THREE_FIVE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.THREE_FOUR_THREE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.THREE_THREE_FOUR;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.THREE_FOUR_TWO_ONE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.THREE_FOUR_ONE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_TWO_FOUR;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_FOUR_TWO_ATK;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FOUR_FOUR_TWO_DEF;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FIVE_FIVE_ZERO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.TWO_FOUR_FOUR;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FIVE_TWO_THREE;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.FIVE_TWO_ONE_TWO;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		tactic = new Tactic ();
		tactic.formation = Football.Formation.CUSTOM_01;
		InitAttackDef (tactic);
		Soccer.tactics.Add (tactic.formation, tactic);

		// InitTactic looks up each of these formations by key, so it must run after all of the Add
		// calls above.
		InitTactic (); //set default tactics
	}

	/// <summary>
	/// Replaces both attack arrays and both defence arrays with fresh eleven-slot arrays of NONE
	/// and leaves the default layout untouched. It returns the same instance it was given, and Init
	/// ignores that return value.
	/// </summary>
	public static Tactic InitAttackDef(Tactic tactic)
	{
		tactic.formation_length_attack = new Football.Pitch_Length[11]{  Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE
		};
		tactic.formation_across_attack = new Football.Pitch_Across[11]{ Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE
		};

		tactic.formation_length_def = new Football.Pitch_Length[11]{  Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE,
			Football.Pitch_Length.NONE
		};
		tactic.formation_across_def = new Football.Pitch_Across[11]{ Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE,
			Football.Pitch_Across.NONE
		};

		return tactic;
	}

	/// <summary>
	/// Sets each built-in formation's display name and default eleven-slot layout on the objects
	/// already in Soccer.tactics. The Count guard only checks that the dictionary is non-empty;
	/// each indexer lookup still throws KeyNotFoundException if its formation is absent, which Init
	/// rules out by adding all of them first. Attack and defence layouts and achievement_timeUsed
	/// are left as they are.
	/// </summary>
	public static void InitTactic()
	{
        Tactic tactic = new Tactic();
        if(Soccer.tactics.Count > 0)
		{
			// Worked example for 4-4-2. Index 1 is D with L, which getFormationPosition maps to
			// LB. Indices 2 and 3 are D with CL and CR, both CB. Indices 9 and 10 are F, both CF.
			tactic = Soccer.tactics[Football.Formation.FOUR_FOUR_TWO];
			tactic.name = "4-4-2";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
            // The lookup returned a reference, so the fields were already changed in place; this
            // line stores that same object back under its own key.
            Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_FOUR_ONE_ONE];
			tactic.name = "4-4-1-1";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_ONE_FOUR_ONE];
			tactic.name = "4-1-4-1";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_FIVE_ONE];
			tactic.name = "4-5-1";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_ONE_TWO_ONE_TWO];
			tactic.name = "4-1-2-1-2";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_TWO_THREE_ONE];
			tactic.name = "4-2-3-1";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_ONE_THREE_TWO];
			tactic.name = "4-1-3-2";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_THREE_ONE_TWO];
			tactic.name = "4-3-1-2";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_THREE_TWO_ONE];
			tactic.name = "4-3-2-1";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_THREE_THREE];
			tactic.name = "4-3-3";
			// The front three are F at CC, CL and CR. getFormationPosition ignores the lane for F,
			// so all three become CF.
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FIVE_THREE_TWO];
			tactic.name = "5-3-2";
			// Wing-backs are written as DM on the outer lanes: index 1 (DM with L) gives LWB and
			// index 4 (DM with R) gives RWB. Index 5, D with CC, is a third CB.
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FIVE_FOUR_ONE];
			tactic.name = "5-4-1";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.THREE_FIVE_TWO];
			tactic.name = "3-5-2";
			// The wide players at indices 1 and 4 are M with L and M with R, giving LM and RM
			// rather than full-backs.
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.M,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.THREE_FOUR_THREE];
			tactic.name = "3-4-3";
			// Slots are not sorted by band. Index 1 is F with CC, a CF, while the three defenders
			// sit at indices 2 to 4, the last being D with CC.
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.F,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.THREE_THREE_FOUR];
			tactic.name = "3-3-4";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.F,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.THREE_FOUR_TWO_ONE];
			tactic.name = "3-4-2-1";
			// Indices 5 and 8 are DM with L and R, giving LWB and RWB. Indices 9 and 10 are AM
			// with L and R, giving LW and RW.
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.F,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.AM
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.R
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.THREE_FOUR_ONE_TWO];
			tactic.name = "3-4-1-2";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_TWO_FOUR];
			tactic.name = "4-2-4";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.F,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_FOUR_TWO_ATK];
			tactic.name = "4-4-2-ATK";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FOUR_FOUR_TWO_DEF];
			tactic.name = "4-4-2-DEF";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FIVE_FIVE_ZERO];
			tactic.name = "5-5-0";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CC
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.TWO_FOUR_FOUR];
			tactic.name = "2-4-4";
			// F appears at indices 1, 4, 9 and 10. Every F maps to CF whatever its lane, so this
			// layout yields four CF positions.
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.F,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.F,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FIVE_TWO_THREE];
			tactic.name = "5-2-3";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.DM,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			tactic = Soccer.tactics[Football.Formation.FIVE_TWO_ONE_TWO];
			tactic.name = "5-2-1-2";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.CC,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;

			// Same bands as 4-4-1-1, but its last two slots use lanes CL and CR instead of CC for
			// both. AM with CL still maps to AM.
			tactic = Soccer.tactics[Football.Formation.CUSTOM_01];
			tactic.name = "Custom_01";
			tactic.formation_length_default = new Football.Pitch_Length[11]{  Football.Pitch_Length.GK,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.D,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.M,
				Football.Pitch_Length.AM,
				Football.Pitch_Length.F
			};
			tactic.formation_across_default = new Football.Pitch_Across[11]{ Football.Pitch_Across.CC,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.L,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR,
				Football.Pitch_Across.R,
				Football.Pitch_Across.CL,
				Football.Pitch_Across.CR
			};
			Soccer.tactics[tactic.formation] = tactic;
		}
	}


	/// <summary>
	/// Builds a new list from the dictionary's current values. The list holds the same Tactic
	/// objects, so changes to a tactic show through both collections until either one is rebuilt.
	/// The order follows Dictionary enumeration, which is not guaranteed to match insertion order.
	/// </summary>
	public static void convertDictToList()
	{
		Soccer.tacticsList = new List<Tactic>(Soccer.tactics.Values);
	}

	/// <summary>
	/// The reverse of convertDictToList: clears Soccer.tactics and re-adds each list entry keyed by
	/// its formation. An empty list leaves an empty dictionary. A duplicate formation in the list
	/// makes Add throw partway, leaving only the entries added before it.
	/// </summary>
	public static void convertListToDict()
	{
		if (Soccer.tactics.Count > 0) {
			Soccer.tactics.Clear ();
		}
		if (Soccer.tacticsList.Count > 0) {
			for (int i = 0; i < Soccer.tacticsList.Count; i++) {
				Soccer.tactics.Add (Soccer.tacticsList [i].formation, Soccer.tacticsList [i]);
			}
		}
	}

	/// <summary>
	/// Maps one slot's band and lane to a Position by testing rules in order and returning the
	/// first match. GK and F ignore the lane; D, DM, M and AM each split into a left, centre (CC,
	/// CL or CR) and right result. For example, D with L gives LB, DM with R gives RWB, M with CL
	/// gives CM, and AM with L gives LW. A pair that matches no rule, such as a NONE band or D with
	/// a NONE lane, gives Position.NONE.
	/// </summary>
	public static Football.Position getFormationPosition(Football.Pitch_Length length, Football.Pitch_Across across)
	{
		//GOALKEEPER
		if (length == Football.Pitch_Length.GK) { return Football.Position.GK; }

		//DEFENDERS
		if (length == Football.Pitch_Length.D && across == Football.Pitch_Across.L) { return Football.Position.LB; }
		// DM covers both the wing-backs on the outer lanes and the defensive midfielder on the
		// centre lanes, which is tested further down.
		if (length == Football.Pitch_Length.DM && across == Football.Pitch_Across.L) { return Football.Position.LWB; }
		if (length == Football.Pitch_Length.D && (across == Football.Pitch_Across.CC || across == Football.Pitch_Across.CL || across == Football.Pitch_Across.CR)) { return Football.Position.CB; }
		if (length == Football.Pitch_Length.D && across == Football.Pitch_Across.R) { return Football.Position.RB; }
		if (length == Football.Pitch_Length.DM && across == Football.Pitch_Across.R) { return Football.Position.RWB; }

		//MIDFIELDERS
		if (length == Football.Pitch_Length.M && across == Football.Pitch_Across.L) { return Football.Position.LM; }
		if (length == Football.Pitch_Length.M && across == Football.Pitch_Across.R) { return Football.Position.RM; }
		if (length == Football.Pitch_Length.DM && (across == Football.Pitch_Across.CC || across == Football.Pitch_Across.CL || across == Football.Pitch_Across.CR)) { return Football.Position.DM; }
		if (length == Football.Pitch_Length.M && (across == Football.Pitch_Across.CC || across == Football.Pitch_Across.CL || across == Football.Pitch_Across.CR)) { return Football.Position.CM; }
		if (length == Football.Pitch_Length.AM && (across == Football.Pitch_Across.CC || across == Football.Pitch_Across.CL || across == Football.Pitch_Across.CR)) { return Football.Position.AM; }
		if (length == Football.Pitch_Length.AM && across == Football.Pitch_Across.L) { return Football.Position.LW; }
		if (length == Football.Pitch_Length.AM && across == Football.Pitch_Across.R) { return Football.Position.RW; }

		//ATTACKERS
		if (length == Football.Pitch_Length.F) { return Football.Position.CF; }

		//DEFAULT
		return Football.Position.NONE;
	}

	/// <summary>
	/// Adds matchTimeDelta to the achievement time of the formation chosen in Soccer.saveData, then
	/// re-checks the achievement. The cached tactic is looked up again only when it is null or its
	/// formation differs from the saved one. If that formation is not a key in Soccer.tactics,
	/// TryGetValue sets the cache to null and no time is added.
	/// </summary>
	public static void tactic_TimeUsed(float matchTimeDelta)
	{
		if (currentPlayerTactic == null || currentPlayerTactic.formation != Soccer.saveData.formation) {
			//get current tactic if player has changed his tactic
			if (Soccer.tactics.TryGetValue (Soccer.saveData.formation, out currentPlayerTactic)) {
				Debug_Log.Out ("Tactic.tactic_TimeUsed: player using tactic = " + currentPlayerTactic.name + ", achievement_timeUsed = " + currentPlayerTactic.achievement_timeUsed, 3);
			}
		}

		if (currentPlayerTactic != null) {
			currentPlayerTactic.achievement_timeUsed += matchTimeDelta;
			check_AchievementComplete ();
		}
	}

	/// <summary>
	/// Counts the tactics in Soccer.tacticsList whose time is at least 270 (4.5 × 60). This reads
	/// the list while tactic_TimeUsed writes through the dictionary, so added time is seen here
	/// only while both hold the same objects, as after convertDictToList or convertListToDict.
	/// </summary>
	public static void check_AchievementComplete()
	{
		int totalAchievementTactics = 0;

		if (Soccer.tacticsList.Count > 0) {
			for (int i = 0; i < Soccer.tacticsList.Count; i++) {
				if (Soccer.tacticsList [i].achievement_timeUsed >= 4.5f * 60) {
					totalAchievementTactics++;
				}
			}
		}

		// Times are cleared before the achievement call, so counting restarts from zero. Example:
		// with times 300, 280, 270 and 100 the count is 3, every time resets to 0, and the
		// achievement is completed.
		if (totalAchievementTactics >= 3) {
			//player completed 3 different tactics for 4.5 minutes each
			Tactic.clear_TimeUsed ();
			Achievement_Manager.CompleteAchievement (AchievementID.DIFFERENT_FORMATIONS);
		}
	}

	/// <summary>
	/// Zeroes the time on every tactic in the list. Tactics in the dictionary are reset as well
	/// only when they are the same objects.
	/// </summary>
	public static void clear_TimeUsed()
	{
		if (Soccer.tacticsList.Count > 0) {
			for (int i = 0; i < Soccer.tacticsList.Count; i++) {
				Soccer.tacticsList [i].achievement_timeUsed = 0f;
			}
		}
	}
}
