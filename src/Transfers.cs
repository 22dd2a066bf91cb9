using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// The transfer market: the list of players for sale (Soccer.transferList), saved like the squad,
/// refreshed each league week, and bought from or sold into from the player screen.
/// </summary>
public static class Transfers
{
	public static string path;
	public static string path_backup;
	public static string saveFile = "TRANSFERS.xml";
	public static string saveFile_backup = "TRANSFERS.old";
	public static bool usingBackup = false;

	// The squad size that Team.PromoteYouth fills up to; buying stops there too.
	const int squadMax = 25;

	/// <summary>
	/// Replaces the list with new players (new career, empty list, new season). Any week number
	/// passed to Team.CreatePlayer lists them as added in week 0.
	/// </summary>
	public static void CreateTransferList()
	{
		Soccer.transferList.Clear();

		for(int i = 0; i < Game.game.gameSettings.TransferList_Size; i++)
		{
			Soccer.transferList.Add(Team.CreatePlayer(0));
		}

		Debug_Log.Out("Transfers.CreateTransferList: players listed = " + Soccer.transferList.Count, 3);
	}

	/// <summary>
	/// After each league match: every listing loses a week, those with none left are dropped and
	/// new players from this week fill the list back up. The list is saved, as nothing after the
	/// call saves it.
	/// </summary>
	public static void WeeklyTransferList()
	{
		for(int i = Soccer.transferList.Count - 1; i >= 0; i--)
		{
			Member tempMember = Soccer.transferList[i];

			tempMember.transfer_weeksLeft--;

			if(tempMember.transfer_weeksLeft <= 0)
			{
				Soccer.transferList.RemoveAt(i);
			}
		}

		while(Soccer.transferList.Count < Game.game.gameSettings.TransferList_Size)
		{
			Soccer.transferList.Add(Team.CreatePlayer());
		}

		Debug_Log.Out("Transfers.WeeklyTransferList: players listed = " + Soccer.transferList.Count, 3);

		Save(path);
	}

	/// <summary>
	/// Orders the list for the transfer screen. Newest listings and the highest value, rating,
	/// quality and potential come first; names, positions, ages and clubs go in ascending order.
	/// Ties fall back on the ID so the order is the same every time.
	/// </summary>
	public static void sort(Football.Player_SortBy sortBy)
	{
		Soccer.transferList.Sort(delegate(Member x, Member y) {
			int r = 0;

			if(sortBy == Football.Player_SortBy.WEEK)
			{
				r = y.transfer_weekAdded.CompareTo(x.transfer_weekAdded);
			}
			else if(sortBy == Football.Player_SortBy.NAME)
			{
				r = string.Compare(x.getName(), y.getName());
			}
			else if(sortBy == Football.Player_SortBy.POSITION || sortBy == Football.Player_SortBy.PRIMARY_POSITION)
			{
				r = x.position_primary.CompareTo(y.position_primary);
			}
			else if(sortBy == Football.Player_SortBy.VALUE)
			{
				r = y.value.CompareTo(x.value);
			}
			else if(sortBy == Football.Player_SortBy.AGE)
			{
				r = x.ageYears.CompareTo(y.ageYears);
			}
			else if(sortBy == Football.Player_SortBy.AV_RATING)
			{
				r = y.average_rating.CompareTo(x.average_rating);
			}
			else if(sortBy == Football.Player_SortBy.QUALITY)
			{
				r = y.quality.CompareTo(x.quality);
			}
			else if(sortBy == Football.Player_SortBy.POTENTIAL)
			{
				r = y.potential.CompareTo(x.potential);
			}
			else if(sortBy == Football.Player_SortBy.CLUB)
			{
				r = string.Compare(Team.findTeam(x.team).name, Team.findTeam(y.team).name);
			}

			if(r == 0)
			{
				r = x.ID.CompareTo(y.ID);
			}
			return r;
		});
	}

	/// <summary>
	/// Takes a member out of the player's squad. A member in the line-up leaves a placeholder in
	/// his squad slot and position (as the squad screen does for empty slots), so the line-up and
	/// the squad order stay in step; anyone else is removed.
	/// </summary>
	public static void playerRemove(Member member)
	{
		Debug_Log.Out("Transfers.playerRemove: member = " + member.ID, 3);

		if(Position.containsMember(member, false))
		{
			Member nullMember = Team.CreatePlayerNull();
			nullMember.subs = false;
			Soccer.teamPlayer.squad[Soccer.teamPlayer.squad.IndexOf(member)] = nullMember;
			Position.replaceMember(nullMember, member, false);
		}
		else
		{
			Soccer.teamPlayer.squad.Remove(member);
		}
	}

	/// <summary>
	/// Buys a listed player: refused when the club cannot pay his value or the squad is full.
	/// Otherwise the fee is paid and counted in weekly_FeesOut and he joins the squad as a reserve,
	/// set up as Team.PromoteYouth sets up a new member. Saving is left to the caller.
	/// </summary>
	public static bool buyPlayer(Member member)
	{
		if(Game_GlobalFunc.Cash_Get() < member.value || Soccer.teamPlayer.squad.Count >= squadMax)
		{
			Debug_Log.Out("Transfers.buyPlayer: refused, member = " + member.ID + ", value = " + member.value + ", cash = " + Game_GlobalFunc.Cash_Get() + ", squad = " + Soccer.teamPlayer.squad.Count, 3, null, Debug_Log_Color.ORANGE);
			return false;
		}

		Game_GlobalFunc.Cash(-member.value, "Transfer Fee Paid");
		Soccer.saveData.weekly_FeesOut += member.value;

		Soccer.transferList.Remove(member);

		member.transfer_Listed = false;
		member.transfer_weeksLeft = 0;
		member.initQuality_Start();
		member.initWage_Start();

		member.team = Soccer.teamPlayer.team;
		member.squadNum = member.lowestSquadNumAvailable();
		member.subs = false;

		Soccer.teamPlayer.squad.Add(member);

		Debug_Log.Out("Transfers.buyPlayer: member = " + member.ID + ", fee = " + member.value, 3);
		return true;
	}

