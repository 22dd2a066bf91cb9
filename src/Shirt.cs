using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pattern layer drawn over a shirt, on a world SpriteRenderer or a UI Image on the same object.
/// Setting shirt_type selects the pattern sprite (patterns holds one per s_Shirt value, in enum
/// order; a pattern without art gets a blank sprite); color tints it.
/// </summary>
public class Shirt : MonoBehaviour
{
	public Sprite[] patterns;

	private static Sprite blank;
	private s_Shirt type;
	private Color tint = Color.white;

	public Sprite sprite { get; private set; }

	public Color color
	{
		get { return tint; }
		set { tint = value; apply(); }
	}

	public s_Shirt shirt_type
	{
		get { return type; }
		set { type = value; apply(); }
	}

	private void apply()
	{
		if (patterns != null && (int)type < patterns.Length && patterns[(int)type] != null)
		{
			sprite = patterns[(int)type];
		}
		else
		{
			if (blank == null)
			{
				Texture2D texture = new Texture2D(1, 1);
				texture.SetPixel(0, 0, Color.clear);
				texture.Apply();
				blank = Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100.0f);
			}
			sprite = blank;
		}

		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			spriteRenderer.sprite = sprite;
			spriteRenderer.color = tint;
		}
		else
		{
			Image image = GetComponent<Image>();
			if (image != null)
			{
				image.sprite = sprite;
				image.color = tint;
			}
		}
	}
}
