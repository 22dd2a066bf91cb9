using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws an outline round the TextMesh on this object with four dark copies of the text set just
/// behind it (left, right, up, down). outlines are the copies' renderers; they draw while this
/// component is enabled.
/// </summary>
public class TextMeshOutline : MonoBehaviour
{
	public float outlineSize = 0.05f;
	public Color outlineColor = Color.black;

	public List<Renderer> outlines = new List<Renderer>();

	private TextMesh textMesh;
	private List<TextMesh> copies = new List<TextMesh>();

	void Awake()
	{
		textMesh = GetComponent<TextMesh>();

		Vector3[] offsets = { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(0f, -1f, 0f) };
		for (int i = 0; i < offsets.Length; i++)
		{
			GameObject copy = new GameObject("Outline", typeof(MeshRenderer), typeof(TextMesh));
			copy.transform.SetParent(transform, false);
			copy.transform.Translate(offsets[i] * outlineSize + new Vector3(0f, 0f, 0.01f));

			TextMesh copyText = copy.GetComponent<TextMesh>();
			copyText.font = textMesh.font;
			copyText.text = textMesh.text;

			Renderer copyRenderer = copy.GetComponent<Renderer>();
			copyRenderer.material = GetComponent<Renderer>().material;
			copyRenderer.material.color = outlineColor;

			copies.Add(copyText);
			outlines.Add(copyRenderer);
		}
	}

	void OnEnable()
	{
		for (int i = 0; i < outlines.Count; i++)
		{
			outlines[i].enabled = true;
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < outlines.Count; i++)
		{
			outlines[i].enabled = false;
		}
	}

	public void changeText(string text)
	{
		textMesh.text = text;
		for (int i = 0; i < copies.Count; i++)
		{
			copies[i].font = textMesh.font;
			copies[i].text = text;
		}
	}
}
