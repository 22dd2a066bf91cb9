/*
 * Persists usage statistics as XML with a backup copy, using the same save-and-fallback scheme as
 * the achievement file. Save writes the shared Soccer.analytics instance. Load returns the main
 * file's contents, then tries the backup if the main file is missing or unreadable, and returns a
 * new zeroed object if both fail.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

[System.Serializable]
public class Analytics
{
	//----------------
	// File.
	public static string saveFile = "ANALYTICS.xml";
	public static string saveFile_backup = "ANALYTICS.old";
	/// <summary>
	/// Static, so not serialized. Load compares its argument with this and with path_backup to
	/// choose the fallback.
	/// </summary>
	public static string path;
	public static string path_backup;
	/// <summary>
	/// Reflects the latest Load call: true when that call read the backup path.
	/// </summary>
	public static bool usingBackup = false;

	//----------------
	// Analytics.
    public float timePlayed;
    public int numberAppStarted;
    public int numberSessions;
    public int gameWeeks;

    public int matches_started;
    public int matches_completed;
    public int matches_won;
    public int matches_lost;
    public int matches_draw;
    public int matches_MP_started;
    public int matches_MP_completed;
    public int matches_MP_won;
    public int matches_MP_lost;
    public int matches_MP_draw;
        
    public int transfers_gen;
    public float transfers_quality;
    public int transfers_abilities_01;
    public int transfers_abilities_02;
    public int transfers_abilities_03;
    public int transfers_abilities_04;
    public int transfers_abilities_05;
    
    public int match_bonus;
    public int shot_Player;
    public int shot_AI_onTarget;
    public int shot_AI_offTarget;
    public int shot_GK_Saved;
    public int shot_GK_Missed;
    public int ads_video;
	public int ads_video_started;
    public int ads_video_watched;

	//----------------
	// Functions.
	//
	public static void Save (string savePath = "", string reason = "")
	{
        // Backup.
		if (File.Exists(savePath) && new FileInfo(savePath).Length > 0)
		{
			// An existing non-empty file is copied from path to path_backup before being replaced,
			// so a failed write leaves the last good copy.
			File.Copy(path, path_backup, true);
		}
        
        // reason is used only in this log line.
        Debug_Log.Out ("Analytics.Save: path = " + savePath + ", reason = " + reason);
        
        XmlSerializer file = new XmlSerializer(typeof(Analytics));
        Encoding enc = Encoding.GetEncoding("UTF-8");
        
        using (StreamWriter sw = new StreamWriter(savePath, false, enc))
		{
            file.Serialize(sw, Soccer.analytics);
        }
	}

	/// <summary>
	/// Every problem is logged through OutPause at level 5 in red. The backup branch never
	/// recurses, so there is at most one retry.
	/// </summary>
	public static Analytics Load (string loadPath = "")
	{
		Debug_Log.Out ("Analytics.Load: path = " + loadPath);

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
                Debug_Log.OutPause ("Analytics.Load: file missing, trying backup = " + path_backup, 5, null, Debug_Log_Color.RED);
				return Load(path_backup);
			}			
			if (loadPath == path_backup && !File.Exists(path_backup))
			{
                Debug_Log.OutPause ("Analytics.Load: backup is missing!", 5, null, Debug_Log_Color.RED);
				return new Analytics();
			}
			
			XmlSerializer file = new XmlSerializer(typeof(Analytics));
			
			using (FileStream fs = new FileStream(loadPath, FileMode.Open))
			using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
			{
				return file.Deserialize(reader) as Analytics;
			}
		}
		catch (Exception ex)
		{
            Debug_Log.OutPause ("Analytics.Load: warning could not be loaded! = " + ex.Message, 5, null, Debug_Log_Color.RED);
			
			// Only the main path retries with the backup. A backup failure returns a new object,
			// so the exception is not passed on.
			if (loadPath == path)
			{
                Debug_Log.OutPause ("Analytics.Load: file corrupted, restoring from backup = " + path_backup, 5, null, Debug_Log_Color.RED);
				return Load(path_backup);
			}
			else
			{
                Debug_Log.OutPause ("Analytics.Load: backup is corrupted!", 5, null, Debug_Log_Color.RED);
				return new Analytics();
			}
		}
    }
}
