/*
 * Plays background music and sound effects. Start caches AudioSource components from named
 * children of the SoundFX object into static fields, which the static play helpers use from any
 * code, and it finds the plane's propeller object. Each frame, Update follows the saved music and
 * sound settings. It runs a random-track music loop with fade in and fade out, keeps the propeller
 * sound looping at the propeller, and keeps a fire sound looping on whichever player shows fire
 * particles.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class AudioManager : MonoBehaviour
{
    public AudioSource music;
    public AudioClip[] musicArray;
    /// <summary>
    /// Index of the track last picked; only updateMusic sets it.
    /// </summary>
    private int musicIndex = 0;
    public float music_fadeIn = 2.0f;
    public float music_fadeOut = 2.0f;
    /// <summary>
    /// Volume the fade-in climbs to and the fade-out starts from.
    /// </summary>
    private float music_maxVol = 0.1f;
    private bool music_isFadingIn = false;
    /// <summary>
    /// Seconds the current track has played. The fade-out starts once this passes the clip length
    /// minus music_fadeOut.
    /// </summary>
    private float music_Timer = 0.0f;

    public AudioClip[] soundFX_kick_array;
    /// <summary>
    /// Last random index chosen by playSoundFromArray, whatever source and array it was given.
    /// </summary>
    public static int soundFX_kick_index = 0;
    public static AudioSource soundFX_kick;
    public static AudioSource soundFX_propeller;
    public static AudioSource soundFX_fire;
    public static AudioSource soundFX_cheer;
    public static AudioSource soundFX_slide;
    public static AudioSource soundFX_post;
    public static AudioSource soundFX_GUI_whistle_short;
    public static AudioSource soundFX_GUI_whistle_long;
    public static AudioSource soundFX_GUI_tickTock;
    public static AudioSource soundFX_GUI_purchase;
    public static AudioSource soundFX_GUI_appear;
    public static AudioSource soundFX_GUI_disappear;
    public static AudioSource soundFX_GUI_click;

    GameObject plane_propeller;
    
    void Start()
    {
        music.volume = music_maxVol;

        // Each lookup needs the SoundFX object and the named child with an AudioSource to exist
        // when Start runs. The static helpers rely on these fields being set.
        soundFX_kick = GameObject.Find ("SoundFX").transform.Find("Kick").GetComponent<AudioSource>();
        soundFX_propeller = GameObject.Find ("SoundFX").transform.Find("Propeller").GetComponent<AudioSource>();
        soundFX_fire = GameObject.Find ("SoundFX").transform.Find("Fire").GetComponent<AudioSource>();
        soundFX_cheer = GameObject.Find ("SoundFX").transform.Find("Cheer").GetComponent<AudioSource>();
        soundFX_slide = GameObject.Find ("SoundFX").transform.Find("Slide").GetComponent<AudioSource>();
        soundFX_post = GameObject.Find ("SoundFX").transform.Find("Post").GetComponent<AudioSource>();
        soundFX_GUI_whistle_short = GameObject.Find ("SoundFX").transform.Find("GUI_Whistle_short").GetComponent<AudioSource>();
        soundFX_GUI_whistle_long = GameObject.Find ("SoundFX").transform.Find("GUI_Whistle_long").GetComponent<AudioSource>();
        soundFX_GUI_tickTock = GameObject.Find ("SoundFX").transform.Find("GUI_TickTock").GetComponent<AudioSource>();
        soundFX_GUI_purchase = GameObject.Find ("SoundFX").transform.Find("GUI_purchase").GetComponent<AudioSource>();
        soundFX_GUI_appear = GameObject.Find ("SoundFX").transform.Find("GUI_appear").GetComponent<AudioSource>();
        soundFX_GUI_disappear = GameObject.Find ("SoundFX").transform.Find("GUI_disappear").GetComponent<AudioSource>();
        soundFX_GUI_click = GameObject.Find ("SoundFX").transform.Find("GUI_click").GetComponent<AudioSource>();

        // Update moves the propeller sound to this object every frame.
        plane_propeller = GameObject.Find("Heroic_Stadium_Moving").transform.Find("Plane").transform.Find("Vehicle_Plane_Propellor_Yellow").gameObject;
    }
    
    void Update()
    {
        if (Soccer.saveSettings.setting_Music)
        {
            updateMusic();
        }
        else if (!Soccer.saveSettings.setting_Music)
        {
            stopMusic();
        }

        if (Soccer.saveSettings.setting_SoundFX)
        {
        // Moving the source every frame keeps the sound on the plane. playSoundLooping only starts
        // a stopped source, so calling it every frame does not restart the loop.
        soundFX_propeller.transform.position = plane_propeller.transform.position;
        playSoundLooping (soundFX_propeller);

        // The player in possession is checked before the controlled player. The fire loop stops
        // once neither has fire particles playing.
        if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerInPossession != null 
			&& Soccer.matchCurrent.playerInPossession.particle_fire.isPlaying)
        {
            soundFX_fire.transform.position = Soccer.matchCurrent.playerInPossession.transform.position;
            playSoundLooping (soundFX_fire);
        }
		else if (Soccer.matchCurrent != null && Soccer.matchCurrent.playerControl != null 
			&& Soccer.matchCurrent.playerControl.particle_fire.isPlaying)
        {
            soundFX_fire.transform.position = Soccer.matchCurrent.playerControl.transform.position;
            playSoundLooping (soundFX_fire);
        }
        else
        {
            stopSoundLooping (soundFX_fire);
        }
        }
        else
        {
        // With sound effects off, both loops are stopped even if they were started earlier.
        stopSoundLooping (soundFX_propeller);
        stopSoundLooping (soundFX_fire);
        }
    }
    
    /// <summary>
    /// When nothing is playing it picks a random track and fades it in. music_fadeOut seconds
    /// before the clip ends it switches to fading out. The clip then ends by itself, and the next
    /// call picks a new track, which may be the same one.
    /// </summary>
    private void updateMusic()
    {
        // MUSIC -> Track Timer.
        if (music.isPlaying)
        {
            music_Timer += Time.deltaTime;
        }
        // MUSIC -> Start.
        if (!music.isPlaying
			&& (musicArray.Length > 0))
        {
            // Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1.
            musicIndex = UnityEngine.Random.Range (0, musicArray.Length);
            music.clip = musicArray[musicIndex];
            music.volume = 0.0f;
            music_isFadingIn = true;
            music.Play();
            // Reset after the increment above, so the new track's time starts at zero.
            music_Timer = 0.0f;
        }
        // MUSIC -> Fade Out.
        if (music.isPlaying
            && music_Timer > music.clip.length - music_fadeOut)
        {
            music_isFadingIn = false;
        }
        // MUSIC -> Fade In.
        if (music_isFadingIn
			&& music.volume < music_maxVol)
        {
            // The rate is music_maxVol per music_fadeIn seconds: 0.1 / 2.0 = 0.05 volume per
            // second, so volume reaches 0.1 in about 2 s.
            music.volume += music_maxVol / music_fadeIn * Time.deltaTime;
        }
        // MUSIC -> Fade Out.
        if (!music_isFadingIn
			&& music.volume > 0.0f)
        {
            // Same rate downward: with the defaults the fade starts 2 s before the end, and volume
            // reaches 0 as the clip finishes.
            music.volume -= music_maxVol / music_fadeOut * Time.deltaTime;
        }
    }
    
    public void startMusic()
    {
    }
    
    public void stopMusic()
    {
        if (music.isPlaying)
        {
            music.Stop();
        }
    }
    
    /// <summary>
    /// Skipped when sound effects are off or the source is already playing.
    /// </summary>
    public static void playSound (AudioSource sfx)
    {
        if (Soccer.saveSettings.setting_SoundFX
			&& !sfx.isPlaying)
        {
            sfx.PlayOneShot(sfx.clip);
        }
    }

    /// <summary>
    /// Plays a random clip on the source without checking isPlaying, so calls can overlap. The
    /// array must hold at least one clip.
    /// </summary>
    public static void playSoundFromArray (AudioSource sfx, AudioClip[] array)
    {
        if (Soccer.saveSettings.setting_SoundFX)
        {
            soundFX_kick_index = UnityEngine.Random.Range (0, array.Length);
            sfx.clip = array[soundFX_kick_index];
            sfx.PlayOneShot(sfx.clip);
        }
    }
    
    /// <summary>
    /// Starts only a stopped source, so callers can run it every frame without restarting the loop.
    /// </summary>
    public static void playSoundLooping (AudioSource sfx)
    {
        if (Soccer.saveSettings.setting_SoundFX
			&& !sfx.isPlaying)
        {
            sfx.Play();
        }
    }
    
    /// <summary>
    /// Ignores the sound setting, so loops can still be stopped after effects are switched off.
    /// </summary>
    public static void stopSoundLooping (AudioSource sfx)
    {
        if (sfx.isPlaying)
        {
            sfx.Stop();
        }
    }
}
