/*
 * Draws a horizontal fill bar for currentValue between minValue and maxValue, using a small
 * generated texture as the fill sprite, and can keep the bar over a world object. Start builds the
 * sprite and sets up the two child images, found by name, as a horizontally filled foreground and
 * a background. Update then hides or shows both images around zero, clamps the value and sets the
 * fill fraction. If gameObjectAttach is set, it also moves the RectTransform to that object's
 * canvas position plus gameObjectAttachOffset.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIBar_Power_Script : MonoBehaviour {
	
	private Texture2D powerBar_texture;
	private Sprite powerBar_bar;
	
	private Image powerBar_Foreground;
	private Image powerBar_Background;

	public float minValue;
	public float maxValue = 100.0f;
	public float currentValue;

	private RectTransform rectTransform;
	public GameObject gameObjectAttach;
	public Vector2 gameObjectAttachOffset = Vector2.zero;
	private Vector2 position = Vector2.zero;
	
	public bool hide_when_Zero = true;

	void Start () {
		rectTransform = GetComponent<RectTransform>();

		// Point filtering and clamp wrapping keep the tiny texture's pixels from being blended
		// together when it is stretched across the bar.
		powerBar_texture = new Texture2D(4, 1);
		powerBar_texture.SetPixel(0, 1, Color.green);
		powerBar_texture.SetPixel(1, 1, Color.yellow);
		powerBar_texture.SetPixel(2, 1, Game_GlobalVar.ColorHighlight);
		powerBar_texture.SetPixel(3, 1, Color.red);
		powerBar_texture.filterMode = FilterMode.Point;
		powerBar_texture.wrapMode = TextureWrapMode.Clamp;
		powerBar_texture.Apply();
				
		powerBar_bar = Sprite.Create(powerBar_texture, new Rect(0, 0, powerBar_texture.width, powerBar_texture.height), new Vector2(0.5f, 0.5f), 100.0f);
		
		// Power Bar Foreground
		powerBar_Foreground = transform.Find("GUIBar_Power_Foreground").GetComponent<Image>();
		powerBar_Foreground.sprite = powerBar_bar;
		powerBar_Foreground.color = Game_GlobalFunc.Color(255, 255, 255, 192);
		powerBar_Foreground.type = Image.Type.Filled;
		powerBar_Foreground.fillMethod = Image.FillMethod.Horizontal;
		powerBar_Foreground.fillOrigin = 0;
		powerBar_Foreground.fillAmount = 0.0f;

		// Power Bar Background
		powerBar_Background = transform.Find("GUIBar_Power_Background").GetComponent<Image>();
		powerBar_Background.color = Game_GlobalFunc.Color(255, 255, 255, 192);
		
	}
	
	void Update () {
		// The enabled checks make each branch run only on the frame the value crosses zero, not on
		// every frame. With hide_when_Zero off, neither branch runs.
		if(hide_when_Zero && currentValue <= 0 && powerBar_Foreground.enabled == true) {
			powerBar_Foreground.fillAmount = 0;
			powerBar_Foreground.enabled = false;
			powerBar_Background.enabled = false;
		}else if(hide_when_Zero && currentValue > 0 && powerBar_Foreground.enabled == false) {
			powerBar_Foreground.enabled = true;
			powerBar_Background.enabled = true;
		}
		
		if(powerBar_Foreground.enabled == true) {
			currentValue = Mathf.Clamp(currentValue, minValue, maxValue);
			// The fill is currentValue / maxValue and does not account for minValue. With maxValue
			// 100 and currentValue 25, the bar is a quarter full.
			powerBar_Foreground.fillAmount = currentValue / maxValue;
		}

		if (gameObjectAttach != null) {
			position = Game_GlobalFunc.WorldToCanvas(GUI_Manager.GUI_Overlay, gameObjectAttach.transform.position, Camera.main);
			position += gameObjectAttachOffset;
			rectTransform.anchoredPosition = position;
		}
	}
}
