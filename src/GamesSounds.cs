/*
 * Picks a looping background clip by scene name and plays it at volume 0.7. Each frame the music
 * is muted unless sound is on, no trailer is playing and the game is not paused. In the Cars,
 * Blocks, Cones and Plaza scenes, a CRASHED or COMPLETED state stops the music and plays a crash
 * or cheer sound. The IsCrashCheerPlayed latch is shared by both sounds, so only the first of them
 * plays during this component's life.
 */
using System;
using UnityEngine;

public class GamesSounds : MonoBehaviour
{
    AudioSource mAudioSource;
    public AudioClip[] mClips;
    AudioClip CrashSound;
    AudioClip CheerSound;

    bool IsCrashCheerPlayed;

    // Use this for initialization
    void Start()
    {
        mAudioSource = transform.gameObject.GetComponent(typeof(AudioSource)) as AudioSource;

        if (Application.loadedLevelName.Equals("MainMenu"))
        {
            // mClips needs at least three entries: MainMenu uses index 2, Car-Selection uses index
            // 0, and other scenes pick 0 to 2, because the integer Random.Range excludes its upper
            // bound.
            mAudioSource.clip = mClips[2];
        }
        else if (Application.loadedLevelName.Equals("Car-Selection"))
        {
            mAudioSource.clip = mClips[0];
        }
        else if (!Application.loadedLevelName.Equals("LevelsMenu") && !Application.loadedLevelName.Equals("ParkingModes"))
        {
            mAudioSource.clip = mClips[UnityEngine.Random.Range(0, 3)];
        }
       
        mAudioSource.volume = 0.7f;

        CrashSound = Resources.Load("crash_sound") as AudioClip;
        CheerSound = Resources.Load("cheering_sound") as AudioClip;

        mAudioSource.loop = true;
        mAudioSource.Play();

    }

    void Update()
    {
        // Muting instead of stopping keeps the loop's playback position, so the music carries on
        // from the same point when unmuted.
        if (MainMenu.IsSoundOn && !AppManager.IS_Trailer_Playing && AppManager.GState != AppManager.GameState.PAUSED)
        {
            mAudioSource.mute = false;
            //For parking lot mode only
            if (AppManager.GState == AppManager.GameState.CRASHED)
            {
                if (Application.loadedLevelName.Equals("Cars") ||
                    Application.loadedLevelName.Equals("Blocks") ||
                    Application.loadedLevelName.Equals("Cones") ||
                    Application.loadedLevelName.Equals("Plaza"))
                {
                    playCrashed();
                }
            }
            else if (AppManager.GState == AppManager.GameState.COMPLETED)
            {
                if (Application.loadedLevelName.Equals("Cars") ||
                    Application.loadedLevelName.Equals("Blocks") ||
                    Application.loadedLevelName.Equals("Cones") ||
                    Application.loadedLevelName.Equals("Plaza"))
                {
                    playCheerSound();
                }
            }

        }
        else
        {
            mAudioSource.mute = true;
        }

    }

    private void playCrashed()
    {
        if (!IsCrashCheerPlayed)
        {
            // Stops the looping music first, so only the one-shot is heard, and raises the volume
            // to 1, which also scales the one-shot.
            mAudioSource.Stop();
            mAudioSource.volume = 1;
            GetComponent<AudioSource>().PlayOneShot(CrashSound);
            IsCrashCheerPlayed = true;
        }
       
    }

    private void playCheerSound()
    {
        if (!IsCrashCheerPlayed)
        {
            mAudioSource.Stop();
            mAudioSource.volume = 1;
            GetComponent<AudioSource>().PlayOneShot(CheerSound);
            IsCrashCheerPlayed = true;
        }
    }
}
