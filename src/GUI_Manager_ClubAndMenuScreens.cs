/*
 * Builds and shows the menu screens of the GUI: player details, tactics, club finances, season
 * history, options, shop and credits, plus the practice buttons. Each screen method first records
 * a new game state through Game_GlobalFunc.GameState. Some screens then call clearScreens(false),
 * and each turns on its own panel. Widgets are filled from static data on Soccer, such as
 * selectedPlayer, saveData and saveSettings. All methods write to static GUI fields of the partial
 * GUI_Manager class, so a widget keeps whatever value the last call left in it. cameraStore saves
 * the camera setting before the tactics and credits screens switch it, and puts it back when
 * called with store false.
 */
using UnityEngine;

public partial class GUI_Manager : MonoBehaviour
{
	/// <summary>
	/// Shows the player detail screen without calling clearScreens, so panels that are already
	/// active stay on. Widgets are filled only when Soccer.selectedPlayer is set. With null, the
	/// panel and the name and club texts are shown but keep the values of the previously shown
	/// player.
	/// </summary>
	public static void screen_Player()
	{
		Game_GlobalFunc.GameState(g_GameState.PLAYER);
		
		// GUI elements
		gui_Background.gameObject.SetActive(true);
		gui_Screen_Player.gameObject.SetActive(true);
		
		// GUI aspect bar
		if (Game_GlobalFunc.is_iPhoneX())
		{
			// The aspect bar text gets its own anchor pair on devices where is_iPhoneX is true,
			// and the default pair everywhere else.
			gui_Bar_Player_Text.rectTransform.anchorMin = gui_Bar_Player_Text_AnchorMin_iPhoneX;
			gui_Bar_Player_Text.rectTransform.anchorMax = gui_Bar_Player_Text_AnchorMax_iPhoneX;
		}
		else
		{
			gui_Bar_Player_Text.rectTransform.anchorMin = gui_Bar_Player_Text_AnchorMin;
			gui_Bar_Player_Text.rectTransform.anchorMax = gui_Bar_Player_Text_AnchorMax;
		}
		
		gui_Screen_Player_Name_Text.enabled = true;
		gui_Screen_Player_Club_Text.enabled = true;
		
		// Displaying selected player onto screen and populating objects etc.
		if (Soccer.selectedPlayer != null)
		{
			// thisPlayer is read below with no null check, so the player's team value must resolve
			// to a Team through findTeam.
			Team thisPlayer = Team.findTeam(Soccer.selectedPlayer.team);
			
			// for buying/selling transfer listed players
			if (thisPlayer == Soccer.teamPlayer)
			{
				// This is a reference comparison with Soccer.teamPlayer: a player from the user's
				// own team gets the sell label, and any other club's player gets the buy label.
				gui_Bar_Player_Transfer.text.text = Strings.getString("S_Transfers_SellPlayer");
			}
			else
			{
				gui_Bar_Player_Transfer.text.text = Strings.getString("S_Transfers_BuyPlayer");
			}
			
			gui_Bar_Player_Name.color = thisPlayer.color_A01;
			gui_Screen_Player_Name_Text.color = thisPlayer.color_A02;
			gui_Screen_Player_Name_Text.text = Soccer.selectedPlayer.getName().ToUpper();
			gui_Screen_Player_Club_Text.color = thisPlayer.color_A02;
			gui_Screen_Player_Club_Text.text = thisPlayer.name.ToUpper();
			
			gui_Bar_Player_Quality.color = Football.getQualityColor(Soccer.selectedPlayer);
			gui_Screen_Player_Quality_Text.text = Football.getQuality(Soccer.selectedPlayer) + " "
				+ Football.getPosition(Soccer.selectedPlayer.position_primary) + " "
				+ Football.getSide(Soccer.selectedPlayer.position_primary, true);
			
			// For practice, have transfer button appear
			if (Soccer.State == Football.Game_State.PRACTICE)
			{
				// In practice the button is only moved from HIDDEN to UNHIDE, so a button that is
				// already showing, or is in another state, is left alone. In every other game
				// state it is forced to HIDDEN.
				if (gui_Bar_Player_Transfer.state == g_ButtonState.HIDDEN)
				{
					gui_Bar_Player_Transfer.state = g_ButtonState.UNHIDE;
				}
			}
			else
			{
				gui_Bar_Player_Transfer.state = g_ButtonState.HIDDEN;
			}
			
			// Hide name edit objects for now
			gui_Screen_Player_FirstName.gameObject.SetActive(false);
			gui_Screen_Player_Surname.gameObject.SetActive(false);
			gui_Screen_Player_FinishEdit.gameObject.SetActive(false);
			
			// Setting counts of abilities:
			Soccer.selectedPlayer.setAbilityIcon();
			
			// just making everything score looks ok - but keep the quality score as is
			Soccer.selectedPlayer.clampAtrributes();
			
			// setAbilityIcon and clampAtrributes run before these reads, so the ability texts and
			// attribute values shown below are the ones those calls leave. Ability slots 1 to 5
			// map one to one onto the five special buttons.
			gui_Screen_Player_Special01_Button.text.text = Soccer.selectedPlayer.getAbilityText(1);
			gui_Screen_Player_Special02_Button.text.text = Soccer.selectedPlayer.getAbilityText(2);
			gui_Screen_Player_Special03_Button.text.text = Soccer.selectedPlayer.getAbilityText(3);
			gui_Screen_Player_Special04_Button.text.text = Soccer.selectedPlayer.getAbilityText(4);
			gui_Screen_Player_Special05_Button.text.text = Soccer.selectedPlayer.getAbilityText(5);
			
			gui_Screen_Player_Shirt.color = thisPlayer.color_A01;
			gui_Screen_Player_Shirt_Pattern.color = thisPlayer.color_A02;
			gui_Screen_Player_Shirt_Pattern.shirt_type = thisPlayer.shirt;
			
			// A squad number of zero or below leaves the shirt number blank, so a player with
			// squadNum 0 shows an empty shirt rather than "0".
			if (Soccer.selectedPlayer.squadNum > 0)
			{
				gui_Screen_Player_Shirt_Text.text = Soccer.selectedPlayer.squadNum.ToString();
			}
			else
			{
				gui_Screen_Player_Shirt_Text.text = string.Empty;
			}
			
			// rating cash and goals
			gui_BarStar_Player_Quality.percent = Soccer.selectedPlayer.quality / Football.maxAttributeWhole;
			gui_BarStar_Player_Quality.starAlpha = 0.75f;
			// The value and the wage are both formatted through convertToCurrency, so they show
			// the same currency style.
			gui_Screen_Player_Value_Text.text = Game_GlobalFunc.convertToCurrency(Soccer.selectedPlayer.value).ToString();
			
			// misc attributes
			gui_Screen_Player_Goalkeeping.current = Soccer.selectedPlayer.goalkeeping;
			// Each attribute widget receives the current value and the matching _start value to
			// compare against. Its arrow gets the same pair as new and old, so the arrow reflects
			// the change since the start value. The same four-line pattern repeats for all eight
			// attributes.
			gui_Screen_Player_Goalkeeping.compare_with_value = Soccer.selectedPlayer.goalkeeping_start;
			gui_Screen_Player_Goalkeeping_Arrow.newValue = gui_Screen_Player_Goalkeeping.current;
			gui_Screen_Player_Goalkeeping_Arrow.oldValue = gui_Screen_Player_Goalkeeping.compare_with_value;
			
			gui_Screen_Player_Tackling.current = Soccer.selectedPlayer.tackling;
			gui_Screen_Player_Tackling.compare_with_value = Soccer.selectedPlayer.tackling_start;
			gui_Screen_Player_Tackling_Arrow.newValue = gui_Screen_Player_Tackling.current;
			gui_Screen_Player_Tackling_Arrow.oldValue = gui_Screen_Player_Tackling.compare_with_value;
			
			gui_Screen_Player_Passing.current = Soccer.selectedPlayer.passing;
			gui_Screen_Player_Passing.compare_with_value = Soccer.selectedPlayer.passing_start;
			gui_Screen_Player_Passing_Arrow.newValue = gui_Screen_Player_Passing.current;
			gui_Screen_Player_Passing_Arrow.oldValue = gui_Screen_Player_Passing.compare_with_value;
			
			gui_Screen_Player_Shooting.current = Soccer.selectedPlayer.shooting;
			gui_Screen_Player_Shooting.compare_with_value = Soccer.selectedPlayer.shooting_start;
			gui_Screen_Player_Shooting_Arrow.newValue = gui_Screen_Player_Shooting.current;
			gui_Screen_Player_Shooting_Arrow.oldValue = gui_Screen_Player_Shooting.compare_with_value;
			
			gui_Screen_Player_Strength.current = Soccer.selectedPlayer.strength;
			gui_Screen_Player_Strength.compare_with_value = Soccer.selectedPlayer.strength_start;
			gui_Screen_Player_Strength_Arrow.newValue = gui_Screen_Player_Strength.current;
			gui_Screen_Player_Strength_Arrow.oldValue = gui_Screen_Player_Strength.compare_with_value;
			
			gui_Screen_Player_Dribbling.current = Soccer.selectedPlayer.dribbling;
			gui_Screen_Player_Dribbling.compare_with_value = Soccer.selectedPlayer.dribbling_start;
			gui_Screen_Player_Dribbling_Arrow.newValue = gui_Screen_Player_Dribbling.current;
			gui_Screen_Player_Dribbling_Arrow.oldValue = gui_Screen_Player_Dribbling.compare_with_value;
			
			gui_Screen_Player_Skill.current = Soccer.selectedPlayer.skill;
			gui_Screen_Player_Skill.compare_with_value = Soccer.selectedPlayer.skill_start;
			gui_Screen_Player_Skill_Arrow.newValue = gui_Screen_Player_Skill.current;
			gui_Screen_Player_Skill_Arrow.oldValue = gui_Screen_Player_Skill.compare_with_value;
			
			gui_Screen_Player_Speed.current = Soccer.selectedPlayer.speed;
			gui_Screen_Player_Speed.compare_with_value = Soccer.selectedPlayer.speed_start;
			gui_Screen_Player_Speed_Arrow.newValue = gui_Screen_Player_Speed.current;
			gui_Screen_Player_Speed_Arrow.oldValue = gui_Screen_Player_Speed.compare_with_value;
			
			// stats and dates
			gui_Screen_Player_Age_Text.text = Soccer.selectedPlayer.ageYears.ToString();
			gui_Screen_Player_Wage_Text.text = Game_GlobalFunc.convertToCurrency(Soccer.selectedPlayer.wage).ToString();
			gui_Screen_Player_SquadStatus_Text.text = Member.squadStatus(Soccer.selectedPlayer);
			gui_Screen_Player_Potential.percent = Soccer.selectedPlayer.potential / Football.maxAttributeWhole;
			
			gui_Screen_Player_App_Text.text = Soccer.selectedPlayer.appearances.ToString();
			gui_Screen_Player_Goals_Text.text = Soccer.selectedPlayer.goals.ToString();
			gui_Screen_Player_Asst_Text.text = Soccer.selectedPlayer.assists.ToString();
			gui_Screen_Player_MoM_Text.text = Soccer.selectedPlayer.manOfMatch.ToString();
			// The average rating always shows two decimals, so 6.5 is written as "6.50".
			gui_Screen_Player_AvR_Text.text = Soccer.selectedPlayer.average_rating.ToString("0.00");
		}
	}
	
