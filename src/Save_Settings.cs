using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

/// <summary>
/// Save Settings class. Handles loading and saving to disk.
/// </summary>
[System.Serializable]
public class Save_Settings
{
    // member variables
    public static string	path;                   // location to store saved file
    /// <summary>
    /// Holds the value of usingBackup and corruptBackup between calls to Load, which sets them as
    /// it falls back from the main file to the backup.
    /// </summary>
    public static string	path_backup;            // backup save incase file is corrupted
    public static bool      usingBackup = false;    // flag if the system is using a backup save due to one being corrupt
    public static bool      corruptBackup = false;  // flag to detect that no backup save file exists and continue to run the game

	/// <summary>
	/// Plain public fields are what XmlSerializer writes and reads. Renaming or removing one means
	/// older save files no longer fill it, and it keeps its default instead.
	/// </summary>
	public int                  cash;

    public  bool                setting_FPS_Check = true;       // show fps on screen
    public  int                 setting_DrawQuality = 2;        // changes detail for items drawn on screen
    public  int                 setting_Camera = 0;             // camera angles
    public  int                 setting_ColorScheme = 0;        // color scheme for gui display screens
    public  g_Localization      setting_Language = g_Localization.ENGLISH;      // language used for text elements
    public  bool                set_Language = false;
    public  float               setting_FlickSensitivity= 1f;   // how sensitive player is to swipe
    public  float               setting_BallCurl = 1f;          // how much ball reacts when player swipes in diff direction than ball is heading
    public  bool                setting_AltPlayerColors = false;// use alternate player colors to determine teams (1 or 2)
    public  bool                setting_Music = true;           // background music on/off
    public  bool                setting_SoundFX = true;         // sound effects on/off
    /// <summary>
    /// The value is the full match length, so each half runs for half of it. For example, 1 gives
    /// two halves of 0.5.
    /// </summary>
    public  float               setting_MatchLength = 1;        // determines total length of game, divide by 2 for each half
    public  float               setting_SpeedModifier = 1f;     // modifier to how fast players move, effects stamina
    public  float               setting_PassLength = 1f;             // modifier for how far ball travels when kicked
    public  float               setting_AI_ShootingAccuracy = 1f;    // modifier for computer control of shooting skill
    /// <summary>
    /// The game starts at 20 percent of full performance in practice matches.
    /// </summary>
    public  float               setting_AI_PracticeQuality = 20f;    // percent of performance in the practice matches (improves with games played)
    public  int                 setting_Stadium = 1;
    public  int                 setting_League_English = 5;
    public  int                 setting_League_Spain = 5;
    public  int                 setting_League_Germany = 5;
    public  int                 setting_League_Italy = 5;
    public  int                 setting_League_France = 5;
    public  int                 setting_League_USA = 5;
    public  int                 setting_League_China = 5;
    public  bool                setting_Remove_Ads = false;
    public  bool                reset_tutorial = true;
    public  bool                tutorial_start = false;
    public  bool                tutorial_swipe_kick = false;
    public  bool                tutorial_swipe_tackle = false;
    public  bool                tutorial_tap_sprint = false;
    public  bool                tutorial_practice = false;
    public  bool                tutorial_match = false;
    public  bool                tutorial_settings = false;
    public  bool                tutorial_tactics = false;
    public  bool                tutorial_squad = false;
    public  bool                tutorial_transfers = false;
    public  bool                tutorial_help = false;
    public  bool                tutorial_controls = false;
    public  bool                tutorial_no_flick = false;

    public bool                 rate_Never = false;         // hide the "Rate Game" message after user chooses not to, or the game
    public int                  rate_buildNumber = 0;       // starts the timer over for rate this game
    public bool debug_used = false;

