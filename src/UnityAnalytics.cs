/*
 * Sends named custom events to Unity Analytics describing matches, seasons, errors and first-use
 * actions. Most methods read their values straight from the shared Soccer state at the moment of
 * the call, so callers must invoke them while that state still describes the match or season being
 * reported. Each event is a flat dictionary of strings and numbers, with enums such as formation
 * and language turned into text first. Only OnError sends values passed in by its caller.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UnityAnalytics : MonoBehaviour
{
    #region ===== Levels =====
    /// <summary>
    /// Reports both teams' club, formation and quality plus the league and the current match score;
    /// a 2-1 win sends playerGoals 2 and opponentGoals 1.
    /// </summary>
    public void OnMatchComplete(int PlayerLeaguePosStartOfMatch, int OpponentLeaguePosStartOfMatch, int PlayerLeaguePosAfterMatch, int OpponentLeaguePosAfterMatch)
    {
        string playerTeam = Soccer.saveData.playerTeam;
        string playerFormation = Soccer.saveData.formation.ToString();
        float playerQuality = Soccer.teamPlayer.quality;

        string opponentTeam = Soccer.teamOpponent.team;
        string opponentFormation = Soccer.teamOpponent.formation.ToString();
        float opponentQuality = Soccer.teamOpponent.quality;

        int league = Soccer.currentLeague.league;
        int playerGoals = Soccer.matchCurrent.score_teamPlayer;
        int opponentGoals = Soccer.matchCurrent.score_teamOpponent;

        UnityEngine.Analytics.Analytics.CustomEvent("OnMatchComplete", new Dictionary<string, object>
        {
            {"playerTeam", playerTeam},
            {"playerFormation", playerFormation },
            {"playerQuality", playerQuality },
            {"opponentTeam", opponentTeam },
            {"opponentFormation", opponentFormation },
            {"opponentQuality", opponentQuality},
            {"league", league },
            {"playerGoals",playerGoals },
            {"opponentGoals", opponentGoals}
        });
    }

    /// <summary>
    /// Sends the build's version and the player's camera, draw quality and language settings as a
    /// separate event from the match result.
    /// </summary>
    public void OnMatchComplete_Other()
    {
        string versionNumber = Soccer.saveData.versionNumber;
        int camera = Soccer.saveSettings.setting_Camera;
        int drawQuality = Soccer.saveSettings.setting_DrawQuality;
        string language = Soccer.saveSettings.setting_Language.ToString();

        UnityEngine.Analytics.Analytics.CustomEvent("OnMatchComplete_Other", new Dictionary<string, object>
        {
            {"versionNumber", versionNumber},
            {"camera", camera },
            {"drawQuality", drawQuality },
            {"language", language }
        });
    }

    /// <summary>
    /// cash_start and cash_end together give the season's money change; for example 5000 at the
    /// start and 8000 now shows a gain of 3000.
    /// </summary>
    public void OnSeasonComplete()
    {
        string playerTeam = Soccer.saveData.playerTeam;
        float quality = Soccer.teamPlayer.quality;
        int year = Soccer.saveData.seasonYear;
        // Takes the position from the first history entry, so the list must hold at least one
        // record when this is called.
        int position = Soccer.historyList[0].position;
        int league = Soccer.currentLeague.league;
        int goalsScored = Soccer.teamPlayer.goalsScored;
        int goalsConceded = Soccer.teamPlayer.goalsConceded;
        int points = Soccer.teamPlayer.points;
        int cash_start = Soccer.saveData.cash_startSeason;
        int cash_end = Soccer.saveData.cash;

        UnityEngine.Analytics.Analytics.CustomEvent("OnSeasonComplete", new Dictionary<string, object>
        {
             {"playerTeam",  playerTeam},
             {"quality", quality },
             {"year", year },
             {"position", position },
             {"league", league },
             {"goalsScored", goalsScored },
             {"goalsConceded", goalsConceded },
             {"points", points },
             {"cash_start", cash_start },
             {"cash_end", cash_end }
        });
    }

    public void OnSeasonComplete_Other()
    {
        string playerTeam = Soccer.saveData.playerTeam;
        int league = Soccer.currentLeague.league;
        // ads_video comes from the saved data while the started and watched counts come from the
        // analytics object; RewardPlayer increments both ads_video and ads_video_watched for every
        // finished rewarded ad.
        int ads_video = Soccer.saveData.ads_video;
        int ads_video_started = Soccer.analytics.ads_video_started;
        int ads_video_watched = Soccer.analytics.ads_video_watched;


        UnityEngine.Analytics.Analytics.CustomEvent("OnSeasonComplete_Other", new Dictionary<string, object>
        {
            {"playerTeam", playerTeam },
            {"league",league },
            {"ads_video",ads_video },
            {"ads_video_started", ads_video_started },
            {"ads_video_watched", ads_video_watched }
        });
    }

    /// <summary>
    /// Forwards the five strings unchanged as event fields; nothing here trims, limits or checks
    /// them.
    /// </summary>
    public void OnError(string stateAndPrevMessage, string dateTime, string type, string log, string stackTrace)
    {
        UnityEngine.Analytics.Analytics.CustomEvent("OnError", new Dictionary<string, object>
        {
            {"stateAndPrevMessage", stateAndPrevMessage },
            {"dateTime", dateTime },
            {"type",type },
            {"log", log },
            {"stackTrace", stackTrace }
        });
    }
    #endregion

    #region ===== First Time Only For New Users =====
    /// <summary>
    /// These events carry no parameters, and nothing in these methods checks whether they were
    /// already sent.
    /// </summary>
    public void OnFirstMatchStarted()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("OnFirstMatchStarted");
    }

    public void OnFirstMatchCompleted()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("OnFirstMatchCompleted");
    }

    public void OnShopOpened()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("OnShopOpened");
    }

    public void OnSettingsOpened()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("OnSettingsOpened");
    }
    #endregion
}
