/*
 * Holds one game's persistent state (club, league, season counters, calendar date, finances, ad
 * counters) in a Save_Data object and stores it as XML; the instance InitSaveData works on is
 * Soccer.saveData. InitSaveData resets a new game's counters and saves straight away, Save writes
 * an instance after backing up the previous save, and Load returns the stored instance, retrying
 * once on the backup. Read follows the same fallback but only reports whether a readable save
 * exists. compressSaveSingleFile picks where the backup lives and compressSave picks plain or
 * compressed XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

[System.Serializable]
public class Save_Data {
  
  // SAVE
  public static string saveFile = "SAVE_DATA.xml";
  public static string saveFile_backup = "SAVE_DATA.old";
  /// <summary>
  /// Disk locations compared against loadPath in Load and Read to tell the main save from the
  /// backup.
  /// </summary>
  public static string path;
  public static string path_backup;
  /// <summary>
  /// Load sets usingBackup to whether it was called with path_backup and sets corruptBackup when
  /// the backup is missing or unreadable; neither is cleared here, and Read touches neither.
  /// </summary>
  public static bool usingBackup;
  public static bool corruptBackup;
	public string buildDate;
	public int buildNumber;
	public string versionNumber;
	public string playerTeam;
	public Football.Formation formation;
	public s_Country country;	
	public int league;
	public int weekNum;
	public int seasonNum;
	public int squadID;
	public int nullID;
	/// <summary>
	/// Field initializers give seasonYear and startYear a value even for a bare new Save_Data(),
	/// which Load returns on failure; every other field then keeps its type's default.
	/// </summary>
	public int seasonYear = 2017;
	public int startYear = 2017;
	public DateTime gameDate;
	public Football.Match_Type practiceType;
	public float managerRating;
	public int cash;
	public int cash_startSeason;
  public int weekly_Costs;
  public int weekly_FeesOut;
  public int weekly_Income;
  public int weekly_MatchBonus;
  public int weekly_AdBonus;
  public int weekly_FeesIn;
  public int weekly_Profit;
	public bool moneyPrize_Received;
	public bool moneyTV_Received;
	public bool restart_SeasonInit;
	public int ads_interstitial;
	public int ads_video;
  
  /// <summary>
  /// Resets Soccer.saveData for a new game and writes it to Save_Data.path. Fields not set here,
  /// such as playerTeam, formation, country, league and the build fields, keep whatever they held.
  /// seasonYear is copied from startYear before gameDate is built from it, so the date's year
  /// follows startYear. Save refuses to write in the choose-country, choose-league and choose-team
  /// states, so this write is skipped if called there.
  /// </summary>
  public static void InitSaveData() {
    
    // Save Data
    Soccer.saveData.weekNum = 1;
    Soccer.saveData.seasonNum = 1;
    Soccer.saveData.squadID = 100000;
    Soccer.saveData.nullID = -100000;
    Soccer.saveData.seasonYear = Soccer.saveData.startYear;
    Soccer.saveData.gameDate = new DateTime( Soccer.saveData.seasonYear, 8, 8 );
    Soccer.saveData.practiceType = Football.Match_Type.PRACTICE_UNOPPOSED;
    Soccer.saveData.managerRating = 1.0f;
    Soccer.saveData.cash = 0;
    Soccer.saveData.cash_startSeason = 0;
    Soccer.saveData.weekly_Costs = 0;
    Soccer.saveData.weekly_FeesOut = 0;
    Soccer.saveData.weekly_Income = 0;
    Soccer.saveData.weekly_MatchBonus = 0;
    Soccer.saveData.weekly_AdBonus = 0;
    Soccer.saveData.weekly_FeesIn = 0;
    Soccer.saveData.weekly_Profit = 0;
    Soccer.saveData.moneyPrize_Received = false;
    Soccer.saveData.moneyTV_Received = false;
    Soccer.saveData.restart_SeasonInit = false;
    Soccer.saveData.ads_interstitial = 0;
    Soccer.saveData.ads_video = 0;

    Soccer.saveData.Save(Save_Data.path);
  }
  
  /// <summary>
  /// Writes this object, not Soccer.saveData, so any Save_Data can be stored. The menu-state guard
  /// runs before the backup copy, so a refused save leaves both the save and its backup untouched.
  /// </summary>
  public void Save( string savePath="" ) {
    if ( Soccer.State == Football.Game_State.CHOOSE_COUNTRY || Soccer.State == Football.Game_State.CHOOSE_LEAGUE || Soccer.State == Football.Game_State.CHOOSE_TEAM ) {
      // protection: dont save game data when at main menu
      Debug_Log.Out( "Save_Data.Save: path = "+savePath+", Warning - not saved as not in game yet!", 4, null, Debug_Log_Color.ORANGE );
      return;
    }

    Debug_Log.Out( "Save_Data.Save: path = "+savePath, 3 );
    // A backup is only copied when the existing main save has non-zero length, so an empty save is
    // not copied over the backup.
    if (!Game_GlobalVar.compressSaveSingleFile) {
      if (File.Exists(savePath)) {
        if (new FileInfo(savePath).Length > 0 ) {
          // save backup
          File.Copy(path, path_backup, true);
        }
      }
    } else {
      if (Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile)) {
        if (Game_GlobalFunc.zipFileSize(Game_GlobalVar.saveFile, saveFile) > 0) {
          // save backup
          Game_GlobalFunc.Copy(Game_GlobalVar.saveFile, saveFile, saveFile_backup);
        }
      }
    }

    if ( !Game_GlobalVar.compressSave ) {
  		XmlSerializer serializer = new XmlSerializer(typeof(Save_Data));
      System.Text.Encoding encoding = System.Text.Encoding.GetEncoding ("UTF-8");
  		using ( StreamWriter writer = new StreamWriter( savePath, false, encoding ) ) {
  			serializer.Serialize( writer, this );
      }
    } else {
      // The XML is built in memory, flushed into memStream and rewound before
      // Game_GlobalFunc.Compress receives it; the stream is closed by hand rather than with a
      // using block.
      MemoryStream memStream = new MemoryStream();
      XmlTextWriter xmlStream = new XmlTextWriter(memStream, System.Text.Encoding.UTF8);
      xmlStream.Formatting = Formatting.Indented;
      XmlSerializer serializer = new XmlSerializer(typeof(Save_Data));
      serializer.Serialize(xmlStream, this);
      xmlStream.Flush();
      memStream.Seek(0, 0);
      Game_GlobalFunc.Compress(memStream,Game_GlobalVar.saveFile,saveFile,savePath);
      memStream.Close();
      memStream.Dispose();
    }

	}
	
	/// <summary>
	/// Returns the stored object, falling back once from path to path_backup when the main save is
	/// missing or throws. When the backup is missing or unreadable it returns a bare new
	/// Save_Data() and sets corruptBackup; that object has not been through InitSaveData.
	/// </summary>
	public static Save_Data Load( string loadPath="" ) {
    Debug_Log.Out( "Save_Data.Load: path = "+loadPath, 3 );
    usingBackup = loadPath == path_backup ? true : false;
    try {
      if (!Game_GlobalVar.compressSaveSingleFile) {
        if (loadPath == path) {
          if (!File.Exists(path)) {
            // switch to backup
            Debug_Log.Out( "Save_Data.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
            return Load(path_backup);
          }
        } else if (loadPath == path_backup) {
          if (!File.Exists(path_backup)) {
            Debug_Log.Out( "Save_Data.Load: backup is missing!", 4, null, Debug_Log_Color.RED );
            corruptBackup = true;
            return new Save_Data();
          }
        }
      } else {
        if (loadPath == path) {
          if (!Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile)) {
            // switch to backup
            Debug_Log.Out( "Save_Data.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
            return Load(path_backup);
          }
        } else if (loadPath == path_backup) {
          if (!Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup)) {
            Debug_Log.Out( "Save_Data.Load: backup is missing!", 4, null, Debug_Log_Color.RED );
            corruptBackup = true;
            return new Save_Data();
          }
        }
      }
      if ( !Game_GlobalVar.compressSave ) {
    		XmlSerializer serializer = new XmlSerializer(typeof(Save_Data));
    		using (FileStream fs = new FileStream( loadPath, FileMode.Open)) {
          return serializer.Deserialize(fs) as Save_Data;
    		}
      } else {
        XmlSerializer serializer = new XmlSerializer(typeof(Save_Data));
        MemoryStream memStream = new MemoryStream();
        Game_GlobalFunc.Extract(memStream,Game_GlobalVar.saveFile,saveFile,loadPath);
        memStream.Seek(0, 0);
        Save_Data loadData = serializer.Deserialize(memStream) as Save_Data;
        memStream.Close();
        memStream.Dispose();
        return loadData;
      }
    } catch( Exception error ) {
      Debug_Log.Out( "Save_Data.Load: warning could not be loaded! = "+error.Message, 4, null, Debug_Log_Color.ORANGE );
      if ( loadPath == path ) {
        Debug_Log.Out( "Save_Data.Load: file corrupted, restoring from backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
        return Load(path_backup);
      } else {
        Debug_Log.Out( "Save_Data: backup is corrupted!", 4, null, Debug_Log_Color.RED );
        corruptBackup = true;
        return new Save_Data();
      }
    }
	}
	
  /// <summary>
  /// Same fallback order as Load but only answers whether a save can be deserialized: true once
  /// either copy yields an object, false when the backup is missing, unreadable or gives null. The
  /// object read is discarded, so Load must still be called to get the data.
  /// </summary>
  public static bool Read( string loadPath="" ) {
    try {
      if (!Game_GlobalVar.compressSaveSingleFile) {
        if (loadPath == path) {
          if (!File.Exists(path)) {
            // switch to backup
            Debug_Log.Out( "Save_Data.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.YELLOW );
            return Read(path_backup);
          }
        } else if (loadPath == path_backup) {
          if (!File.Exists(path_backup)) {
            Debug_Log.Out( "Save_Data.Load: no saved data - starting new game!", 4, null, Debug_Log_Color.GREEN );
            return false;
          }
        }
      } else {
        if (loadPath == path) {
          if (!Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile)) {
            // switch to backup
            Debug_Log.Out( "Save_Data.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
            return Read(path_backup);
          }
        } else if (loadPath == path_backup) {
          if (!Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup)) {
            Debug_Log.Out( "Save_Data.Load: no saved data - starting new game!", 4, null, Debug_Log_Color.GREEN );
            return false;
          }
        }
      }
      if ( !Game_GlobalVar.compressSave ) {
    		XmlSerializer serializer = new XmlSerializer(typeof(Save_Data));
    		using (FileStream fs = new FileStream( loadPath, FileMode.Open)) {
          Save_Data loadData = serializer.Deserialize(fs) as Save_Data;
          if ( loadData != null ) {
            return true;
          } else {
            return false;
          }
    		}
      } else {
        XmlSerializer serializer = new XmlSerializer(typeof(Save_Data));
        MemoryStream memStream = new MemoryStream();
        Game_GlobalFunc.Extract(memStream,Game_GlobalVar.saveFile,saveFile,loadPath);
        memStream.Seek(0, 0);
        Save_Data loadData = serializer.Deserialize(memStream) as Save_Data;
        memStream.Close();
        memStream.Dispose();
        if ( loadData != null ) {
          return true;
        } else {
          return false;
        }
      }
    } catch( Exception error ) {
      // A failure on the main save gives one retry on the backup; a failure on any other path
      // returns false.
      Debug_Log.Out( "Save_Data.Read: warning could not be loaded! = "+error.Message, 4, null, Debug_Log_Color.ORANGE );
      Debug_Log.Out( "Save_Data.Load: save data load error! - RESTARTING", 4, null, Debug_Log_Color.RED );
      if ( loadPath == path ) {
        Debug_Log.Out( "Save_Data.Read: file corrupted, restoring from backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
        return Read(path_backup);
      } else {
        return false;
      }
    }
	}
	
}
