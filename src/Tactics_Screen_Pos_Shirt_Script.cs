/*
 * Drives one shirt marker on the tactics screen, standing for a single pitch slot given by length
 * and across. Start must run first: it caches the child renderers and text meshes by their child
 * names and registers the marker in GUI_Manager.gui_Tactics_Shirts. Once the game state is past
 * START, each Update looks up the tactic for the saved formation, finds the default slot matching
 * this marker, binds that slot's member and refreshes texts, colours and pattern scale. The update
 * flag records any change and drives when the text outline components are switched on. Visibility
 * changes go to GUI_Manager.barSetActive, and the selection circle shows only while the selected
 * object is named "Tactics_Circle".
 */
using UnityEngine;
using UnityEngine.UI;

using static Football;


public partial class Tactics_Screen_Pos_Shirt_Script : MonoBehaviour 
{
	//--------------------
	// Public Var
	//--------------------

	public Pitch_Length length;
	/// <summary>
	/// Together with length, this is compared against each entry of the tactic's default formation
	/// arrays to find this marker's slot.
	/// </summary>
	public Pitch_Across across;

	/// <summary>
	/// Index of the matching formation slot, written only during an update pass where the member
	/// has a team.
	/// </summary>
	[HideInInspector]	public int listNumber;

	/// <summary>
	/// Rebound from a positions list whenever a slot matches; it is not cleared when none matches,
	/// so the last bound member stays.
	/// </summary>
	public Member member;
	public Team team;

	/// <summary>
	/// visible is recomputed every frame, while visible_prev keeps the last value sent to
	/// barSetActive so the call happens only on a change.
	/// </summary>
	public bool visible;
	public bool visible_prev;

	//--------------------
	// Private Var
	//--------------------

	//--------------------
	// TYPE
	private GameObject Pos_Shirt;

	private SpriteRenderer Circle;
	private Renderer CircleRenderer;
	public SpriteRenderer shirt;
	private Shirt shirt_pattern;

	//--------------------
	private Vector2 shirt_Size;
	/// <summary>
	/// Texture pixel sizes of the base shirt and of the current pattern sprite, used to stretch the
	/// pattern over the shirt.
	/// </summary>
	private Vector2 shirt_pattern_Size;
	private Vector3 shirt_pattern_Scale_init;
	/// <summary>
	/// Last pattern sprite seen, so the rescale runs only when the sprite actually changes.
	/// </summary>
	private Sprite shirt_pattern_sprite_prev;

	//--------------------
	// TYPE
	private TextMesh Number;
	private TextMesh NameFirst;
	private TextMesh NameSurname;
	private TextMesh Pos;

	//--------------------
	// OUTLINE
	private TextMeshOutline NumberOutline;
	private TextMeshOutline NameFirstOutline;
	private TextMeshOutline NameSurnameOutline;
	private TextMeshOutline PosOutline;

	/// <summary>
	/// When false, Update keeps all four outline components disabled.
	/// </summary>
	public bool drawTextMeshOutline = true;

	/// <summary>
	/// Half-transparent white while the circle is selected, fully transparent otherwise.
	/// </summary>
	private Color CircleColor_01 = new Color(1, 1, 1, 0.5f);
	private Color CircleColor_02 = new Color(1, 1, 1, 0);

	//--------------------
	// Arrow
	//--------------------

	public SpriteRenderer Arrow;
	public Quaternion Arrow_Rot_init;

	//--------------------

	private Tactic tactic_Current;
	/// <summary>
	/// Compared to tactic_Current by reference, so switching formation marks the marker for update.
	/// </summary>
	private Tactic tactic_Prev;

	//--------------------

	private bool init;

	/// <summary>
	/// Dirty flag; it starts true so the first pass applies colours and outlines, and is cleared
	/// only where the outlines are switched back on.
	/// </summary>
	private bool update = true;

	// ----------------------------------------------------

