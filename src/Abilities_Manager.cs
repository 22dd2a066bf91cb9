/*
 * Tracks the morale state of the two teams and of individual members during a match.
 * Check_Team_OnFire is the hub: on each call it turns a team's pass combo into a fading morale
 * vignette and grants a timed ON_FIRE ability when the combo peaks or a pending mascot flag is
 * set. It also clears that ability once it expires. The static OnFire and Mascot flags are shared
 * state: checkMascotScored sets a Mascot flag, Check_Team_OnFire consumes it, and
 * ClearMoraleAbilities resets the OnFire flag so another combo can trigger again. The fade timers
 * advance by Time.deltaTime, so the vignette only animates when Check_Team_OnFire is called
 * repeatedly.
 */
using UnityEngine;
using UnityEngine.UI;

public class Abilities_Manager
{
	/// <summary>
	/// Holds the most recent team morale ability; each Add creates a new instance so each team
	/// keeps its own ability and timer.
	/// </summary>
	public static Abilities tempAbility_Team = new Abilities ();
	/// <summary>
	/// Pass combo that triggers ON_FIRE; it is also the divisor for the vignette percent, so each
	/// combo step is worth 1/10 of the percent and 2/10 of the alpha.
	/// </summary>
	public static int Team_OnFire_PassCombo = 10;
	/// <summary>
	/// Vignette picked for the team handled by the current Check_Team_OnFire call; it is reassigned
	/// at the start of every call.
	/// </summary>
	public static RawImage tempVignette;
	/// <summary>
	/// Set once a team's ON_FIRE has been granted, so a combo held at the threshold over several
	/// calls does not re-grant it or repeat the message; ClearMoraleAbilities resets it.
	/// </summary>
	public static bool OnFire_TeamPlayer = false;
	public static bool OnFire_TeamOpponent = false;
	/// <summary>
	/// Pending mascot bonus per team, set by checkMascotScored and consumed (reset to false) on
	/// that team's next Check_Team_OnFire call.
	/// </summary>
	public static bool Mascot_TeamPlayer = false;
	public static bool Mascot_TeamOpponent = false;
	/// <summary>
	/// Last BIG_TIME roll from checkBigTime, in the range 1..100.
	/// </summary>
	public static int roll;
	/// <summary>
	/// Holds the most recent member morale ability; each Add creates a new instance so each member
	/// keeps its own.
	/// </summary>
	public static Abilities tempAbility_Member = new Abilities ();

