// Stand-in for the engine's UI module (UnityEngine.UI widgets and EventSystems.UIBehaviour); not the engine itself. Values are only stored; there is no layout or drawing.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public bool raycastTarget { get; set; } = true;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		public Sprite sprite { get; set; }
		/// <summary>
		/// Stored as given; Unity's Image clamps fillAmount to 0–1.
		/// </summary>
		public float fillAmount { get; set; } = 1f;
		public Type type { get; set; }
		public FillMethod fillMethod { get; set; }
		public int fillOrigin { get; set; }
	}

	public class RawImage : MaskableGraphic { }

	public class Text : MaskableGraphic
	{
		static Font defaultFont;
		Font f;
		string s = "";
		// As the engine's Text: null is stored as "".
		public string text { get { return s; } set { s = value ?? ""; } }
		public Font font
		{
			get { if (f == null) { if (defaultFont == null) defaultFont = new Font { name = "Arial" }; f = defaultFont; } return f; }
			set { f = value; }
		}
		public int fontSize { get; set; } = 14;
		public int resizeTextMaxSize { get; set; } = 40;
		public bool resizeTextForBestFit { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		/// <summary>
		/// Stored as given; Unity's Slider clamps value to its range and raises onValueChanged.
		/// </summary>
		public float value { get; set; }
		public float maxValue { get; set; } = 1f;
	}

	public class Scrollbar : Selectable
	{
		public float value { get; set; }
		public int numberOfSteps { get; set; }
	}

	public class ScrollRect : UIBehaviour { }

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class CanvasScaler : UIBehaviour
	{
		/// <summary>
		/// Unity's CanvasScaler defaults to 800 by 600, not 1080 by 1920.
		/// </summary>
		public Vector2 referenceResolution { get; set; } = new Vector2(1080f, 1920f);
	}

	public abstract class BaseMeshEffect : UIBehaviour { }

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}

	public class Outline : Shadow { }

	public class RectMask2D : UIBehaviour { }
}
