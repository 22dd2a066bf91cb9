/*
 * Shows a list of messages as a pool of Text rows under a child named Content. Rows are created on
 * demand and reused: ClearStrings blanks and disables them, and AddString fills the next one.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class GUIMessageScrollList_Script : MonoBehaviour
{
    public Text TextToInstantiate;
    Image content;

    List<string> stringList = new List<string>();

    List<Text> textList = new List<Text>();

    Vector2 cursor = Vector2.zero;

    // Use this for initialization
    void Start ()
    {
        content = transform.Find("Content").GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClearStrings()
    {
        if (stringList.Count > 0)
        {
            stringList.Clear();
        }

        if (textList.Count > 0)
        {
            for (int i = 0; i < textList.Count; i++)
            {
                textList[i].text = string.Empty;
                textList[i].enabled = false;
            }
        }
    }

    public void AddString(string text)
    {
        stringList.Add(text);

        // A new row is cloned from the template only when strings outnumber rows; with 3 rows it
        // goes at y -90 and is named with _3.
        if (stringList.Count > textList.Count)
        {
            cursor = new Vector2(0, textList.Count * -30);

            Text textObject = Instantiate(TextToInstantiate, Vector3.zero, transform.rotation) as Text;
            textObject.name = textObject.name + "_" + textList.Count;

            textObject.transform.SetParent(content.transform, false);
            textObject.rectTransform.anchoredPosition = cursor;

            textList.Add(textObject);
        }

        // The string's index selects its row, so row order matches insertion order.
        textList[stringList.Count - 1].text = text;
        textList[stringList.Count - 1].enabled = true;

    }
}
