using UnityEngine;

/// <summary>
/// Single scene instance reached through log. Out reads its filters, so calls made before Awake
/// throw.
/// </summary>
public class Debug_Log : MonoBehaviour {
  public static Debug_Log log;                  // For filtering Debug.Log()

  // Priorities by name, cast to int for Out (3 is Out's default priority)
  public enum DisplayNum {
    THREE = 3,
    FIVE = 5
  };

  // DEBUG.LOG FILTER - Will filter the debug log output to only
  // ***WILL ONLY WORK WITH GAME OBJECTS! CHARACTERS, CANVAS, ETC. ETC.***
  public string filter_text;
  public GameObject filter_gameObject;

  public string filter_by_player_name;

  void Awake() {
    log = this;
  }

  /// <summary>
  /// Start turns console output on, so until then Out writes to the text log instead.
  /// </summary>
  void Start() {
    // Allow debug messages in Debug.Log()
    Game_GlobalVar.debugMessages = true;
  }

	// LOG
  // debugText - String to print into Debug.Log()
	// priority - LOW  : -1 (DEVELOPER INFO ONLY)
  //            MID  : 2  (ADMIN-COMMISSIONER INFO)
  //            HIGH : 9
  //            FORCE: 99 (EMERGENCY INFO)
  public static void Out(string debugText, // Debug Text Goes Here
      int priority = 3, // 3    Priority for this debug log text                   NONE DEFAULT
      GameObject gameObject = null,          //  null  Optional Game Object we are debugging if applicable        NONE DEFAULT
      Debug_Log_Color color = Debug_Log_Color.NONE,       //        Optional debug text color to print in             NONE DEFAULT
      bool debugBreak = false                       //  false Allow UNITY version of debug.break()                    NONE DEFAULT
    ) {
    // DEBUG.LOG Message ISN'T a high enough priority to print (based on Game_GlobalVar debug_priority value)
    // -1    LOW    - DEVELOPER INFO
    // 2     MEDIUM - ADMIN INFO
    // 9     HIGH
    // 99    FORCE  - EMERGENCY INFO
    // Modify debug_priority in Inspector!!!
    if (priority < Game_GlobalVar.debug_priority) {
      return;
    }

    // With console output off, messages go only to the text file and skip the filters, colour and
    // pause.
    if (!Game_GlobalVar.debugMessages) {
      // Open up a .txt file and log everything in there 
      Debug_LogToTextFile.WriteToLog(debugText);
      return;
    }

		// Print the Debug.Log Text, No GameObject Filter - No Text Filter
	  if (log.filter_gameObject == null && (log.filter_text == null || log.filter_text == string.Empty)) {
			OutColor (debugText, color, debugBreak);  // PRINT Debug.Log()
		}

	  // Only print Debug.Log() based on GameObject Filter
		else if (log.filter_gameObject != null && log.filter_gameObject == gameObject) {
      OutColor(debugText, color, debugBreak); // PRINT Debug.Log()
    }

	  // Only print Debug.Log() based on text found within Debug.Log() to match filter_text
		else if (log.filter_text != null && log.filter_text != string.Empty && debugText.Contains(log.filter_text)) {
      OutColor(debugText, color, debugBreak); // PRINT Debug.Log()
    }
  }

	// UNITY DEBUG.BREAK - SOLID PAUSE on Debug.Log()
  // debugText - String to print into Debug.Log()
  // priority - LOW  : -1 (DEVELOPER INFO ONLY)
  //            MID  : 2  (ADMIN-COMMISSIONER INFO)
  //            HIGH : 9
  //            FORCE: 99 (EMERGENCY INFO)
  public static void OutPause(string debugText, // Debug Text Goes Here
      int priority = 3,  // 3    Priority for this debug log text                   NONE DEFAULT
      GameObject gameObject = null,              //  null  Optional Game Object we are debugging if applicable        NONE DEFAULT
      Debug_Log_Color color = Debug_Log_Color.NONE) {            //        Optional debug text color to print in             NONE DEFAULT

    // Pausing depends on Out, so a message dropped by priority, filters or the text file path
    // never pauses.
    Out("***PAUSING ON ERROR!*** - " + debugText, priority, gameObject, color, true);
  }

  // PRINTS To Debug.Log
	// debugText - String to print into Debug.Log()
	// color - NONE   : White
  //         GREEN  : Green
  //         LIME   : Lime
  //         YELLOW : Yellow
  //         ORANGE : Orange
  //         RED    : Red
	// debugBreak - TRUE  : Pause (Ignored if Compiled)
	//              FALSE : Debug Log Normally
  public static void OutColor(string debugText,     // Debug Text Goes Here
      Debug_Log_Color color = Debug_Log_Color.NONE,           //        Optional debug text color to print in             NONE DEFAULT
      bool debugBreak = false) {                    //  false Allow UNITY version of debug.break()                    NONE DEFAULT

    // A colour with no branch below prints nothing, and the pause check still runs.
    if (color == Debug_Log_Color.NONE) {
      // Print the Debug.Log Text
      Debug.Log(debugText);
    }

    else if (color == Debug_Log_Color.GREEN) {
      // Print the Debug.Log Text
      Debug.Log("<color=green>" + debugText + "</color>");
    }

    else if (color == Debug_Log_Color.LIME) {
      // Print the Debug.Log Text
      Debug.Log("<color=lime>" + debugText + "</color>");
    }

    else if (color == Debug_Log_Color.YELLOW) {
      // Print the Debug.Log Text
      Debug.Log("<color=yellow>" + debugText + "</color>");
    }

    else if (color == Debug_Log_Color.ORANGE) {
      // Print the Debug.Log Text
      Debug.Log("<color=#F88017FF>" + debugText + "</color>");
    }

    else if (color == Debug_Log_Color.RED) {
      // Print the Debug.Log Text
      Debug.Log("<color=red>" + debugText + "</color>");
    }

    // A pause needs both the caller's flag and Game_GlobalVar.debug.
    if (debugBreak && Game_GlobalVar.debug) {
      // DEBUG BREAK
      Debug.Break();
    }
  }
}
