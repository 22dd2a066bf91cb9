using UnityEngine;

public class GUIHideOnPause : MonoBehaviour
{
    GameObject thisObject;
	// Use this for initialization
	void Start ()
    {
        thisObject = gameObject;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only hides. Nothing here shows the object again after the pause ends.
        if (Game_GlobalVar.gamePaused)
        {
            if (thisObject.activeSelf)
            {
                thisObject.SetActive(false);
            }
        }
	}
}
