using UnityEngine;

/// <summary>
/// Floating label of one player (prefab Soccer.Prefab_Player_Text): surname with its outline, squad
/// number, position and a debug line, each a child TextMesh.
/// </summary>
public class Player_Text_Script : MonoBehaviour
{
	public TextMesh Name;
	public TextMeshOutline NameOutline;
	public TextMesh Number;
	public TextMesh Pos;
	public TextMesh Debug;

	void Awake()
	{
		Name = transform.Find("Name").GetComponent<TextMesh>();
		NameOutline = Name.GetComponent<TextMeshOutline>();
		Number = transform.Find("Number").GetComponent<TextMesh>();
		Pos = transform.Find("Pos").GetComponent<TextMesh>();
		Debug = transform.Find("Debug").GetComponent<TextMesh>();
	}
}
