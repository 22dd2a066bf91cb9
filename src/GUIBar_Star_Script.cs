/*
 * Draws a star bar for percent in 0..1. When GoldSilverBronze is on, the range is split into
 * bronze, silver and gold thirds, and each third fills the bar from empty again. Update matches
 * the GameObject's active state to visible and works out the fill within the tier and its color.
 * Only when percent has changed does it resize the bar and the star strip and recolor the five
 * named star images with starAlpha.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class GUIBar_Star_Script : MonoBehaviour {
	
	public Image barStar;
	public Image bar;
	private Image stars;
	public Text text_Value;
	
	public bool visible = true;
	public bool GoldSilverBronze = true;
	public float percent = 1.0f;
	private float percent_prev;
	public Color starColor = Game_GlobalVar.ColorGold;
	public float starAlpha = 1.0f;
	private Image[] starsComponents = new Image[5];
	
	private Vector2 size_orig;
	public int scroll_offset_y;
	
	void Start () {
		barStar = GetComponent<Image>();
		bar = barStar.transform.Find("Bar").GetComponent<Image>();
		stars = bar.transform.Find("Stars").GetComponent<Image>();
		text_Value = stars.transform.Find("Text_Value").GetComponent<Text>();
		
		starsComponents[0] = stars.transform.Find("Star_01").GetComponent<Image>();
		starsComponents[1] = stars.transform.Find("Star_02").GetComponent<Image>();
		starsComponents[2] = stars.transform.Find("Star_03").GetComponent<Image>();
		starsComponents[3] = stars.transform.Find("Star_04").GetComponent<Image>();
		starsComponents[4] = stars.transform.Find("Star_05").GetComponent<Image>();
		if (starsComponents.Length > 0) {
			for (int i=0; i < starsComponents.Length; i++) {
				if (starsComponents[i] != null) {
					starColor.a = starAlpha;
					starsComponents[i].color = starColor;
				}	
			}
		}
	}

	void Update () {
		// size_orig is read on the first Update where it is still zero. All later resizing is
		// relative to that width.
		if (size_orig == Vector2.zero) {
			size_orig = new Vector2(barStar.rectTransform.rect.width, barStar.rectTransform.rect.height);
		}

		if (barStar.IsActive() != visible) {
			setVisible(visible);
		}

		percent = Mathf.Clamp(percent, 0.0f, 1.0f);
		float c = percent * 1.0f;
		if (GoldSilverBronze) {
			float third = 1.0f / 3.0f;
			// For example, percent 0.5 falls in the middle third, so the color is silver and c =
			// (0.5 - 0.333) / 0.333 = 0.5. A percent of 1.0 gives gold with c = 1.
			if (c <= third) {
				starColor = Game_GlobalVar.ColorBronze;
				c = c / (third);
			} else if (c <= third * 2) {
				starColor = Game_GlobalVar.ColorSilver;
				c = (c - third) / (third);
			} else {
				starColor = Game_GlobalVar.ColorGold;
				c = (c - third * 2) / (third);
			}
		} else {
			starColor = Game_GlobalVar.ColorGold;
		}

		if (c < 0.1f) {
			c = 0.1f;	// "0" does not generate nice result
		}
		// Sizes and colors are applied only when percent changes, so a new starColor or starAlpha
		// shows only once percent also moves. percent_prev starts at 0, so an initial percent of 0
		// skips this block.
		if (percent_prev != percent) {
			percent_prev = percent;
			
			// The bar's negative sizeDelta shrinks it by the unfilled share of the original width.
			// The nested Stars image gets the same amount as a positive delta. With width 200 and
			// c 0.5, the bar is 100 narrower.
			bar.rectTransform.sizeDelta = new Vector2(-(size_orig.x * (1.0f - c)), 0.0f);
			stars.rectTransform.sizeDelta = new Vector2(size_orig.x * (1.0f - c), 0.0f);

			if (Game_GlobalVar.debug) {
				text_Value.text = "";
			} else {
				text_Value.text = "";
			}
			
			if (starsComponents.Length > 0) {
				for (int i=0; i < starsComponents.Length; i++) {
					if (starsComponents[i] != null) {
						starColor.a = starAlpha;
						starsComponents[i].color = starColor;
					}	
				}
			}
		}
	}
	
	public void setVisible(bool visible) {
		if(visible == true)
		{
			barStar.gameObject.SetActive(true);
		}else
		{
			barStar.gameObject.SetActive(false);
		}
	}
}