    /// <summary>
    /// Save this settings to a save file
    /// </summary>
    public void Save(string savePath = "")
    {
        // An empty savePath is only logged here. It is passed as-is to the file calls below.
        Debug_Log.Out("Save_Settings.Save: path = " + savePath);
       
        // Do not overwrite a corrupt backup file with more corruption
        if (File.Exists(savePath) && new FileInfo(savePath).Length > 0) { File.Copy(path, path_backup, true); }     // create backup

        // The flag chooses the format. Load checks the same flag, so a file written in one format
        // can only be read back while the flag still matches.
        if (!Game_GlobalVar.compressSave)
        {
            XmlSerializer xmlSerial = new XmlSerializer(typeof(Save_Settings));
            // The explicit UTF-8 encoding keeps the XML declaration in line with the bytes
            // written. The writer uses append=false, so the file is truncated, not merged.
            Encoding utf8 = Encoding.GetEncoding("UTF-8");
            using (StreamWriter writer = new StreamWriter(savePath, false, utf8))
            {
                xmlSerial.Serialize(writer, this);
            }
        }
        else
        {
            // The XML is built in memory first, so the archive is written from one complete
            // stream, not from a half-written file.
            using (MemoryStream memStream = new MemoryStream())
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(memStream, Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;

                var serializer = new XmlSerializer(typeof(Save_Settings));
                serializer.Serialize(xmlWriter, this);
                // Flush has to come before the rewind. Without it, the buffered XML may not be in
                // memory yet, and the archive would get truncated content.
                xmlWriter.Flush();
                memStream.Seek(0, SeekOrigin.Begin);
                // This overload takes its target and entry names from Game_GlobalVar and saveFile,
                // not from savePath.
                Game_GlobalFunc.CompressFileWithPassword(memStream, Game_GlobalVar.saveSettingsFile, Save_Settings.saveFile, Game_GlobalVar.saveSettingsFile_password);
                memStream.Close();
                memStream.Dispose();
            }
        }
    }

    /// <summary>
    /// The entry name is shared by Save and Load in the compressed format. Changing it stops
    /// existing archives from being found.
    /// </summary>
    public static string   saveFile = "SAVE_SETTINGS.xml";
    public static string saveZip = "SAVE_SETTINGS.sav";
    public static string saveFile_backup = "SAVE_SETTINGS.old";

    /// <summary>
    /// Load a previously saved settings from a save file
    /// </summary>
    public static Save_Settings Load(string loadPath= "")
    {
        Debug_Log.Out("Save_Settings.Load: path = " + loadPath);

        // The path is compared by exact string, so only the same string held in path_backup sets
        // this flag.
        if (loadPath == path_backup) { usingBackup = true; } else { usingBackup = false; }      // check if using the backup

        try
        {
            // check if file is missing
            if (!Game_GlobalVar.compressSaveSingleFile)
            {
                if (loadPath == path && !File.Exists(path))
                {
                    Debug_Log.Out("Save_Settings.Load: file missing, trying backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
                    // The recursion is bounded. The backup call can only return a result or
                    // default values, because it never calls back into the main path.
                    return Load(path_backup);   // try to load the backup file

                }
                else if (loadPath == path_backup && !File.Exists(path_backup))
                {
                    Debug_Log.Out("Save_Settings.Load: backup is missing!", 4, null, Debug_Log_Color.RED);
                    // This flag lets the caller go on with default settings instead of stopping
                    // when the backup file is absent.
                    corruptBackup = true;
                    return new Save_Settings(); // return the save settings without values from disk to continue
                }
            }

            if (!Game_GlobalVar.compressSave)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Save_Settings));
                using (FileStream stream = new FileStream(loadPath, FileMode.Open))
                {
                    // Deserialize returns null through "as" if the root is not a Save_Settings.
                    // That null is passed on to the caller.
                    return serializer.Deserialize(stream) as Save_Settings;
                }
            }
            else
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Save_Settings));
                MemoryStream stream = new MemoryStream();
                Game_GlobalFunc.ExtractFileWithPassword(stream, Game_GlobalVar.saveSettingsFile, Save_Settings.saveFile, Game_GlobalVar.saveSettingsFile_password);
                // The stream is rewound because extraction leaves its position at the end, and
                // Deserialize reads from the current position.
                stream.Seek(0, SeekOrigin.Begin);
                var tmp = serializer.Deserialize(stream) as Save_Settings;
                stream.Close();
                stream.Dispose();
                return tmp;
            }
        }
        catch (Exception ex)
        {
            Debug_Log.Out("Save_Settings.Load: warning could not be loaded! = " + ex.Message, 4, null, Debug_Log_Color.ORANGE);

            // In the compressed format, a read failure returns default values directly, without
            // trying the backup.
            if (Game_GlobalVar.compressSave) { return new Save_Settings(); }

            // Any path other than path goes to the else branch, not only path_backup.
            if (loadPath == path)
            {
                Debug_Log.Out("Save_Settings.Load: file corrupted, restoring from backup = " + path_backup, 4, null, Debug_Log_Color.ORANGE);
                return Load(path_backup);   // try to load the backup file
            }
            else // (loadPath == path_backup)
            {
                Debug_Log.Out("Save_Settings.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED);
                // Both files failed at this point. Default values are returned so the game keeps
                // running on fresh settings.
                corruptBackup = true;
                return new Save_Settings(); // return the save settings without values from disk to continue
            }
        }
    }
}
