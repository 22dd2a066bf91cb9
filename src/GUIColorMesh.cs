/*
 * Colors every vertex of the attached mesh, either with color_01 alone or as a gradient between
 * color_01 and color_02 along the vertex y or z coordinate. It repaints only when either color
 * differs from the values last applied.
 */
using UnityEngine;

public partial class GUIColorMesh : MonoBehaviour {
	
	private Mesh mesh;
	private Vector3[] vertices;
	private Color32[] colors;

	public Color32 color_01;
	private Color32 color_01_init;
	
	public bool lerp_color_02_y_axis;
	public bool lerp_color_02_z_axis;
	public Color32 color_02;
	private Color32 color_02_init;
	
	public bool reverse_axis = true;

	void Start () {
		mesh = GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;
		colors = new Color32[vertices.Length];
		
		color_01_init = color_01;
		color_02_init = color_02;
		
		updateColor();
	}
	
	void Update () {
		if(mesh == null) {
			mesh = GetComponent<MeshFilter>().mesh;
			vertices = mesh.vertices;
			colors = new Color32[vertices.Length];
		}
		
		// Only color changes trigger a repaint. Toggling the axis or reverse flags alone does not
		// recolor the mesh.
		if(color_01.Equals(color_01_init) == false || color_02.Equals(color_02_init) == false) {
			updateColor();
		}
	}
	
	private void updateColor() {
		for (int i = 0; i < vertices.Length; i++) {
			if(lerp_color_02_y_axis == true) {
				if(reverse_axis == true) {
					// The raw vertex coordinate is the Lerp factor, which Color32.Lerp clamps to
					// 0..1. With reverse_axis on, a vertex at y 0 gets color_02 and one at y 1 or
					// above gets color_01.
					colors[i] = Color32.Lerp(color_02, color_01, vertices[i].y);
				}else {
					colors[i] = Color32.Lerp(color_01, color_02, vertices[i].y);
				}
			}else if (lerp_color_02_z_axis == true) {
				if(reverse_axis == true) {
					colors[i] = Color32.Lerp(color_02, color_01, vertices[i].z);
				}else {
					colors[i] = Color32.Lerp(color_01, color_02, vertices[i].z);
				}
			}else {
				colors[i] = color_01;
			}
		}
		mesh.colors32 = colors;
		
		color_01_init = color_01;
		color_02_init = color_02;
	}
}