	public static void Check_Team_OnFire (Team team)
	{
		if (team == Soccer.teamPlayer) {
			tempVignette = GUI_Manager.guiVignette_Morale_Player;
		} else {
			tempVignette = GUI_Manager.guiVignette_Morale_Opponent;
		}
		if (Soccer.State == Football.Game_State.IN_PROGRESS) {
			// Example: a combo of 7 gives 7 / 10 = 0.7. Outside IN_PROGRESS the percent is forced
			// to 0, which sends the vignette into the fade-out branch.
			team.match_Var.VignetteMoraleColor_Percent = (float)team.match_Var.passCombo / (float)Team_OnFire_PassCombo;
		} else {
			team.match_Var.VignetteMoraleColor_Percent = 0;
		}
		// A combo above the threshold would give a percent over 1; capping it keeps the alpha
		// below at no more than 1.
		if (team.match_Var.VignetteMoraleColor_Percent > 1) {
			team.match_Var.VignetteMoraleColor_Percent = 1f;
		}
		// The combo vignette shows only from half the threshold (combo 5) and only while the team
		// has no morale ability; an active ability sends control to the fade-out branch even when
		// the combo is high.
		if (team.match_Var.VignetteMoraleColor_Percent >= 0.5f && team.match_Var.abilityMorale == null) {
			// On first showing, the colour is reset to its initial value and brokeCombo is
			// cleared, so a later drop below half fades out again from the top.
			if (!tempVignette.enabled) {
				tempVignette.enabled = true;
				team.match_Var.VignetteMoraleColor = GUI_Manager.guiVignette_Morale_alpha_init;
				team.match_Var.brokeCombo = false;
			}
			// A changed combo restarts the timer, so the alpha eases up from the previous step's
			// value to the new one.
			if (team.match_Var.passCombo != team.match_Var.prev_ComboCount && team.match_Var.passCombo <= Team_OnFire_PassCombo) {
				team.match_Var.VignetteMoraleColor_Timer = 0f;
			}
			// Maps percent 0.5..1 onto alpha 0..1: combo 5 gives 0, combo 7 gives 0.4 and combo 10
			// gives 1.
			team.match_Var.VignetteMoraleColor_Alpha = (team.match_Var.VignetteMoraleColor_Percent - 0.5f) * 2f;
			// The start value is one combo step (2/10 of alpha) below the target. Mathf.Lerp
			// clamps the timer to 1, and the timer grows by half of deltaTime, so each step eases
			// in over about two seconds.
			team.match_Var.VignetteMoraleColor.a = Mathf.Lerp (team.match_Var.VignetteMoraleColor_Alpha - (2f / Team_OnFire_PassCombo), team.match_Var.VignetteMoraleColor_Alpha, team.match_Var.VignetteMoraleColor_Timer);
			team.match_Var.VignetteMoraleColor_Timer += Time.deltaTime * 0.5f;
			// At combo 5 the start value is 0 - 0.2 = -0.2, so the alpha is clamped to 0.
			if (team.match_Var.VignetteMoraleColor.a < 0) {
				team.match_Var.VignetteMoraleColor.a = 0;
			}
			tempVignette.color = team.match_Var.VignetteMoraleColor;
		} else {
			// brokeCombo makes the timer reset happen only on the first call after the combo
			// drops, so the fade-out is not restarted on every call.
			if (!team.match_Var.brokeCombo) {
				team.match_Var.brokeCombo = true;
				team.match_Var.VignetteMoraleColor_Timer = 0f;
			}
			if (tempVignette.enabled) {
				// Fades from the last target alpha down to 0 over about two seconds, at the same
				// rate as the fade-in.
				team.match_Var.VignetteMoraleColor.a = Mathf.Lerp (team.match_Var.VignetteMoraleColor_Alpha, 0, team.match_Var.VignetteMoraleColor_Timer);
				team.match_Var.VignetteMoraleColor_Timer += Time.deltaTime * 0.5f;
				tempVignette.color = team.match_Var.VignetteMoraleColor;
			}
			// Once fully faded, the initial colour is restored and the vignette is hidden, so the
			// next showing starts from a known colour.
			if (team.match_Var.VignetteMoraleColor.a <= 0 && tempVignette.enabled) {
				tempVignette.color = GUI_Manager.guiVignette_Morale_alpha_init;
				tempVignette.enabled = false;
			}
		}
		// Exact equality means the ability triggers when the combo reaches the threshold. The
		// per-team flag then stops it from triggering again until ClearMoraleAbilities resets the
		// flag.
		if (team.match_Var.passCombo == Team_OnFire_PassCombo && Soccer.State == Football.Game_State.IN_PROGRESS) {
			if (team == Soccer.teamPlayer && !OnFire_TeamPlayer) {
				// An existing ON_FIRE is kept with its current expiry instead of being replaced,
				// but the flag and message still follow.
				if (team.match_Var.abilityMorale == null || team.match_Var.abilityMorale.ability != Football.Special.ON_FIRE) {
					AddMoraleAbilities (team, Football.Special.ON_FIRE);										
				}
				OnFire_TeamPlayer = true;
				GUIMessage_Bottom_Script.addMessage (Strings.getString ("S_Message_MoraleUp") + " - " + Strings.getString ("S_Message_PassCombo") + " x" + Team_OnFire_PassCombo.ToString (), 3.0f, false, true, Game_GlobalVar.ColorHighlight, Game_GlobalVar.ColorDefault);
			} else if (team == Soccer.teamOpponent && !OnFire_TeamOpponent) {
				if (team.match_Var.abilityMorale == null || team.match_Var.abilityMorale.ability != Football.Special.ON_FIRE) {
					AddMoraleAbilities (team, Football.Special.ON_FIRE);
				}
				OnFire_TeamOpponent = true;
				GUIMessage_Bottom_Script.addMessage (Strings.getString ("S_Message_MoraleUp") + " - " + Strings.getString ("S_Message_PassCombo") + " x" + Team_OnFire_PassCombo.ToString (), 3.0f, false, true, Game_GlobalVar.ColorHighlight, Game_GlobalVar.ColorDefault);
			}
		}

		// The mascot bonus replaces any current morale ability with a fresh ON_FIRE, whatever the
		// combo is.
		if (team == Soccer.teamPlayer && Mascot_TeamPlayer) {
			Mascot_TeamPlayer = false;
			AddMoraleAbilities (team, Football.Special.ON_FIRE);
			OnFire_TeamPlayer = true;
			GUIMessage_Bottom_Script.addMessage (Strings.getString ("S_Message_MoraleUp") + " - " + Strings.getString ("S_Message_MascotScored"), 3.0f, false, true, Game_GlobalVar.ColorHighlight, Game_GlobalVar.ColorDefault);
		} else if (team == Soccer.teamOpponent && Mascot_TeamOpponent) {
			Mascot_TeamOpponent = false;
			AddMoraleAbilities (team, Football.Special.ON_FIRE);
			OnFire_TeamOpponent = true;
			GUIMessage_Bottom_Script.addMessage (Strings.getString ("S_Message_MoraleUp") + " - " + Strings.getString ("S_Message_MascotScored"), 3.0f, false, true, Game_GlobalVar.ColorHighlight, Game_GlobalVar.ColorDefault);
		}

		// match_timer holds an absolute match time; the ability is removed once the match clock
		// passes it.
		if (team.match_Var.abilityMorale != null) {
			if (team.match_Var.abilityMorale.match_timer < Soccer.matchCurrent.match_time) {
				ClearMoraleAbilities (team);
			}
		}

		// Saved last so that the next call can detect a changed combo at the timer-reset check
		// above.
		team.match_Var.prev_ComboCount = team.match_Var.passCombo;
	}

