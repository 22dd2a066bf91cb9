// Stand-in for the engine's rendering module (renderers, materials, meshes, textures, lights, canvas); not the engine itself.
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume }
}

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats;
		public bool enabled { get; set; } = true;
		public Material[] materials
		{
			get { if (mats == null || mats.Length == 0) mats = new Material[] { new Material() }; return mats; }
			set { mats = value; }
		}
		public Material material
		{
			get { Material[] m = materials; if (m[0] == null) m[0] = new Material(); return m[0]; }
			set { materials[0] = value; }
		}
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
		/// <summary>
		/// Unlike Unity, which gives the mesh's world bounds, this is a zero-size box at the
		/// object's position.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		Sprite spr;
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get { if (spr == null) spr = new Sprite(); return spr; } set { spr = value; } }
	}

	public sealed class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public sealed class LineRenderer : Renderer
	{
		public int positionCount { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
		public Gradient colorGradient { get; set; }
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Color[] colors { get; set; }
		public Color32[] colors32 { get; set; }
		public int[] triangles { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { if (m == null) m = new Mesh(); return m; } set { m = value; } }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Textures keep no pixels here: set, read and apply do nothing, and EncodeToPNG gives an
		/// empty array instead of PNG bytes.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public sealed class Sprite : Object
	{
		Texture2D tex;
		public Texture2D texture { get { if (tex == null) tex = new Texture2D(1, 1); return tex; } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { tex = texture };
		}
	}

	public sealed class Font : Object
	{
		Material mat;
		public Material material { get { if (mat == null) mat = new Material(); return mat; } }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
	}

	public sealed class Gradient
	{
		public GradientAlphaKey[] alphaKeys { get; private set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
		/// <summary>
		/// Only the alpha keys are kept; the color keys are dropped.
		/// </summary>
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.alphaKeys = alphaKeys; }
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public sealed class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public LightShadows shadows { get; set; }
		public float intensity { get; set; } = 1f;
		public LightType type { get; set; }
	}

	public sealed class LensFlare : Behaviour { }

	public sealed class RenderSettings : Object
	{
		public static float ambientIntensity { get; set; } = 1f;
		public static Color ambientLight { get; set; } = Color.grey;
	}

	public sealed class Canvas : Behaviour
	{
		/// <summary>
		/// Fixed at 1 in this stub, whatever the screen size.
		/// </summary>
		public float scaleFactor { get { return 1f; } }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public sealed class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam != null ? cam.WorldToScreenPoint(worldPoint) : worldPoint;
		}
	}

	/// <summary>Plays nothing, so every state counts as played to the end.</summary>
	public sealed class Animator : Behaviour
	{
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { normalizedTime = 1f }; }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}
}
