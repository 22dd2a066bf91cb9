/*
 * Keeps the player's achievement progress: a serializable object with country win flags and a list
 * of saved per-achievement counters, written to and read from an XML file that has a backup copy.
 * The static helpers work on the shared instance in Soccer.achievements, so that instance must be
 * loaded or created before InitAchievementList runs. InitAchievementList registers every
 * achievement. It pairs each saved entry with a session-only data entry holding display text,
 * bonus, unlock count and unsaved progress. Gameplay calls updateAchievementCounter or
 * CompleteAchievement, and each completion pushes an item onto a queue that
 * showAchievementsInQueue turns into one on-screen message per call.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using System.Collections.Generic;

[System.Serializable]
public class Achievement_Manager
{
	//----------------
	// File.
	public static string saveFile = "ACHIEVEMENTS.xml";
	public static string saveFile_backup = "ACHIEVEMENTS.old";
	/// <summary>
	/// Full path of the main file, set outside this class. Load compares its argument with this and
	/// with path_backup to choose the fallback route. Being static, it is not written into the XML
	/// by XmlSerializer.
	/// </summary>
	public static string path;
	public static string path_backup;
	/// <summary>
	/// Set on every Load call: true only when that call reads the backup path, including the
	/// fallback call made after the main file was missing or unreadable.
	/// </summary>
	public static bool usingBackup = false;
	
	//----------------
	// Variables.
	//	
	public bool Won_England = false;
	public bool Won_Spain = false;
	public bool Won_Germany = false;
	public bool Won_Italy = false;
	public bool Won_France = false;
	public bool Won_USA = false;
	public bool Won_China = false;
	
	/// <summary>
	/// Persisted progress, with one entry per AchievementID added by AddAchievement. Its order need
	/// not match achievementListData, so each list is searched separately.
	/// </summary>
	public List<Achievement> achievementList;


	//----------------
	// Save/Load.
	//	
	public static void Save (string savePath = "")
	{
        // Backup.
		if (File.Exists(savePath) && new FileInfo(savePath).Length > 0)
		{
			// Before the file is replaced, an existing non-empty file is copied over the backup,
			// so a write cut short still leaves the last good copy for Load. The copy is taken
			// from path; every call shown here passes path as savePath.
			File.Copy(path, path_backup, true);
		}
        
        Debug_Log.Out ("Achievement_Manager.Save: path = " + savePath);
        
        XmlSerializer file = new XmlSerializer(typeof(Achievement_Manager));
        Encoding enc = Encoding.GetEncoding("UTF-8");
        
        using (StreamWriter sw = new StreamWriter(savePath, false, enc))
		{
            // Writes the shared Soccer.achievements instance, not an argument, and replaces the
            // file's contents because append is false.
            file.Serialize(sw, Soccer.achievements);
        }
	}
	
	/// <summary>
	/// Returns the main file's contents, or falls back once to the backup when the main file is
	/// missing or fails to parse. A missing or failing backup gives a new empty manager. The backup
	/// branch never recurses, so there is at most one recursive call.
	/// </summary>
	public static Achievement_Manager Load (string loadPath = "")
	{
		Debug_Log.Out ("Achievement_Manager.Load: path = " + loadPath);

		if (loadPath == path_backup)
		{
			usingBackup = true;
		}
		else
		{
			usingBackup = false;
		}
		
		try
		{
			if (loadPath == path && !File.Exists(path))
			{
                Debug_Log.Out ("Achievement_Manager.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load(path_backup);
			}			
			if (loadPath == path_backup && !File.Exists(path_backup))
			{
                Debug_Log.Out ("Achievement_Manager.Load: backup is missing!", 5, null, Debug_Log_Color.RED);
				// A new manager's achievementList is null, so InitAchievementList must then be
				// called with isNew true to create it.
				return new Achievement_Manager();
			}
			
			XmlSerializer file = new XmlSerializer(typeof(Achievement_Manager));
			
			// DTD processing is prohibited, so a document containing a DTD throws and takes the
			// catch route below.
			using (FileStream fs = new FileStream(loadPath, FileMode.Open))
			using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
			{
				return file.Deserialize(reader) as Achievement_Manager;
			}
		}
		catch (Exception ex)
		{
            Debug_Log.Out ("Achievement_Manager.Load: warning could not be loaded! = " + ex.Message, 4, null, Debug_Log_Color.ORANGE);
			
			// Only a failure on the main path retries with the backup. A failure on the backup, or
			// on a path equal to neither static path, ends with an empty manager, so the exception
			// is not passed to the caller.
			if (loadPath == path)
			{
                Debug_Log.Out ("Achievement_Manager.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
				return Load(path_backup);
			}
			else
			{
                Debug_Log.Out ("Achievement_Manager: backup is corrupted!", 5, null, Debug_Log_Color.RED);
				return new Achievement_Manager();
			}
		}
	}
    
    //----------------
    // Functions.
    //
    [XmlIgnore] public static List<AchievementData> achievementListData;
    /// <summary>
    /// Completed achievements waiting to be shown: CompleteAchievement adds them and
    /// showAchievementsInQueue takes them from the front. This list and achievementListData are
    /// null until InitAchievementList builds them.
    /// </summary>
    [XmlIgnore] public static List<AchievementQueueItem> achievementQueue;
    
    /// <summary>
    /// isNew true drops any loaded progress by giving Soccer.achievements a fresh list; false keeps
    /// the loaded list and only adds entries for IDs it lacks. The GUI data list and the queue are
    /// always rebuilt, so calling this again clears queued messages and session progress.
    /// </summary>
    public static void InitAchievementList (bool isNew = true)
	{
        if (isNew)
        {
		    Soccer.achievements.achievementList = new List<Achievement>();
        }

		achievementListData = new List<AchievementData>();
		achievementQueue = new List<AchievementQueueItem>();

		// After the two string keys come the bonus, whether progress goes to the saved counter,
		// and the count that unlocks it. Here three increments of the saved counter complete it,
		// and the count survives restarts. HATTRICK below counts 3 in the session-only counter
		// instead. Entries with no count, such as ON_FIRE, get 0 and complete only through
		// CompleteAchievement.
		AddAchievement (AchievementID.WIN3ROW,						"S_Achieve_WIN3ROW",						"S_Achieve_WIN3ROW_Desc",						1000, true, 3);
		
		AddAchievement (AchievementID.HATTRICK,						"S_Achieve_HATTRICK",						"S_Achieve_HATTRICK_Desc",						2000, false, 3);
		
		AddAchievement (AchievementID.ON_FIRE,						"S_Achieve_ON_FIRE",						"S_Achieve_ON_FIRE_Desc",						5000);
		
		AddAchievement (AchievementID.SLIDER,						"S_Achieve_SLIDER",							"S_Achieve_SLIDER_Desc",						3000, false, 10);
		
		AddAchievement (AchievementID.DRIBBLER,						"S_Achieve_DRIBBLER",						"S_Achieve_DRIBBLER_Desc",						2000, false, 5);
		
		AddAchievement (AchievementID.CLEAN_SHEETS,					"S_Achieve_CLEAN_SHEETS",					"S_Achieve_CLEAN_SHEETS_Desc",					1500, true, 3);
		
		AddAchievement (AchievementID.THROUGH_BALL,					"S_Achieve_THROUGH_BALL",					"S_Achieve_THROUGH_BALL_Desc",					1500, false, 8);
		
		AddAchievement (AchievementID.SAVE,							"S_Achieve_SAVE",							"S_Achieve_SAVE_Desc",							4000, false, 5);
		
		AddAchievement (AchievementID.TACKLE_AVOIDED,				"S_Achieve_TACKLE_AVOIDED",					"S_Achieve_TACKLE_AVOIDED_Desc",				2000, false, 10);
		
		AddAchievement (AchievementID.SPEED,						"S_Achieve_SPEED",							"S_Achieve_SPEED_Desc",							1000, false, 70);
		
		AddAchievement (AchievementID.WIN_FROM_BEHIND,				"S_Achieve_WIN_FROM_BEHIND",				"S_Achieve_WIN_FROM_BEHIND_Desc",				3000);
		
		AddAchievement (AchievementID.DIFFERENT_FORMATIONS,			"S_Achieve_DIFFERENT_FORMATIONS",			"S_Achieve_DIFFERENT_FORMATIONS_Desc",			5000, false, 3);
		
		AddAchievement (AchievementID.DEFENDER_SCORES,				"S_Achieve_DEFENDER_SCORES",				"S_Achieve_DEFENDER_SCORES_Desc",				4000);
		
		AddAchievement (AchievementID.FAR_OUT,						"S_Achieve_FAR_OUT",						"S_Achieve_FAR_OUT_Desc",						1000);
		
		AddAchievement (AchievementID.WALK_IT_IN,					"S_Achieve_WALK_IT_IN",						"S_Achieve_WALK_IT_IN_Desc",					4000);
		
		AddAchievement (AchievementID.WIN_THE_LEAGUE,				"S_Achieve_WIN_THE_LEAGUE",					"S_Achieve_WIN_THE_LEAGUE_Desc",				25000);
		
		AddAchievement (AchievementID.INVINCIBLES,					"S_Achieve_INVINCIBLES",					"S_Achieve_INVINCIBLES_Desc",					50000);
		
		AddAchievement (AchievementID.SIX_POINTER,					"S_Achieve_SIX_POINTER",					"S_Achieve_SIX_POINTER_Desc",					4000);
		
		AddAchievement (AchievementID.CANT_WIN_ANYTHING_WITH_KIDS,	"S_Achieve_CANT_WIN_ANYTHING_WITH_KIDS",	"S_Achieve_CANT_WIN_ANYTHING_WITH_KIDS_Desc",	1000, true, 3);
			
		AddAchievement (AchievementID.SPECIAL_ONE,					"S_Achieve_SPECIAL_ONE",					"S_Achieve_SPECIAL_ONE_Desc",					500000);
			
		AddAchievement (AchievementID.GOLDEN_BOOT,					"S_Achieve_GOLDEN_BOOT",					"S_Achieve_GOLDEN_BOOT_Desc",					5000);
		
		AddAchievement (AchievementID.GOALS_GALORE,					"S_Achieve_GOALS_GALORE",					"S_Achieve_GOALS_GALORE_Desc",					3000);
		
		AddAchievement (AchievementID.BRIGHT_START,					"S_Achieve_BRIGHT_START",					"S_Achieve_BRIGHT_START_Desc",					1000);
		
		AddAchievement (AchievementID.LAST_GASP,					"S_Achieve_LAST_GASP",						"S_Achieve_LAST_GASP_Desc",						1000);
		
		AddAchievement (AchievementID.JUST_LIKE_BRAZIL,				"S_Achieve_JUST_LIKE_BRAZIL",				"S_Achieve_JUST_LIKE_BRAZIL_Desc",				2500);
		
		AddAchievement (AchievementID.IN_THE_OPEN,					"S_Achieve_IN_THE_OPEN",					"S_Achieve_IN_THE_OPEN_Desc",					1000);
		
		AddAchievement (AchievementID.BEND_IT_LIKE_BECKS,			"S_Achieve_BEND_IT_LIKE_BECKS",				"S_Achieve_BEND_IT_LIKE_BECKS_Desc",			1000);
		
		AddAchievement (AchievementID.DOUBLE_CENTURY,				"S_Achieve_DOUBLE_CENTURY",					"S_Achieve_DOUBLE_CENTURY_Desc",				10000);
		
		AddAchievement (AchievementID.DADS_ARMY,					"S_Achieve_DADS_ARMY",						"S_Achieve_DADS_ARMY_Desc",						1500, true, 3);
        
		AddAchievement (AchievementID.MARQUEE_SIGNING,				"S_Achieve_MARQUEE_SIGNING",				"S_Achieve_MARQUEE_SIGNING_Desc",				1000);
		
		AddAchievement (AchievementID.THE_NEW_MESSI,				"S_Achieve_THE_NEW_MESSI",					"S_Achieve_THE_NEW_MESSI_Desc",					1000);

		// Writes any saved entries just added for IDs the loaded file lacked.
		Save (path);
	}

	// Enable/Add all achievements if not.
	public static void AddAchievement (AchievementID ID, string name, string desc, int bonus, bool useCountSaved = false, int counter_max = 0)
	{
		// The lookup only decides whether a saved entry is created. The GUI entry below is added
		// on every call, so adding one ID twice gives two GUI entries, and
		// findAchievementDataIndex returns the first.
		int index = findAchievementIndex(ID);
		
		// Does it exist already?
		if (index == -1)
		{
			// Not yet, create new.
			Achievement achievement = new Achievement();
			
			// Set Data.
			achievement.ID = ID;
			achievement.times_completed = 0;
            achievement.count_saved = 0;
			
			// Add new Achievement to: Save Data
			Soccer.achievements.achievementList.Add(achievement);
		}
		
		
		// Add new AchievementData to: GUI
		AchievementData achievementData = new AchievementData();
		
		// Variables.
		achievementData.ID = ID;
		// Completion is tracked only in this session data, so after InitAchievementList every
		// achievement starts incomplete, even when times_completed is above zero.
		achievementData.complete = false;
		achievementData.name = name;
		achievementData.desc = desc;
        achievementData.use_count_saved = useCountSaved;
		achievementData.count_unsaved = 0;
		// 0 means no count unlocks it, because updateAchievementCounter tests count_unlock > 0
		// before comparing.
		achievementData.count_unlock = counter_max;
        achievementData.bonus = bonus;
		
		// Add Achievement Data to List.
		achievementListData.Add(achievementData);
	}
	
	/// <summary>
	/// Linear search returning the first position whose ID matches, or -1.
	/// Soccer.achievements.achievementList must not be null.
	/// </summary>
	public static int findAchievementIndex (AchievementID ID)
	{
		if (Soccer.achievements.achievementList.Count > 0)
		{
			for (int i = 0; i < Soccer.achievements.achievementList.Count; i++)
			{
				if (ID == Soccer.achievements.achievementList[i].ID)
				{
					return i;
				}
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Same search over the session data list, which must already have been created by
	/// InitAchievementList.
	/// </summary>
	public static int findAchievementDataIndex (AchievementID ID)
	{
		if (achievementListData.Count > 0)
		{
			for (int i = 0; i < achievementListData.Count; i++)
			{
				if (ID == achievementListData[i].ID)
				{
					return i;
				}
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Stops after the lookup when the ID is missing from either list, and does nothing when the
	/// achievement is already complete this session, so repeated triggers in one session pay once.
	/// Otherwise it counts the completion in the saved data, clears both counters, pays a match
	/// bonus and queues a message. It can also add the bonus to the weekly total and cash, and
	/// save.
	/// </summary>
	public static void CompleteAchievement (AchievementID ID, bool save = true, bool addToWeeklyBonus = false)
	{
        int bonus = 0;
		int index = findAchievementIndex(ID);
		int indexData = findAchievementDataIndex(ID);
		
		if (index < 0 || indexData < 0)
		{
            Debug_Log.Out ("Achievement_Manager.CompleteAchievement: ID = " + ID + " cannot be found!!!", 4, null, Debug_Log_Color.RED);
			return;
		}
		
		// The entries are read into locals, changed, then written back into the lists, so the
		// stored elements hold the changes whatever kind of type they are.
		Achievement temp = Soccer.achievements.achievementList[index];
		AchievementData tempData = achievementListData[indexData];
		
		AchievementQueueItem newQueueItem = new AchievementQueueItem();
		
		if (!tempData.complete)
		{
			temp.times_completed++;
			temp.count_saved = 0;
			
			tempData.complete = true;
			tempData.count_unsaved = 0;
			
			Soccer.achievements.achievementList[index] = temp;
			achievementListData[indexData] = tempData;
            
            // The first-ever completion passes 10 as the last argument to AddMatchBonus and later
            // ones pass 1. The value it returns, not tempData.bonus, is what gets shown and added
            // to weekly cash.
            if (temp.times_completed == 1)
            {
                bonus = Soccer.teamPlayer.AddMatchBonus(tempData.bonus, tempData.name, false, 10);
            }
            else
            {
                bonus = Soccer.teamPlayer.AddMatchBonus(tempData.bonus, tempData.name, false, 1);
            }
			
            newQueueItem.name = tempData.name;
            newQueueItem.desc = tempData.desc;
			// Rich-text string: the localized name in bold italics, then the localized completion
			// word in black at size 42.
			newQueueItem.text = "<b><i>" + Strings.getString(tempData.name) + "  </i></b> "
                + "<color=black><size=42>" + Strings.getString("S_Achieve_Complete") + "! </size></color>";
            newQueueItem.times_completed = temp.times_completed;
            newQueueItem.bonus = bonus;
			achievementQueue.Add(newQueueItem);
			
			// updateAchievementCounter passes false here, so counter-driven completions only queue
			// the message.
			if (addToWeeklyBonus)
			{
				Soccer.saveData.weekly_MatchBonus += bonus;
				Game_GlobalFunc.Cash (bonus, "Achievement");
			}
			
			Debug_Log.Out ("Achievement_Manager.CompleteAchievement: temp.ID = " + temp.ID
				+ ", temp.complete = " + tempData.complete
				+ ", Index.ID = " + Soccer.achievements.achievementList[index].ID
				+ ", Index.complete = " + achievementListData[indexData].complete, 2, null, Debug_Log_Color.GREEN);
		
			if (save)
			{
				Save(path);
			}
		}
	}

	/// <summary>
	/// Adds one to the achievement's progress and completes it once the counter reaches
	/// count_unlock; achievements already complete this session are left alone. Example: SLIDER
	/// uses the unsaved counter with count_unlock 10. The tenth call takes count_unsaved from 9 to
	/// 10, completes it and resets the counter to 0.
	/// </summary>
	public static void updateAchievementCounter (AchievementID ID, bool save = true, bool showTipOnComplete = true)
	{
		int index = findAchievementIndex(ID);
		int indexData = findAchievementDataIndex(ID);
		
		if (index < 0 || indexData < 0)
		{
            Debug_Log.Out ("Achievement_Manager.updateAchievementCounter: ID = " + ID + " cannot be found!!!", 4, null, Debug_Log_Color.RED);
			return;
		}
		
		Achievement temp = Soccer.achievements.achievementList[index];
		AchievementData tempData = achievementListData[indexData];
		
		if (!tempData.complete)
		{
            if (tempData.use_count_saved)
            {
                temp.count_saved++;
                Soccer.achievements.achievementList[index] = temp;
            }
            else
            {
                tempData.count_unsaved++;
            }
				
			// The write-back happens before CompleteAchievement runs. That method re-reads both
			// lists, and writing the stale locals back afterwards would undo its changes.
			Soccer.achievements.achievementList[index] = temp;
			achievementListData[indexData] = tempData;
			
			// count_saved is compared first for every achievement and count_unsaved second. Either
			// one reaching count_unlock completes it, with saving and weekly cash left off in that
			// call.
			if (tempData.count_unlock > 0 && temp.count_saved >= tempData.count_unlock)
			{
				CompleteAchievement(ID, false, false);
				
				if (!showTipOnComplete) { Soccer.showTip = false; }
			}
			else if (tempData.count_unlock > 0 && tempData.count_unsaved >= tempData.count_unlock)
			{
				CompleteAchievement(ID, false, false);
				
				if (!showTipOnComplete) { Soccer.showTip = false; }
			}
			
			// The save here covers both the incremented counter and any completion, since
			// CompleteAchievement was told not to save.
			if (save)
			{
				Save(path);
			}
		}
	}

	/// <summary>
	/// Zeroes only the counter the achievement uses and leaves completion state and times_completed
	/// as they are. It runs even when the achievement is complete.
	/// </summary>
	public static void resetAchievementCounter (AchievementID ID, bool save = true)
	{
		int index = findAchievementIndex(ID);
		int indexData = findAchievementDataIndex(ID);
		
		if (index < 0 || indexData < 0)
		{
            Debug_Log.Out ("Achievement_Manager.resetAchievementCounter: ID = " + ID + " cannot be found!!!", 4, null, Debug_Log_Color.RED);
			return;
		}
		
		Achievement temp = Soccer.achievements.achievementList[index];
		AchievementData tempData = achievementListData[indexData];
        
        if (tempData.use_count_saved)
        {
            temp.count_saved = 0;
        }
        else
        {
            tempData.count_unsaved = 0;
        }
		
		Soccer.achievements.achievementList[index] = temp;
		achievementListData[indexData] = tempData;
			
		if (save)
		{
			Save(path);
		}
	}
	
	/// <summary>
	/// Clears every session completion flag and unsaved counter so each achievement can be
	/// completed again. Saved counters and times_completed stay, and nothing is written to disk.
	/// </summary>
	public static void resetAchievementCounterUnsavedAll ()
	{
		for (int i = 0; i < achievementListData.Count; i++)
		{
			AchievementData tempData = achievementListData[i];
			
			tempData.complete = false;
			tempData.count_unsaved = 0;
				
			achievementListData[i] = tempData;
		}
	}      

	/// <summary>
	/// Shows at most one queued item per call, and only while the message panel's parent is
	/// inactive, so repeated calls show the items one after another. Example: an item completed
	/// twice shows x2, and its third line reads the localized description then (+1000 and the
	/// localized match bonus label).
	/// </summary>
	public static void showAchievementsInQueue ()
	{
		if (achievementQueue != null && achievementQueue.Count > 0
			&& !GUI_Manager.Message_Achievement_Move.parent.isActiveAndEnabled)
		{
			GUI_Manager.Message_Achievement_Text_01.text = achievementQueue[0].text;
			GUI_Manager.Message_Achievement_Text_02.text = "x" + achievementQueue[0].times_completed;
            GUI_Manager.Message_Achievement_Text_03.text = Strings.getString(achievementQueue[0].desc) 
                + "  (+" + achievementQueue[0].bonus + " " + Strings.getString("S_Finance_MatchBonus") + ")";
			// Slides the panel in, then schedules its exit after Achievement_ShowTime.
			GUI_Manager.Message_Achievement_Move.Move (true);
			GUI_Manager.Message_Achievement_Move.WaitThenExit(Game.game.gameSettings.Achievement_ShowTime);

			// Uses the iPhone X tip anchors when that device is detected, otherwise the standard
			// tip anchors.
			if (Game_GlobalFunc.is_iPhoneX())
			{
				GUI_Manager.Message_Achievement.rectTransform.anchorMin = GUI_Manager.Message_Tip_AnchorMin_iPhoneX;
				GUI_Manager.Message_Achievement.rectTransform.anchorMax = GUI_Manager.Message_Tip_AnchorMax_iPhoneX;
			}
			else
			{
				GUI_Manager.Message_Achievement.rectTransform.anchorMin = GUI_Manager.Message_Tip_AnchorMin;
				GUI_Manager.Message_Achievement.rectTransform.anchorMax = GUI_Manager.Message_Tip_AnchorMax;
			}

			// Removed only after the panel is filled, so the item dropped is the one just shown.
			achievementQueue.RemoveAt(0);
		}
	}
}
