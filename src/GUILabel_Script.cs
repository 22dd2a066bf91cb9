/*
 * Fills a Text with a localized string looked up by key, using the parent object in Start, and
 * looks it up again whenever the language setting changes while the text is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUILabel_Script : MonoBehaviour
{
    public string text_string;

    Text text;
    g_Localization language_prev;

    // Use this for initialization
    void Start ()
    {
        text = GetComponent<Text>();

        if (text_string != null && text_string != string.Empty)
        {
            text.text = Strings.getStringWithObject(text_string, transform.parent.gameObject);
        }

        language_prev = Soccer.saveSettings.setting_Language;
    }

    // Update is called once per frame
    void Update ()
    {
        if (text.enabled && language_prev != Soccer.saveSettings.setting_Language)
        {
            language_prev = Soccer.saveSettings.setting_Language;

            if (text_string != null && text_string != string.Empty)
            {
                // Refreshes pass null instead of the parent object.
                text.text = Strings.getString(text_string, null);
            }
        }
    }
}