	/// <summary>
	/// Builds a fresh Abilities instance and attaches it to the team only when morale is one of the
	/// three handled values; any other value leaves the team's current ability untouched.
	/// </summary>
	public static void AddMoraleAbilities (Team team, Football.Special morale, float amount = 0f)
	{
		tempAbility_Team = new Abilities ();
		if (morale == Football.Special.ON_FIRE) {
			tempAbility_Team.ability = Football.Special.ON_FIRE;
			// Every handled ability lasts 10 units of match time from now; for example, granted at
			// match time 30, it expires once the clock passes 40.
			tempAbility_Team.match_timer = Soccer.matchCurrent.match_time + 10;
			if (team == Soccer.teamPlayer) {
				// Only the player's team earns the achievement.
				Achievement_Manager.CompleteAchievement (AchievementID.ON_FIRE);
			}
		} else if (morale == Football.Special.MORALE_HIGH) {
			tempAbility_Team.ability = Football.Special.MORALE_HIGH;
			tempAbility_Team.match_timer = Soccer.matchCurrent.match_time + 10;
		} else if (morale == Football.Special.MORALE_LOW) {
			tempAbility_Team.ability = Football.Special.MORALE_LOW;
			tempAbility_Team.match_timer = Soccer.matchCurrent.match_time + 10;
		}
		// The new instance is applied only when its ability is not NONE.
		if (tempAbility_Team.ability != Football.Special.NONE) {
			tempAbility_Team.initAbility ();
			team.match_Var.abilityMorale = tempAbility_Team;
		}
	}

	/// <summary>
	/// Resetting the OnFire flag lets the pass combo grant ON_FIRE again; a team that is neither
	/// side only has its ability cleared.
	/// </summary>
	public static void ClearMoraleAbilities (Team team)
	{
		team.match_Var.abilityMorale = null;
		if (team == Soccer.teamPlayer) {
			OnFire_TeamPlayer = false;
		} else if (team == Soccer.teamOpponent) {
			OnFire_TeamOpponent = false;
		}
	}

	/// <summary>
	/// Removes a member's morale ability once its match time has passed or when the match enters
	/// MATCH_OVER_INIT, so no member ability carries past the end of the match.
	/// </summary>
	public static void Check_Member_OnFire (Player player)
	{
		if (player != null) {
			if (player.match_Var.member_MatchOnly != null) {
				if (player.match_Var.member_MatchOnly.match_Var.abilityMorale != null) {
					if (player.match_Var.member_MatchOnly.match_Var.abilityMorale.match_timer < Soccer.matchCurrent.match_time || Soccer.State == Football.Game_State.MATCH_OVER_INIT) {
						ClearMoraleAbilities (player.match_Var.member_MatchOnly);
					}
				}
			}
		}
	}