	void Start()
	{
		//--------------------

		Pos_Shirt = this.gameObject;

		//--------------------

		Circle = this.transform.Find ("Tactics_Circle").GetComponent<SpriteRenderer> ();
		CircleRenderer = Circle.GetComponent<Renderer> ();

		shirt = this.transform.Find ("Tactics_Shirt").GetComponent<SpriteRenderer> ();
		// Pixel size of the base shirt texture, the reference for scaling the pattern.
		this.shirt_Size = new Vector2 (this.shirt.sprite.texture.width, this.shirt.sprite.texture.height);

		this.shirt_pattern = this.transform.Find ("Tactics_Shirt_Pattern").GetComponent<Shirt> ();
		// Original pattern scale, captured once so each rescale multiplies from it instead of
		// compounding earlier rescales.
		this.shirt_pattern_Scale_init = new Vector3 (this.shirt_pattern.transform.localScale.x,
			this.shirt_pattern.transform.localScale.y,
			this.shirt_pattern.transform.localScale.z);

		this.Number = this.transform.Find ("Tactics_Text_Number").GetComponent<TextMesh> ();
		this.NameFirst = this.transform.Find ("Tactics_Text_FirstName").GetComponent<TextMesh> ();
		this.NameSurname = this.transform.Find ("Tactics_Text_Surname").GetComponent<TextMesh> ();
		this.Pos = this.transform.Find ("Tactics_Text_Pos").GetComponent<TextMesh> ();

		this.NumberOutline = this.Number.GetComponent<TextMeshOutline> ();
		this.NameFirstOutline = this.NameFirst.GetComponent<TextMeshOutline> ();
		this.NameSurnameOutline = this.NameSurname.GetComponent<TextMeshOutline> ();
		this.PosOutline = this.Pos.GetComponent<TextMeshOutline> ();

		this.Arrow = this.transform.Find ("Tactics_Arrow").GetComponent<SpriteRenderer> ();
		this.Arrow_Rot_init = this.Arrow.transform.rotation;

		//--------------------

		this.visible = false;
		this.visible_prev = false;

		//--------------------

		GUI_Manager.gui_Tactics_Shirts.Add (this);
	}

