/*
 * Sets a menu button's look and interactivity from its state field on every frame. Start finds the
 * named child images and text, the color scheme and the CanvasGroup, and localizes the label from
 * text_string. Update handles debug-only visibility, the one-frame UNHIDE state, icon and text
 * toggles, language changes and the look for each state. Static helpers find buttons in an array
 * by identifier and set their states. setScale writes one icon scale to a fixed set of buttons
 * held by GUI_Manager.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class GUIButton_Script : MonoBehaviour {
	
	private Image image;
	private Button button;
	
	private Image border;
	
	private RawImage icon_texture;
	private Image icon_sprite;
	private Image icon_off;
	private Image icon_locked;
	private Image icon_locked_bkg;
	
	[HideInInspector]
	public GUIColorScheme colorScheme;
	
	[HideInInspector]
	public Text text;
	[HideInInspector]
	public GUIFont_Script fontScript;

	private Color tempColor;
	private float currentAlpha;
	
	private CanvasGroup buttonAlpha;
	
	public string identifier;
	/// <summary>
	/// Other code sets state, and the next Update renders it.
	/// </summary>
	public g_ButtonState state;
	
	public string text_string;

	/// <summary>
	/// Holds the last language seen. A mismatch in Update fetches the label again through
	/// Strings.getString.
	/// </summary>
	private g_Localization language_prev;

	public bool debugOnly;
	public bool showIcon = true;
	public float iconScale = 1.0f;
	public bool showText = true;
	
	void Start () {
		image = GetComponent<Image>();

		button = GetComponent<Button>();
		border = image.transform.Find("Image_Border").GetComponent<Image>();

		// Unlike the other icons, which are found by child name, this takes the first RawImage on
		// this object or its children.
		icon_texture = GetComponentInChildren<RawImage>();		
		icon_sprite = image.transform.Find("Image_Icon").GetComponent<Image>();
		icon_off = image.transform.Find("Image_Icon_Off").GetComponent<Image>();
		icon_off.color = Game_GlobalVar.ColorNo;

		icon_locked = image.transform.Find("Image_Locked").GetComponent<Image>();
		icon_locked_bkg = image.transform.Find("Image_Locked_Bkg").GetComponent<Image>();
		
		colorScheme = GetComponent<GUIColorScheme>();
		
		text = transform.Find("Text").GetComponent<Text>();
		fontScript = text.GetComponent<GUIFont_Script>();
		
		// A null or empty text_string leaves the label text as it was.
		if(text_string != null && text_string != string.Empty)
		{
			text.text = Strings.getString(text_string);
		}
		
		language_prev = Soccer.saveSettings.setting_Language;
		
		currentAlpha = 1.0f;
		buttonAlpha = GetComponent<CanvasGroup>();
	}
	
	void Update () {
		// Debug-only buttons are hidden and made non-interactive while the global debug flag is
		// off, and are shown again when it turns on. The isActiveAndEnabled checks limit each
		// switch to the frame it is needed.
		if(debugOnly == true) {
			if(Game_GlobalVar.debug == false && image.isActiveAndEnabled == true) {
				button.interactable = false;
				ShowButton(false);
			}else if(Game_GlobalVar.debug == true && image.isActiveAndEnabled == false) {
				ShowButton(true);
			}
		}
		
		if(button == null) {
			button = GetComponent<Button>();
		}else if(button.interactable == false && debugOnly == true && Game_GlobalVar.debug == true) {
			button.interactable = true;
			ShowButton(true);
		}
		
		// Special state to unhide a button this frame and set back to normal state in next frame
		if (state == g_ButtonState.UNHIDE) {
			button.interactable = true;
			ShowButton(true);
			state = g_ButtonState.DEFAULT;
		}
		
		// Everything below runs only while the button image is active and enabled, so a hidden
		// button keeps its last look until it is shown again.
		if(image.isActiveAndEnabled == true) {
			// Check if Icon setting has changed (not used so often), or if Icon was turned off in debug mode. If a button should have icon, but has not, just make "showIcon = true" to update its icon_enabled_soll state automatically
			if(icon_texture != null && icon_texture.enabled != showIcon) {
				icon_texture.enabled = showIcon;
			}
			if(icon_sprite != null && icon_sprite.enabled != showIcon) {
				icon_sprite.enabled = showIcon;
			}
			// The border is switched off every frame and only turned back on in the
			// HIGHLIGHTED_BORDER branch within the same frame, so leaving that state clears it.
			if(border != null && border.enabled == true) {
				border.enabled = false;
			}
			if(icon_off != null && state != g_ButtonState.OFF && icon_off.enabled == true) {
				icon_off.enabled = false;
			}else if(state == g_ButtonState.OFF && icon_off.enabled == false) {
				icon_off.enabled = true;
			}
			// The lock icons are reset the same way. LOCKED turns both back on below, and DISABLED
			// turns on only the background.
			if(icon_locked != null && icon_locked.enabled == true) {
				icon_locked.enabled = false;
				icon_locked_bkg.enabled = false;
			}
			
			// Set scale of icon
			if(showIcon == true) {
				if(icon_sprite.rectTransform.localScale.x != iconScale) {
					Vector3 v = new Vector3(iconScale, iconScale, 1.0f);
					icon_sprite.rectTransform.localScale = v;
				}
			}
			
			// Check if Text setting has changed
			if (showText == false && text.IsActive()) {
				text.enabled = false;
				text.gameObject.SetActive(false);
			} else if (showText == true && !text.IsActive()) {
				text.gameObject.SetActive(true);
				text.enabled = true;
			}
			// This only runs while the text is enabled. A language change made while the text is
			// hidden is picked up once it shows, because language_prev is not updated until then.
			if(text.enabled == true && language_prev != Soccer.saveSettings.setting_Language) {
				language_prev = Soccer.saveSettings.setting_Language;
				if(text_string != null && text_string != string.Empty)
				{
					text.text = Strings.getString(text_string);
				}
			}
			
			if(state == g_ButtonState.HIGHLIGHTED) {
				if(colorScheme != null) {
					colorScheme.GUIButtonOverride = true;
				}
				if(image.color != Game_GlobalVar.ColorHighlight) {
					image.color = Game_GlobalVar.ColorHighlight;
				}
			}else if(state == g_ButtonState.HIGHLIGHTED_BORDER) {
				border.enabled = true;
				if(border.color != Game_GlobalVar.ColorHighlight) {
					border.color = Game_GlobalVar.ColorHighlight;
				}
			}else if(state == g_ButtonState.FLASHING) {
				if(colorScheme != null) {
					colorScheme.GUIButtonOverride = true;
				}
				// The same flash value is used as the blend factor toward the tertiary color and
				// as the image alpha.
				currentAlpha = Game_GlobalFunc.textFlash(1.0f, 3.0f);
				if(colorScheme != null) {	// Button was created with a color scheme, so instead of plain Highlight color, blend towards the tertiary color
					tempColor = Color.Lerp(Game_GlobalVar.ColorHighlight, Game_GlobalVar.ColorTertiary, currentAlpha);
				}else {	// Button was created with generic Highlight color, so continue use current color
					tempColor = image.color;
				}
				tempColor.a = currentAlpha;
				image.color = tempColor;
			}else if(state == g_ButtonState.DISABLED) {
				if(colorScheme != null) {
					colorScheme.GUIButtonOverride = false;
				}
				button.interactable = false;
				if(icon_locked_bkg.enabled == false) {
					icon_locked_bkg.enabled = true;
				}
				// Only the default branch restores the CanvasGroup alpha to 1. LOCKED, HIGHLIGHTED
				// and the other states keep whatever alpha was last set.
				if(buttonAlpha.alpha != Game.game.gameSettings.GUI_DisabledAlpha) {
					buttonAlpha.alpha = Game.game.gameSettings.GUI_DisabledAlpha;
				}
			}else if(state == g_ButtonState.LOCKED) {
				if(colorScheme != null) {
					colorScheme.GUIButtonOverride = false;
				}
				button.interactable = false;
				icon_locked.enabled = true;
				if(icon_locked_bkg.enabled == false) {
					icon_locked_bkg.enabled = true;
				}
			}else if(state == g_ButtonState.HIDDEN) {
				// ShowButton(false) disables the image, so from the next frame the
				// isActiveAndEnabled check above skips this block until something shows the button
				// again, such as the UNHIDE state.
				button.interactable = false;
				ShowButton(false);
			}else {
				button.interactable = true;
				if(colorScheme != null) {
					colorScheme.GUIButtonOverride = false;
				}
				if(buttonAlpha.alpha != 1.0f) {
					buttonAlpha.alpha = 1.0f;
				}
				if(icon_locked_bkg.enabled == true) {
					icon_locked_bkg.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// This switches only enable flags, not the GameObject. The lock background is only ever turned
	/// off here, and icon_off is cleared unless the state is OFF.
	/// </summary>
	public void ShowButton(bool active) {
		if(image != null) {
			image.enabled = active;
		}
		if(text != null) {
			text.enabled = active;
		}
		if(icon_texture != null) {
			icon_texture.enabled = active;
		}
		if(icon_sprite != null) {
			icon_sprite.enabled = active;
		}
		
		if(icon_locked_bkg != null && active == false) {
			icon_locked_bkg.enabled = active;
		}
		if(icon_off != null && state != g_ButtonState.OFF && icon_off.enabled == true) {
			icon_off.enabled = false;
		}
	}
	
	/// <summary>
	/// Buttons in the HIDDEN state are skipped, so a bulk state change does not reveal them.
	/// </summary>
	public static void setStateAllButtons(GUIButton_Script[] buttons, g_ButtonState state) {
		if(buttons.Length > 0) {
			foreach (GUIButton_Script button in buttons) {
				if(button.state != g_ButtonState.HIDDEN) {
					button.state = state;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first button whose identifier matches exactly, or null when none matches or the
	/// array is empty.
	/// </summary>
	public static GUIButton_Script findButton(GUIButton_Script[] buttons, string identifier) {
		if(buttons.Length > 0) {
			foreach (GUIButton_Script button in buttons) {
				if(button.identifier == identifier) {
					return button;
				}
			}
		}
		return null;
	}
	
	public static void findButtonSetState(GUIButton_Script[] buttons, string identifier, g_ButtonState state) {
		GUIButton_Script gbs = GUIButton_Script.findButton(buttons, identifier);
		if(gbs != null) {
			gbs.state = state;
		}
	}
	
	public static g_ButtonState findButtonState(GUIButton_Script[] buttons, string identifier) {
		GUIButton_Script gbs = GUIButton_Script.findButton(buttons, identifier);
		return gbs.state;
	}
	
	/// <summary>
	/// This only sets the field. Each button applies the scale in its own Update while showIcon is
	/// true.
	/// </summary>
	public static void setScale(float scale = 1.0f) {
		GUI_Manager.gui_Button_BarTop_Side.iconScale = scale;
		GUI_Manager.gui_Button_BarTop_Settings.iconScale = scale;
		GUI_Manager.gui_Button_Help.iconScale = scale;
		GUI_Manager.gui_Button_Shop.iconScale = scale;
		
		GUI_Manager.gui_Button_BarBottom_Match.iconScale = scale;
		GUI_Manager.gui_Button_BarBottom_Tactics.iconScale = scale;
		GUI_Manager.gui_Button_BarBottom_Squad.iconScale = scale;
		GUI_Manager.gui_Button_BarBottom_Club.iconScale = scale;
		GUI_Manager.gui_Button_BarBottom_Transfers.iconScale = scale;
	}
}
