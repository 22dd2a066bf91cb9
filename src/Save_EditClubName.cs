/*
 * Keeps user-chosen club names as team-key and new-name pairs in Soccer.edit_ClubNameList and
 * stores them as plain XML, always as separate files with no compressed mode. add_EditClubName and
 * remove_EditClubName edit the list and save it, export_AllClubName replaces it with the current
 * names of every club in leagues 1 to 5, Load reads it back with one fallback to the backup, and
 * use_EditClubName writes the names onto the teams.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

[System.Serializable]
public class Save_EditClubName {
  
  // SAVE
  public static string saveFile = "SAVE_EDIT_CLUBNAME.xml";
  public static string saveFile_backup = "SAVE_EDIT_CLUBNAME.old";
  public static string path;
  public static string path_backup;
  public static bool usingBackup;
  public static bool corruptBackup;
	/// <summary>
	/// team is the key passed to Team.findTeam and matched by remove_EditClubName; nameEdit is the
	/// name written onto that team.
	/// </summary>
	public string team;
	public string nameEdit;
  
  /// <summary>
  /// The previous file is copied to path_backup before overwriting whenever a non-empty file exists
  /// at savePath, even if the list is null and nothing is then written.
  /// </summary>
  public static void Save( string savePath="" ) {
    
    if (File.Exists(savePath)) {
      if (new FileInfo(savePath).Length > 0 ) {
        // save backup
        File.Copy(path, path_backup, true);
      }
    }
    
    // An empty list is written too, so removing the last edit clears the old file.
    if ( Soccer.edit_ClubNameList != null ) {
      Debug_Log.Out( "Save_EditClubName.Save: path = "+savePath, 3 );
      XmlSerializer serializer = new XmlSerializer(typeof(List<Save_EditClubName>));
      System.Text.Encoding encoding = System.Text.Encoding.GetEncoding ("UTF-8");
  		using ( StreamWriter writer = new StreamWriter( savePath, false, encoding ) ) {
  			serializer.Serialize( writer, Soccer.edit_ClubNameList );
      }
    }
	}
	
	/// <summary>
	/// A missing or unreadable main file retries once with path_backup; a missing or unreadable
	/// backup returns an empty list with corruptBackup set.
	/// </summary>
	public static List<Save_EditClubName> Load( string loadPath="" ) {
    Debug_Log.Out( "Save_EditClubName.Load: path = "+loadPath, 3 );
    usingBackup = loadPath == path_backup ? true : false;
    try {
      if (loadPath == path) {
        if (!File.Exists(path)) {
          // switch to backup
          Debug_Log.Out( "Save_EditClubName.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
          return Load(path_backup);
        }
      } else if (loadPath == path_backup) {
        if (!File.Exists(path_backup)) {
          Debug_Log.Out( "Save_EditClubName.Load: backup is missing!", 4, null, Debug_Log_Color.RED );
          corruptBackup = true;
          return new List<Save_EditClubName>();
        }
      }

  		XmlSerializer serializer = new XmlSerializer(typeof(List<Save_EditClubName>));
  		using (FileStream fs = new FileStream( loadPath, FileMode.Open)) {
        return serializer.Deserialize(fs) as List<Save_EditClubName>;
  		}
    } catch( Exception error ) {
      Debug_Log.Out( "Save_EditClubName.Load: warning could not be loaded! = "+error.Message, 4, null, Debug_Log_Color.ORANGE );
      if ( loadPath == path ) {
        Debug_Log.Out( "Save_EditClubName.Load: file corrupted, restoring from backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
        return Load(path_backup);
      } else {
        Debug_Log.Out( "Save_EditClubName.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED );
        corruptBackup = true;
        return new List<Save_EditClubName>();
      }
    }
	}


  /// <summary>
  /// Copies each stored name onto the matching team. Entries whose team is not found are skipped
  /// but stay in the list, so they are written again on the next save.
  /// </summary>
  public static void use_EditClubName() {

    if ( Soccer.edit_ClubNameList != null && Soccer.edit_ClubNameList.Count > 0 ) {
      for ( int idx=0; idx < Soccer.edit_ClubNameList.Count; idx++ ) {
        Save_EditClubName edit = Soccer.edit_ClubNameList[ idx ];
        Team team = Team.findTeam( edit.team, false, string.Empty );
        if ( team != null ) {
          team.name = edit.nameEdit;
        } else {
          // team not in top 5 league - could have been moved to e.g. non-league
        }
      }
    }

  }
  
  
  /// <summary>
  /// Removes any existing entry for teamID without saving (save false), so the file is written
  /// once, after the new entry is appended. The list must be non-null here.
  /// </summary>
  public static void add_EditClubName( string teamID, string nameEdit ) {

    remove_EditClubName( teamID, false );

    Save_EditClubName edit = new Save_EditClubName();
    edit.team = teamID;
    edit.nameEdit = nameEdit;
    Soccer.edit_ClubNameList.Add( edit );
    Save_EditClubName.Save( Save_EditClubName.path );
  }
  
  /// <summary>
  /// Walks backwards so RemoveAt does not skip the entry that slides into a removed slot; every
  /// entry with a matching team is removed, not just the first.
  /// </summary>
  public static void remove_EditClubName( string teamID, bool save=true ) {
    if ( Soccer.edit_ClubNameList.Count > 0 ) {
      for ( int idx=Soccer.edit_ClubNameList.Count-1; idx >= 0; idx-- ) {
        if ( teamID == Soccer.edit_ClubNameList[ idx ].team ) {
          Soccer.edit_ClubNameList.RemoveAt( idx );
        }
      }
    }
    if ( save ) {
      Save_EditClubName.Save( Save_EditClubName.path );
    }
  }

  /// <summary>
  /// Rebuilds the list from scratch with one entry per team in leagues 1 to 5, recording each
  /// team's current name, then saves it, so edits for teams outside those leagues are dropped.
  /// </summary>
  public static void export_AllClubName() {

    if ( Soccer.edit_ClubNameList.Count > 0 ) {
      Soccer.edit_ClubNameList.Clear();
    }
    for ( int league=0; league < Soccer.allLeagues.Count; league++ ) {
      if ( Soccer.allLeagues[ league ].league <= 5 && Soccer.allLeagues[ league ].league >= 1 ) {
        for ( int idx=0; idx < Soccer.allLeagues[ league ].teams.Count; idx++ ) {
          Save_EditClubName edit = new Save_EditClubName();
          edit.team = Soccer.allLeagues[ league ].teams[ idx ].team;
          edit.nameEdit = Soccer.allLeagues[ league ].teams[ idx ].name;
          Soccer.edit_ClubNameList.Add( edit );
        }
      }
    }
    Save_EditClubName.Save( Save_EditClubName.path );
  }



}
