/*
 * A MonoBehaviour whose clips and audio sources are set in the inspector. Each Play method plays a
 * one-shot on its own source, picking a random clip for rotations and bulbs. Bulb and wifi sounds
 * set a lock that Invoke clears after 0.2 s, so repeat calls inside that window are dropped. The
 * main theme starts one second after Awake.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class SoundService : MonoBehaviour
{
    [SerializeField]
    private List<AudioClip> rotateSounds = null;
    [SerializeField]
    private List<AudioClip> bulbSounds = null;

    private bool bulbSoundLocked;

    [SerializeField]
    private AudioClip winLevelSound = null;
    [SerializeField]
    private AudioClip initLevelSound = null;
    [SerializeField]
    private AudioClip wifiSound = null;
    private bool wifiSoundLocked;

    [SerializeField]
    private AudioClip buttonSound = null;

    [SerializeField]
    private AudioClip cameraShutterSound = null;

    //SOURCES:
    [SerializeField]
    private AudioSource rotateAudioSource = null;
    [SerializeField]
    private AudioSource bulbAudioSource = null;
    [SerializeField]
    private AudioSource winLevelAudioSource = null;
    [SerializeField]
    private AudioSource initLevelAudioSource = null;
    [SerializeField]
    private AudioSource wifiAudioSource = null;
    [SerializeField]
    private AudioSource buttonAudioSource = null;
    [SerializeField]
    private AudioSource mainThemeAudioSource = null;
    [SerializeField]
    private AudioSource cameraShutterAudioSource = null;

    #region MonoBehaviourMessages
    private void Awake()
    {
        // Invoke looks the method up by name, so renaming PlayMainTheme would stop the theme from
        // starting.
        Invoke("PlayMainTheme", 1f);
    }

    #endregion

    #region Public

    public void PlayTileRotation()
    {
        // The integer Random.Range excludes its upper bound, so three clips give indices 0 to 2.
        rotateAudioSource.PlayOneShot(rotateSounds[UnityEngine.Random.Range(0, rotateSounds.Count)]);
    }

    public void PlayBulbSound()
    {
        if (!bulbSoundLocked)
        {
            bulbAudioSource.PlayOneShot((bulbSounds[UnityEngine.Random.Range(0, bulbSounds.Count)]));
            bulbSoundLocked = true;
            // For calls at 0, 0.1 and 0.25 s, only those at 0 and 0.25 play.
            Invoke("UnlockBulbSound", 0.2f);
        }
    }

    private void UnlockBulbSound()
    {
        bulbSoundLocked = false;
    }

    public void PlayWinSound()
    {
        winLevelAudioSource.PlayOneShot(winLevelSound);
    }

    public void PlayInitiSound()
    {
        initLevelAudioSource.PlayOneShot(initLevelSound);
    }

    public void PlayWifiSound()
    {
        if (!wifiSoundLocked)
        {
            wifiAudioSource.PlayOneShot(wifiSound);

            wifiSoundLocked = true;
            // Same 0.2 s throttle as the bulb sound, also invoked by method name.
            Invoke("UnlockWifiSound", 0.2f);
        }
    }

    private void UnlockWifiSound()
    {
        wifiSoundLocked = false;
    }

    public void PlayButtonClick()
    {
        buttonAudioSource.PlayOneShot(buttonSound);
    }

    public void PlayCameraShutter()
    {
        cameraShutterAudioSource.PlayOneShot(cameraShutterSound);
    }

    public void PlayMainTheme()
    {
        mainThemeAudioSource.Play();
    }
    #endregion
}
