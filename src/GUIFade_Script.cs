/*
 * Fades a full-screen Image in and out by animating only its alpha. FadeOut, FadeIn and FadeOutIn
 * store the duration, delay, raycast blocking and curve in fields and start a coroutine that reads
 * them when it begins. DoFadeOut ramps alpha from 0 to 1 and DoFadeIn from 1 to 0 against
 * Time.fixedTime, one step per frame; DoFadeIn then disables the Image.
 */
using UnityEngine;
using System.Collections;

/*
Script is used to allow Fade In and Out efffect of the Scene.
*/

using UnityEngine.UI;

public class GUIFade_Script : MonoBehaviour
{
    public Image image;

    float duration_init;
    float duration;
    float delayBeforeFade;
    public Color color;

    Game_GlobalFunc.Lerp_Type lerpType = Game_GlobalFunc.Lerp_Type.SMOOTHSTEP_EXPONENTIAL;
    
    public void FadeOut(float fadeDuration = 0.5f, float wait = 0, bool blockRaycast = true, Game_GlobalFunc.Lerp_Type fadeLerpType = Game_GlobalFunc.Lerp_Type.EASE_IN)
    {
        duration_init = fadeDuration;
        duration = fadeDuration;
        delayBeforeFade = wait;
        // raycastTarget decides whether the Image catches pointer clicks while it is shown.
        image.raycastTarget = blockRaycast;
        lerpType = fadeLerpType;

        StartCoroutine(DoFadeOut());
    }

    public void FadeIn(float fadeDuration = 0.5f, float wait = 0, bool blockRaycast = true, Game_GlobalFunc.Lerp_Type fadeLerpType = Game_GlobalFunc.Lerp_Type.EASE_IN)
    {
        duration_init = fadeDuration;
        duration = fadeDuration;
        delayBeforeFade = wait;
        image.raycastTarget = blockRaycast;
        lerpType = fadeLerpType;

        StartCoroutine(DoFadeIn());

    }

    public void FadeOutIn( float fadeDuration = 0.5f, float wait = 0, bool blockRaycast = true, Game_GlobalFunc.Lerp_Type fadeLerpType = Game_GlobalFunc.Lerp_Type.EASE_IN)
    {
        duration_init = fadeDuration;
        duration = fadeDuration;
        delayBeforeFade = wait;
        image.raycastTarget = blockRaycast;
        lerpType = fadeLerpType;

        StartCoroutine(DoFadeOut(true));
    }

    
    public IEnumerator DoFadeOut(bool FadeIn = false)
    {
        // FadeOutIn splits one duration: 10% to fade out here and 90% to fade back in with no
        // second delay, so 0.5 seconds gives 0.05 out and 0.45 in.
        if (FadeIn) //Initiate Two Fade Durations in One.
        {
            duration = duration_init * .10f;
        }

        float timeStart = Time.fixedTime + delayBeforeFade;
        float timeEnd = timeStart + duration;

        image.enabled = true;

        // Runs through the wait and the ramp, one pass per frame, until Time.fixedTime passes
        // timeEnd.
        while (timeEnd >= Time.fixedTime)
        {
            color.a = Game_GlobalFunc.lerp(0,1, timeStart, timeEnd, lerpType);
            if (Time.fixedTime < timeStart) { color.a = 0; } //Prevent Flashing if wait period is active.

            image.color = color;
            yield return null;
        }

        // Sets the end value exactly, since the last loop pass may stop short of it.
        color.a = 1;
        image.color = color;

        // The fade-in is chained only after the fade-out has reached full opacity.
        if (FadeIn)
        {
            duration = duration_init * .90f;
            delayBeforeFade = 0;
            StartCoroutine(DoFadeIn());
        }
    }

    public IEnumerator DoFadeIn()
    {
        float timeStart = Time.fixedTime + delayBeforeFade;
        float timeEnd = timeStart + duration;

        image.enabled = true;
        while (timeEnd >= Time.fixedTime)
        {
            color.a = Game_GlobalFunc.lerp(1, 0, timeStart, timeEnd, lerpType);
            if (Time.fixedTime < timeStart) { color.a = 1; } //Prevent Flashing if wait period is active.
            image.color = color;

            yield return null;
        }
        color.a = 0;
        image.color = color;

        //disable the image, also makes it so the player
        //can interact with the buttons and objects beneath
        image.enabled = false;
    }

}
