/*
 * Describes one special ability a player can carry: which Football.Special it is, the text keys
 * that name and explain it, a rolled bonus, and how that bonus feeds attribute fields and a value
 * multiplier. generateAbility picks an ability by weighted chance. initAbility then sets the keys
 * and draws the bonus through rollBonus, with the draw ranges rising as numAbilities grows. The
 * display helpers read the chosen ability back to pick an icon, a yes or no colour and a
 * percentage label. The icon has a blocky variant under two colour schemes. A static helper flags
 * every player of a team that takes the ball from the side that held it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marked serializable so Unity can store instances as plain data inside other serialized objects.
/// </summary>
[System.Serializable]
public class Abilities  {

    /// <summary>
    /// Which ability this is; initAbility and every display method switch on it, so it must be set
    /// before they are called.
    /// </summary>
    public Football.Special ability;

    /// <summary>
    /// Key for the ability's name, written by initAbility; every case that sets a help key makes it
    /// this key plus _H.
    /// </summary>
    public string stringID;
    public string helpStringID;

    public int match_timer;

    //either an integer or a multipler
    public float bonus;
    /// <summary>
    /// initAbility adds the rolled bonus to at most one of these, and only for the eight attribute
    /// abilities. It uses +=, so a second initAbility call on the same object stacks onto the
    /// earlier amount.
    /// </summary>
    public float goalkeeping_bonus;
    public float tackling_bonus;
    public float passing_bonus;
    public float shooting_bonus;
    public float strength_bonus;
    public float dribbling_bonus;
    public float skill_bonus;
    public float speed_bonus;

    /// <summary>
    /// Starts at 1 and changes only for abilities that set it in initAbility, e.g. 2 for
    /// GOLDENBALLS, 0 for BIG_EARNER and LOW_WAGE, -2 for LAZY. initAbility never resets it, so
    /// other abilities keep whatever value the object already held.
    /// </summary>
    public float value_multipler = 1f;

    /// <summary>
    /// Builds a new Abilities rather than changing this one, choosing among listAbilities by the
    /// weight at the same index in listChance, which needs at least as many entries. Each entry's
    /// odds are its weight over the sum, so zero weights are never picked. Returns null when the
    /// pick is NONE, after initAbility has already run and drawn its random numbers.
    /// </summary>
    public Abilities generateAbility(List<Football.Special> listAbilities, List<int> listChance, int numAbilities)
    {
        Abilities ret = new Abilities();

        int total = 0;
        int selected = 0;
        int chanceStack = 0;

        // Sums only the first listAbilities.Count weights; any extra listChance entries are
        // ignored.
        for (int unit = 0; unit < listAbilities.Count; unit++){
            total += listChance[unit];
        }
        // The int overload of Random.Range excludes its upper bound, so selected lies in
        // 0..total-1 and each unit of weight covers exactly one value.
        selected = Random.Range(0, total);
        
        // Takes the first entry whose running sum exceeds selected. Example: weights 50, 30, 20
        // give total 100; selected 65 fails against 50 and passes against 80, so the second
        // ability wins. With a positive total one entry always passes, since the last running sum
        // equals total.
        for (int unit = 0; unit < listAbilities.Count; unit++) {
            chanceStack += listChance[unit];
            if(selected < chanceStack) {
                ret.ability = listAbilities[unit];
                break;
            }
        }
                
        // numAbilities only chooses the bonus tier inside initAbility; it does not affect which
        // ability was picked.
        ret.initAbility(numAbilities);
        
        // A NONE pick yields no object at all, so callers must handle null.
        if (ret.ability == Football.Special.NONE)
        {
            return null;
        }
        return ret;
    }

    /// <summary>
    /// Fills the keys, bonus and any attribute or value changes for the current ability.
    /// numAbilities picks one of five tiers for three draw ranges: neutral for most abilities,
    /// small for GOLDENBALLS, high for WIDE_BOY. Fields a case leaves alone keep their earlier
    /// values. That includes helpStringID for ON_FIRE and the morale cases, and bonus for the
    /// default case.
    /// </summary>
    public void initAbility(int numAbilities = 0)
    {
        int bonusMinNeutral =   0;
        int bonusMaxNeutral =   0;

        int bonusMinSmall   =   0;
        int bonusMaxSmall   =   0;

        int bonusMinHigh    =   0;
        int bonusMaxHigh    =   0;

        // The tiers cover every integer: zero and negatives land in the first, five and above in
        // the last. Each higher tier raises both ends of each range; neutral goes 1-13, 5-16,
        // 11-20, 17-24, 20-25 percent.
        if (numAbilities <= 1) {
            bonusMinNeutral     = 1; 
            bonusMaxNeutral     = 13;

            bonusMinSmall       = 1;
            bonusMaxSmall       = 3;

            bonusMinHigh        = 10;
            bonusMaxHigh        = 20;
        }
        else if (numAbilities == 2) {
            bonusMinNeutral = 5;
            bonusMaxNeutral = 16;

            bonusMinSmall       = 3;
            bonusMaxSmall       = 5;

            bonusMinHigh        = 18;
            bonusMaxHigh        = 28;
        }
        else if (numAbilities == 3) {
            bonusMinNeutral     = 11;
            bonusMaxNeutral     = 20;

            bonusMinSmall       = 5;
            bonusMaxSmall       = 7;

            bonusMinHigh        = 26;
            bonusMaxHigh        = 36;
        }
        else if (numAbilities == 4) {
            bonusMinNeutral     = 17;
            bonusMaxNeutral     = 24;

            bonusMinSmall       = 7;
            bonusMaxSmall       = 9;

            bonusMinHigh        = 34;
            bonusMaxHigh        = 44;
        }
        else if (numAbilities >= 5) {
            bonusMinNeutral     = 20;
            bonusMaxNeutral     = 25;

            bonusMinSmall       = 8;
            bonusMaxSmall       = 10;

            bonusMinHigh        = 42;
            bonusMaxHigh        = 50;
        }

        // Every case sets stringID. All but the three fixed-bonus cases at the end also set
        // helpStringID.
        switch (ability)
        {
            case Football.Special.SHOT_STOPPER:
            {
                this.stringID = "S_Special_ShotStopper";
                this.helpStringID = "S_Special_ShotStopper_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                // The attribute bonus is the drawn fraction, e.g. 0.07 for a roll of 7 in tier
                // one.
                goalkeeping_bonus += bonus;
            }
                break;
            case Football.Special.TACKLER:
			{
				this.stringID = "S_Special_Tackler";
				this.helpStringID = "S_Special_Tackler_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                tackling_bonus += bonus;
            }
                break;
			case Football.Special.PASS_MASTER:
			{
				this.stringID = "S_Special_PassMaster";
				this.helpStringID = "S_Special_PassMaster_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                passing_bonus += bonus;
            }
                break;
			case Football.Special.HOTSHOT:
			{
				this.stringID = "S_Special_Hotshot";
				this.helpStringID = "S_Special_Hotshot_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                shooting_bonus += bonus;
			}
			break;
		case Football.Special.BULLDOZER:
			{
				this.stringID = "S_Special_Bulldozer";
				this.helpStringID = "S_Special_Bulldozer_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                strength_bonus += bonus;
			}
			break;
			case Football.Special.WIZARD:
			{
				this.stringID = "S_Special_Wizard";
				this.helpStringID = "S_Special_Wizard_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                dribbling_bonus += bonus;
			}
			break;
			case Football.Special.SKILFUL:
			{
				this.stringID = "S_Special_Skilful";
				this.helpStringID = "S_Special_Skilful_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                skill_bonus += bonus;
			}
			break;
			case Football.Special.LIGHTNING:
			{
				this.stringID = "S_Special_Lightning";
				this.helpStringID = "S_Special_Lightning_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                speed_bonus += bonus;
			}
			break;
			case Football.Special.GOLDENBALLS: {
				this.stringID = "S_Special_Goldenballs";
				this.helpStringID = "S_Special_Goldenballs_H";
                // Only GOLDENBALLS draws from the small range, 1 to 3 percent in tier one, and it
                // also doubles value_multipler.
                rollBonus(bonusMinSmall,bonusMaxSmall);
				value_multipler = 2.00f;
			}
			break;
			case Football.Special.LONGSHOTS:
			{
				this.stringID = "S_Special_LongShots";
				this.helpStringID = "S_Special_LongShots_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
			}
			break;
			case Football.Special.QUICK_COUNTER:
			{
				this.stringID = "S_Special_QuickCounter";
				this.helpStringID = "S_Special_QuickCounter_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
			}
			break;
			case Football.Special.BODY_ON_THE_LINE:
			{
				this.stringID = "S_Special_BodyOnTheLine";
				this.helpStringID = "S_Special_BodyOnTheLine_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
				value_multipler = 0.75f;
			}
			break;
			case Football.Special.CURLY:
			{
				this.stringID = "S_Special_Curly";
				this.helpStringID = "S_Special_Curly_H";
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
			}
			break;
			case Football.Special.WIDE_BOY:
			{
				this.stringID = "S_Special_WideBoy";
				this.helpStringID = "S_Special_WideBoy_H";
                // Only WIDE_BOY draws from the high range, from 10-20 percent in tier one up to
                // 42-50 percent at five or more.
                this.rollBonus(bonusMinHigh,bonusMaxHigh);
			}
			break;
			case Football.Special.AGELESS:
			{
                    this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                    this.stringID = "S_Special_Ageless";
				this.helpStringID = "S_Special_Ageless_H";
				
			}
			break;
			case Football.Special.MATURE:
			{
                    this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                    this.stringID = "S_Special_Mature";
				this.helpStringID = "S_Special_Mature_H";
			}
			break;
			case Football.Special.OVERRATED:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Overrated";
				this.helpStringID = "S_Special_Overrated_H";
			}
			break;
			case Football.Special.ACCELERATION:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Acceleration";
				this.helpStringID = "S_Special_Acceleration_H";
			}
			break;
			case Football.Special.UNDERRATED:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
				this.stringID = "S_Special_Underrated";
				this.helpStringID = "S_Special_Underrated_H";
			}
			break;
			case Football.Special.LAZY:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Lazy";
				this.helpStringID = "S_Special_Lazy_H";
				// LAZY is one of three abilities that getAbilityColor shows in the no colour;
				// BIG_EARNER and HEADLESS_CHICKEN are the others.
				value_multipler = -2.00f;
			}
			break;
			case Football.Special.LATE_TO_THE_PARTY:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
				this.stringID = "S_Special_LateToTheParty";
				this.helpStringID = "S_Special_LateToTheParty_H";
			}
			break;

			case Football.Special.BIG_KICK:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_BigKick";
				this.helpStringID = "S_Special_BigKick_H";
			}
			break;
			case Football.Special.SLIDER:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Slider";
				this.helpStringID = "S_Special_Slider_H";
			}
			break;
			case Football.Special.SUPER_SUB:
			{
                    this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                    this.stringID = "S_Special_SuperSub";
				this.helpStringID = "S_Special_SuperSub_H";
			}
			break;

			case Football.Special.INTIMIDATE:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Intimidate";
				this.helpStringID = "S_Special_Intimidate_H";
			}
			break;
			case Football.Special.MASCOT:
			{
                    this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                    this.stringID = "S_Special_Mascot";
				this.helpStringID = "S_Special_Mascot_H";
			}
			break;

			case Football.Special.GIANT_KILLER:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
				this.stringID = "S_Special_GiantKiller";
				this.helpStringID = "S_Special_GiantKiller_H";
			}
			break;
			case Football.Special.FLAT_TRACK_BULLY:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_FlatTrackBully";
				this.helpStringID = "S_Special_FlatTrackBully_H";
			}
			break;
			case Football.Special.BIG_EARNER:
			{
				this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
				this.stringID = "S_Special_BigEarner";
				this.helpStringID = "S_Special_BigEarner_H";
				value_multipler = 0f;
			}
			break;
			case Football.Special.LOW_WAGE:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_LowWage";
				this.helpStringID = "S_Special_LowWage_H";
				value_multipler = 0f;
			}
			break;
			case Football.Special.COMEBACK_KING:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_ComebackKing";
				this.helpStringID = "S_Special_ComebackKing_H";
			}
			break;
			case Football.Special.HOMER:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Homer";
				this.helpStringID = "S_Special_Homer_H";
			}
			break;
			case Football.Special.HEADLESS_CHICKEN:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_HeadlessChicken";
				this.helpStringID = "S_Special_HeadlessChicken_H";
				value_multipler = -0.25f;
			}
			break;
			case Football.Special.RECEIVER:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Receiver";
				this.helpStringID = "S_Special_Receiver_H";
			}
			break;
			case Football.Special.PARK_THE_BUS:
			{
				// A fixed bonus of exactly 1 with no draw; getAbilityBonusAsPercentage shows an
				// empty label for that value.
				bonus = 1f;
				this.stringID = "S_Special_ParkTheBus";
				this.helpStringID = "S_Special_ParkTheBus_H";
				value_multipler = 0.10f;
			}
			break;
			case Football.Special.GEGENPRESS:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Gegenpress";
				this.helpStringID = "S_Special_Gegenpress_H";
			}
			break;
			case Football.Special.TIKI_TAKA:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_TikiTaka";
				this.helpStringID = "S_Special_TikiTaka_H";
				value_multipler = 0.75f;
			}
			break;
			case Football.Special.BOSS_THE_BACK_FOUR:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_BossTheBackFour";
				this.helpStringID = "S_Special_BossTheBackFour_H";
			}
			break;
			case Football.Special.BOSS_THE_MIDFIELD:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_BossTheMidfield";
				this.helpStringID = "S_Special_BossTheMidfield_H";
			}
			break;
			case Football.Special.IN_THE_POCKET:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_InThePocket";
				this.helpStringID = "S_Special_InThePocket_H";
			}
			break;
			case Football.Special.VERSATILE:
			{
				// The same fixed 1 as PARK_THE_BUS, so no percentage is displayed for this ability
				// either.
				bonus = 1f;
				this.stringID = "S_Special_Versatile";
				this.helpStringID = "S_Special_Versatile_H";
				value_multipler = 0.25f;
			}
			break;
			case Football.Special.BIG_TIME:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_BigTime";
				this.helpStringID = "S_Special_BigTime_H";
			}
			break;
			case Football.Special.CHOPPER:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Chopper";
				this.helpStringID = "S_Special_Chopper_H";
			}
			break;
			case Football.Special.DARK_ARTS:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_DarkArts";
				this.helpStringID = "S_Special_DarkArts_H";
			}
			break;
			case Football.Special.CARD_MAGNET:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_CardMagnet";
				this.helpStringID = "S_Special_CardMagnet_H";
			}
			break;
			case Football.Special.SICK_NOTE:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_SickNote";
				this.helpStringID = "S_Special_SickNote_H";
			}
			break;
			case Football.Special.STROPPY:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Stroppy";
				this.helpStringID = "S_Special_Stroppy_H";
			}
			break;
			case Football.Special.GREEDY:
			{
                this.rollBonus(bonusMinNeutral,bonusMaxNeutral);
                this.stringID = "S_Special_Greedy";
				this.helpStringID = "S_Special_Greedy_H";
			}
			break;
			case Football.Special.ON_FIRE:
			{
				// ON_FIRE and the two morale cases set a fixed bonus and no help key. MORALE_LOW
				// is the only case that makes bonus negative, which displays as -10%.
				this.stringID = "S_Special_OnFire";
				bonus = 0.25f;
			}
			break;
			case Football.Special.MORALE_HIGH:
			{
				this.stringID = "S_Special_MoraleHigh";
				bonus = 0.10f;
			}
			break;
			case Football.Special.MORALE_LOW:
			{
				this.stringID = "S_Special_MoraleLow";
				bonus = -0.10f;
			}
			break;
			default: {
				// Unlisted abilities, NONE included, get only this key; bonus and every other
				// field stay as they were.
				this.stringID = "S_Special_None";
			}   break;

        }
    }

    /// <summary>
    /// Draws a whole percent in min..max and stores it as a fraction. The int Random.Range excludes
    /// its upper bound, hence max+1, so rollBonus(1, 13) yields one of 0.01 to 0.13. It overwrites
    /// bonus rather than adding to it.
    /// </summary>
    public void rollBonus(int min = 1, int max = 25)
    {
        bonus = Random.Range(min, max+1) / 100f;
    }

    /// <summary>
    /// Maps the ability to an icon pair held by the GUI manager and lets getBlockyIcon choose the
    /// variant. Several abilities share a pair; LONGSHOTS and HOTSHOT both show shooting. Returns
    /// null for any ability without a case, NONE among them, so callers must check before drawing.
    /// </summary>
    public Sprite getAbilityIcon()
    {
        switch (ability)
        {
            case Football.Special.SHOT_STOPPER: {
                    return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Goalkeeping, GUI_Manager.guiScript.iconBlocky_Attribute_Goalkeeping);
            }
            case Football.Special.TACKLER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Tackling, GUI_Manager.guiScript.iconBlocky_Attribute_Tackling);
            }
            case Football.Special.PASS_MASTER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Passing, GUI_Manager.guiScript.iconBlocky_Attribute_Passing);
            }
            case Football.Special.HOTSHOT: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Shooting, GUI_Manager.guiScript.iconBlocky_Attribute_Shooting);
            }
            case Football.Special.BULLDOZER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Strength, GUI_Manager.guiScript.iconBlocky_Attribute_Strength);
            }
            case Football.Special.WIZARD: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Dribbling, GUI_Manager.guiScript.iconBlocky_Attribute_Dribbling);
            }
            case Football.Special.SKILFUL: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Skill, GUI_Manager.guiScript.iconBlocky_Attribute_Skill);
            }
            case Football.Special.LIGHTNING: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Speed, GUI_Manager.guiScript.iconBlocky_Attribute_Speed);
            }
			case Football.Special.GOLDENBALLS: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Cash, GUI_Manager.guiScript.iconBlocky_Abilities_Cash);
			}
			case Football.Special.LONGSHOTS: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Shooting, GUI_Manager.guiScript.iconBlocky_Attribute_Shooting);
				}
            case Football.Special.QUICK_COUNTER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Speed, GUI_Manager.guiScript.iconBlocky_Attribute_Speed);
            }
			case Football.Special.BODY_ON_THE_LINE: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Tackling, GUI_Manager.guiScript.iconBlocky_Attribute_Tackling);
            }
			case Football.Special.CURLY: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Passing, GUI_Manager.guiScript.iconBlocky_Attribute_Passing);
			}
			case Football.Special.WIDE_BOY: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.AGELESS: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Age, GUI_Manager.guiScript.iconBlocky_Abilities_Age);
			}
			case Football.Special.MATURE: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Age, GUI_Manager.guiScript.iconBlocky_Abilities_Age);
			}
			case Football.Special.OVERRATED: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Cash, GUI_Manager.guiScript.iconBlocky_Abilities_Cash);
			}
			case Football.Special.ACCELERATION: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Speed, GUI_Manager.guiScript.iconBlocky_Attribute_Speed);
			}
			case Football.Special.UNDERRATED: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Cash, GUI_Manager.guiScript.iconBlocky_Abilities_Cash);
			}
			case Football.Special.LAZY: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Speed, GUI_Manager.guiScript.iconBlocky_Attribute_Speed);
			}
			case Football.Special.LATE_TO_THE_PARTY: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}

			case Football.Special.BIG_KICK: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Ball, GUI_Manager.guiScript.iconBlocky_Abilities_Ball);
			}
			case Football.Special.SLIDER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Tackling, GUI_Manager.guiScript.iconBlocky_Attribute_Tackling);
			}
			case Football.Special.SUPER_SUB: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}

			case Football.Special.INTIMIDATE: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.MASCOT: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Fire, GUI_Manager.guiScript.iconBlocky_Abilities_Fire);
			}

			case Football.Special.GIANT_KILLER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.FLAT_TRACK_BULLY: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.BIG_EARNER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Cash, GUI_Manager.guiScript.iconBlocky_Abilities_Cash);
			}
			case Football.Special.LOW_WAGE: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Cash, GUI_Manager.guiScript.iconBlocky_Abilities_Cash);
			}
			case Football.Special.COMEBACK_KING: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.HOMER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.HEADLESS_CHICKEN: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Speed, GUI_Manager.guiScript.iconBlocky_Attribute_Speed);
			}
			case Football.Special.RECEIVER: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.PARK_THE_BUS: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Tackling, GUI_Manager.guiScript.iconBlocky_Attribute_Tackling);
			}
			case Football.Special.GEGENPRESS: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Speed, GUI_Manager.guiScript.iconBlocky_Attribute_Speed);
			}
			case Football.Special.TIKI_TAKA: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Passing, GUI_Manager.guiScript.iconBlocky_Attribute_Passing);
			}
			case Football.Special.BOSS_THE_BACK_FOUR: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Strength, GUI_Manager.guiScript.iconBlocky_Attribute_Strength);
			}
			case Football.Special.BOSS_THE_MIDFIELD: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Strength, GUI_Manager.guiScript.iconBlocky_Attribute_Strength);
			}
			case Football.Special.IN_THE_POCKET: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Attribute_Strength, GUI_Manager.guiScript.iconBlocky_Attribute_Strength);
			}
			case Football.Special.VERSATILE: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Player, GUI_Manager.guiScript.iconBlocky_Abilities_Player);
			}
			case Football.Special.BIG_TIME: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Fire, GUI_Manager.guiScript.iconBlocky_Abilities_Fire);
			}
			case Football.Special.ON_FIRE: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Fire, GUI_Manager.guiScript.iconBlocky_Abilities_Fire);
			}
			case Football.Special.MORALE_HIGH: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Fire, GUI_Manager.guiScript.iconBlocky_Abilities_Fire);
			}
			case Football.Special.MORALE_LOW: {
					return getBlockyIcon(GUI_Manager.guiScript.icon_Abilities_Fire, GUI_Manager.guiScript.iconBlocky_Abilities_Fire);
			}
			default: {
                    return null;
            }
        }
    }

    /// <summary>
    /// Three abilities get ColorNo; every other ability, NONE included, gets ColorYes.
    /// </summary>
    public Color getAbilityColor()
    {
        if (ability == Football.Special.LAZY ||
           ability == Football.Special.BIG_EARNER ||
           ability == Football.Special.HEADLESS_CHICKEN) {

            return Game_GlobalVar.ColorNo;
        }
        return Game_GlobalVar.ColorYes;
    }

    /// <summary>
    /// Returns the blocky sprite when the current colour scheme is BLOCKY or PASSY, and the normal
    /// sprite for any other scheme. It reads the scheme on each call, so a scheme change shows on
    /// the next lookup.
    /// </summary>
    public static Sprite getBlockyIcon(Sprite sprite, Sprite blocky)
    {
        g_ColorScheme cs = GUI_Manager.getColorScheme();
        bool useBlocky = false;

        if(cs == g_ColorScheme.BLOCKY || cs == g_ColorScheme.PASSY)
        {
            useBlocky = true;
        }
        if (useBlocky) {
            return blocky;
        }
        return sprite;
    }

    /// <summary>
    /// Formats bonus as a whole percent. A bonus of exactly 1, set by PARK_THE_BUS and VERSATILE,
    /// gives an empty string. Positive values get an explicit plus, so 0.13 becomes +13%. Negative
    /// values already carry their minus sign, so -0.10 becomes -10%, and zero falls to the last
    /// branch as 0%.
    /// </summary>
    public string getAbilityBonusAsPercentage()
    {

        string txt;
        if (bonus== 1f) {
            txt = string.Empty;
        }
        else if (bonus > 0f) {
            // Rounding absorbs float error from the division in rollBonus, so a stored 0.07 still
            // prints as +7%.
            txt = ("+" + Mathf.RoundToInt(bonus * 100f) + "%");
        }
        else {
            txt = (Mathf.RoundToInt(bonus * 100f) + "%");
        }
        return txt;
    }

    /// <summary>
    /// Sets wonTurnover on every player of teamWinPossesion when that team takes the ball from the
    /// side that held it in the current match. It compares against teamInPossession as it stands,
    /// so it must run before possession moves to the winning team; afterwards the two match and
    /// nothing is flagged. Flags already set are not cleared here.
    /// </summary>
    public static void checkTurnover_QuickCounter(Team teamWinPossesion) {
        // A null holder means no side had the ball, which does not count as a turnover.
        if (Soccer.matchCurrent.teamInPossession != null && teamWinPossesion != Soccer.matchCurrent.teamInPossession) {
            // The flag goes on the whole side, not only the player who won the ball.
            for (int i = 0; i < teamWinPossesion.match_Var.players.Length; i++) {
                Player p = teamWinPossesion.match_Var.players[i];
                p.match_Var.wonTurnover = true;
            }
        }
    }
}