	void Update()
	{
		//--------------------
		// PVP
		//--------------------

		if (Soccer.State == Game_State.START)
		{
			// While the state is START, the marker is kept hidden through the GUI manager.
			GUI_Manager.barSetActive (this.Pos_Shirt, false, true, this.name);
		}

		//--------------------

		if (Soccer.State > Game_State.START)
		{
			//--------------------

			visible = false;

			//--------------------

			if (Soccer.tactics.TryGetValue (Soccer.saveData.formation, out this.tactic_Current))
			{
				if (tactic_Prev == null || (tactic_Current != tactic_Prev))
				{
					this.tactic_Prev = this.tactic_Current;

					this.update = true;
				}
			}

			//--------------------

			// PATTERN
			if (this.shirt_pattern.sprite != null && this.shirt_pattern.sprite != this.shirt_pattern_sprite_prev)
			{
				this.shirt_pattern_sprite_prev = this.shirt_pattern.sprite;

				this.shirt_pattern_Size = new Vector2 (this.shirt_pattern.sprite.texture.width, this.shirt_pattern.sprite.texture.height);

				// Example: shirt 256x256, pattern 128x64 and an initial scale of (1,1,1) give
				// (2,4,1), so the pattern covers the shirt's pixel area.
				this.shirt_pattern.transform.localScale = new Vector3 (
					this.shirt_pattern_Scale_init.x * (shirt_Size.x / shirt_pattern_Size.x),
					this.shirt_pattern_Scale_init.y * (shirt_Size.y / shirt_pattern_Size.y),
					this.shirt_pattern_Scale_init.z
				);

				this.update = true;
			}

			//--------------------

			if (this.tactic_Current != null && this.tactic_Current.formation_length_default.Length > 0)
			{
				// The loop has no break, so if several default entries match this slot, the last
				// one decides the member and listNumber.
				for (int a = 0; a < this.tactic_Current.formation_length_default.Length; a++)
				{
					if (this.tactic_Current.formation_length_default [a] == this.length
						&& this.tactic_Current.formation_across_default [a] == this.across)
					{
						//--------------------

						this.visible = true;

						//--------------------

						if (Soccer.State == Game_State.IN_PROGRESS)
						{
							// During IN_PROGRESS the match-only list is read; both lists are
							// indexed with the same a as the formation arrays.
							this.member = Soccer.positionsList_MatchOnly [a].member;
						}
						else
						{
							this.member = Soccer.positionsList [a].member;
						}

						//--------------------

						if (this.member != null && !this.member.dummy)
						{
							// TEXT CHANGED
							//
							if (this.Number.text != this.member.squadNum.ToString ()
								|| this.NameFirst.text != this.member.getNameFirst ()
								|| this.NameSurname.text != this.member.getNameSurname ()
								|| this.Pos.text != this.member.position_primary.ToString ())
							{
								// Text goes through the outline components so their copies stay in
								// step with the main text meshes.
								this.NumberOutline.changeText (this.member.squadNum.ToString ());
								this.NameFirstOutline.changeText (this.member.getNameFirst ());
								this.NameSurnameOutline.changeText (this.member.getNameSurname ());
								this.PosOutline.changeText (this.member.position_primary.ToString ());

								this.update = true;
							}
						}

						//--------------------

						if (this.update)
						{
							if (this.member != null && this.member.team != null)
							{
								// Team looked up from the member's team value.
								this.team = Team.findTeam (this.member.team, false, string.Empty);

								this.listNumber = a;

								// Goalkeepers use the global GK colour and the default pattern
								// regardless of their team's kit.
								if (this.length == Pitch_Length.GK)
								{
									shirt.color = Game_GlobalVar.ColorGK;
									shirt_pattern.color = Game_GlobalVar.ColorDefault;
									shirt_pattern.shirt_type = s_Shirt.DEFAULT;
								}
								else
								{
									shirt.color = team.color_A01;
									shirt_pattern.color = team.color_A02;
									shirt_pattern.shirt_type = team.shirt;
								}
							}
						}
					}
				}
			}

			// Even a matched slot stays hidden without a member or without a team.
			if (this.member == null || this.member.team == null)
			{
				visible = false;
			}

			//--------------------

			if (Number.font != Game_GlobalVar.FontPrimary)
			{
				Number.font = Game_GlobalVar.FontPrimary;
				Number.GetComponent<Renderer> ().material = Game_GlobalVar.FontPrimary.material;

				NameFirst.font = Game_GlobalVar.FontPrimary;
				NameFirst.GetComponent<Renderer> ().material = Game_GlobalVar.FontPrimary.material;

				NameSurname.font = Game_GlobalVar.FontPrimary;
				NameSurname.GetComponent<Renderer> ().material = Game_GlobalVar.FontPrimary.material;

				Pos.font = Game_GlobalVar.FontPrimary;
				Pos.GetComponent<Renderer> ().material = Game_GlobalVar.FontPrimary.material;

				this.update = true;
			}

			//--------------------

			if (this.drawTextMeshOutline == false && NumberOutline.enabled)
			{
				NumberOutline.enabled = false;
				NameFirstOutline.enabled = false;
				NameSurnameOutline.enabled = false;
				PosOutline.enabled = false;
			}
			else if (this.drawTextMeshOutline == true && this.update == false && NumberOutline.enabled)
			{
				NumberOutline.enabled = false;
				NameFirstOutline.enabled = false;
				NameSurnameOutline.enabled = false;
				PosOutline.enabled = false;
			}
			else if (this.drawTextMeshOutline == true && this.update == true && NumberOutline.enabled == false)
			{
				NumberOutline.enabled = true;
				NameFirstOutline.enabled = true;
				NameSurnameOutline.enabled = true;
				PosOutline.enabled = true;

				this.update = false;
			}

			//--------------------

			if (init && this.visible_prev != this.visible)
			{
				GUI_Manager.barSetActive (Pos_Shirt, visible, true, this.name);

				//--------------------

				this.visible_prev = this.visible;
			}

			//--------------------

			if (this.visible)
			{
				// Text child renderers are re-enabled only while the shirt renderer is on, and
				// only when the first outline copy reads as disabled.
				if (shirt.enabled == true)
				{
					if (NumberOutline.outlines.Count > 0 && NumberOutline.outlines [0].enabled == false)
					{
						Game_GlobalFunc.setChildRenderers (Number.gameObject, true);
					}

					if (NameFirstOutline.outlines.Count > 0 && NameFirstOutline.outlines [0].enabled == false)
					{
						Game_GlobalFunc.setChildRenderers (NameFirst.gameObject, true);
					}

					if (NameSurnameOutline.outlines.Count > 0 && NameSurnameOutline.outlines [0].enabled == false)
					{
						Game_GlobalFunc.setChildRenderers (NameSurname.gameObject, true);
					}

					if (PosOutline.outlines.Count > 0 && PosOutline.outlines [0].enabled == false)
					{
						Game_GlobalFunc.setChildRenderers (Pos.gameObject, true);
					}
				}
			}
			else
			{
				// When hidden, text child renderers are switched off if the first outline copy is
				// still enabled.
				if (NumberOutline.outlines.Count > 0 && NumberOutline.outlines [0].enabled == true)
				{
					Game_GlobalFunc.setChildRenderers (Number.gameObject, false);
				}

				if (NameFirstOutline.outlines.Count > 0 && NameFirstOutline.outlines [0].enabled == true)
				{
					Game_GlobalFunc.setChildRenderers (NameFirst.gameObject, false);
				}

				if (NameSurnameOutline.outlines.Count > 0 && NameSurnameOutline.outlines [0].enabled == true)
				{
					Game_GlobalFunc.setChildRenderers (NameSurname.gameObject, false);
				}

				if (PosOutline.outlines.Count > 0 && PosOutline.outlines [0].enabled == true)
				{
					Game_GlobalFunc.setChildRenderers (Pos.gameObject, false);
				}
			}

			//--------------------

			if (Game_GlobalVar.selectedObject_init != null && Game_GlobalVar.selectedObject_init.name == "Tactics_Circle")
			{
				// Matching is by object name, so selecting any object named "Tactics_Circle"
				// lights every marker's circle.
				this.Circle.color = CircleColor_01;
				
				if (CircleRenderer.enabled == false)
				{
					CircleRenderer.enabled = true;
				}

			}
			else
			{
				this.Circle.color = CircleColor_02;

				if (CircleRenderer.enabled == true)
				{
					CircleRenderer.enabled = false;
				}
			}

			//--------------------

			this.init = true;
		}

		//--------------------
	}
}