	/// <summary>
	/// Clears the other screens, shows the tactics panels over the crowd background wall, and
	/// switches the camera. The orthographic size of the GUI world camera is then chosen per
	/// device.
	/// </summary>
	public static void screen_Tactics()
	{
		Game_GlobalFunc.GameState(g_GameState.TACTICS);
		clearScreens(false);
		
		gui_Screen_Tactics_Positions.gameObject.SetActive(true);
		gui_Screen_Tactics.gameObject.SetActive(true);
		
		gui_Screen_Tactics_Background.enabled = true; // crowd background wall
		// With its default arguments, cameraStore saves the current camera setting into
		// MainCamera_prev and sets setting_Camera to 0. A later cameraStore(false) puts the saved
		// setting back.
		cameraStore(true);
		
		// attempted fix for iPhone X, needs to be more zoomed out
		if (Game_GlobalFunc.is_iPhoneX())
		{
			Soccer.Object_GUI_World_Camera.orthographicSize = Soccer.Object_Soccer_Camera_OrthoSize_iPhoneX;
		}
		else
		{
			Soccer.Object_GUI_World_Camera.orthographicSize = Soccer.Object_Soccer_Camera_OrthoSize;
		}
	}
	
	/// <summary>
	/// Resets each non-null formation button to DEFAULT. Buttons that are DISABLED, LOCKED or
	/// HIDDEN keep their state, so clearing a selection never re-enables or reveals them.
	/// </summary>
	public static void clear_Formation_Buttons()
	{
		if (gui_Formation_Buttons.Length > 0)
		{
			for (int i = 0; i < gui_Formation_Buttons.Length; i++)
			{
				GUIButton_Script BUTTON = gui_Formation_Buttons[i];
				if (BUTTON != null)
				{
					if (BUTTON.state != g_ButtonState.DISABLED && BUTTON.state != g_ButtonState.LOCKED && BUTTON.state != g_ButtonState.HIDDEN)
					{
						BUTTON.state = g_ButtonState.DEFAULT;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// calculateWeeklyProfit must run before the lerps, because they read the weekly totals from
	/// Soccer.saveData as their targets. The final row targets the cash from Cash_Get.
	/// </summary>
	public static void screen_Club()
	{
		Game_GlobalFunc.GameState(g_GameState.CLUB);
		clearScreens(false);
		
		gui_Background.gameObject.SetActive(true);
		gui_Screen_Club.gameObject.SetActive(true);
		
		Transfers.calculateWeeklyProfit();
		
		// Each value counts from what it currently shows to its new total, and the end times are
		// staggered by 0.25 s. For example, Costs finishes at fixedTime + 1.0 and Total at
		// fixedTime + 2.75, so the figures settle one after another, top to bottom.
		Game_GlobalFunc.lerpInit(ref CostsValue_lerp, CostsValue_lerp.current, Soccer.saveData.weekly_Costs, Time.fixedTime, Time.fixedTime + 1.0f);
		Game_GlobalFunc.lerpInit(ref FeesOutValue_lerp, FeesOutValue_lerp.current, Soccer.saveData.weekly_FeesOut, Time.fixedTime, Time.fixedTime + 1.25f);
		Game_GlobalFunc.lerpInit(ref IncomeValue_lerp, IncomeValue_lerp.current, Soccer.saveData.weekly_Income, Time.fixedTime, Time.fixedTime + 1.50f);
		Game_GlobalFunc.lerpInit(ref MatchBonusValue_lerp, MatchBonusValue_lerp.current, Soccer.saveData.weekly_MatchBonus, Time.fixedTime, Time.fixedTime + 1.75f);
		Game_GlobalFunc.lerpInit(ref AdBonusValue_lerp, AdBonusValue_lerp.current, Soccer.saveData.weekly_AdBonus, Time.fixedTime, Time.fixedTime + 2.00f);
		Game_GlobalFunc.lerpInit(ref FeesInValue_lerp, FeesInValue_lerp.current, Soccer.saveData.weekly_FeesIn, Time.fixedTime, Time.fixedTime + 2.25f);
		Game_GlobalFunc.lerpInit(ref Profit_Value_lerp, Profit_Value_lerp.current, Soccer.saveData.weekly_Profit, Time.fixedTime, Time.fixedTime + 2.50f);
		Game_GlobalFunc.lerpInit(ref Total_Value_lerp, Total_Value_lerp.current, Game_GlobalFunc.Cash_Get(), Time.fixedTime, Time.fixedTime + 2.75f);
		
		// This compares the profit lerp's current value, read after lerpInit, with the new weekly
		// profit. The rows move only when these differ. The second Move argument steps by 0.25
		// from 0.00 to 1.75, in the same order as the lerps.
		if (Profit_Value_lerp.current != Soccer.saveData.weekly_Profit)
		{
			gui_Screen_Club_Costs_Move.Move(true, 0.00f, 0.50f);
			gui_Screen_Club_FeesOut_Move.Move(true, 0.25f, 0.50f);
			gui_Screen_Club_Income_Move.Move(true, 0.50f, 0.50f);
			gui_Screen_Club_MatchBonus_Move.Move(true, 0.75f, 0.50f);
			gui_Screen_Club_AdBonus_Move.Move(true, 1.00f, 0.50f);
			gui_Screen_Club_FeesIn_Move.Move(true, 1.25f, 0.50f);
			gui_Screen_Club_Profit_Move.Move(true, 1.50f, 0.50f);
			gui_Screen_Club_Total_Move.Move(true, 1.75f, 0.50f);
		}
	}
	
	/// <summary>
	/// Hides every pooled history row first, then fills and shows one row for each entry, starting
	/// at the head of Soccer.historyList. Pooled rows beyond the number shown stay hidden, so a
	/// shorter list leaves no stale rows on screen.
	/// </summary>
	public static void screen_History()
	{
		Game_GlobalFunc.GameState(g_GameState.HISTORY);
		clearScreens(false);
		
		gui_Background.gameObject.SetActive(true);
		gui_Screen_History.gameObject.SetActive(true);
		Game_GlobalFunc.SetActive(gui_Screen_History_scrollBar.gameObject, true);
		
		if (gui_Screen_HistoryRow.Count > 0)
		{
			for (int i = 0; i < gui_Screen_HistoryRow.Count; i++)
			{
				Game_GlobalFunc.SetActive(gui_Screen_HistoryRow[i].row.gameObject, false);
			}
		}
		
		if (Soccer.historyList.Count > 0)
		{
			Row_History_Script rowH;
			History hsTable;
			float yPos;
			int hsCount = 0;
			
			// At most 25 entries are shown. A list of 40 shows only its first 25 items.
			if (Soccer.historyList.Count > 25)
			{
				hsCount = 25;
			}
			else
			{
				hsCount = Soccer.historyList.Count;
			}
			
			for (int i = 0; i < hsCount; i++)
			{
				hsTable = Soccer.historyList[i];
				// Rows are spaced 42 units apart, starting at -250. Row 0 sits at -250, row 1 at
				// -292, and row 24 at -1258.
				yPos = -250 + (-42 * i);
				
				// The pool grows only when the index passes its size. New rows are added to
				// gui_Screen_HistoryRow, so later calls reuse them instead of instantiating again.
				if (gui_Screen_HistoryRow.Count == 0 || i >= gui_Screen_HistoryRow.Count)
				{
					rowH = Object.Instantiate(gui_Screen_History_RowPrefab);
					gui_Screen_HistoryRow.Add(rowH);
				}
				else
				{
					rowH = gui_Screen_HistoryRow[i];
				}
				
				rowH.gameObject.name = "Row " + (i + 1);
				// New rows are parented to the prefab's own parent. Passing false keeps their
				// local layout, so the anchoredPosition set next is relative to that container.
				rowH.gameObject.transform.SetParent(gui_Screen_History_RowPrefab.transform.parent, false);
				rowH.row.rectTransform.anchoredPosition = new Vector2(0, yPos);
				
				rowH.column_01.text = hsTable.year.ToString();
				rowH.column_02.text = hsTable.position.ToString();
				rowH.column_03.text = League.getLeagueName(hsTable.country, hsTable.league);
				rowH.column_04.text = hsTable.played.ToString();
				rowH.column_05.text = hsTable.won.ToString();
				rowH.column_06.text = hsTable.drawn.ToString();
				rowH.column_07.text = hsTable.lost.ToString();
				rowH.column_08.text = hsTable.goalsScored.ToString();
				rowH.column_09.text = hsTable.goalsConceded.ToString();
				rowH.column_10.text = hsTable.goalDifference.ToString();
				rowH.column_11.text = hsTable.points.ToString();
				
				// Rows with a move script slide to the same y, each delayed by 0.05 s per index,
				// so row 10 starts 0.5 s after row 0.
				if (rowH.moveScript.isRow)
				{
					rowH.moveScript.pos01_end = new Vector3(0, yPos, 0);
					rowH.moveScript.Move(true, 0.05f * i);
				}
				
				Game_GlobalFunc.SetActive(rowH.row.gameObject, true);
			}
		}
	}
	
	/// <summary>
	/// Uses the same reset rule as the formation buttons, for both the training type buttons and
	/// the debug buttons. DISABLED, LOCKED and HIDDEN states are kept.
	/// </summary>
	public static void clear_Practice_Buttons()
	{
		// training types
		if (gui_Practice_Type_Buttons.Length > 0)
		{
			for (int i = 0; i < gui_Practice_Type_Buttons.Length; i++)
			{
				GUIButton_Script BUTTON = gui_Practice_Type_Buttons[i];
				if (BUTTON != null)
				{
					if (BUTTON.state != g_ButtonState.DISABLED && BUTTON.state != g_ButtonState.LOCKED && BUTTON.state != g_ButtonState.HIDDEN)
					{
						BUTTON.state = g_ButtonState.DEFAULT;
					}
				}
			}
		}
		
		// debug stuff
		if (gui_Practice_Debug_Buttons.Length > 0)
		{
			for (int i = 0; i < gui_Practice_Debug_Buttons.Length; i++)
			{
				GUIButton_Script BUTTON = gui_Practice_Debug_Buttons[i];
				if (BUTTON != null)
				{
					if (BUTTON.state != g_ButtonState.DISABLED && BUTTON.state != g_ButtonState.LOCKED && BUTTON.state != g_ButtonState.HIDDEN)
					{
						BUTTON.state = g_ButtonState.DEFAULT;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the practice type panel with Move(false, …). The debug panel is moved the same way,
	/// but only when Game_GlobalVar.debug is on. The practice start is then requested by posting
	/// PRACTICE_INIT through the notifications manager, not by a direct call.
	/// </summary>
	public static void Apply_Practice()
	{
		// hide buttons
		gui_Screen_Practice_Type_Move.Move(false, 0.00f, 0.50f);
		
		// debug stuff
		if (Game_GlobalVar.debug)
		{
			gui_Screen_Practice_Debug_Move.Move(false, 0.00f, 0.50f);
		}
		
		// call practice
		Game_NotificationsManager.Notifications.PostNotification(Football.Game_State.PRACTICE_INIT, 0);
	}
	
	/// <summary>
	/// Unlike most screens, this one does not call clearScreens. It only switches the state and
	/// turns on the options panel and its scrollbar.
	/// </summary>
	public static void screen_Settings_Options()
	{
		Game_GlobalFunc.GameState(g_GameState.OPTIONS);
		gui_Screen_Settings_Options.gameObject.SetActive(true);
		gui_Screen_Settings_Options_scrollBar.gameObject.SetActive(true);
	}
	
	public void screen_Settings_Options_scrollBar_Listener(float value)
	{
	}
	
	/// <summary>
	/// The scrollbar is reset to 1.0, and every shop button is set to DEFAULT, before any rule
	/// below disables buttons. This order means a button disabled on an earlier visit is
	/// re-evaluated each time the shop opens.
	/// </summary>
	public static void screen_Shop()
	{
		Game_GlobalFunc.GameState(g_GameState.SHOP);
		clearScreens(false);
		
		gui_Background.gameObject.SetActive(true);
		gui_Screen_Shop.gameObject.SetActive(true);
		
		gui_Screen_Shop_scrollBar.value = 1.0f;
		GUIButton_Script.setStateAllButtons(gui_Shop_Buttons, g_ButtonState.DEFAULT);
		
		// Display prices
		// Team Coins
		gui_Screen_Shop_Text_Price_CashMillionTen.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.CASH_10_MILLION);
		gui_Screen_Shop_Text_Price_CashMillionHundred.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.CASH_100_MILLION);
		
		// Remove Ads
		gui_Screen_Shop_Text_Price_RemoveAds.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.REMOVE_ADS);
		
		// Purchaseable Leagues
		gui_Screen_Shop_Text_Price_PurchaseEngland.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_ENGLAND);
		gui_Screen_Shop_Text_Price_PurchaseSpain.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_SPAIN);
		gui_Screen_Shop_Text_Price_PurchaseGermany.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_GERMANY);
		gui_Screen_Shop_Text_Price_PurchaseItaly.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_ITALY);
		gui_Screen_Shop_Text_Price_PurchaseFrance.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_FRANCE);
		gui_Screen_Shop_Text_Price_PurchaseUSA.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_USA);
		gui_Screen_Shop_Text_Price_PurchaseChina.text = Soccer.soccer.IAPUnity.GetPrice(s_IAP.LEAGUES_CHINA);
		
		// Maybe disable buttons if they're not valid here
		if (gui_Screen_Shop_Text_Price_CashMillionTen.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_CashMillionTen.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			// The cash buttons are disabled here when their price text matches either unavailable
			// string. Their font alpha is set only further down, after the choose-team states may
			// also disable them.
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "CashMillionTen", g_ButtonState.DISABLED);
		}
		
		if (gui_Screen_Shop_Text_Price_CashMillionHundred.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_CashMillionHundred.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "CashMillionHundred", g_ButtonState.DISABLED);
		}
		
