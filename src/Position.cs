/*
 * Stores the squad's pitch places as XML, either as a plain file or as an entry in a compressed
 * save archive, and changes which member fills each place. Save copies the existing data to a
 * backup before overwriting it. Load falls back to that backup when the main data is missing or
 * fails to parse, and returns an empty list when the backup also fails. Only memberID is written,
 * so after Load, findMembers must rebuild the member references before the lookup and swap methods
 * can find members. The editing methods work on either Soccer.positionsList or
 * Soccer.positionsList_MatchOnly, chosen by their matchOnly flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Text;
using System.Linq;
using System;

using UnityEngine;
using UnityEngine.UI;

using static Football;
using Rand = UnityEngine.Random;

[System.Serializable]
public class Position {

	/// <summary>
	/// Name of the XML file, also used as the entry name inside the archive when saves are
	/// compressed into a single file.
	/// </summary>
	public static string saveFile = "POSITIONS.xml";
	public static string saveFile_backup = "POSITIONS.old";

	public static string path;
	public static string path_backup;

	/// <summary>
	/// Set on every Load call: true only when the path being loaded equals path_backup. In
	/// compressed single-file mode it also picks the backup entry to extract.
	/// </summary>
	public static bool usingBackup = false;

	public Pitch_Position pitchPosition;
	/// <summary>
	/// Only this ID is serialized. The member reference below is skipped by XmlSerializer and is
	/// rebuilt from the ID by findMembers.
	/// </summary>
	public int memberID;
	[XmlIgnore]
	public Member member;

	/* func */

	public static void Save(string savePath = "") {

		Debug_Log.Out("Position.Save: path = " + savePath);

		// The backup is taken before the new data is written, so it holds the previous save, and
		// only when the existing data is non-empty. Here the check looks at savePath while the
		// copy goes from path to path_backup.
		if (Game_GlobalVar.compressSaveSingleFile == false) {
			/* regular, backup regular if exists */
			if (File.Exists(savePath) && new FileInfo(savePath).Length > 0) {
				File.Copy(path, path_backup, true);
			}
		}
		else {
			/* compress SINGLE, do not keep backup on zip, copy INSIDE */
			if (Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile) && Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, saveFile) > 0) {
				// Inside the archive the backup is a second entry, saveFile_backup, copied from
				// saveFile.
				Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, saveFile, saveFile_backup);
			}
		}

		if (Game_GlobalVar.compressSave == false) {

			var positionsListSerializer = new XmlSerializer (typeof(List<Position>));

			var encoding = Encoding.GetEncoding ("UTF-8");

			// Passing false truncates and rewrites the file rather than appending.
			using (var stream = new StreamWriter (savePath, false, encoding)) {
				positionsListSerializer.Serialize (stream, Soccer.positionsList);
			}

		} else {

			var stream = new MemoryStream ();

			// The indented XML is built in memory first, so the whole document can be handed to
			// Compress as one stream.
			var xmlTextWriter = new XmlTextWriter (stream, Encoding.UTF8);
			xmlTextWriter.Formatting = System.Xml.Formatting.Indented;

			var usersListSerializer = new XmlSerializer (typeof(List<Position>));

			usersListSerializer.Serialize (xmlTextWriter, Soccer.positionsList);

			xmlTextWriter.Flush ();

			// Rewind so the stream is read from its first byte.
			stream.Seek (0, SeekOrigin.Begin);
			Game_GlobalFunc.Compress (stream, Game_GlobalVar.saveFile, saveFile, savePath);

			stream.Close ();
			stream.Dispose ();
		}

	}

	/// <summary>
	/// Makes at most two attempts. Loading path that is missing or corrupt retries once with
	/// path_backup. A missing or corrupt backup returns an empty list rather than retrying again.
	/// </summary>
	public static List<Position> Load(string loadPath = "") {

		Debug_Log.Out("Position.Load: path = " + loadPath);

		/* check if using backup */
		if (loadPath == path_backup) {
			usingBackup = true;
		}
		else {
			usingBackup = false;
		}

		try {

			// These existence checks only apply when loadPath is exactly path or path_backup. Any
			// other path goes straight to deserializing, and a failure there ends in the catch
			// block with an empty list.
			if (Game_GlobalVar.compressSaveSingleFile == false) {
				/* check file exist regular */
				if (loadPath == path && File.Exists(path) == false) {
					Debug_Log.Out ("Position.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load (path_backup);
				}
				if (loadPath == path_backup && File.Exists(path_backup) == false) {
					Debug_Log.Out ("Position.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					return new List<Position> ();
				}
			}
			else {
				/* compress SINGLE, check file in zip archive */
				if (loadPath == path && Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile) == false) {
					Debug_Log.Out ("Position.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load (path_backup);
				}
				if (loadPath == path_backup && Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup) == false) {
					Debug_Log.Out ("Position.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					return new List<Position> ();
				}
			}


			if (Game_GlobalVar.compressSave == false) {

				var positionListSerializer = new XmlSerializer (typeof(List<Position>));

				using (var stream = new FileStream(loadPath, FileMode.Open)) {
					return positionListSerializer.Deserialize(stream) as List<Position>;
				}

			} else {

				var positionListSerializer = new XmlSerializer (typeof(List<Position>));

				var stream = new MemoryStream ();
				// A backup load in single-file mode extracts the saveFile_backup entry. Every
				// other case extracts saveFile, with loadPath passed along.
				Game_GlobalFunc.Extract (stream, Game_GlobalVar.saveFile, (Game_GlobalVar.compressSaveSingleFile && usingBackup) ? saveFile_backup : saveFile, loadPath);

				stream.Seek (0, SeekOrigin.Begin);
				var result = positionListSerializer.Deserialize(stream) as List<Position>;

				stream.Close ();
				stream.Dispose ();

				return result;
			}
		}
		catch (Exception ex) {
			/* load error */

			Debug_Log.Out ("Position.Load: warning could not be loaded! = " + ex.Message, 4, null, Debug_Log_Color.ORANGE);

			// Only a failure on the main path retries with the backup. A failure while reading the
			// backup stops here, which limits the recursion to one extra call.
			if (loadPath == path) {
				/* restore from backup */
				Debug_Log.Out ("Position.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load (path_backup);
			}

			Debug_Log.Out ("Position.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
			return new List<Position> ();
		}
	}


	/// <summary>
	/// Sets each place's member from its stored memberID. This is needed after Load, because member
	/// is not serialized.
	/// </summary>
	public static void findMembers() {
		if (Soccer.positionsList.Count > 0) {
			for (int i = 0; i < Soccer.positionsList.Count; i++) {
				Soccer.positionsList [i].member = Member.findMember (Soccer.positionsList [i].memberID);
			}
		}
	}

	/// <summary>
	/// Linear search comparing with ==. It returns the first matching place's pitch position, or a
	/// position with both axes NONE when the member is absent or the list is empty.
	/// </summary>
	public static Pitch_Position findPosition(Member member, bool matchOnly = false) {

		Pitch_Position result = new Pitch_Position ();
		result.lengthways = Pitch_Length.NONE;
		result.across = Pitch_Across.NONE;

		List<Position> posList;
		if (matchOnly == false) {
			posList = Soccer.positionsList;
		} else {
			posList = Soccer.positionsList_MatchOnly;
		}

		if (posList.Count > 0) {
			for (int i = 0; i < posList.Count; i++) {
				if (posList [i].member == member) {
					return posList [i].pitchPosition;
				}
			}
		}

		return result;
	}

	public static void syncPositionsWithMembers() {

		// Copies the first 11 squad members, in order, into the first 11 places of the main list.
		// With fewer than 11 in the squad nothing changes. The main list must already hold at
		// least 11 places, or the indexing throws.
		if (Soccer.teamPlayer.squad.Count >= 11) {
			for (int i = 0; i < 11; i++) {
				Soccer.positionsList [i].memberID = Soccer.teamPlayer.squad [i].ID;
				Soccer.positionsList [i].member = Soccer.teamPlayer.squad [i];
			}
		}
	}


	public static bool containsMember(Member member, bool matchOnly = false) {
		
		List<Position> posList;
		if (matchOnly == false) {
			posList = Soccer.positionsList;
		} else {
			posList = Soccer.positionsList_MatchOnly;
		}

		/* contains member? */
		if (posList.Count > 0) {
			for (int i = 0; i < posList.Count; i++) {
				if (posList [i].member == member) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// For a non-null pair, first swaps the flags: subs in squad mode, match_Var.onBench in match
	/// mode. A null member_swapTo only marks member_swapFrom as a sub. One of three cases then runs
	/// depending on which members are listed. If neither is listed, only the flags change. Finally
	/// the list is stored back and the matching screen is redrawn.
	/// </summary>
	public static void swapMembers(Member member_swapFrom, Member member_swapTo, bool matchOnly = false) {

		List<Position> posList;
		if (matchOnly == false) {
			posList = Soccer.positionsList;
		} else {
			posList = Soccer.positionsList_MatchOnly;
		}

		/* subs? sync 'subs' flag */
		if (member_swapTo == null) {
			/* just remove */
			member_swapFrom.subs = true;
		} else {
			if (matchOnly == false) {
				/* squad, either SUB or...swap flags */
				bool sub_from = member_swapFrom.subs;
				bool sub_to = member_swapTo.subs;
				member_swapTo.subs = sub_from;
				member_swapFrom.subs = sub_to;
			} else {
				/* match, either SUB or...swap flags */
				bool bench_from = member_swapFrom.match_Var.onBench;
				bool bench_to = member_swapTo.match_Var.onBench;
				member_swapTo.match_Var.onBench = bench_from;
				member_swapFrom.match_Var.onBench = bench_to;
			}
		}

		// When both are listed they trade places. For example, from at index 2 and to at index 7
		// end up with to at 2 and from at 7. If a member fills several places, the last one found
		// is used. A null member_swapTo counts as listed when some place is empty, so
		// member_swapFrom moves into that empty place.
		if (containsMember (member_swapFrom, matchOnly) && containsMember (member_swapTo, matchOnly)) {

			int index_from = -1;
			int index_to = -1;

			/* swap referance values */
			if (posList.Count > 0) {
				for (int i = 0; i < posList.Count; i++) {
					if (posList [i].member == member_swapFrom) {
						index_from = i;
					}
					if (posList [i].member == member_swapTo) {
						index_to = i;
					}
				}
			}

			posList [index_from].member = member_swapTo;
			posList [index_from].memberID = member_swapTo == null ? 0 : member_swapTo.ID;

			posList [index_to].member = member_swapFrom;
			posList [index_to].memberID = member_swapFrom.ID;

		} else if (containsMember (member_swapFrom, matchOnly)) {

			int index_from = -1;

			if (posList.Count > 0) {
				for (int i = 0; i < posList.Count; i++) {
					if (posList [i].member == member_swapFrom) {
						index_from = i;
					}
				}
			}
			posList [index_from].member = member_swapTo;
			// A null member_swapTo leaves the place empty, with an ID that no member has.
			posList [index_from].memberID = member_swapTo == null ? 0 : member_swapTo.ID;

			// In match mode, taking a listed member out for an unlisted one counts as a
			// substitution and uses up one remaining sub.
			if (matchOnly == true) {
				/* match, sub it */
				member_swapTo.match_Var.subbed = false;
				member_swapFrom.match_Var.subbed = true;
				Soccer.SubsRemaining--;
			}

		} else if (containsMember (member_swapTo, matchOnly)) {

			// member_swapFrom is unlisted and takes member_swapTo's place. member_swapTo leaves
			// the list and, in match mode, is the one marked subbed.
			int index_to = -1;

			if (posList.Count > 0) {
				for (int i = 0; i < posList.Count; i++) {
					if (posList [i].member == member_swapTo) {
						index_to = i;
					}
				}
			}
			posList [index_to].member = member_swapFrom;
			posList [index_to].memberID = member_swapFrom.ID;

			if (matchOnly == true) {
				/* match, sub it */
				member_swapTo.match_Var.subbed = true;
				member_swapFrom.match_Var.subbed = false;
				Soccer.SubsRemaining--;
			}

		}


		if (matchOnly == false) {
			// posList is the same list object fetched above, so this assignment leaves the
			// reference unchanged.
			Soccer.positionsList = posList;
		} else {
			Soccer.positionsList_MatchOnly = posList;
		}


		/* refresh */
		if (matchOnly == false) {
			GUI_Manager.screen_Squad ();
		} else {
			GUI_Manager.screen_Squad_Ratings (false);
		}
	}

	/// <summary>
	/// Puts newMember into every place held by oldMember, then saves. Save always writes
	/// Soccer.positionsList, whatever matchOnly is.
	/// </summary>
	public static void replaceMember(Member newMember, Member oldMember, bool matchOnly = false) {

		List<Position> posList;
		if (matchOnly == false) {
			posList = Soccer.positionsList;
		} else {
			posList = Soccer.positionsList_MatchOnly;
		}

		if (posList.Count > 0) {
			for (int i = 0; i < posList.Count; i++) {
				if (posList [i].member == oldMember) {
					posList[i].member = newMember;
					posList[i].memberID = newMember.ID;
				}
			}
		}

		/* update file for easier and consistency */
		Save (path);
	}
}
