/*
 * Runs a queue of timed messages for a bottom banner. addMessage appends a message with default
 * colors, and the static Update, which subtracts Time.deltaTime on each call, shows the front
 * message, counts down its duration and removes it when done. The queue lives in
 * Soccer.messageBottom_Queue and the banner parts are held by GUI_Manager, so every call shares
 * one state.
 */
using UnityEngine;

public class GUIMessage_Bottom_Script
{
    public string text;
    public float duration;
    public bool effect;

    public Color color_text;
    public Color color_bkg;

    public static void Update()
    {
        // A paused game or an empty queue hides the banner; while paused the countdown also stops.
        if (Soccer.messageBottom_Queue.Count > 0 && !Game_GlobalVar.gamePaused)
        {
            if (!GUI_Manager.gui_Message_Bottom.isActiveAndEnabled)
            {
                GUI_Manager.gui_Message_Bottom.gameObject.SetActive(true);
            }

            if (GUI_Manager.gui_Message_Bottom.color != Soccer.messageBottom_Queue[0].color_bkg)
            {
                GUI_Manager.gui_Message_Bottom.color = Soccer.messageBottom_Queue[0].color_bkg;
            }

            // Text color goes through GUIFont_Script.forceColor; a message with ColorNull sets it
            // back to ColorNull, which returns the choice to GUIFont_Script's usual color rules.
            if (GUI_Manager.gui_Message_Bottom_Text_Font.text.color != Soccer.messageBottom_Queue[0].color_text)
            {
                GUI_Manager.gui_Message_Bottom_Text_Font.forceColor = Soccer.messageBottom_Queue[0].color_text;
            }
            else if (Soccer.messageBottom_Queue[0].color_text == Game_GlobalVar.ColorNull)
            {
                GUI_Manager.gui_Message_Bottom_Text_Font.forceColor = Game_GlobalVar.ColorNull;
            }

            // The effect particles stay on until this message ends.
            if (Soccer.messageBottom_Queue[0].effect)
            {
                if (!GUI_Manager.gui_Message_Bottom_ParticleSystem.gameObject.activeSelf)
                {
                    GUI_Manager.gui_Message_Bottom_ParticleSystem.gameObject.SetActive(true);
                }
            }

            // The front message drains twice as fast when others wait; a 1 second message with one
            // behind it lasts 0.5 seconds.
            if (Soccer.messageBottom_Queue.Count <= 1)
            {
                Soccer.messageBottom_Queue[0].duration -= Time.deltaTime;
            }
            else
            {
                Soccer.messageBottom_Queue[0].duration -= Time.deltaTime * 2;
            }

            GUI_Manager.gui_Message_Bottom_Text.text = Soccer.messageBottom_Queue[0].text;

            //Individual Message Finished.
            if (Soccer.messageBottom_Queue[0].duration <= 0)
            {
                Soccer.messageBottom_Queue.RemoveAt(0);

                //Hide Particle Effect if currently activated after each message.
                if (GUI_Manager.gui_Message_Bottom_ParticleSystem.gameObject.activeSelf)
                {
                    GUI_Manager.gui_Message_Bottom_ParticleSystem.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (GUI_Manager.gui_Message_Bottom.isActiveAndEnabled)
            {
                GUI_Manager.gui_Message_Bottom.gameObject.SetActive(false);
            }
        }
    }

    public static void addMessage(
        string text, 
        float duration = 1f, 
        bool forced = false, 
        bool effect = false,
        Color? color_bkg = null,
        Color? color_text = null
        )
    {
        GUIMessage_Bottom_Script message = new GUIMessage_Bottom_Script();

        message.text = text;
        message.duration = duration;

        // forced drops every queued message, including the one on screen, before this one is
        // added.
        if (forced)
        {
            clearAllMessages();
        }
        
        message.effect = effect;

        if (color_bkg == null) //Match GUI_Button
        {
            // The default background is ColorDefault at half alpha.
            Color color = Game_GlobalVar.ColorDefault;
            color.a = 0.5f;
            message.color_bkg = color;
        }
        else
        {
            message.color_bkg = (Color)color_bkg;
        }

        if (color_text == null)
        {
            message.color_text = Game_GlobalVar.ColorNull; //Use Default Color Scheme Color.
        }
        else
        {
            message.color_text = (Color)color_text;
        }

        Soccer.messageBottom_Queue.Add(message);
    }

    /// <summary>
    /// Empties the queue and hides the particles; the banner itself is hidden by the next Update.
    /// </summary>
    public static void clearAllMessages()
    {
        Soccer.messageBottom_Queue.Clear();
        //Hide Particle Effect if currently activated after each message.
        if (GUI_Manager.gui_Message_Bottom_ParticleSystem.gameObject.activeSelf)
        {
            GUI_Manager.gui_Message_Bottom_ParticleSystem.gameObject.SetActive(false);
        }
    }
}