	/// <summary>
	/// Member counterpart of the team overload: the same three abilities with the same 10-unit
	/// duration, but it grants no achievement and sets no flags.
	/// </summary>
	public static void AddMoraleAbilities (Member member, Football.Special morale, float amount = 0f)
	{
		tempAbility_Member = new Abilities ();
		if (morale == Football.Special.ON_FIRE) {
			tempAbility_Member.ability = Football.Special.ON_FIRE;
			tempAbility_Member.match_timer = Soccer.matchCurrent.match_time + 10;
		} else if (morale == Football.Special.MORALE_HIGH) {
			tempAbility_Member.ability = Football.Special.MORALE_HIGH;
			tempAbility_Member.match_timer = Soccer.matchCurrent.match_time + 10;
		} else if (morale == Football.Special.MORALE_LOW) {
			tempAbility_Member.ability = Football.Special.MORALE_LOW;
			tempAbility_Member.match_timer = Soccer.matchCurrent.match_time + 10;
		}
		if (tempAbility_Member.ability != Football.Special.NONE) {
			tempAbility_Member.initAbility ();
			member.match_Var.abilityMorale = tempAbility_Member;
		}
	}

	public static void ClearMoraleAbilities (Member member)
	{
		member.match_Var.abilityMorale = null;
	}

	/// <summary>
	/// Rolls the scorer's MASCOT chance and, on success, only sets the team flag; the ability
	/// itself is granted on that team's next Check_Team_OnFire call.
	/// </summary>
	public static void checkMascotScored (Player player)
	{		
		if (player != null) {
			if (player.match_Var.member_MatchOnly != null) {
				if (player.match_Var.member_MatchOnly.haveAbility (Football.Special.MASCOT)) {
					// The bonus fraction becomes a whole percent, truncated: a bonus of 0.255
					// gives 25.
					int abilityPercentTest = ((int)(player.match_Var.member_MatchOnly.getAbilityBonus (Football.Special.MASCOT) * 100));
					// Random.Range with int arguments excludes the maximum, so this is 1..100.
					// Rolls at or below the percent succeed, so a percent of 25 succeeds on 25 of
					// the 100 values.
					int rand = Random.Range (1, 100 + 1);
					if (rand <= abilityPercentTest) {
						if (player.team == Soccer.teamPlayer) {
							Mascot_TeamPlayer = true;
						} else if (player.team == Soccer.teamOpponent) {
							Mascot_TeamOpponent = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same percent roll as the mascot check, but on success it gives ON_FIRE straight to
	/// the member and announces it by name.
	/// </summary>
	public static void checkBigTime (Player player)
	{
		if (player != null) {
			if (player.match_Var.member_MatchOnly != null) {
				if (player.match_Var.member_MatchOnly.haveAbility (Football.Special.BIG_TIME)) {
					roll = Random.Range (1, 100 + 1);
					if (roll <= ((int)(player.match_Var.member_MatchOnly.getAbilityBonus (Football.Special.BIG_TIME) * 100))) {
						AddMoraleAbilities (player.match_Var.member_MatchOnly, Football.Special.ON_FIRE);
						if (player.match_Var.member_MatchOnly != null) {
							GUIMessage_Bottom_Script.addMessage (Strings.getString ("S_Message_MoraleUp") + " - " + player.match_Var.member_MatchOnly.getNameSurname () + " - " + Strings.getString ("S_Special_BigTime"), 3.0f, false, true, Game_GlobalVar.ColorHighlight, Game_GlobalVar.ColorDefault);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Without an argument, the first entry of playersPrevPossession is used; when that list is
	/// empty, nothing is done.
	/// </summary>
	public static void clearReceiverBonus (Player player = null)
	{
		if (player == null) {
			if (Soccer.matchCurrent.playersPrevPossession.Count > 0) {
				player = Soccer.matchCurrent.playersPrevPossession [0];
			} else {
				return;
			}
		}

		if (player.match_Var.member_MatchOnly != null) {
			// Only a positive bonus is reset to 0; zero or negative values are left as they are.
			if (player.match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus > 0) {
				player.match_Var.member_MatchOnly.match_Var.specialAbility_Receiver_Bonus = 0;
			}
		}
	}
}
