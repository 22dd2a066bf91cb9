/*
 * Records which league each team should be in after promotion and relegation, as Save_Changes
 * entries held in Soccer.saveChanges, and stores that list as XML. PromotionRelegation picks the
 * moving teams, ChangeLeagueOfClub turns each one into a record, AddChange keeps at most one
 * record per team, and Save writes the list. InitChangesToClubs later moves teams between
 * League.teams lists to match the records, then CheckNumTeamInLeague reports leagues whose team
 * count disagrees with numTeams. Two global flags act independently: compressSaveSingleFile
 * chooses whether the backup is a separate file or an entry inside Game_GlobalVar.saveFile, and
 * compressSave chooses plain XML or the Compress/Extract route. Load falls back once from the main
 * save to the backup and sets corruptBackup when the backup cannot be used.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

[System.Serializable]
public class Save_Changes {
  /// <summary>
  /// Entry names used inside the Game_GlobalVar.saveFile archive when compressSaveSingleFile is
  /// set; saveFile_backup is the entry the backup is copied to.
  /// </summary>
  public static string saveFile = "SAVE_CHANGES.xml";
  public static string saveFile_backup = "SAVE_CHANGES.old";
  /// <summary>
  /// Full file locations used when compressSaveSingleFile is off; Load compares loadPath against
  /// these two values to tell the main save from the backup.
  /// </summary>
  public static string path;
  public static string path_backup;
  /// <summary>
  /// Load sets this on every call to whether loadPath equals path_backup, so after a fallback it is
  /// true.
  /// </summary>
  public static bool usingBackup;
  /// <summary>
  /// Set by Load when the backup is missing or cannot be read; nothing in this class sets it back
  /// to false.
  /// </summary>
  public static bool corruptBackup;
	/// <summary>
	/// One record: team is the key AddChange matches on, and country with league name the league
	/// the team should be placed in.
	/// </summary>
	public s_Country country;	
	public int league;
	public string team;


  /// <summary>
  /// Copies the current save to the backup before overwriting it, so a failed write still leaves
  /// the previous save behind. A copy is only made when the existing save at savePath, or the
  /// saveFile entry in single-file mode, has non-zero length.
  /// </summary>
  public static void Save( string savePath="" ) {
    Debug_Log.Out( "Save_Changes.Save: path = "+savePath, 3 );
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

    // Plain mode writes Soccer.saveChanges straight to savePath as UTF-8, overwriting any earlier
    // contents because append is false.
    if ( !Game_GlobalVar.compressSave ) {
      XmlSerializer serializer = new XmlSerializer(typeof(List<Save_Changes>));
      System.Text.Encoding encoding = System.Text.Encoding.GetEncoding ("UTF-8");
  		using ( StreamWriter writer = new StreamWriter( savePath, false, encoding ) ) {
  			serializer.Serialize( writer, Soccer.saveChanges );
      }
    } else {
  		// Compressed mode serializes into memory first, indented, and only the finished stream is
  		// handed on.
  		using ( MemoryStream memStream = new MemoryStream() ) {
        XmlTextWriter xmlStream = new XmlTextWriter(memStream, System.Text.Encoding.UTF8);
        xmlStream.Formatting = Formatting.Indented;
        XmlSerializer serializer = new XmlSerializer(typeof(List<Save_Changes>));
        serializer.Serialize(xmlStream, Soccer.saveChanges);
        // Flush pushes the XmlTextWriter's buffered output into memStream, and the rewind makes
        // the data start at byte 0 when it is passed to Game_GlobalFunc.Compress with the archive
        // name, entry name and target path.
        xmlStream.Flush();
        memStream.Seek(0, 0);
        Game_GlobalFunc.Compress(memStream,Game_GlobalVar.saveFile,saveFile,savePath);
      }
    }

	}

	/// <summary>
	/// Falls back at most one level: a missing or unreadable main save (loadPath equal to path)
	/// retries with path_backup, while a missing or unreadable backup returns an empty list and
	/// sets corruptBackup. A path equal to neither skips the existence checks and goes straight to
	/// deserializing. An empty result with corruptBackup still false means the stored list itself
	/// was empty.
	/// </summary>
	public static List<Save_Changes> Load( string loadPath="" ) {
    Debug_Log.Out( "Save_Changes.Load: path = "+loadPath, 3 );
    usingBackup = loadPath == path_backup ? true : false;
    try {
      if (!Game_GlobalVar.compressSaveSingleFile) {
        if (loadPath == path) {
          if (!File.Exists(path)) {
            // switch to backup
            Debug_Log.Out( "Save_Changes.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
            return Load(path_backup);
          }
        } else if (loadPath == path_backup) {
          if (!File.Exists(path_backup)) {
            Debug_Log.Out( "Save_Changes.Load: backup is missing!", 4, null, Debug_Log_Color.RED );
            corruptBackup = true;
            return new List<Save_Changes>();
          }
        }
      } else {
        // In single-file mode existence is checked as an entry inside the archive rather than on
        // disk, but the fallback still recurses with path_backup so that usingBackup is set for
        // the entry choice below.
        if (loadPath == path) {
          if (!Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile)) {
            // switch to backup
            Debug_Log.Out( "Save_Changes.Load: file missing, trying backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
            return Load(path_backup);
          }
        } else if (loadPath == path_backup) {
          if (!Game_GlobalFunc.zipFileContains(Game_GlobalVar.saveFile, saveFile_backup)) {
            Debug_Log.Out( "Save_Changes.Load: backup is missing!", 4, null, Debug_Log_Color.RED );
            corruptBackup = true;
            return new List<Save_Changes>();
          }
        }
      }

      // The FileStream is opened on loadPath directly, so a file that exists but holds malformed
      // XML throws and lands in the catch block below.
      if ( !Game_GlobalVar.compressSave ) {

    		XmlSerializer serializer = new XmlSerializer(typeof(List<Save_Changes>));
    		using (FileStream fs = new FileStream( loadPath, FileMode.Open)) {
          return serializer.Deserialize(fs) as List<Save_Changes>;
    		}
      } else {
        XmlSerializer serializer = new XmlSerializer(typeof(List<Save_Changes>));
        List<Save_Changes> loadData = new List<Save_Changes>();
        using ( MemoryStream memStream = new MemoryStream() ) {
          // In single-file mode the backup path reads the backup entry; otherwise the entry name is
          // saveFile, since the backup file is a whole copy of the main one.
          Game_GlobalFunc.Extract(memStream,Game_GlobalVar.saveFile,(Game_GlobalVar.compressSaveSingleFile && usingBackup) ? saveFile_backup : saveFile,loadPath);
          memStream.Seek(0, 0);
          loadData = serializer.Deserialize(memStream) as List<Save_Changes>;
        }
        return loadData;
      }
    } catch( Exception error ) {
      // Any exception from the checks, the stream or the deserializer arrives here; from the main
      // save it causes one retry on the backup, and from any other path it ends with an empty list
      // and corruptBackup set.
      Debug_Log.Out( "Save_Changes.Load: warning could not be loaded! = "+error.Message, 4, null, Debug_Log_Color.ORANGE );
      if ( loadPath == path ) {
        Debug_Log.Out( "Save_Changes.Load: file corrupted, restoring from backup = "+path_backup, 4, null, Debug_Log_Color.ORANGE );
        return Load(path_backup);
      } else {
        Debug_Log.Out( "Save_Changes.Load: backup is corrupted!", 4, null, Debug_Log_Color.RED );
        corruptBackup = true;
        return new List<Save_Changes>();
      }
    }
	}


  /// <summary>
  /// Decides which teams move between the current league and the leagues directly above and below
  /// it, records each move, then saves. League 1 is the top, so it has no higher neighbour, and
  /// league 5 has no lower one; for those only one side is processed. With no current league set,
  /// league 2 of England is used.
  /// </summary>
  public static void PromotionRelegation() {

    List<Team> relegHome = new List<Team>();
    List<Team> promotAway = new List<Team>();
    List<Team> relegAway = new List<Team>();
    List<Team> promotHome = new List<Team>();

    League currentLeague;
    if ( Soccer.currentLeague != null ) {
      currentLeague = Soccer.currentLeague;
    } else {
      // default league
      currentLeague = League.getLeague(s_Country.ENGLAND,2);
    }
    League higherLeague;
    League lowerLeague;
    // Example for league 3: higherLeague is league 2 and lowerLeague league 4 of the same country;
    // for league 1 only lowerLeague (2) is set, and for league 5 only higherLeague (4).
    if ( currentLeague.league == 1 ) {
      higherLeague = null;
      lowerLeague  = League.getLeague( currentLeague.country, currentLeague.league+1 );
    } else if ( currentLeague.league == 5 ) {
      higherLeague = League.getLeague( currentLeague.country, currentLeague.league-1 );
      lowerLeague  = null;
    } else {
      higherLeague = League.getLeague( currentLeague.country, currentLeague.league-1 );
      lowerLeague  = League.getLeague( currentLeague.country, currentLeague.league+1 );
    }

    // The top and bottom three are read by index from GUI_Manager.leagueTable right after this
    // sort, so the table needs at least three entries for those indexes.
    League.sortLeague( currentLeague );

    if ( higherLeague != null ) {
      // top three of this league go up
      promotAway.Add( GUI_Manager.leagueTable[0] );
      promotAway.Add( GUI_Manager.leagueTable[1] );
      promotAway.Add( GUI_Manager.leagueTable[2] );

      // three teams of the higher league come down
      List<Team> sortedTeams = League.sortLeagueByQuality( higherLeague, false );
      // Picks three of its teams at random from the quality-sorted higher league, so the teams
      // coming down are not simply the bottom three.
      List<int> census = Game_GlobalFunc.PickNumbersFromRange(3, sortedTeams.Count, true, 0);
      relegHome.Add( sortedTeams[ census[0] ] );
      relegHome.Add( sortedTeams[ census[1] ] );
      relegHome.Add( sortedTeams[ census[2] ] );
    }
    if ( lowerLeague != null ) {
      // bottom three of this league go down
      relegAway.Add( GUI_Manager.leagueTable[ GUI_Manager.leagueTable.Count-1 ] );
      relegAway.Add( GUI_Manager.leagueTable[ GUI_Manager.leagueTable.Count-2 ] );
      relegAway.Add( GUI_Manager.leagueTable[ GUI_Manager.leagueTable.Count-3 ] );

      // three teams of the lower league come up
      List<Team> sortedTeams = League.sortLeagueByQuality( lowerLeague, true );
      // As for the higher league, census holds three indexes into sortedTeams, which therefore
      // needs at least three teams.
      List<int> census = Game_GlobalFunc.PickNumbersFromRange(3, sortedTeams.Count, true, 0);
      promotHome.Add( sortedTeams[ census[0] ] );
      promotHome.Add( sortedTeams[ census[1] ] );
      promotHome.Add( sortedTeams[ census[2] ] );
    }

    // process teams that are being relegated from this league
    if ( relegAway.Count > 0 ) {
      for ( int idx=0; idx < relegAway.Count; idx++ ) {
        Team team = relegAway[ idx ];
        ChangeLeagueOfClub( team.team, currentLeague.league+1, currentLeague.league );
      }
    }

    // process teams that are being promoted into this league
    if ( promotHome.Count > 0 ) {
      for ( int idx=0; idx < promotHome.Count; idx++ ) {
        Team team = promotHome[ idx ];
        ChangeLeagueOfClub( team.team, currentLeague.league, currentLeague.league+1 );
      }
    }

    // process teams that are being promoted from this league
    if ( promotAway.Count > 0 ) {
      for ( int idx=0; idx < promotAway.Count; idx++ ) {
        Team team = promotAway[ idx ];
        ChangeLeagueOfClub( team.team, currentLeague.league-1, currentLeague.league );
      }
    }

    // process teams that are being relegated into this league
    if ( relegHome.Count > 0 ) {
      for ( int idx=0; idx < relegHome.Count; idx++ ) {
        Team team = relegHome[ idx ];
        ChangeLeagueOfClub( team.team, currentLeague.league, currentLeague.league-1 );
      }
    }

    // Only the change records are written here; the League team lists are not modified, and the
    // moves are applied by InitChangesToClubs.
    Save( path );
	}

  /// <summary>
  /// Builds a record for one team and passes it to AddChange. Both Team.findTeam and
  /// League.findLeague must find the team, otherwise nothing is recorded or logged. prevLeague only
  /// feeds the log and the jump check; the stored country comes from the league the team is in now,
  /// so a move keeps the team's country.
  /// </summary>
  public static void ChangeLeagueOfClub(string team, int newLeague, int prevLeague) {
    Save_Changes newChange = new Save_Changes();
    Team teamFound = Team.findTeam( team, false, string.Empty );
    League leagueFound = League.findLeague( team );
    if ( teamFound != null && leagueFound != null ) {
      Debug_Log.Out( "Save_Changes.ChangeLeagueOfClub: Team to move = "+teamFound.name+", Country = "+leagueFound.country+", prev league = "+prevLeague+", new league = "+newLeague, 3, null, Debug_Log_Color.YELLOW );
      // A jump of more than one level, e.g. prev 1 to new 3 (difference 2), is still recorded; it
      // is only logged as a warning.
      if ( Mathf.Abs(newLeague-prevLeague) > 1 ) {
        Debug_Log.Out( "Save_Changes.ChangeLeagueOfClub: WARNING!!! - large change in league of club detected, Team to move = "+teamFound.name+", prev league = "+prevLeague+", new league = "+newLeague, 5, null, Debug_Log_Color.RED );
      }
      newChange.country = leagueFound.country;
      newChange.league = newLeague;
      newChange.team = team;
      AddChange( newChange );
    }
  }

  /// <summary>
  /// Keeps Soccer.saveChanges unique by team: a record for a team already listed replaces the old
  /// one in the same position, otherwise it is appended. Example: a team recorded for league 2 and
  /// later for league 1 ends with one record saying league 1.
  /// </summary>
  public static void AddChange(Save_Changes change) {
    if ( Soccer.saveChanges.Count == 0 ) {
      Soccer.saveChanges.Add( change );
    } else {
      for ( int idx=0; idx < Soccer.saveChanges.Count; idx++ ) {
        Save_Changes saveChange = Soccer.saveChanges[ idx ];
        if ( saveChange.team == change.team ) {
          // duplicate found
          Soccer.saveChanges[ idx ] = change;
          return;
        }
      }
      Soccer.saveChanges.Add( change );
    }
  }

  /// <summary>
  /// Drops records that match the country and league League.findLeague currently gives for the
  /// team, e.g. a record for league 2 of a team already in league 2 of that country. Walking from
  /// the end keeps RemoveAt from shifting entries not yet visited.
  /// </summary>
  public static void RemoveUnchanged() {
    if ( Soccer.saveChanges.Count == 0 ) {
      return;
    }
    for ( int idx=Soccer.saveChanges.Count-1; idx >= 0; idx-- ) {
      Save_Changes saveChange = Soccer.saveChanges[ idx ];
      League league = League.findLeague( saveChange.team );
      if ( saveChange.country == league.country && saveChange.league == league.league ) {
        // no actual change
        Soccer.saveChanges.RemoveAt( idx );
      }
    }
  }


  /// <summary>
  /// Applies every record to the in-memory leagues: the team leaves the teams list of the league it
  /// is in now and joins the league named by the record. A record naming the team's current League
  /// object moves nothing. The count check runs afterwards even when there are no records.
  /// </summary>
  public static void InitChangesToClubs() {
    if ( Soccer.saveChanges.Count > 0 ) {
      for ( int idx=0; idx < Soccer.saveChanges.Count; idx++ ) {
        Save_Changes change = Soccer.saveChanges[ idx ];
        Team team = Team.findTeam( change.team, true, string.Empty );
        League teamLeague = League.findLeague( change.team );
        League activeLeague = League.getLeague( change.country, change.league );
        Debug_Log.Out( "Save_Changes.InitChangesToClubs: Changing Team = "+team.name+", country = "+teamLeague.country+", prev league = "+teamLeague.league+", new league = "+activeLeague.league, 3, null, Debug_Log_Color.YELLOW );
        if ( teamLeague != activeLeague ) {
          teamLeague.teams.Remove( team );
          activeLeague.teams.Add( team );
        }
      }
    }
    CheckNumTeamInLeague();
  }

  /// <summary>
  /// Compares each league's teams.Count with its numTeams after the moves. A mismatch in leagues 1
  /// to 5 goes through Debug_Log.OutPause in red, while leagues numbered above 5 are treated as
  /// non-league and only logged. Example: if three teams leave league 3 and two arrive, teams.Count
  /// is one short and league 3 is reported.
  /// </summary>
  public static void CheckNumTeamInLeague() {
    for ( int idx=0; idx < Soccer.allLeagues.Count; idx++ ) {
      if ( Soccer.allLeagues[ idx ].numTeams != Soccer.allLeagues[ idx ].teams.Count ) {
        if ( Soccer.allLeagues[ idx ].league > 5 ) {
          Debug_Log.Out( "Save_Changes.CheckNumTeamInLeague: Teams moved to Non-league! Country = "+Soccer.allLeagues[ idx ].country.ToString()+", league = "+Soccer.allLeagues[ idx ].league+", no. teams expected = "+Soccer.allLeagues[ idx ].numTeams+", actual no. teams = "+Soccer.allLeagues[ idx ].teams.Count, 4, null, Debug_Log_Color.YELLOW );
        } else {
          Debug_Log.OutPause( "Save_Changes.CheckNumTeamInLeague: Warning inconsistent number of teams!!! Country = "+Soccer.allLeagues[ idx ].country.ToString()+", league = "+Soccer.allLeagues[ idx ].league+", no. teams expected = "+Soccer.allLeagues[ idx ].numTeams+", actual no. teams = "+Soccer.allLeagues[ idx ].teams.Count, 4, null, Debug_Log_Color.RED );
        }
      }
    }
  }

}
