/*
 * Shares the game on social services. Two static methods open a tweet-intent page or a share page
 * with URL-escaped text and the store link. The instance methods start coroutines that capture the
 * screen. Start stores the static socialManager reference and swaps in the Android store link, so
 * the static shares only use that link once Start has run. The Android coroutine reads the
 * finished frame into a texture, saves it as a PNG under persistent data and, outside the editor,
 * sends it through an Android send intent.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class Social_Manager : MonoBehaviour
{
    const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    const string TWEET_LANGUAGE = "en";

    const string FACEBOOK_URL = "http://www.facebook.com/sharer.php?";

	public static Social_Manager socialManager;

	private static string subjectText	= Game_GlobalVar.gameName + " game";
	private static string mainText 		= "You must see this!";
	private static string descriptionText = Game_GlobalVar.gameName.ToUpper() + "!!!";
    private static string downloadText 	= "Get the awesome game now:";
    private static string appStoreLink 	= "http://google.com/";

	/// <summary>
	/// Built once from the other static strings when the type initializes, so later changes to them
	/// do not reach it; appStoreLink is appended separately when the intent is filled.
	/// </summary>
	private static string shareText = mainText + "\n" +
                                      descriptionText + "\n" +
                                      downloadText + "\n";

    private bool isProcessingAndroid;
    private bool isProcessingIOS;

    void Start()
    {
		socialManager = this;

		// Default: Android
		appStoreLink = Game_GlobalVar.appStoreLink_Android;
    }

	//------------------------------------
	// Text only
	//------------------------------------

    // Function to Share on Twitter
    static public void ShareToTwitter()
    {
        // The whole message and the language code are escaped, so newlines and spaces survive as
        // query parameters.
        Application.OpenURL(TWITTER_ADDRESS +
            "?text=" + WWW.EscapeURL(descriptionText + "\n\n" + downloadText + " \n" + appStoreLink) +
            "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
    }

    // Function to Share on Facebook
    static public void ShareToFacebook ()
    {
        Application.OpenURL(FACEBOOK_URL+"u="+WWW.EscapeURL(appStoreLink));
    }

	//------------------------------------
	// Sharing with image: android
	//------------------------------------
	public void shareAndroidImage()
	{
		// StartCoroutine runs the coroutine up to its first yield at once, so the flag is already
		// set and a second call in the same frame is ignored.
		if(!isProcessingAndroid)
			StartCoroutine( ShareScreenshotAndroid() );
	}

	IEnumerator ShareScreenshotAndroid(){

		isProcessingAndroid = true;
		// ReadPixels needs the frame fully rendered, so the capture waits for the end of the
		// frame.
		yield return new WaitForEndOfFrame();
		// The size comes from Game_GlobalVar's screen dimensions, and RGB24 drops alpha.
		Texture2D tex = new Texture2D( Game_GlobalVar.screenWidth, Game_GlobalVar.screenHeight, TextureFormat.RGB24, false );
		tex.ReadPixels(new Rect(0,0,Game_GlobalVar.screenWidth, Game_GlobalVar.screenHeight), 0, 0);
		tex.Apply();

		// The file name is the local time to the second, so two captures in the same second write
		// the same path and the second overwrites the first.
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png" );
		byte[] dataToSave = tex.EncodeToPNG();

		Debug.Log(destination);
		File.WriteAllBytes(destination, dataToSave);

		// In the editor the PNG is still written, but no intent is sent.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass 	= new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject 	= new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			// The shared text gets the store link as it is at send time, normally the Android link
			// set in Start.
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + appStoreLink);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subjectText);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

			currentActivity.Call("startActivity", intentObject);
		}
		isProcessingAndroid = false;
	}

	//------------------------------------
	// Sharing with image: iOS
	//------------------------------------
	public void shareIOSImage()
	{
		if(!isProcessingIOS)
			StartCoroutine( ShareScreenshotIOS() );
	}

	IEnumerator ShareScreenshotIOS(){

		isProcessingIOS = true;
		yield return new WaitForEndOfFrame();
		isProcessingIOS = false;
	}
}
