/*
 * Keeps a mesh material's color in line with a chosen source: a global palette color, the current
 * match's home team colors, or the inspector color. Update takes the first use_ flag that is set,
 * in a fixed order, and can restore the starting alpha. It writes to the material only when the
 * color differs from the last one applied. resetOverrideColor clears the palette flags and either
 * asks the next Update to restore the starting color or sets a given color at once.
 */
using UnityEngine;

public class GUIColorMaterial : MonoBehaviour {

	private MeshRenderer meshRenderer;

	public Color32 color;
	
	private Color32 color_target;
	private Color32 color_init;
	private bool resetOverride = false;

	public bool use_OriginalAlpha = true;
	private byte originalAlpha;
	
	public bool use_ColorPrimary = false;
	public bool use_ColorSecondary = false;
	public bool use_ColorTertiary = false;
	public bool use_ColorQuaternary = false;
	public bool use_ColorQuinary = false;

	public bool use_HomeTeam_Color = false;
	public bool use_HomeTeam_Color_A02 = false;

	void Start () {
		meshRenderer = GetComponent<MeshRenderer>();
		color_init = color;
		meshRenderer.material.color = color;
		originalAlpha = color.a;
	}

	void Update () {
	
		// This is a one-shot request from resetOverrideColor. It is cleared before use, so the
		// starting color is restored only once.
		if(resetOverride == true) {
			resetOverride = false;
			color = color_init;
		}
	
		if(use_ColorPrimary == true) {
			if(color != Game_GlobalVar.ColorPrimary) {
				color = Game_GlobalVar.ColorPrimary;
			}
		}else if(use_ColorSecondary == true) {
			if(color != Game_GlobalVar.ColorSecondary) {
				color = Game_GlobalVar.ColorSecondary;
			}
		}else if(use_ColorTertiary == true) {
			if(color != Game_GlobalVar.ColorTertiary) {
				color = Game_GlobalVar.ColorTertiary;
			}
		}else if(use_ColorQuaternary == true) {
			if(color != Game_GlobalVar.ColorQuaternary) {
				color = Game_GlobalVar.ColorQuaternary;
			}
		}else if(use_ColorQuinary == true) {
			if(color != Game_GlobalVar.ColorQuinary) {
				color = Game_GlobalVar.ColorQuinary;
			}
		}else if (use_HomeTeam_Color == true) {
			// With no current match, the home team options fall back to the starting color.
			if (Soccer.matchCurrent != null) {
				if (color != Soccer.matchCurrent.homeTeam.color_A01) {
					color = Soccer.matchCurrent.homeTeam.color_A01;
				}
			} else {
				color = color_init;
			}
		}else if (use_HomeTeam_Color_A02 == true) {
			if (Soccer.matchCurrent != null) {
				if (color != Soccer.matchCurrent.homeTeam.color_A02) {
					color = Soccer.matchCurrent.homeTeam.color_A02;
				}
			} else {
				color = color_init;
			}
		}
		
		if(use_OriginalAlpha == true && color.a != originalAlpha) {
			color.a = originalAlpha;
		}
		
		// color_target holds the last color written to the material, so the material is touched
		// only when the chosen color changes.
		if(Game_GlobalFunc.ColorsAreSame(color, color_target, true) == false) {
			updateColor();
		}
		
	}
	
	private void updateColor() {
		meshRenderer.material.color = color;
		
		color_target = color;
	}
	
	/// <summary>
	/// The home team flags are left as they are, so if one is set it takes over again on the next
	/// Update.
	/// </summary>
	public void resetOverrideColor(Color? c = null) {	// Nullable parameter
		use_ColorPrimary = false;
		use_ColorSecondary = false;
		use_ColorTertiary = false;
		use_ColorQuaternary = false;
		use_ColorQuinary = false;
		
		if(c == null) {
			resetOverride = true;
		}else {
			resetOverride = false;
			color = (Color)c;
		}
	}
}
