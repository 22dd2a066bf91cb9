/*
 * Opens the store rating page built from Application.identifier and decides when the rating dialog
 * slides in.
 */
using UnityEngine;

public class Rate_App : MonoBehaviour
{
    [HideInInspector]
    public bool showRateAppDialogBox;

    private const string AndroidRatingURI = "http://play.google.com/store/apps/details?id={0}&reviewId=0";
    private const string iOSRatingURI = "itms-apps://itunes.apple.com/app/{0}?action=write-review";
    string iOSAppID = "YOUR_IOS_APP_ID";
    private string url;

    void Start()
    {
        // The {0} marker in the rating address template is replaced with the application
        // identifier.
        url = AndroidRatingURI.Replace("{0}", Application.identifier);

        Debug_Log.Out("Rate_App.Start: url = " + url + ", id = " + iOSAppID, 3);
    }

    public void Open()
    {

        // Open logs instead of opening when url is null or empty, for example before Start has
        // run.
        if (!string.IsNullOrEmpty(url))
        {
            Debug_Log.Out("Rate_App.Open: rate app = " + url, 3);
            Application.OpenURL(url);
        }
        else
        {
            Debug_Log.Out("Rate_App.Open: Unable to open URL, invalid OS. url = " + url, 4, null, Debug_Log_Color.RED);
        }

    }

    public static void AskForRating(bool force = false)
    {

        if (force)
        {
            GUI_Manager.RateApp_DialogBox_Move.Move(true, 0.0f, 0.5f);
        }

        // Apart from a forced call, the dialog shows when the user has not chosen never and the
        // build last asked about differs from the current build.
        if (Soccer.saveSettings.rate_Never == false && Soccer.saveSettings.rate_buildNumber != Soccer.saveData.buildNumber)
        {
            GUI_Manager.RateApp_DialogBox_Move.Move(true, 0.0f, 0.5f);
        }

    }


}
