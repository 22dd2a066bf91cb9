/*
 * Holds one squad member's saved profile, season statistics and per-match state, and derives most
 * of its numbers from a few inputs. setAttributesFromQuality splits the single quality figure into
 * eight real-valued attributes using per-position weight tables. initQuality_Start snapshots those
 * values, updateAtrributes turns them into integer attributes with ability and morale multipliers,
 * and getQuality reads a weighted average back using the same tables. qualityAsValue and
 * initWage_Start turn quality, potential, age and abilities into money figures, and the wage reads
 * the stored value. During a match, add_MatchRating accumulates event scores in match_Var, and
 * Match_Update and update_MatchRating turn them into a 1–10 rating using shared game state in
 * Soccer and Game.game.gameSettings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using static Football;

/// <summary>
/// The class is marked for serialization, and fields tagged XmlIgnore are left out of XML.
/// match_Var is recreated by the parameterless constructor, which XmlSerializer calls when it
/// builds an object.
/// </summary>
[System.Serializable]
public class Member
{
    /// <summary>
    /// findMember matches on this key, but only within the user's team squad. qualityAsValue also
    /// prints it in its log lines.
    /// </summary>
    public int ID;
    /// <summary>
    /// The four ID name fields are keys passed to Strings_Name.getString, not display text. The
    /// first-name and surname keys are looked up only when no user edit or nickname takes priority.
    /// </summary>
    public string nameFirstID;
    public string nameMiddleID;
    public string nameSurnameID;
    public string nameNicknameID;
    /// <summary>
    /// The user-edited names are used exactly as typed, without any lookup, and they outrank the
    /// ID-based names in the three getName methods. Null and empty both count as not set.
    /// </summary>
    public string nameFirstUserEdit;
    public string nameSurnameUserEdit;

    /// <summary>
    /// The primary position picks the weight table in setAttributesFromQuality and getQuality, the
    /// candidate abilities in generateAbility, the value premium in qualityAsValue and the
    /// preferred shirt number in lowestSquadNumAvailable.
    /// </summary>
    public Football.Position position_primary;
    public List<Football.Position> positions_secondary;

    /// <summary>
    /// When a goal is scored, this is compared with Soccer.teamPlayer.team, so goal achievements
    /// are granted only to members of the user's team.
    /// </summary>
    public string team;

    public Player_State state;

    /// <summary>
    /// The TimeSpan age is not written to XML. Every age calculation in this class uses ageYears
    /// instead.
    /// </summary>
    [XmlIgnore]
    public TimeSpan age;
    public int ageYears;
    public DateTime dob;

    /// <summary>
    /// initWage_Start derives wage from this field, so value has to be set before the wage is
    /// initialised.
    /// </summary>
    public int value;
    public int wage;
    public int condition;

    public Morale morale = Morale.NORMAL;
    public List<int> ratings = new List<int>(); // 0 to 30
    /// <summary>
    /// initStats_Start empties this list along with the other statistic counters.
    /// </summary>
    public List<int> matchRatings = new List<int>(); // 0 to 30

    public g_Nationality nationality;

    public bool dummy;

    public bool transfer_Listed;
    public int transfer_weekAdded;
    public int transfer_weeksLeft;

    /// <summary>
    /// lowestSquadNumAvailable compares this field across the user's squad when it looks for a free
    /// number.
    /// </summary>
    public int squadNum;
    /// <summary>
    /// A member with this flag set reads as in squad in squadStatus and isReservePlayer. SUPER_SUB
    /// pays out only for such a member who is currently off the bench.
    /// </summary>
    public bool subs;

    /// <summary>
    /// Each attribute is kept in three forms. The _real float comes from setAttributesFromWeighting
    /// and is clamped by updateAtrributes to the range 1 to Football.maxAttribute. The int is
    /// floor(real × multiplier), set by updateAtrributes. The _start float is a floored copy of
    /// _real taken by initQuality_Start.
    /// </summary>
    public int goalkeeping = 0; public float goalkeeping_start = 0f;
    public float goalkeeping_real = 0f;
    public int tackling = 0; public float tackling_start = 0f;
    public float tackling_real = 0f;
    public int passing = 0; public float passing_start = 0f;
    public float passing_real = 0f;
    public int shooting = 0; public float shooting_start = 0f;
    public float shooting_real = 0f;
    public int strength = 0; public float strength_start = 0f;
    public float strength_real = 0f;
    public int dribbling = 0; public float dribbling_start = 0f;
    public float dribbling_real = 0f;
    public int skill = 0; public float skill_start = 0f;
    public float skill_real = 0f;
    public int speed = 0; public float speed_start = 0f;
    public float speed_real = 0f;
    /// <summary>
    /// There are five ability slots. generateAbility fills a slot only when every earlier slot is
    /// filled, and each method in this class that reads the slots skips null ones.
    /// </summary>
    public Abilities special_01;
    public Abilities special_02;
    public Abilities special_03;
    public Abilities special_04;
    public Abilities special_05;
    /// <summary>
    /// quality is the weighted average that setAttributesFromWeighting aims the attributes at, and
    /// it is also the base of the value formula. quality_start is a copy made by initQuality_Start.
    /// </summary>
    public float quality = 0f; public float quality_start = 0f;
    /// <summary>
    /// decliningPotentialWithAge lowers potential year by year. qualityAsValue averages it with
    /// quality, and scales the value down when potential is below quality.
    /// </summary>
    public float potential;
    public float potential_init;
    public int age_mature; // The age where a player's skills no longer improve at the same rate, and stop improving and start to decline.
    public int age_peak; // player is mature and improving, but peaking (basically speaking the average age of a for a player with average ability)
    public int age_decline; // The age where a player's skills start to decline (is always between age_peak and age_retire)
    public int age_retire; // The age where a player must retire, no matter how good the player is

  	//////////////////////////////////////////////////////////////

    public int appearances;
    /// <summary>
    /// goals and assists are incremented only while Soccer.State is IN_PROGRESS. On the user's
    /// team, goals reaching exactly 30 unlocks GOLDEN_BOOT.
    /// </summary>
    public int goals;
    public int assists;
    public int manOfMatch;
    public int cardsRed;
    public int cardsYellow;
    public float average_rating;

    //------------------------------------------------------------

    [XmlIgnore]
    public Member_Match_Var match_Var;

    //------------------------------------------------------------
    //------------------------------------------------------------

    public Member() {
        // match_Var is excluded from XML, so creating it here is what gives every new or freshly
        // loaded member an empty per-match state. Without it, Match_Update and add_MatchRating
        // would dereference null.
        match_Var = new Member_Match_Var();
    }

    /// <summary>
    /// Seeds the rating at 6 the first time it sees an initial rating of 0. After that, it updates
    /// minutes played and the rating only while the match is in progress and not paused, so pausing
    /// freezes both.
    /// </summary>
    public void Match_Update() {
        // An initial rating of 0 marks not yet seeded. All three rating fields are set together so
        // that a member with no recorded events still shows 6.
        if(match_Var.match_rating_init == 0) {
            match_Var.match_rating_init = 6;
            match_Var.match_rating = match_Var.match_rating_init;
            match_Var.match_rating_real = match_Var.match_rating_init * 1.0f;
        }

        if(Soccer.State == Game_State.IN_PROGRESS && Game_GlobalVar.gamePaused == false) {
            // A start time of -1 means the member has not yet been timed. The first in-progress,
            // unpaused call records the match timer, and time_played counts from that moment
            // rather than from kickoff.
            if(match_Var.time_started == -1.0f) match_Var.time_started = Soccer.matchCurrent.match_timer;

            match_Var.time_played = Soccer.matchCurrent.match_timer - match_Var.time_started;
            update_MatchRating();
        }
    }

    /// <summary>
    /// In a live match with at least one recorded event, the real rating is rebuilt as init plus
    /// the accumulated total. When simulated is true, match_rating_real is left as set elsewhere
    /// and is only clamped and rounded. Example: init 6 with a total of 1.4 gives 7.4, shown as 7.
    /// A total of 5.2 gives 11.2, which is clamped to 10.
    /// </summary>
    public void update_MatchRating(bool simulated = false) {
        if(simulated == false && match_Var.matchRatingList.Count > 0) {
            match_Var.match_rating_real = match_Var.match_rating_init + match_Var.match_rating_total;
        }

        match_Var.match_rating_real = Mathf.Clamp(match_Var.match_rating_real, 1.0f, 10.0f);
        // Mathf.RoundToInt rounds halves to the even integer, so a real rating of 6.5 displays as
        // 6 and 7.5 displays as 8.
        match_Var.match_rating = Mathf.RoundToInt(match_Var.match_rating_real);
    }

    /// <summary>
    /// Records the event, then adjusts match_rating_total. The displayed rating is recomputed only
    /// by update_MatchRating. Most events add 3 / MatchLength × their setting, so an event counts
    /// more in a shorter match: MatchLength 30 gives 0.1 × the setting, while 90 gives about 0.033
    /// ×. Cards, clean sheet, 60 minutes played and the match result add the setting unscaled.
    /// </summary>
    public void add_MatchRating(Match_Rating rating) {
        // A null list disables recording completely: no rating change, no statistics, no
        // achievements and no message.
        if(match_Var.matchRatingList == null) return;

        match_Var.matchRatingList.Add(rating);

        // The member's current lineup slot supplies a lengthways band and an across side. PASS,
        // TACKLE, GOAL, CLEAN_SHEET and the result cases use it to choose multipliers.
        Pitch_Position pitchPosition = Position.findPosition(this, true);

        //------------------------------------------------------------

        switch(rating) {
        case Match_Rating.NONE:
            match_Var.match_rating_total += 0.0f;
            break;

        case Match_Rating.PASS:
            // Passes score only in the DM, M and AM bands. Central (CC) players get 0.75 × the
            // setting and other sides get the full setting. Keepers, defenders and forwards gain
            // nothing, but the message still appears. Example: MatchLength 30 and rating_pass 0.2
            // give a central midfielder 0.1 × 0.15 = 0.015.
            if(pitchPosition.lengthways == Pitch_Length.DM | pitchPosition.lengthways == Pitch_Length.M | pitchPosition.lengthways == Pitch_Length.AM) {
                if(pitchPosition.across == Pitch_Across.CC) {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * (Game.game.gameSettings.rating_pass * 0.75f);
                } else {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_pass;
                }
            }

            // The combo count in the message is read from Soccer.teamPlayer's match state, not
            // from this member's.
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Good") + " " + Strings.getString("S_Message_Pass") + " x" + Soccer.teamPlayer.match_Var.passCombo.ToString() + "!", 1.0f);
            break;

        case Match_Rating.MIS_PASS:
            // Negative events use the same scaling. Whether they lower the total depends only on
            // the sign of the configured setting.
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_mispass;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Bad") + " " + Strings.getString("S_Message_Pass") + "!", 1.0f);
            break;

        case Match_Rating.THROUGH_BALL:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_throughBall;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Good") + " " + Strings.getString("S_Message_ThroughBall") + "!", 1.0f);
            break;

        case Match_Rating.TACKLE:
            // In the GK, D and DM bands, players on the L or R side get 2.5 ×. Other sides get 2 ×
            // for GK and D and 1 × for DM. M and AM get 0.75 × at CC and 1 × elsewhere. Forwards
            // gain nothing from a tackle.
            if(pitchPosition.lengthways == Pitch_Length.GK | pitchPosition.lengthways == Pitch_Length.D | pitchPosition.lengthways == Pitch_Length.DM) {
                if(pitchPosition.across == Pitch_Across.L | pitchPosition.across == Pitch_Across.R) {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * (Game.game.gameSettings.rating_tackle * 2.5f);
                } else if(pitchPosition.lengthways != Pitch_Length.DM) {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * (Game.game.gameSettings.rating_tackle * 2.0f);
                } else {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_tackle;
                }
            } else if(pitchPosition.lengthways == Pitch_Length.M | pitchPosition.lengthways == Pitch_Length.AM) {
                if(pitchPosition.across == Pitch_Across.CC) {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * (Game.game.gameSettings.rating_tackle * 0.75f);
                } else {
                    match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_tackle;
                }
            }

            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Good") + " " + Strings.getString("S_Message_Tackle") + "!", 1.0f);
            break;

        case Match_Rating.TACKLE_MISSED:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_tackle_missed;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Tackle") + " " + Strings.getString("S_Message_Missed") + "!", 1.0f);
            break;

        // SHOT adds no message, and neither do ASSIST, FOUL, the card events, PLAYED_60_MINS or
        // the match results.
        case Match_Rating.SHOT:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_shot;
            break;

        case Match_Rating.GOAL:
            // In any other game state the rating still changes, but the goal counter and
            // achievements are left alone.
            if(Soccer.State == Game_State.IN_PROGRESS) {
                goals += 1;

                if(team == Soccer.teamPlayer.team) {
                    // Exact equality makes GOLDEN_BOOT fire on the thirtieth goal only, not on
                    // later ones.
                    if(goals == 30) {
                        Achievement_Manager.CompleteAchievement(AchievementID.GOLDEN_BOOT);
                    }

                    // Both windows are inclusive, so a goal in minute 10 counts as BRIGHT_START
                    // and one in minute 90 counts as LAST_GASP.
                    if(Soccer.matchCurrent.match_time >= 0 & Soccer.matchCurrent.match_time <= 10) {
                        Achievement_Manager.CompleteAchievement(AchievementID.BRIGHT_START);
                    } else if(Soccer.matchCurrent.match_time >= 80 & Soccer.matchCurrent.match_time <= 90) {
                        Achievement_Manager.CompleteAchievement(AchievementID.LAST_GASP);
                    }
                }
            }

            // Forwards get 1.25 × the goal setting. With MatchLength 30 and rating_goal 5, a
            // forward adds 0.625 and anyone else adds 0.5.
            if(pitchPosition.lengthways == Pitch_Length.F) {
                match_Var.match_rating_total += 1.25f * (3.0f / Game.game.gameSettings.MatchLength) * Game.game.gameSettings.rating_goal;
            } else {
                match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_goal;
            }

            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Goal") + "!", 1.0f);
            break;

        case Match_Rating.ASSIST:
            // Like goals, the assist counter moves only during a live match, while the rating
            // change applies in any state.
            if(Soccer.State == Game_State.IN_PROGRESS) {
                assists += 1;
            }

            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_assist;
            break;

        case Match_Rating.SAVE:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_save;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Good") + " " + Strings.getString("S_Message_Save") + "!", 1.0f);
            break;

        case Match_Rating.GOAL_CONCEDED:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_goalConceded;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Goal") + " " + Strings.getString("S_Message_Conceded") + "!", 1.0f);
            break;

        case Match_Rating.LOST_POSSESSION:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_lostPossession;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Lost") + " " + Strings.getString("S_Message_Possession") + "!", 1.0f);
            break;

        case Match_Rating.TACKLE_AVOIDED:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_tackleAvoided;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Tackle") + " " + Strings.getString("S_Message_Avoided") + "!", 1.0f);
            break;

        case Match_Rating.DRIBBLE:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_dribble;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Good") + " " + Strings.getString("S_Message_Dribble") + "!", 1.0f);
            break;

        case Match_Rating.LOST_CONTROL:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_lostControl;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Lost") + " " + Strings.getString("S_Message_Control") + "!", 1.0f);
            break;

        case Match_Rating.MIS_CONTROL:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_misControl;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Bad") + " " + Strings.getString("S_Message_Control") + "!", 1.0f);
            break;

        case Match_Rating.SPEED:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_speed;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Good") + " " + Strings.getString("S_Message_Speed") + "!", 1.0f);
            break;

        case Match_Rating.LAZY:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_lazy;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Lazy") + "!", 1.0f);
            break;

        // This case uses the same rating_lazy setting as LAZY; only the message text and its
        // colours differ.
        case Match_Rating.LAZY_TOO_MUCH_SPRINT:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_lazy;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_Lazy_TooMuchSprint"), 1.0f, false, false, Game_GlobalVar.ColorNo, Game_GlobalVar.ColorDefault);
            break;

        case Match_Rating.FOUL:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_foul;
            break;

        // Card values are added as configured, with no match-length scaling, so a card weighs the
        // same in any match length.
        case Match_Rating.CARD_YELLOW_FIRST:
            match_Var.match_rating_total += Game.game.gameSettings.rating_cardYellowFirst;
            break;

        case Match_Rating.CARD_RED_SECOND_YELLOW:
            match_Var.match_rating_total += Game.game.gameSettings.rating_cardYellowSecond;
            break;

        case Match_Rating.CARD_RED_STRAIGHT:
            match_Var.match_rating_total += Game.game.gameSettings.rating_cardRedStraight;
            break;

        case Match_Rating.OWN_GOAL:
            match_Var.match_rating_total += 3.0f / Game.game.gameSettings.MatchLength * Game.game.gameSettings.rating_ownGoal;
            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_OwnGoal") + "!", 1.0f);
            break;

        case Match_Rating.CLEAN_SHEET:
            // The clean-sheet bonus is unscaled and weighted by position. GK, D and DM players on
            // the L or R side get 2.5 ×, others in those bands get 1.75 ×, and every other band
            // gets 1 ×.
            if(pitchPosition.lengthways == Pitch_Length.GK | pitchPosition.lengthways == Pitch_Length.D | pitchPosition.lengthways == Pitch_Length.DM) {
                if(pitchPosition.across == Pitch_Across.L | pitchPosition.across == Pitch_Across.R) {
                    match_Var.match_rating_total += Game.game.gameSettings.rating_cleanSheet * 2.5f;
                } else {
                    match_Var.match_rating_total += Game.game.gameSettings.rating_cleanSheet * 1.75f;
                }
            } else {
                match_Var.match_rating_total += Game.game.gameSettings.rating_cleanSheet;
            }

            GUIMessage_Bottom_Script.addMessage(Strings.getString("S_Message_CleanSheet") + "!", 1.0f);
            break;

        case Match_Rating.PLAYED_60_MINS:
            // Unscaled, so a member who reaches the 60-minute mark gains the same amount whatever
            // the match length.
            match_Var.match_rating_total += Game.game.gameSettings.rating_played60Mins;
            break;

        case Match_Rating.MATCH_WIN:
            // The gap is always the opponent side's quality minus the user side's, whichever side
            // this member plays for. Each band then gets a multiple of 1 + gap × rating_matchWin:
            // GK 1.75 ×, D and DM 1.25 ×, F 0.5 ×, others 1 ×. Example: opponent 70, own side 75
            // and a setting of 0.05 give 0.75, so a keeper adds 1.3125.
            int tempTeamQualityDiff = Soccer.teamOpponent.quality - Soccer.teamPlayer.quality;
            // The floor limits how far beating a much weaker side can shrink the win bonus. A gap
            // of -25 is treated as -10.
            if(tempTeamQualityDiff < -10) tempTeamQualityDiff = -10;

            if(pitchPosition.lengthways == Pitch_Length.GK) {
                match_Var.match_rating_total += 1.75f * (1 + tempTeamQualityDiff * Game.game.gameSettings.rating_matchWin);
            } else if(pitchPosition.lengthways == Pitch_Length.D | pitchPosition.lengthways == Pitch_Length.DM) {
                match_Var.match_rating_total += 1.25f * (1 + tempTeamQualityDiff * Game.game.gameSettings.rating_matchWin);
            } else if(pitchPosition.lengthways == Pitch_Length.F) {
                match_Var.match_rating_total += 0.5f * (1 + tempTeamQualityDiff * Game.game.gameSettings.rating_matchWin);
            } else {
                match_Var.match_rating_total += (1 + tempTeamQualityDiff * Game.game.gameSettings.rating_matchWin);
            }

            Debug_Log.Out("Member.add_MatchRating: MATCH_WIN, name = " + getName() + ", tempTeamQualityDiff = " + tempTeamQualityDiff);
            break;

        case Match_Rating.MATCH_DRAW:
            // There is no floor here. The gap times rating_matchDraw is added directly, so draws
            // against stronger and weaker sides move the total in opposite directions.
            int tempTeamQualityDiff_match_draw = Soccer.teamOpponent.quality - Soccer.teamPlayer.quality;
            match_Var.match_rating_total += (tempTeamQualityDiff_match_draw * Game.game.gameSettings.rating_matchDraw);

            Debug_Log.Out("Member.add_MatchRating: MATCH_DRAW, name = " + getName() + ", tempTeamQualityDiff = " + tempTeamQualityDiff_match_draw);
            break;

        case Match_Rating.MATCH_LOSE:
            int tempTeamQualityDiff_match_lose = Soccer.teamOpponent.quality - Soccer.teamPlayer.quality;
            // Losing to a weaker side (negative gap) subtracts gap × rating_matchLose. A gap of -4
            // therefore changes the total by +4 × the setting. Any other loss adds the setting
            // once, regardless of the gap.
            if(tempTeamQualityDiff_match_lose < 0) {
                match_Var.match_rating_total -= tempTeamQualityDiff_match_lose * Game.game.gameSettings.rating_matchLose;
            } else {
                match_Var.match_rating_total += Game.game.gameSettings.rating_matchLose;
            }

            Debug_Log.Out("Member.add_MatchRating: MATCH_LOSE, name = " + getName() + ", tempTeamQualityDiff = " + tempTeamQualityDiff_match_lose);
            break;

        default:
                match_Var.match_rating_total += 0.0f;
            break;
        }
    }

    /// <summary>
    /// Copies quality and the floor of each real attribute into the _start fields, then raises any
    /// value below 1 to 1. The _real values must already be filled in, for example by
    /// setAttributesFromWeighting. Example: tackling_real 14.8 gives tackling_start 14.
    /// </summary>
    public void initQuality_Start() {
        quality_start = quality;
        goalkeeping_start = Mathf.FloorToInt(goalkeeping_real);
        tackling_start = Mathf.FloorToInt(tackling_real);
        passing_start = Mathf.FloorToInt(passing_real);
        shooting_start = Mathf.FloorToInt(shooting_real);
        strength_start = Mathf.FloorToInt(strength_real);
        dribbling_start = Mathf.FloorToInt(dribbling_real);
        skill_start = Mathf.FloorToInt(skill_real);
        speed_start = Mathf.FloorToInt(speed_real);

        clampAttributes_start();
    }

    /// <summary>
    /// Wage is 0.5% of value, truncated. BIG_EARNER raises it by its bonus fraction; otherwise
    /// LOW_WAGE lowers it. Example: value 2,000,000 gives 10,000, and a BIG_EARNER bonus of 0.25
    /// makes 12,500. avoidDuplicateAbiltiies keeps later slots from pairing the two abilities.
    /// </summary>
    public void initWage_Start() {
        wage = (int)(value * 0.005f);

        if(haveAbility(Special.BIG_EARNER)) {
            wage = (int)(wage * (1 + getAbilityBonus(Special.BIG_EARNER)));
        } else if(haveAbility(Special.LOW_WAGE)) {
            wage = (int)(wage * (1 - getAbilityBonus(Special.LOW_WAGE)));
        }
    }

    /// <summary>
    /// Zeroes every statistic counter and average_rating and empties matchRatings. Attributes,
    /// ratings and abilities are untouched.
    /// </summary>
    public void initStats_Start() {
        appearances = 0;
        goals = 0;
        assists = 0;
        manOfMatch = 0;
        cardsRed = 0;
        cardsYellow = 0;
        average_rating = 0.0f;

        if(matchRatings.Count > 0) matchRatings.Clear();
    }

    /// <summary>
    /// Raises each start value to at least 1. Goalkeeping is tested with &lt; and the others with
    /// &lt;=, which ends the same because an exact 1.0 is just replaced by 1.0.
    /// </summary>
    public void clampAttributes_start() {
        if(goalkeeping_start < 1.0f) goalkeeping_start = 1.0f;
        if(tackling_start <= 1.0f) tackling_start = 1.0f;
        if(passing_start <= 1.0f) passing_start = 1.0f;
        if(shooting_start <= 1.0f) shooting_start = 1.0f;
        if(strength_start <= 1.0f) strength_start = 1.0f;
        if(dribbling_start <= 1.0f) dribbling_start = 1.0f;
        if(skill_start <= 1.0f) skill_start = 1.0f;
        if(speed_start <= 1.0f) speed_start = 1.0f;
    }

    /// <summary>
    /// Replays numYears + 1 years ending at the current age. Each year subtracts a random amount
    /// from potential that grows with the years past age_decline: 0–0.5 at or before it, 0.1–0.7
    /// one year past, 0.2–1.0 two, 0.3–1.5 three, 0.5–2.0 beyond. Example: age 30, numYears 2,
    /// decline 29 checks ages 28, 29 and 30, drawing 0–0.5, 0–0.5 and 0.1–0.7. The default of 0
    /// still applies one year.
    /// </summary>
    public void decliningPotentialWithAge(int numYears = 0) {
        int tempRetirement = 0;
        // The counter starts numYears before the current age and rises by one each pass, so the
        // last pass uses ageYears itself.
        int tempYearsUntilRetirement = ageYears - numYears;

        for(int i = 0; i <= numYears; i++) {
            tempRetirement = tempYearsUntilRetirement - age_decline;
            if(tempRetirement <= 0) {
                // The float Range overload can return either end of its range, so a year in this
                // band may leave potential unchanged.
                potential -= UnityEngine.Random.Range(0.0f, 0.5f);
            } else if(tempRetirement <= 1) {
                potential -= UnityEngine.Random.Range(0.1f, 0.7f);
            } else if(tempRetirement <= 2) {
                potential -= UnityEngine.Random.Range(0.2f, 1.0f);
            } else if(tempRetirement <= 3) {
                potential -= UnityEngine.Random.Range(0.3f, 1.5f);
            } else {
                potential -= UnityEngine.Random.Range(0.5f, 2.0f);
            }

            tempYearsUntilRetirement += 1;
        }
    }

    /// <summary>
    /// Each call passes weights in the order goalkeeping, tackling, passing, shooting, strength,
    /// dribbling, skill, speed. A position matching no branch leaves every _real attribute as it
    /// was. These tables must stay identical to those in getQuality, or the quality read back will
    /// differ from the one used to generate the attributes.
    /// </summary>
    public void setAttributesFromQuality() {
        if(position_primary == Football.Position.GK) {
            setAttributesFromWeighting(8, 0, 1, 0, 1, 0, 0, 2);

        } else if(position_primary == Football.Position.LB | position_primary == Football.Position.RB) {
            setAttributesFromWeighting(0, 4, 2, 1, 1, 2, 1, 1);

        } else if(position_primary == Football.Position.CB) {
            setAttributesFromWeighting(0, 5, 2, 1, 3, 1, 0, 1);

        } else if(position_primary == Football.Position.LWB | position_primary == Football.Position.RWB) {
            setAttributesFromWeighting(0, 3, 2, 1, 1, 1, 2, 2);

        } else if(position_primary == Football.Position.DM) {
            setAttributesFromWeighting(0, 2, 3, 1, 2, 1, 1, 1);

        } else if(position_primary == Football.Position.CM) {
            setAttributesFromWeighting(0, 2, 5, 1, 1, 1, 1, 1);

        } else if(position_primary == Football.Position.LM | position_primary == Football.Position.RM) {
            setAttributesFromWeighting(0, 1, 4, 1, 1, 1, 1, 3);

        } else if(position_primary == Football.Position.AM) {
            setAttributesFromWeighting(0, 0, 4, 2, 1, 2, 2, 2);

        } else if(position_primary == Football.Position.LW | position_primary == Football.Position.RW) {
            setAttributesFromWeighting(0, 0, 1, 1, 1, 2, 2, 5);

        } else if(position_primary == Football.Position.CF) {
            setAttributesFromWeighting(0, 0, 1, 5, 2, 1, 1, 1);
        }
    }

    /// <summary>
    /// Splits quality so the weighted average of the eight _real attributes aims at quality.
    /// Weights above 1 are sized one at a time in fixed order, each bounded so the rest can still
    /// reach the target. Weight-1 attributes then share the remainder through NumbersWhichAverage.
    /// Weight-0 attributes get an independent, scaled-down draw. Random draws work in hundredths
    /// and are divided by 100 afterwards.
    /// </summary>
    public void setAttributesFromWeighting(int gk, int tk, int ps, int sht, int str, int drb, int skl, int spd) {
        int tempWeightingTotal = gk + tk + ps + sht + str + drb + skl + spd;
        int weightingDontForgetMe = tempWeightingTotal; 
        // The weighted sum the attributes should reach. For example, quality 20 with the CF
        // weights (total 11) gives 220.
        float tempQualityTotalCorrect = quality * tempWeightingTotal;
        // The per-attribute ceiling, halfway between quality and Football.maxAttribute. With
        // quality 20 and a maxAttribute of 30, it would be 25.
        float tempQualityBase = quality + (Football.maxAttribute - quality) * 0.5f;
        float tempLeftOver = 0f;
        float tempAverage = 0f;
        int tempMinAttribute = 0;
        float tempLeftOver_2 = 0f;
        float tempAverage_2 = 0f;
        int tempMaxAttribute = 0;

        // Only weights above 1 take this bounded path. Weight 1 is handled by the shared array
        // below and weight 0 by an independent draw.
        if(gk > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= gk;
            // The lowest value this attribute can take while every remaining weight unit stays at
            // or under the ceiling. For CF shooting (weight 5, 6 units left): (220 − 6 × 25) / 5 =
            // 14, or 1400 hundredths.
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / gk;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            // Both bounds are kept between 100 hundredths (1.0) and the ceiling.
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / gk;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            // The third argument starts at quality plus one per extra weight unit and is kept
            // within the bounds. For shooting that is (20 + 4) × 100 = 2400.
            goalkeeping_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (gk - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            // Takes what this attribute used out of the target before the next one is sized. If
            // shooting came out at 24, 220 − 120 = 100 remains for 6 units.
            tempQualityTotalCorrect -= goalkeeping_real * gk;
        }

        if(tk > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= tk;
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / tk;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / tk;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            tackling_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (tk - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= tackling_real * tk;
        }

        if(ps > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= ps;
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / ps;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / ps;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            passing_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (ps - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= passing_real * ps;
        }

        if(sht > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= sht;
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / sht;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / sht;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            shooting_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (sht - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= shooting_real * sht;
        }

        if(str > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= str;
            // Continuing the CF example, strength (weight 2, 4 units left) gets a lower bound of
            // (100 − 4 × 25) / 2 = 0, raised to 1.0 by the clamp. Its upper bound is (100 − 4) / 2
            // = 48, cut to 25.
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / str;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / str;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            strength_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (str - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= strength_real * str;
        }

        if(drb > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= drb;
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / drb;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / drb;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            dribbling_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (drb - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= dribbling_real * drb;
        }

        if(skl > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= skl;
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / skl;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / skl;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            skill_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (skl - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= skill_real * skl;
        }

        if(spd > 1) {
            // Get new correct total quality of attibutes
            weightingDontForgetMe -= spd;
            tempLeftOver = tempQualityTotalCorrect - weightingDontForgetMe * tempQualityBase;
            tempAverage = tempLeftOver / spd;
            tempMinAttribute = (int)(tempAverage * 100.0f);
            tempMinAttribute = Mathf.Clamp(tempMinAttribute, 100, (int)(tempQualityBase * 100.0f));

            // Set the max split of attributes
            tempLeftOver_2 = tempQualityTotalCorrect - weightingDontForgetMe;
            tempAverage_2 = tempLeftOver_2 / spd;
            tempMaxAttribute = (int)(tempAverage_2 * 100.0f);
            tempMaxAttribute = Mathf.Clamp(tempMaxAttribute, 100, (int)(tempQualityBase * 100.0f));

            speed_real = Game_GlobalFunc.RandomSkew(tempMinAttribute, tempMaxAttribute, (int)Mathf.Clamp((quality + (spd - 1)) * 100.0f, tempMinAttribute, tempMaxAttribute), "Attributes") / 100.0f;

            tempQualityTotalCorrect -= speed_real * spd;
        }

        // After the loop, weightingDontForgetMe counts only the weight-1 attributes, because
        // weight 0 subtracts nothing. If strength came out at 21, then 58 remains for 4 units, an
        // average of 14.5.
        float tempQualityAverage = tempQualityTotalCorrect / weightingDontForgetMe;
        // Requests exactly one value per weight-1 attribute, each between 1.0 and the ceiling,
        // averaging whatever target is left.
        float[] arrayOfNumbersThatAverage = Game_GlobalFunc.NumbersWhichAverage(weightingDontForgetMe, 1.0f, tempQualityBase, tempQualityAverage);
        // sizeX hands out array entries in attribute order. For CF, entries 0 to 3 go to passing,
        // dribbling, skill and speed.
        int sizeX = 0;

        if(gk == 1) {
            goalkeeping_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(gk <= 0){
            // Weight-0 attributes ignore the target. They are drawn between 1.0 and the ceiling
            // around 0.8 × quality (1600 hundredths for quality 20), then multiplied by 0.7 here
            // or 0.85 for the other attributes below, and finally capped at quality.
            goalkeeping_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            goalkeeping_real *= 0.7f;

            goalkeeping_real = Mathf.Clamp(goalkeeping_real, 0.0f, quality);
        }

        if(tk == 1) {
            tackling_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(tk <= 0){
            tackling_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            tackling_real *= 0.85f;

            tackling_real = Mathf.Clamp(tackling_real, 0.0f, quality);
        }

        if(ps == 1) {
            passing_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(ps <= 0){
            passing_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            passing_real *= 0.85f;

            passing_real = Mathf.Clamp(passing_real, 0.0f, quality);
        }

        if(sht == 1) {
            shooting_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(sht <= 0){
            shooting_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            shooting_real *= 0.85f;

            shooting_real = Mathf.Clamp(shooting_real, 0.0f, quality);
        }

        if(str == 1) {
            strength_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(str <= 0){
            strength_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            strength_real *= 0.85f;
            
            strength_real = Mathf.Clamp(strength_real, 0.0f, quality);
        }

        if(drb == 1) {
            dribbling_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(drb <= 0){
            dribbling_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            dribbling_real *= 0.85f;

            dribbling_real = Mathf.Clamp(dribbling_real, 0.0f, quality);
        }

        if(skl == 1) {
            skill_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(skl <= 0){
            skill_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            skill_real *= 0.85f;

            skill_real = Mathf.Clamp(skill_real, 0.0f, quality);
        }

        if(spd == 1) {
            speed_real = arrayOfNumbersThatAverage[sizeX]; sizeX++;
        } else if(spd <= 0){
            speed_real = Game_GlobalFunc.RandomSkew(100, (int)(tempQualityBase * 100.0f), (int)Mathf.Clamp(((quality - quality * 0.2f) * 100.0f), 100.0f, (int)(tempQualityBase * 100.0f)), "Attributes") / 100.0f;
            speed_real *= 0.85f;

            speed_real = Mathf.Clamp(speed_real, 0.0f, quality);
        }
    }

    /// <summary>
    /// Builds one multiplier per attribute, starting at 1. If a team is given and it has a morale
    /// ability, its bonus is added to all eight multipliers, and then each filled slot's
    /// per-attribute bonus is added. Example: passing_real 18.6 with multipliers summing to 1.1
    /// gives 20.46, stored as 20.
    /// </summary>
    public void updateAtrributes(Team team = null) {
        float tempMultiplierGK = 1.0f;
        float tempMultiplierTK = 1.0f;
        float tempMultiplierPS = 1.0f;
        float tempMultiplierSHT = 1.0f;
        float tempMultiplierSTR = 1.0f;
        float tempMultiplierDRB = 1.0f;
        float tempMultiplierSKL = 1.0f;
        float tempMultiplierSPD = 1.0f;

        // Team affect morale
        if(team != null) {
            if(team.match_Var.abilityMorale != null) {
                tempMultiplierGK += team.match_Var.abilityMorale.bonus;
                tempMultiplierTK += team.match_Var.abilityMorale.bonus;
                tempMultiplierPS += team.match_Var.abilityMorale.bonus;
                tempMultiplierSHT += team.match_Var.abilityMorale.bonus;
                tempMultiplierSTR += team.match_Var.abilityMorale.bonus;
                tempMultiplierDRB += team.match_Var.abilityMorale.bonus;
                tempMultiplierSKL += team.match_Var.abilityMorale.bonus;
                tempMultiplierSPD += team.match_Var.abilityMorale.bonus;
            }
        }

        // Player special abilities
        if(special_01 != null) {
            tempMultiplierGK += special_01.goalkeeping_bonus;
            tempMultiplierTK += special_01.tackling_bonus;
            tempMultiplierPS += special_01.passing_bonus;
            tempMultiplierSHT += special_01.shooting_bonus;
            tempMultiplierSTR += special_01.strength_bonus;
            tempMultiplierDRB += special_01.dribbling_bonus;
            tempMultiplierSKL += special_01.skill_bonus;
            tempMultiplierSPD += special_01.speed_bonus;
        }
        if(special_02 != null) {
            tempMultiplierGK += special_02.goalkeeping_bonus;
            tempMultiplierTK += special_02.tackling_bonus;
            tempMultiplierPS += special_02.passing_bonus;
            tempMultiplierSHT += special_02.shooting_bonus;
            tempMultiplierSTR += special_02.strength_bonus;
            tempMultiplierDRB += special_02.dribbling_bonus;
            tempMultiplierSKL += special_02.skill_bonus;
            tempMultiplierSPD += special_02.speed_bonus;
        }
        if(special_03 != null) {
            tempMultiplierGK += special_03.goalkeeping_bonus;
            tempMultiplierTK += special_03.tackling_bonus;
            tempMultiplierPS += special_03.passing_bonus;
            tempMultiplierSHT += special_03.shooting_bonus;
            tempMultiplierSTR += special_03.strength_bonus;
            tempMultiplierDRB += special_03.dribbling_bonus;
            tempMultiplierSKL += special_03.skill_bonus;
            tempMultiplierSPD += special_03.speed_bonus;
        }
        if(special_04 != null) {
            tempMultiplierGK += special_04.goalkeeping_bonus;
            tempMultiplierTK += special_04.tackling_bonus;
            tempMultiplierPS += special_04.passing_bonus;
            tempMultiplierSHT += special_04.shooting_bonus;
            tempMultiplierSTR += special_04.strength_bonus;
            tempMultiplierDRB += special_04.dribbling_bonus;
            tempMultiplierSKL += special_04.skill_bonus;
            tempMultiplierSPD += special_04.speed_bonus;
        }
        if(special_05 != null) {
            tempMultiplierGK += special_05.goalkeeping_bonus;
            tempMultiplierTK += special_05.tackling_bonus;
            tempMultiplierPS += special_05.passing_bonus;
            tempMultiplierSHT += special_05.shooting_bonus;
            tempMultiplierSTR += special_05.strength_bonus;
            tempMultiplierDRB += special_05.dribbling_bonus;
            tempMultiplierSKL += special_05.skill_bonus;
            tempMultiplierSPD += special_05.speed_bonus;
        }

        // Prevent negative attributes
        if(goalkeeping_real < 1.0f) goalkeeping_real = 1.0f;
        if(tackling_real < 1.0f) tackling_real = 1.0f;
        if(passing_real < 1.0f) passing_real = 1.0f;
        if(shooting_real < 1.0f) shooting_real = 1.0f;
        if(strength_real < 1.0f) strength_real = 1.0f;
        if(dribbling_real < 1.0f) dribbling_real = 1.0f;
        if(skill_real < 1.0f) skill_real = 1.0f;
        if(speed_real < 1.0f) speed_real = 1.0f;

        // Clamp attributes
        if(goalkeeping_real > Football.maxAttribute) goalkeeping_real = Football.maxAttribute;
        if(tackling_real > Football.maxAttribute) tackling_real = Football.maxAttribute;
        if(passing_real > Football.maxAttribute) passing_real = Football.maxAttribute;
        if(shooting_real > Football.maxAttribute) shooting_real = Football.maxAttribute;
        if(strength_real > Football.maxAttribute) strength_real = Football.maxAttribute;
        if(dribbling_real > Football.maxAttribute) dribbling_real = Football.maxAttribute;
        if(skill_real > Football.maxAttribute) skill_real = Football.maxAttribute;
        if(speed_real > Football.maxAttribute) speed_real = Football.maxAttribute;

        // Update the member attributes
        goalkeeping = Mathf.FloorToInt(goalkeeping_real * tempMultiplierGK);
        tackling = Mathf.FloorToInt(tackling_real * tempMultiplierTK);
        passing = Mathf.FloorToInt(passing_real * tempMultiplierPS);
        shooting = Mathf.FloorToInt(shooting_real * tempMultiplierSHT);
        strength = Mathf.FloorToInt(strength_real * tempMultiplierSTR);
        dribbling = Mathf.FloorToInt(dribbling_real * tempMultiplierDRB);
        skill = Mathf.FloorToInt(skill_real * tempMultiplierSKL);
        speed = Mathf.FloorToInt(speed_real * tempMultiplierSPD);

        // The warning fires only when an int exceeds 30 with no positive bonus on that attribute,
        // meaning the base alone produced it. Boosted values above 30 pass silently.
        if(goalkeeping > 30 & tempMultiplierGK <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! GK is over 30! = " + goalkeeping + ", real = " + goalkeeping_real, 5, null, Debug_Log_Color.RED);
        if(tackling > 30 & tempMultiplierTK <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! TCK is over 30! = " + tackling + ", real = " + tackling_real, 5, null, Debug_Log_Color.RED);
        if(passing > 30 & tempMultiplierPS <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! PASS is over 30! = " + passing + ", real = " + passing_real, 5, null, Debug_Log_Color.RED);
        if(shooting > 30 & tempMultiplierSHT <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! SHT is over 30! = " + shooting + ", real = " + shooting_real, 5, null, Debug_Log_Color.RED);
        if(strength > 30 & tempMultiplierSTR <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! STR is over 30! = " + strength + ", real = " + strength_real, 5, null, Debug_Log_Color.RED);
        if(dribbling > 30 & tempMultiplierDRB <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! DRB is over 30! = " + dribbling + ", real = " + dribbling_real, 5, null, Debug_Log_Color.RED);
        if(skill > 30 & tempMultiplierSKL <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! SKL is over 30! = " + skill + ", real = " + skill_real, 5, null, Debug_Log_Color.RED);
        if(speed > 30 & tempMultiplierSPD <= 1.0f) Debug_Log.OutPause("Member.updateAtrributes: Warning! SPD is over 30! = " + speed + ", real = " + speed_real, 5, null, Debug_Log_Color.RED);
    }

    /// <summary>
    /// Raises int attributes of 0 or below to 1; there is no upper clamp here.
    /// </summary>
    public void clampAtrributes() {
        if(goalkeeping <= 0) goalkeeping = 1;
        if(tackling <= 0) tackling = 1;
        if(passing <= 0) passing = 1;
        if(shooting <= 0) shooting = 1;
        if(strength <= 0) strength = 1;
        if(dribbling <= 0) dribbling = 1;
        if(skill <= 0) skill = 1;
        if(speed <= 0) speed = 1;
    }

    /// <summary>
    /// Uses the same weight tables as setAttributesFromQuality. A position matching no branch
    /// returns 0.
    /// </summary>
    public float getQuality(bool includeAbilities = false) {
        float tempQuality = 0.0f;

        if(position_primary == Football.Position.GK) {
            tempQuality = getQualityFromWeighting(8, 0, 1, 0, 1, 0, 0, 2, includeAbilities);

        } else if(position_primary == Football.Position.LB | position_primary == Football.Position.RB) {
            tempQuality = getQualityFromWeighting(0, 4, 2, 1, 1, 2, 1, 1, includeAbilities);
                
        } else if(position_primary == Football.Position.CB) {
            tempQuality = getQualityFromWeighting(0, 5, 2, 1, 3, 1, 0, 1, includeAbilities);

        } else if(position_primary == Football.Position.LWB | position_primary == Football.Position.RWB) {
            tempQuality = getQualityFromWeighting(0, 3, 2, 1, 1, 1, 2, 2, includeAbilities);
            
        } else if(position_primary == Football.Position.DM) {
            tempQuality = getQualityFromWeighting(0, 2, 3, 1, 2, 1, 1, 1, includeAbilities);
            
        } else if(position_primary == Football.Position.CM) {
            tempQuality = getQualityFromWeighting(0, 2, 5, 1, 1, 1, 1, 1, includeAbilities);
            
        } else if(position_primary == Football.Position.LM | position_primary == Football.Position.RM) {
            tempQuality = getQualityFromWeighting(0, 1, 4, 1, 1, 1, 1, 3, includeAbilities);
            
        } else if(position_primary == Football.Position.AM) {
            tempQuality = getQualityFromWeighting(0, 0, 4, 2, 1, 2, 2, 2, includeAbilities);
            
        } else if(position_primary == Football.Position.LW | position_primary == Football.Position.RW) {
            tempQuality = getQualityFromWeighting(0, 0, 1, 1, 1, 2, 2, 5, includeAbilities);
            
        } else if(position_primary == Football.Position.CF) {
            tempQuality = getQualityFromWeighting(0, 0, 1, 5, 2, 1, 1, 1, includeAbilities);
        }

        return tempQuality;
    }

    /// <summary>
    /// Computes a weighted average of the _real attributes, optionally times ability multipliers;
    /// morale never enters. Zero weights drop out of both the sum and the divisor. Example with GK
    /// weights 8, 1, 1, 2: goalkeeping 25, passing 10, strength 12 and speed 14 give (200 + 10 + 12
    /// + 28) / 12 ≈ 20.83.
    /// </summary>
    public float getQualityFromWeighting(int gk, int tk, int ps, int sht, int str, int drb, int skl, int spd, bool includeAbilities) {
        float tempQuality = 0.0f;
        float tempQualityTotal = 0.0f;
        int tempWeightingTotal = 0;

        float tempMultiplierGK = 1.0f;
        float tempMultiplierTK = 1.0f;
        float tempMultiplierPS = 1.0f;
        float tempMultiplierSHT = 1.0f;
        float tempMultiplierSTR = 1.0f;
        float tempMultiplierDRB = 1.0f;
        float tempMultiplierSKL = 1.0f;
        float tempMultiplierSPD = 1.0f;

        // With includeAbilities false, every multiplier stays 1 and the result is the plain
        // weighted average.
        if(includeAbilities) {
            if(special_01 != null) {
                tempMultiplierGK += special_01.goalkeeping_bonus;
                tempMultiplierTK += special_01.tackling_bonus;
                tempMultiplierPS += special_01.passing_bonus;
                tempMultiplierSHT += special_01.shooting_bonus;
                tempMultiplierSTR += special_01.strength_bonus;
                tempMultiplierDRB += special_01.dribbling_bonus;
                tempMultiplierSKL += special_01.skill_bonus;
                tempMultiplierSPD += special_01.speed_bonus;
            }
            if(special_02 != null) {
                tempMultiplierGK += special_02.goalkeeping_bonus;
                tempMultiplierTK += special_02.tackling_bonus;
                tempMultiplierPS += special_02.passing_bonus;
                tempMultiplierSHT += special_02.shooting_bonus;
                tempMultiplierSTR += special_02.strength_bonus;
                tempMultiplierDRB += special_02.dribbling_bonus;
                tempMultiplierSKL += special_02.skill_bonus;
                tempMultiplierSPD += special_02.speed_bonus;
            }
            if(special_03 != null) {
                tempMultiplierGK += special_03.goalkeeping_bonus;
                tempMultiplierTK += special_03.tackling_bonus;
                tempMultiplierPS += special_03.passing_bonus;
                tempMultiplierSHT += special_03.shooting_bonus;
                tempMultiplierSTR += special_03.strength_bonus;
                tempMultiplierDRB += special_03.dribbling_bonus;
                tempMultiplierSKL += special_03.skill_bonus;
                tempMultiplierSPD += special_03.speed_bonus;
            }
            if(special_04 != null) {
                tempMultiplierGK += special_04.goalkeeping_bonus;
                tempMultiplierTK += special_04.tackling_bonus;
                tempMultiplierPS += special_04.passing_bonus;
                tempMultiplierSHT += special_04.shooting_bonus;
                tempMultiplierSTR += special_04.strength_bonus;
                tempMultiplierDRB += special_04.dribbling_bonus;
                tempMultiplierSKL += special_04.skill_bonus;
                tempMultiplierSPD += special_04.speed_bonus;
            }
            if(special_05 != null) {
                tempMultiplierGK += special_05.goalkeeping_bonus;
                tempMultiplierTK += special_05.tackling_bonus;
                tempMultiplierPS += special_05.passing_bonus;
                tempMultiplierSHT += special_05.shooting_bonus;
                tempMultiplierSTR += special_05.strength_bonus;
                tempMultiplierDRB += special_05.dribbling_bonus;
                tempMultiplierSKL += special_05.skill_bonus;
                tempMultiplierSPD += special_05.speed_bonus;
            }
        }

        if(gk > 0) {
            tempQualityTotal += (goalkeeping_real * tempMultiplierGK) * gk;
            tempWeightingTotal += gk;
        }
        if(tk > 0) {
            tempQualityTotal += (tackling_real * tempMultiplierTK) * tk;
            tempWeightingTotal += tk;
        }
        if(ps > 0) {
            tempQualityTotal += (passing_real * tempMultiplierPS) * ps;
            tempWeightingTotal += ps;
        }
        if(sht > 0) {
            tempQualityTotal += (shooting_real * tempMultiplierSHT) * sht;
            tempWeightingTotal += sht;
        }
        if(str > 0) {
            tempQualityTotal += (strength_real * tempMultiplierSTR) * str;
            tempWeightingTotal += str;
        }
        if(drb > 0) {
            tempQualityTotal += (dribbling_real * tempMultiplierDRB) * drb;
            tempWeightingTotal += drb;
        }
        if(skl > 0) {
            tempQualityTotal += (skill_real * tempMultiplierSKL) * skl;
            tempWeightingTotal += skl;
        }
        if(spd > 0) {
            tempQualityTotal += (speed_real * tempMultiplierSPD) * spd;
            tempWeightingTotal += spd;
        }

        // For CF this evaluates (passing + 5 × shooting + 2 × strength + dribbling + skill +
        // speed) / 11.
        tempQuality = tempQualityTotal / tempWeightingTotal;

        return tempQuality;
    }

    /// <summary>
    /// Builds a price in this order: a base from quality and potential, a potential penalty and an
    /// age penalty, ability premiums, a position premium, then OVERRATED and UNDERRATED. Each step
    /// truncates to int.
    /// </summary>
    public int qualityAsValue() {
        int tempValue = 0;
        float tempPotentialDiff = 0f;
        int tempSpecialBonus = 0;
        float tempPotential = 1.0f;
        float tempRetirementAge = ageYears - age_decline;
        float retirementTopAge = age_retire - age_decline;
        float tempRetirement = 1.0f;

        // What is the difference between the current quality and the player's potential?
        tempPotentialDiff = (potential - quality) * 0.5f + quality;
        // A seventh-power curve: 22 × 0.45 = 9.9, and 9.9 to the seventh is about 9,320,653, so
        // small gains in quality raise value steeply.
        tempValue = (int)Mathf.Pow(tempPotentialDiff * 0.45f, 7f);
        // Punish a player with negative potential in relation to their current quality
        if(potential < quality) {
            // When potential is below quality, value is scaled by their ratio, for example 15 / 20
            // = 0.75, with a floor of 0.25 applied below.
            tempPotential = potential / quality;
        }
        // A player shouldn't lose more than 75%
        if(tempPotential < 0.25f) tempPotential = 0.25f;

        // Penalise a player depending on their retirement age, where 0 years left = 25% of the original value
        if(tempRetirementAge > 0 & retirementTopAge > 0) {
            tempRetirement = 1f - (tempRetirementAge / retirementTopAge);
            if(tempRetirement < 0.25f) tempRetirement = 0.25f;
            if(tempRetirement > 1.0f) tempRetirement = 1.0f;
        }

        tempValue = (int)(tempValue * tempRetirement * tempPotential);

        // Adjust value based on special abilities
        if(special_01 != null) {
            // Each ability adds bonus × value_multipler × the running value, so premiums compound.
            // Two abilities at +10% give 1.1 × 1.1 = 1.21 ×.
            tempSpecialBonus = (int)(special_01.bonus * special_01.value_multipler * tempValue);
            tempValue += tempSpecialBonus;

            Debug_Log.Out("Member.qualityAsValue: Player = " + ID + ", Special Ability 01 value = " + tempSpecialBonus + ", player value = " + tempValue);
        }
        if(special_02 != null) {
            tempSpecialBonus = (int)(special_02.bonus * special_02.value_multipler * tempValue);
            tempValue += tempSpecialBonus;

            Debug_Log.Out("Member.qualityAsValue: Player = " + ID + ", Special Ability 02 value = " + tempSpecialBonus + ", player value = " + tempValue);
        }
        if(special_03 != null) {
            tempSpecialBonus = (int)(special_03.bonus * special_03.value_multipler * tempValue);
            tempValue += tempSpecialBonus;

            Debug_Log.Out("Member.qualityAsValue: Player = " + ID + ", Special Ability 03 value = " + tempSpecialBonus + ", player value = " + tempValue);
        }
        if(special_04 != null) {
            tempSpecialBonus = (int)(special_04.bonus * special_04.value_multipler * tempValue);
            tempValue += tempSpecialBonus;

            Debug_Log.Out("Member.qualityAsValue: Player = " + ID + ", Special Ability 04 value = " + tempSpecialBonus + ", player value = " + tempValue);
        }
        if(special_05 != null) {
            tempSpecialBonus = (int)(special_05.bonus * special_05.value_multipler * tempValue);
            tempValue += tempSpecialBonus;

            Debug_Log.Out("Member.qualityAsValue: Player = " + ID + ", Special Ability 05 value = " + tempSpecialBonus + ", player value = " + tempValue);
        }

        // Attacking positions carry a premium: 1.2 × for AM, LW and RW, and 1.5 × for CF.
        if(position_primary == Football.Position.AM | position_primary == Football.Position.LW | position_primary == Football.Position.RW) {
            tempValue = (int)(tempValue * 1.2f);
        } else if(position_primary == Football.Position.CF) {
            tempValue = (int)(tempValue * 1.5f);
        }

        // Special result from having a particular special ability
        if(haveAbility(Special.OVERRATED)) {
            // These apply after the position premium. An OVERRATED CF with a bonus of 0.2 ends at
            // 1.5 × 1.2 = 1.8 × the earlier figure, before truncation.
            tempValue = (int)(tempValue * (1 + getAbilityBonus(Special.OVERRATED)));
        }
        if(haveAbility(Special.UNDERRATED)) {
            tempValue = (int)(tempValue * (1 - getAbilityBonus(Special.UNDERRATED)));
        }

        // Negative results are logged and returned as 0, so callers never receive a negative
        // value.
        if(tempValue < 0) {
            Debug_Log.Out("Member.qualityAsValue: Warning! Value is less than zero. member = " + getName() + ", value = " + tempValue, 4, null, Debug_Log_Color.RED);
            tempValue = 0;
        }

        return tempValue;
    }

    /// <summary>
    /// Builds the candidate list and weights for the member's position, then fills only the first
    /// empty slot of the five. With all slots filled the call changes nothing. numAbilities is
    /// passed straight to Abilities.generateAbility.
    /// </summary>
    public void generateAbility(int numAbilities) {
        Abilities tempAbility = new Abilities();
        // The two lists are parallel: entry i of listChance is the weight for entry i of
        // listAbilities. Adding or removing a candidate means editing both at the same position.
        // Every branch below adds equal counts to each.
        List<Special> listAbilities = new List<Special>();
        List<int> listChance = new List<int>();

        // Add the abilities and chance for each position
        if(position_primary == Football.Position.GK) {
            listAbilities.Add(Special.SHOT_STOPPER);
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(50);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(50);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(30);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);


        } else if(position_primary == Football.Position.CB) {
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.HOTSHOT);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.WIZARD);
            listAbilities.Add(Special.SKILFUL);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.LONGSHOTS);
            listAbilities.Add(Special.BODY_ON_THE_LINE);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SLIDER);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.MASCOT);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.HEADLESS_CHICKEN);
            listAbilities.Add(Special.PARK_THE_BUS);
            listAbilities.Add(Special.GEGENPRESS);
            listAbilities.Add(Special.TIKI_TAKA);
            listAbilities.Add(Special.IN_THE_POCKET);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(60);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(30);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(40);
            listChance.Add(40);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(30);
            listChance.Add(10);
            listChance.Add(10);

        } else if(position_primary == Football.Position.LB | position_primary == Football.Position.RB) {
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.HOTSHOT);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.WIZARD);
            listAbilities.Add(Special.SKILFUL);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.LONGSHOTS);
            listAbilities.Add(Special.QUICK_COUNTER);
            listAbilities.Add(Special.BODY_ON_THE_LINE);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SLIDER);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.MASCOT);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.HEADLESS_CHICKEN);
            listAbilities.Add(Special.PARK_THE_BUS);
            listAbilities.Add(Special.GEGENPRESS);
            listAbilities.Add(Special.TIKI_TAKA);
            listAbilities.Add(Special.IN_THE_POCKET);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(50);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(5);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);

        } else if(position_primary == Football.Position.LWB | position_primary == Football.Position.RWB) {
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.HOTSHOT);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.WIZARD);
            listAbilities.Add(Special.SKILFUL);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.LONGSHOTS);
            listAbilities.Add(Special.QUICK_COUNTER);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SLIDER);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.MASCOT);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.HEADLESS_CHICKEN);
            listAbilities.Add(Special.RECEIVER);
            listAbilities.Add(Special.PARK_THE_BUS);
            listAbilities.Add(Special.GEGENPRESS);
            listAbilities.Add(Special.TIKI_TAKA);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(5);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);

        } else if(position_primary == Football.Position.DM | position_primary == Football.Position.CM | position_primary == Football.Position.LM | position_primary == Football.Position.RM) {
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.HOTSHOT);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.WIZARD);
            listAbilities.Add(Special.SKILFUL);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.LONGSHOTS);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SLIDER);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.MASCOT);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.HEADLESS_CHICKEN);
            listAbilities.Add(Special.RECEIVER);
            listAbilities.Add(Special.PARK_THE_BUS);
            listAbilities.Add(Special.GEGENPRESS);
            listAbilities.Add(Special.TIKI_TAKA);
            listAbilities.Add(Special.BOSS_THE_MIDFIELD);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(40);
            listChance.Add(40);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(5);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);

        } else if(position_primary == Football.Position.AM | position_primary == Football.Position.LW | position_primary == Football.Position.RW) {
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.HOTSHOT);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.WIZARD);
            listAbilities.Add(Special.SKILFUL);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.LONGSHOTS);
            listAbilities.Add(Special.QUICK_COUNTER);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SLIDER);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.MASCOT);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.HEADLESS_CHICKEN);
            listAbilities.Add(Special.RECEIVER);
            listAbilities.Add(Special.GEGENPRESS);
            listAbilities.Add(Special.TIKI_TAKA);
            listAbilities.Add(Special.BOSS_THE_MIDFIELD);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(10);
            listChance.Add(30);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(30);
            listChance.Add(30);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);

        } else if(position_primary == Football.Position.CF) {
            listAbilities.Add(Special.TACKLER);
            listAbilities.Add(Special.PASS_MASTER);
            listAbilities.Add(Special.HOTSHOT);
            listAbilities.Add(Special.BULLDOZER);
            listAbilities.Add(Special.WIZARD);
            listAbilities.Add(Special.SKILFUL);
            listAbilities.Add(Special.LIGHTNING);
            listAbilities.Add(Special.GOLDENBALLS);
            listAbilities.Add(Special.LONGSHOTS);
            listAbilities.Add(Special.QUICK_COUNTER);
            listAbilities.Add(Special.CURLY);
            listAbilities.Add(Special.WIDE_BOY);
            listAbilities.Add(Special.AGELESS);
            listAbilities.Add(Special.MATURE);
            listAbilities.Add(Special.OVERRATED);
            listAbilities.Add(Special.ACCELERATION);
            listAbilities.Add(Special.UNDERRATED);
            listAbilities.Add(Special.LAZY);
            listAbilities.Add(Special.LATE_TO_THE_PARTY);
            listAbilities.Add(Special.BIG_KICK);
            listAbilities.Add(Special.SLIDER);
            listAbilities.Add(Special.SUPER_SUB);
            listAbilities.Add(Special.INTIMIDATE);
            listAbilities.Add(Special.MASCOT);
            listAbilities.Add(Special.GIANT_KILLER);
            listAbilities.Add(Special.FLAT_TRACK_BULLY);
            listAbilities.Add(Special.BIG_EARNER);
            listAbilities.Add(Special.LOW_WAGE);
            listAbilities.Add(Special.COMEBACK_KING);
            listAbilities.Add(Special.HOMER);
            listAbilities.Add(Special.HEADLESS_CHICKEN);
            listAbilities.Add(Special.RECEIVER);
            listAbilities.Add(Special.GEGENPRESS);
            listAbilities.Add(Special.TIKI_TAKA);
            listAbilities.Add(Special.BOSS_THE_BACK_FOUR);
            listAbilities.Add(Special.VERSATILE);
            listAbilities.Add(Special.BIG_TIME);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(50);
            listChance.Add(30);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(10);
            listChance.Add(5);
            listChance.Add(30);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(20);
            listChance.Add(5);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);
            listChance.Add(10);

        }

        // Pick at random
        if(special_01 == null) {
            // The first slot is drawn from the full list without pruning.
            special_01 = tempAbility.generateAbility(listAbilities, listChance, numAbilities);
        } else if(special_02 == null) {
            // Later slots first strip abilities already held, plus the conflicting partner in the
            // OVERRATED/UNDERRATED and BIG_EARNER/LOW_WAGE pairs, so neither a repeat nor a
            // conflicting pair can be drawn.
            avoidDuplicateAbiltiies(listAbilities, listChance);

            special_02 = tempAbility.generateAbility(listAbilities, listChance, numAbilities);
        } else if(special_03 == null) {
            avoidDuplicateAbiltiies(listAbilities, listChance);

            special_03 = tempAbility.generateAbility(listAbilities, listChance, numAbilities);
        } else if(special_04 == null) {
            avoidDuplicateAbiltiies(listAbilities, listChance);

            special_04 = tempAbility.generateAbility(listAbilities, listChance, numAbilities);
        } else if(special_05 == null) {
            avoidDuplicateAbiltiies(listAbilities, listChance);

            special_05 = tempAbility.generateAbility(listAbilities, listChance, numAbilities);
        }
    }

    /// <summary>
    /// Walks backwards so RemoveAt only shifts entries already visited, and removes the same index
    /// from both lists to keep weights aligned. Example: with LOW_WAGE in special_01, both LOW_WAGE
    /// and BIG_EARNER are removed, and every other candidate keeps its weight.
    /// </summary>
    public void avoidDuplicateAbiltiies(List<Special> listAbilities, List<int> listChance) {
        bool duplicate = false;

        for(int i = (listAbilities.Count - 1); i >= 0; i--) {
            duplicate = false;
            // The else-if chain stops at the first slot holding the same ability, since one match
            // is enough to drop the candidate.
            if(special_01 != null && listAbilities[i] == special_01.ability) {
                duplicate = true;
            } else if(special_02 != null && listAbilities[i] == special_02.ability) {
                duplicate = true;
            } else if(special_03 != null && listAbilities[i] == special_03.ability) {
                duplicate = true;
            } else if(special_04 != null && listAbilities[i] == special_04.ability) {
                duplicate = true;
            } else if(special_05 != null && listAbilities[i] == special_05.ability) {
                duplicate = true;
            }

            // Conflict: overrated and underrated
            if(listAbilities[i] == Special.OVERRATED) {
                if(special_01 != null && special_01.ability == Special.UNDERRATED) {
                    duplicate = true;
                } else if(special_02 != null && special_02.ability == Special.UNDERRATED) {
                    duplicate = true;
                } else if(special_03 != null && special_03.ability == Special.UNDERRATED) {
                    duplicate = true;
                } else if(special_04 != null && special_04.ability == Special.UNDERRATED) {
                    duplicate = true;
                } else if(special_05 != null && special_05.ability == Special.UNDERRATED) {
                    duplicate = true;
                }
            }
            if(listAbilities[i] == Special.UNDERRATED) {
                if(special_01 != null && special_01.ability == Special.OVERRATED) {
                    duplicate = true;
                } else if(special_02 != null && special_02.ability == Special.OVERRATED) {
                    duplicate = true;
                } else if(special_03 != null && special_03.ability == Special.OVERRATED) {
                    duplicate = true;
                } else if(special_04 != null && special_04.ability == Special.OVERRATED) {
                    duplicate = true;
                } else if(special_05 != null && special_05.ability == Special.OVERRATED) {
                    duplicate = true;
                }
            }

            // Conflict: big earner and low wage
            if(listAbilities[i] == Special.BIG_EARNER) {
                if(special_01 != null && special_01.ability == Special.LOW_WAGE) {
                    duplicate = true;
                } else if(special_02 != null && special_02.ability == Special.LOW_WAGE) {
                    duplicate = true;
                } else if(special_03 != null && special_03.ability == Special.LOW_WAGE) {
                    duplicate = true;
                } else if(special_04 != null && special_04.ability == Special.LOW_WAGE) {
                    duplicate = true;
                } else if(special_05 != null && special_05.ability == Special.LOW_WAGE) {
                    duplicate = true;
                }
            }
            if(listAbilities[i] == Special.LOW_WAGE) {
                if(special_01 != null && special_01.ability == Special.BIG_EARNER) {
                    duplicate = true;
                } else if(special_02 != null && special_02.ability == Special.BIG_EARNER) {
                    duplicate = true;
                } else if(special_03 != null && special_03.ability == Special.BIG_EARNER) {
                    duplicate = true;
                } else if(special_04 != null && special_04.ability == Special.BIG_EARNER) {
                    duplicate = true;
                } else if(special_05 != null && special_05.ability == Special.BIG_EARNER) {
                    duplicate = true;
                }
            }

            if(duplicate) {
                listAbilities.RemoveAt(i);
                listChance.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Drives the shared player-screen widgets in GUI_Manager, one set per slot. A slot is shown
    /// only when it holds an ability that has an icon. Otherwise its background, icon and button
    /// are hidden, so widgets left over from a previously shown member do not stay visible.
    /// </summary>
    public void setAbilityIcon() {
        if(special_01 != null && special_01.getAbilityIcon() != null) {
            GUI_Manager.gui_Screen_Player_Special01_Bkg.enabled = true;
            GUI_Manager.gui_Screen_Player_Special01_Bkg.color = special_01.getAbilityColor();
            GUI_Manager.gui_Screen_Player_Special01_Icon.enabled = true;
            GUI_Manager.gui_Screen_Player_Special01_Icon.sprite = special_01.getAbilityIcon();
            GUI_Manager.gui_Screen_Player_Special01_Button.gameObject.SetActive(true);
        } else {
            GUI_Manager.gui_Screen_Player_Special01_Bkg.enabled = false;
            GUI_Manager.gui_Screen_Player_Special01_Icon.enabled = false;
            GUI_Manager.gui_Screen_Player_Special01_Button.gameObject.SetActive(false);
        }

        if(special_02 != null && special_02.getAbilityIcon() != null) {
            GUI_Manager.gui_Screen_Player_Special02_Bkg.enabled = true;
            GUI_Manager.gui_Screen_Player_Special02_Bkg.color = special_02.getAbilityColor();
            GUI_Manager.gui_Screen_Player_Special02_Icon.enabled = true;
            GUI_Manager.gui_Screen_Player_Special02_Icon.sprite = special_02.getAbilityIcon();
            GUI_Manager.gui_Screen_Player_Special02_Button.gameObject.SetActive(true);
        } else {
            GUI_Manager.gui_Screen_Player_Special02_Bkg.enabled = false;
            GUI_Manager.gui_Screen_Player_Special02_Icon.enabled = false;
            GUI_Manager.gui_Screen_Player_Special02_Button.gameObject.SetActive(false);
        }

        if(special_03 != null && special_03.getAbilityIcon() != null) {
            GUI_Manager.gui_Screen_Player_Special03_Bkg.enabled = true;
            GUI_Manager.gui_Screen_Player_Special03_Bkg.color = special_03.getAbilityColor();
            GUI_Manager.gui_Screen_Player_Special03_Icon.enabled = true;
            GUI_Manager.gui_Screen_Player_Special03_Icon.sprite = special_03.getAbilityIcon();
            GUI_Manager.gui_Screen_Player_Special03_Button.gameObject.SetActive(true);
        } else {
            GUI_Manager.gui_Screen_Player_Special03_Bkg.enabled = false;
            GUI_Manager.gui_Screen_Player_Special03_Icon.enabled = false;
            GUI_Manager.gui_Screen_Player_Special03_Button.gameObject.SetActive(false);
        }

        if(special_04 != null && special_04.getAbilityIcon() != null) {
            GUI_Manager.gui_Screen_Player_Special04_Bkg.enabled = true;
            GUI_Manager.gui_Screen_Player_Special04_Bkg.color = special_04.getAbilityColor();
            GUI_Manager.gui_Screen_Player_Special04_Icon.enabled = true;
            GUI_Manager.gui_Screen_Player_Special04_Icon.sprite = special_04.getAbilityIcon();
            GUI_Manager.gui_Screen_Player_Special04_Button.gameObject.SetActive(true);
        } else {
            GUI_Manager.gui_Screen_Player_Special04_Bkg.enabled = false;
            GUI_Manager.gui_Screen_Player_Special04_Icon.enabled = false;
            GUI_Manager.gui_Screen_Player_Special04_Button.gameObject.SetActive(false);
        }

        if(special_05 != null && special_05.getAbilityIcon() != null) {
            GUI_Manager.gui_Screen_Player_Special05_Bkg.enabled = true;
            GUI_Manager.gui_Screen_Player_Special05_Bkg.color = special_05.getAbilityColor();
            GUI_Manager.gui_Screen_Player_Special05_Icon.enabled = true;
            GUI_Manager.gui_Screen_Player_Special05_Icon.sprite = special_05.getAbilityIcon();
            GUI_Manager.gui_Screen_Player_Special05_Button.gameObject.SetActive(true);
        } else {
            GUI_Manager.gui_Screen_Player_Special05_Bkg.enabled = false;
            GUI_Manager.gui_Screen_Player_Special05_Icon.enabled = false;
            GUI_Manager.gui_Screen_Player_Special05_Button.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// number selects slot 1 to 5. Any other number, or an empty slot, gives an empty string. The
    /// text is the localised ability name, a space, and the bonus formatted by
    /// getAbilityBonusAsPercentage.
    /// </summary>
    public string getAbilityText(int number) {
        string stringAbility = string.Empty;

        if(special_01 != null && number == 1) {
            stringAbility = Strings.getString(special_01.stringID) + " " + special_01.getAbilityBonusAsPercentage();
        } else if(special_02 != null && number == 2) {
            stringAbility = Strings.getString(special_02.stringID) + " " + special_02.getAbilityBonusAsPercentage();
        } else if(special_03 != null && number == 3) {
            stringAbility = Strings.getString(special_03.stringID) + " " + special_03.getAbilityBonusAsPercentage();
        } else if(special_04 != null && number == 4) {
            stringAbility = Strings.getString(special_04.stringID) + " " + special_04.getAbilityBonusAsPercentage();
        } else if(special_05 != null && number == 5) {
            stringAbility = Strings.getString(special_05.stringID) + " " + special_05.getAbilityBonusAsPercentage();
        }

        return stringAbility;
    }

    /// <summary>
    /// Returns true at the first slot holding the ability and false when none do.
    /// </summary>
    public bool haveAbility(Special ability) {
        if(special_01 != null && special_01.ability == ability) {
            return true;
        }

        if(special_02 != null && special_02.ability == ability) {
            return true;
        }

        if(special_03 != null && special_03.ability == ability) {
            return true;
        }

        if(special_04 != null && special_04.ability == ability) {
            return true;
        }

        if(special_05 != null && special_05.ability == ability) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds the bonus of every slot holding the ability, so 0 means no slot has it.
    /// </summary>
    public float getAbilityBonus(Special ability) {
        float tempBonus = 0f;

        if(special_01 != null && special_01.ability == ability) {
            tempBonus += special_01.bonus;
        }

        if(special_02 != null && special_02.ability == ability) {
            tempBonus += special_02.bonus;
        }

        if(special_03 != null && special_03.ability == ability) {
            tempBonus += special_03.bonus;
        }

        if(special_04 != null && special_04.ability == ability) {
            tempBonus += special_04.bonus;
        }

        if(special_05 != null && special_05.ability == ability) {
            tempBonus += special_05.bonus;
        }

        return tempBonus;
    }

    /// <summary>
    /// Returns 0 unless a match is in progress. Of six situational abilities, it keeps the largest
    /// bonus whose condition holds instead of summing them. GIANT_KILLER 0.1 and HOMER 0.15, both
    /// active, give 0.15. It also sets match_Var.underSpecialAffectingAllAttributes to whether the
    /// result is above 0, which clears the flag on every call that returns 0.
    /// </summary>
    public float getAbilityBonusHighest(Player player) {
        float tempBonus = 0f;
        float tempBonusMyAbility = 0f;

        // There can be only one...
        if(Soccer.State == Game_State.IN_PROGRESS) {
            if(haveAbility(Special.LATE_TO_THE_PARTY)) {
                // LATE_TO_THE_PARTY counts only once played_60mins has been set in the match
                // state.
                if(match_Var.played_60mins) {
                    tempBonusMyAbility = getAbilityBonus(Special.LATE_TO_THE_PARTY);
                    if(tempBonusMyAbility > tempBonus) {
                        tempBonus = tempBonusMyAbility;
                    }
                }
            }

            if(haveAbility(Special.SUPER_SUB)) {
                // SUPER_SUB needs a member flagged subs who is currently off the bench, that is,
                // one who has come on.
                if(subs) {
                    if(match_Var.onBench == false) {
                        tempBonusMyAbility = getAbilityBonus(Special.SUPER_SUB);
                        if(tempBonusMyAbility > tempBonus) {
                            tempBonus = tempBonusMyAbility;
                        }
                    }
                }
            }

            if(haveAbility(Special.GIANT_KILLER)) {
                // GIANT_KILLER needs the member's team to be strictly weaker than its opponent,
                // and FLAT_TRACK_BULLY needs it to be strictly stronger. Equal quality triggers
                // neither.
                if(player.team.quality < player.team.getOpposingTeam().quality) {
                    tempBonusMyAbility = getAbilityBonus(Special.GIANT_KILLER);
                    if(tempBonusMyAbility > tempBonus) {
                        tempBonus = tempBonusMyAbility;
                    }
                }
            }

            if(haveAbility(Special.FLAT_TRACK_BULLY)) {
                if(player.team.quality > player.team.getOpposingTeam().quality) {
                    tempBonusMyAbility = getAbilityBonus(Special.FLAT_TRACK_BULLY);
                    if(tempBonusMyAbility > tempBonus) {
                        tempBonus = tempBonusMyAbility;
                    }
                }
            }

            if(haveAbility(Special.COMEBACK_KING)) {
                // COMEBACK_KING needs the member's side to be behind on the score. A team that is
                // neither teamPlayer nor teamOpponent gets nothing.
                if(player.team == Soccer.teamPlayer) {
                    if(Soccer.matchCurrent.score_teamPlayer < Soccer.matchCurrent.score_teamOpponent) {
                        tempBonusMyAbility = getAbilityBonus(Special.COMEBACK_KING);
                        if(tempBonusMyAbility > tempBonus) {
                            tempBonus = tempBonusMyAbility;
                        }
                    }
                } else if(player.team == Soccer.teamOpponent) {
                    if(Soccer.matchCurrent.score_teamOpponent < Soccer.matchCurrent.score_teamPlayer) {
                        tempBonusMyAbility = getAbilityBonus(Special.COMEBACK_KING);
                        if(tempBonusMyAbility > tempBonus) {
                            tempBonus = tempBonusMyAbility;
                        }
                    }
                }
            }

            if(haveAbility(Special.HOMER)) {
                // HOMER applies when the member's team is the current match's home team.
                if(player.team == Soccer.matchCurrent.homeTeam) {
                    tempBonusMyAbility = getAbilityBonus(Special.HOMER);
                    if(tempBonusMyAbility > tempBonus) {
                        tempBonus = tempBonusMyAbility;
                    }
                }
            }
        }

        if(tempBonus > 0) match_Var.underSpecialAffectingAllAttributes = true;
        else match_Var.underSpecialAffectingAllAttributes = false;

        return tempBonus;
    }

    /// <summary>
    /// Lineup membership is checked first, so a member in a lineup slot reads as first team even if
    /// subs is also set. Otherwise subs gives in squad, and anything else gives reserves.
    /// </summary>
    public static string squadStatus(Member member) {
        string tempSquadStatus = string.Empty;

        if(Position.containsMember(member, false)) {
            tempSquadStatus = Strings.getString("S_Squad_FirstTeam");
        } else if(member.subs) {
            tempSquadStatus = Strings.getString("S_Squad_InSquad");
        } else {
            tempSquadStatus = Strings.getString("S_Squad_Reserves");
        }

        return tempSquadStatus;
    }

    /// <summary>
    /// Follows the same order as squadStatus and returns true only for a member who is neither in a
    /// lineup slot nor flagged subs.
    /// </summary>
    public bool isReservePlayer() {
        if(Position.containsMember(this, false)) {
            return false;
        } else {
            if(subs) return false;
        }

        return true;
    }

    /// <summary>
    /// Searches the user's team squad by ID. Members of other teams and unknown IDs both return
    /// null.
    /// </summary>
    public static Member findMember(int ID) {
        if(Soccer.teamPlayer.squad.Count > 0) {
            for(int i = 0; i < Soccer.teamPlayer.squad.Count; i++) {
                if(ID == Soccer.teamPlayer.squad[i].ID) {
                    return Soccer.teamPlayer.squad[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Scans numbers 1 to 49 against the user's squad, remembering the latest free one. It stops at
    /// the member's traditional number or once the remembered number is 12 or more. Example: a CF
    /// where 1 to 8 and 10 are taken gets 9. A CF where only 9 is taken gets 12. An empty squad
    /// gets 1, and so does a squad using every number from 1 to 49.
    /// </summary>
    public int lowestSquadNumAvailable() {
        bool tempReserved = false;
        int tempSquadNum = 1;

        if(Soccer.teamPlayer.squad.Count > 0) {
            for(int i = tempSquadNum; i < 50; i++) {
                tempReserved = false;

                for(int j = 0; j < Soccer.teamPlayer.squad.Count; j++) {
                    Member member = Soccer.teamPlayer.squad[j];
                    if(member.squadNum == i) {
                        tempReserved = true;
                        break;
                    }
                }

                if(tempReserved == false) {
                    tempSquadNum = i;
                }

                // Prefer the traditional shirt number of the player's position
                if(position_primary == Football.Position.GK && tempSquadNum == 1 && tempReserved == false) break;
                if((position_primary == Football.Position.RB || position_primary == Football.Position.RWB) && tempSquadNum == 2) break;
                if((position_primary == Football.Position.LB || position_primary == Football.Position.LWB) && tempSquadNum == 3) break;
                if(position_primary == Football.Position.CB && tempSquadNum == 4) break;
                if(position_primary == Football.Position.CB && tempSquadNum == 5) break;
                if((position_primary == Football.Position.CM || position_primary == Football.Position.DM) && tempSquadNum == 6) break;
                if((position_primary == Football.Position.RM || position_primary == Football.Position.RW) && tempSquadNum == 7) break;
                if((position_primary == Football.Position.CM || position_primary == Football.Position.DM) && tempSquadNum == 8) break;
                if(position_primary == Football.Position.CF && tempSquadNum == 9) break;
                if(position_primary == Football.Position.AM && tempSquadNum == 10) break;
                if((position_primary == Football.Position.LM || position_primary == Football.Position.LW) && tempSquadNum == 11) break;
                // Positions with no preferred number, or whose preferred number is taken, stop at
                // the first free number of 12 or above.
                if(tempSquadNum >= 12) break;
            }
        }

        return tempSquadNum;
    }

    /// <summary>
    /// Priority order: the user-edited first name (with the user surname when set), then the
    /// nickname alone, then the looked-up first, middle and surname, or first and surname when
    /// there is no middle ID. A user surname without a user first name is ignored here.
    /// </summary>
    public string getName() {
        string tempName = string.Empty;

        if(nameFirstUserEdit != null && nameFirstUserEdit != string.Empty) {
            if(nameSurnameUserEdit != null && nameSurnameUserEdit != string.Empty) {
                tempName = nameFirstUserEdit + " " + nameSurnameUserEdit;
            } else {
                tempName = nameFirstUserEdit;
            }
        } else {
            if(nameNicknameID != null && nameNicknameID != string.Empty) {
                tempName = Strings_Name.getString(nameNicknameID);
            } else {
                if(nameMiddleID != null && nameMiddleID != string.Empty) {
                    tempName = Strings_Name.getString(nameFirstID) + " " + Strings_Name.getString(nameMiddleID) + " " + Strings_Name.getString(nameSurnameID);
                } else {
                    tempName = Strings_Name.getString(nameFirstID) + " " + Strings_Name.getString(nameSurnameID);
                }
            }
        }

        return tempName;
    }

    /// <summary>
    /// Returns the user-edited first name, else the nickname, else the looked-up first name.
    /// </summary>
    public string getNameFirst() {
        string tempName = string.Empty;

        if(nameFirstUserEdit != null && nameFirstUserEdit != string.Empty) {
            tempName = nameFirstUserEdit;
        } else {
            if(nameNicknameID != null && nameNicknameID != string.Empty) {
                tempName = Strings_Name.getString(nameNicknameID);
            } else {
                tempName = Strings_Name.getString(nameFirstID);
            }
        }

        return tempName;
    }

    /// <summary>
    /// Returns the user surname when set. Otherwise it returns an empty string when a user first
    /// name or a nickname is set, and only then falls back to the looked-up surname. Example: a
    /// member known by a nickname with no edits gets an empty string here, while getName shows the
    /// nickname.
    /// </summary>
    public string getNameSurname() {
        string tempName = string.Empty;

        if(nameSurnameUserEdit != null && nameSurnameUserEdit != string.Empty) {
            tempName = nameSurnameUserEdit;
        } else {
            if(nameFirstUserEdit != null && nameFirstUserEdit != string.Empty && (nameSurnameUserEdit == null || nameSurnameUserEdit == string.Empty)) {
            } else {
                if(nameNicknameID != null && nameNicknameID != string.Empty) {
                } else {
                    tempName = Strings_Name.getString(nameSurnameID);
                }
            }
        }

        return tempName;
    }
}