	/// <summary>
	/// Sells a squad member: he leaves the squad and his value comes in as weekly_FeesIn. Saving is
	/// left to the caller.
	/// </summary>
	public static bool sellPlayer(Member member)
	{
		playerRemove(member);

		Game_GlobalFunc.Cash(member.value, "Transfer Fee Received");
		Soccer.saveData.weekly_FeesIn += member.value;

		Debug_Log.Out("Transfers.sellPlayer: member = " + member.ID + ", fee = " + member.value, 3);
		return true;
	}

	/// <summary>
	/// The club screen's profit: income, match bonus, ad bonus and fees in, less costs and fees out
	/// (costs and fees out are stored as positive amounts).
	/// </summary>
	public static void calculateWeeklyProfit()
	{
		Soccer.saveData.weekly_Profit = Soccer.saveData.weekly_Income
			+ Soccer.saveData.weekly_MatchBonus
			+ Soccer.saveData.weekly_AdBonus
			+ Soccer.saveData.weekly_FeesIn
			- Soccer.saveData.weekly_Costs
			- Soccer.saveData.weekly_FeesOut;
	}

	public static void Save(string savePath = "")
	{
		Debug_Log.Out("Transfers.Save: path = " + savePath, 3);

		if (!Game_GlobalVar.compressSaveSingleFile)
		{
			// A copy of the current non-empty save is kept as the backup before writing, so Load
			// can fall back to it.
			if (File.Exists(savePath) && new FileInfo(savePath).Length > 0)
			{
				File.Copy(savePath, path_backup, true);
			}
		}
		else
		{
			// In single-file mode the backup is a second entry in the same archive.
			if (Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile) && Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, saveFile) > 0)
			{
				Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, saveFile, saveFile_backup);
			}
		}

		if (!Game_GlobalVar.compressSave)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));
			Encoding encoder = Encoding.GetEncoding("UTF-8");
			using (StreamWriter writer = new StreamWriter(savePath, false, encoder))
			{
				serializer.Serialize(writer, Soccer.transferList);
			}
		}
		else
		{
			MemoryStream dataCompress = new MemoryStream();

			XmlTextWriter writer = new XmlTextWriter(dataCompress, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;

			XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));
			serializer.Serialize(writer, Soccer.transferList);
			writer.Flush();

			// Rewinds after serialising so that Compress reads from the start.
			dataCompress.Seek(0, SeekOrigin.Begin);

			Game_GlobalFunc.Compress(dataCompress, Game_GlobalVar.saveFile, saveFile, savePath);

			dataCompress.Close();
			dataCompress.Dispose();
		}
	}

	/// <summary>
	/// Loads the list, falling back once to the backup (and flagging usingBackup); an empty list
	/// when both fail.
	/// </summary>
	public static List<Member> Load(string loadPath = "")
	{
		Debug_Log.Out("Transfers.Load: path = " + loadPath, 3);
		usingBackup = (loadPath == path_backup);

		try
		{
			if (!Game_GlobalVar.compressSaveSingleFile)
			{
				if (loadPath == path && !File.Exists(path))
				{
					Debug_Log.Out("Transfers.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load(path_backup);
				}
				else if (loadPath == path_backup && !File.Exists(path_backup))
				{
					Debug_Log.Out("Transfers.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					return new List<Member>();
				}
			}
			else
			{
				if (loadPath == path && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile))
				{
					Debug_Log.Out("Transfers.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
					return Load(path_backup);
				}
				else if (loadPath == path_backup && !Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup))
				{
					Debug_Log.Out("Transfers.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
					return new List<Member>();
				}
			}

			XmlSerializer serializer = new XmlSerializer(typeof(List<Member>));

			if (!Game_GlobalVar.compressSave)
			{
				using (FileStream stream = new FileStream(loadPath, FileMode.Open))
				{
					return serializer.Deserialize(stream) as List<Member>;
				}
			}
			else
			{
				// As the other parts do, the main entry name is passed with loadPath telling the
				// backup apart.
				MemoryStream dataExtract = new MemoryStream();

				Game_GlobalFunc.Extract(dataExtract, Game_GlobalVar.saveFile, saveFile, loadPath);

				dataExtract.Seek(0, SeekOrigin.Begin);

				List<Member> tempList = serializer.Deserialize(dataExtract) as List<Member>;

				dataExtract.Close();
				dataExtract.Dispose();

				return tempList;
			}
		}
		catch (Exception ex)
		{
			Debug_Log.Out("Transfers.Load: warning could not be loaded! = " + ex.Message, 4, null, Debug_Log_Color.ORANGE);
			if (loadPath == path)
			{
				Debug_Log.Out("Transfers.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load(path_backup);
			}
			else
			{
				Debug_Log.Out("Transfers.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
				return new List<Member>();
			}
		}
	}
}