		// Remove Ads is disabled when setting_Remove_Ads is true or its price is unavailable. Its
		// price font is then dimmed to GUI_DisabledAlpha, and otherwise it is restored to full
		// alpha.
		if (Soccer.saveSettings.setting_Remove_Ads || gui_Screen_Shop_Text_Price_RemoveAds.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_RemoveAds.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "RemoveAds", g_ButtonState.DISABLED);
			gui_Screen_Shop_Text_Price_RemoveAds_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_RemoveAds_Font.forceAlpha = 1.0f;
		}
		
		// Each league button is disabled when its setting value is 1 or lower, or when its price
		// is unavailable. For example, setting_League_English at 1 disables England, while 2
		// leaves it enabled if a price was returned. The price font alpha follows the same choice.
		if (Soccer.saveSettings.setting_League_English <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseEngland.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseEngland.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "England", g_ButtonState.DISABLED);
			gui_Screen_Shop_Text_Price_PurchaseEngland_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseEngland_Font.forceAlpha = 1.0f;
		}
		
		if (Soccer.saveSettings.setting_League_Spain <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseSpain.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseSpain.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "Spain", g_ButtonState.DISABLED);
			gui_Screen_Shop_Text_Price_PurchaseSpain_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseSpain_Font.forceAlpha = 1.0f;
		}
		
		if (Soccer.saveSettings.setting_League_Germany <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseGermany.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseGermany.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "Germany", g_ButtonState.DISABLED);
			gui_Screen_Shop_Text_Price_PurchaseGermany_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseGermany_Font.forceAlpha = 1.0f;
		}
		
		if (Soccer.saveSettings.setting_League_Italy <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseItaly.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseItaly.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "Italy", g_ButtonState.DISABLED);
			gui_Screen_Shop_Text_Price_PurchaseItaly_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseItaly_Font.forceAlpha = 1.0f;
		}
		
		if (Soccer.saveSettings.setting_League_France <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseFrance.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseFrance.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "France", g_ButtonState.DISABLED);
			gui_Screen_Shop_Text_Price_PurchaseFrance_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseFrance_Font.forceAlpha = 1.0f;
		}
		
		if (Soccer.saveSettings.setting_League_USA <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseUSA.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseUSA.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			// Unlike the other leagues, USA and China check for HIDDEN first, so a hidden button
			// keeps that state instead of being set to DISABLED.
			if (GUIButton_Script.findButtonState(gui_Shop_Buttons, "USA") != g_ButtonState.HIDDEN)
			{
				GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "USA", g_ButtonState.DISABLED);
			}
			
			gui_Screen_Shop_Text_Price_PurchaseUSA_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseUSA_Font.forceAlpha = 1.0f;
		}
		
		if (Soccer.saveSettings.setting_League_China <= 1
			|| gui_Screen_Shop_Text_Price_PurchaseChina.text == Strings.getString("S_IAP_ProductUnavailable")
			|| gui_Screen_Shop_Text_Price_PurchaseChina.text == Strings.getString("S_IAP_PurchasingUnavailable"))
		{
			if (GUIButton_Script.findButtonState(gui_Shop_Buttons, "China") != g_ButtonState.HIDDEN)
			{
				GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "China", g_ButtonState.DISABLED);
			}
			
			gui_Screen_Shop_Text_Price_PurchaseChina_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_PurchaseChina_Font.forceAlpha = 1.0f;
		}
		
		// When the USA or China button is hidden, its price text is turned off too, so no price
		// shows without its button.
		if (GUIButton_Script.findButtonState(gui_Shop_Buttons, "USA") == g_ButtonState.HIDDEN)
		{
			if (gui_Screen_Shop_Text_Price_PurchaseUSA.enabled == true)
			{
				gui_Screen_Shop_Text_Price_PurchaseUSA.enabled = false;
			}
		}
		
		if (GUIButton_Script.findButtonState(gui_Shop_Buttons, "China") == g_ButtonState.HIDDEN)
		{
			if (gui_Screen_Shop_Text_Price_PurchaseChina.enabled == true)
			{
				gui_Screen_Shop_Text_Price_PurchaseChina.enabled = false;
			}
		}
		
		// While a country, league or team is still being chosen, the back button is shown and both
		// cash purchases are disabled, whatever prices were returned.
		if (Soccer.State == Football.Game_State.CHOOSE_COUNTRY || Soccer.State == Football.Game_State.CHOOSE_LEAGUE || Soccer.State == Football.Game_State.CHOOSE_TEAM)
		{
			gui_Screen_ChooseTeamShop_Back.gameObject.SetActive(true);
			
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "CashMillionTen", g_ButtonState.DISABLED);
			GUIButton_Script.findButtonSetState(gui_Shop_Buttons, "CashMillionHundred", g_ButtonState.DISABLED);
		}
		else
		{
			gui_Screen_ChooseTeamShop_Back.gameObject.SetActive(false);
		}
		
		// Cash font alpha is decided last, after every rule that can disable these buttons.
		// findButton's result is used directly, so buttons named CashMillionTen and
		// CashMillionHundred must be in gui_Shop_Buttons.
		if (GUIButton_Script.findButton(gui_Shop_Buttons, "CashMillionTen").state == g_ButtonState.DISABLED)
		{
			gui_Screen_Shop_Text_Price_CashMillionTen_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_CashMillionTen_Font.forceAlpha = 1.0f;
		}
		
		if (GUIButton_Script.findButton(gui_Shop_Buttons, "CashMillionHundred").state == g_ButtonState.DISABLED)
		{
			gui_Screen_Shop_Text_Price_CashMillionHundred_Font.forceAlpha = Game.game.gameSettings.GUI_DisabledAlpha;
		}
		else
		{
			gui_Screen_Shop_Text_Price_CashMillionHundred_Font.forceAlpha = 1.0f;
		}
	}
	
	/// <summary>
	/// The credits text is the version number followed by the credits file text, with five leading
	/// newlines. The camera is switched to a random setting from 7 to 11.
	/// </summary>
	public static void screen_Credits()
	{
		Game_GlobalFunc.GameState(g_GameState.CREDITS);
		gui_Screen_Credits.gameObject.SetActive(true);
		
		gui_Screen_Credits_Text.text = "\n\n\n\n\nver: " + Soccer.saveData.versionNumber + "\n" + Soccer.soccer.creditsFile.text;
		
		cameraStore(true, 0, 7, 11);
	}
	
	/// <summary>
	/// With store true, the current setting_Camera is saved into MainCamera_prev and a new one is
	/// applied. With store false, the saved setting is restored. In both paths
	/// GUI_OnSlider.SetCamera(true) runs only after setting_Camera has actually been changed.
	/// </summary>
	public static void cameraStore(bool store = false, int newCamera = 0, int newCamera_random_low = 0, int newCamera_random_high = 0)
	{
		if (store)
		{
			Soccer.MainCamera_prev = Soccer.saveSettings.setting_Camera;
			
			// Random selection is used only when low or high is above zero. Otherwise newCamera is
			// applied as given.
			if (newCamera_random_low <= 0 && newCamera_random_high <= 0)
			{
				Soccer.saveSettings.setting_Camera = newCamera;
			}
			else
			{
				// Unity's integer Random.Range excludes its upper bound, so the +1 makes high
				// inclusive. The arguments 7 and 11 yield one of 7, 8, 9, 10 or 11.
				Soccer.saveSettings.setting_Camera = Random.Range (newCamera_random_low, newCamera_random_high + 1);
			}
			
			GUI_OnSlider.SetCamera(true);
		}
		else
		{
			// A value of -1 marks that nothing is stored. When the saved camera already equals the
			// current one, nothing changes and MainCamera_prev is not reset to -1.
			if (Soccer.MainCamera_prev != -1 && Soccer.MainCamera_prev != Soccer.saveSettings.setting_Camera)
			{
				Soccer.saveSettings.setting_Camera = Soccer.MainCamera_prev;
				
				Soccer.MainCamera_prev = -1;
				
				GUI_OnSlider.SetCamera(true);
			}
		}
	}
}
