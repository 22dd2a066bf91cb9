/*
 * Sets up Unity Ads once at start with the platform's game ID, then offers plain and rewarded
 * video playback through button handlers or direct calls. A rewarded ad that finishes credits
 * cash, updates the ad counters and saves, while a skipped one only shows a message. Update
 * mirrors ad readiness onto an on-screen indicator, and the static IsAdReady lets other code test
 * readiness without an instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{

    [SerializeField]
    bool testMode = false;

    [SerializeField]
    public static string placementId=null;

    [SerializeField]
    string iosGameId = "1462926";

    [SerializeField]
    string androidGameId = "1462925";
     
    private string gameId = null;

    /// <summary>
    /// Last readiness value seen by Update, so the log and the indicator change only when readiness
    /// flips, not on every frame.
    /// </summary>
    private bool isReady = false;


    private void Start()
    {
        
        gameId = null;

        // An iOS device uses the iOS game ID; every other platform uses the Android one.
        gameId = Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId;

        // The checks run in order, so an empty ID is reported even on an unsupported platform, and
        // initialization is skipped when the SDK is already up.
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("UnityAds.Start: Failed to initialize Unity Ads. Game ID is null or empty.");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.LogWarning("UnityAds.Start: Unable to initialize Unity Ads. Platform not supported.");
        }
        
        else if(Advertisement.isInitialized)
        {
            Debug_Log.Out("UnityAds.Start: Unity Ads is already initialized.");
        }
        else
        {
            Debug_Log.Out($"UnityAds.Start: Initialize Unity Ads using Game ID {gameId} with Test Mode {(testMode ? "enabled" : "disabled")}.");
            Advertisement.Initialize(gameId, testMode);
        }
    }

    private void Update()
    {
        // The else below belongs to the inner IsReady check, so all readiness tracking runs only
        // while the debug flag is set.
        if(Game_GlobalVar.debug)
        if (Advertisement.IsReady())
        {
            if (isReady == false)
            {
                    Debug_Log.Out("UnityAds.Update: Advertisement isReady is true!");
                    isReady = true;

                // The indicator is shown while ads are not ready and hidden once they are.
                if (GUI_Manager.GUI_Indicator_Ads.enabled == true)
                    GUI_Manager.GUI_Indicator_Ads.enabled = false;
            }
        }
            else
            {
                if (isReady == true)
                {
                    Debug_Log.Out("UnityAds.Update: Advertisement isReady is false!");
                    isReady = false;

                    if (GUI_Manager.GUI_Indicator_Ads.enabled == false)
                        GUI_Manager.GUI_Indicator_Ads.enabled = true;
                }
            }
        
    }

    #region ShowAd / ShowRewardedAd
    public void OnClick_ShowAd()
    {
        ShowAd();
    }
    public void OnClick_ShowRewardedAd()
    {
        ShowRewardedAd();
    }
    public void ShowAd()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    public void ShowRewardedAd()
    {
        // Rewarded ads use placementId with a result callback; the plain ShowAd path passes no
        // callback, so it never leads to a reward.
        if (Advertisement.IsReady(placementId))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(placementId, options);
        }
    }

    /// <summary>
    /// Only Finished grants cash and sets AdWatched; Failed just logs an error and changes nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug_Log.Out("UnityAds.HandleShowResult: The ad was successfully shown.");
                Game_GlobalVar.AdWatched = true;
                RewardPlayer();
                break;
            case ShowResult.Skipped:
                Debug_Log.Out("UnityAds.HandleShowResult: The ad was skipped before reaching the end.");
                Skipped();
                break;
            case ShowResult.Failed:
                Debug.LogError("UnityAds.HandleShowResult: The ad failed to be shown.");
                break;
        }
    }
    #endregion

    public void RewardPlayer()
    {
        // play the purchase sound
        AudioManager.playSound(AudioManager.soundFX_GUI_purchase);

        // set the text of 'Message_NoClear_Cash'
        GUI_Manager.Message_NoClear_Cash_Text.text = Strings.getString("S_AdsRewarded");
        // show the amount of cash rewarded
        GUI_Manager.Message_NoClear_Cash_TextCash.text = Game_GlobalFunc.convertToCurrency(Game_GlobalFunc.Ad_GetCash(), false, false);

        // Slides the cash message in, then leaves it up for three seconds before it exits.
        GUI_Manager.Message_NoClear_Cash_Move.Move(true, 2f, 0.5f);
        GUI_Manager.Message_NoClear_Cash_Move.WaitThenExit(3f);

        // The weekly ad bonus adds up every finished ad; each ad pays only its own amount.
        Soccer.saveData.weekly_AdBonus += Game_GlobalFunc.Ad_GetCash();
        // Ad_GetCash is called afresh for the text, the bonus and the payout, so the three amounts
        // match only if it returns the same value on each call.
        Game_GlobalFunc.Cash(Game_GlobalFunc.Ad_GetCash(), "Ad Revenue");
        Soccer.saveData.ads_video++;
        Soccer.analytics.ads_video_watched++;
        Debug_Log.Out("UnityAds.RewardPlayer: cash = " + Game_GlobalFunc.convertToCurrency(Game_GlobalFunc.Cash_Get(), false) + ", bonus = " + Game_GlobalFunc.convertToCurrency(Soccer.teamPlayer.match_Var.bonus) + ", ad bonus = " + Game_GlobalFunc.convertToCurrency(Soccer.saveData.weekly_AdBonus));
        
        // Runs after the bonus, cash and counters have changed, and the two saves come last so the
        // files hold the updated values.
        Transfers.calculateWeeklyProfit();

        // save changes to the player data
        Soccer.saveData.Save(Save_Data.path);
        Soccer.saveSettings.Save(Save_Settings.path);
    }

    public void Skipped()
    {
        // set the text of 'Message_NoClear'
        GUI_Manager.Message_NoClear_Text.text = Strings.getString("S_AdsSkipped");

        GUI_Manager.Message_NoClear_Move.Move(true, 1f, 0.5f);
        GUI_Manager.Message_NoClear_Move.WaitThenExit(3f);
    }

    /// <summary>
    /// The default of false checks the plain ad; true checks the rewarded placement in placementId.
    /// </summary>
    public static bool IsAdReady(bool rewarded=false)
    {
        if (rewarded == false)
            return Advertisement.IsReady();
        else
            return Advertisement.IsReady(placementId);
    }

   }
