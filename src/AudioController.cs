using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds, streams and music while their switches are on. The switches are saved as
/// PlayerPrefs ints (1 on, 0 off; on when missing) and read from there, so they are right even
/// before Init.
/// </summary>
public static class AudioController
{
    private const string SoundsKey = "SoundsEnabled";
    private const string MusicKey = "MusicEnabled";

    private static List<AudioSource> streams = new List<AudioSource>();

    // The last music asked for, so turning music back on can start it again.
    private static AudioSource musicSource;
    private static AudioClip musicClip;
    private static bool musicLoop;

    public static void Init()
    {
        streams = new List<AudioSource>();
        musicSource = null;
        musicClip = null;
    }

    /// <summary>
    /// Stops the streams this controller started and forgets them. A source whose object was
    /// destroyed meanwhile (an item taken off the grid) compares equal to null.
    /// </summary>
    public static void Release()
    {
        foreach (AudioSource source in streams)
        {
            if (source != null)
            {
                source.Stop();
            }
        }
        streams.Clear();
    }

    public static void EnableSounds(bool enable)
    {
        PlayerPrefs.SetInt(SoundsKey, enable ? 1 : 0);
    }

    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(SoundsKey, 1) == 1;
    }

    /// <summary>
    /// Turning music off stops the playing music; turning it on starts the last music again.
    /// </summary>
    public static void EnableMusic(bool enable)
    {
        PlayerPrefs.SetInt(MusicKey, enable ? 1 : 0);

        if (musicSource != null)
        {
            if (enable)
            {
                Play(musicSource, musicClip, musicLoop);
            }
            else
            {
                musicSource.Stop();
            }
        }
    }

    public static bool IsMusicEnabled()
    {
        return PlayerPrefs.GetInt(MusicKey, 1) == 1;
    }

    public static void PlaySound(AudioClip clip)
    {
        PlaySound(clip, Vector3.zero);
    }

    public static void PlaySound(AudioClip clip, Vector3 position)
    {
        if (IsSoundsEnabled())
        {
            AudioSource.PlayClipAtPoint(clip, position);
        }
    }

    public static void PlayStream(AudioSource source, AudioClip clip, bool loop = false)
    {
        if (IsSoundsEnabled())
        {
            Play(source, clip, loop);
            if (!streams.Contains(source))
            {
                streams.Add(source);
            }
        }
    }

    public static void StopStream(AudioSource source)
    {
        source.Stop();
        streams.Remove(source);
    }

    public static void PlayMusic(AudioSource source, AudioClip clip, bool loop)
    {
        musicSource = source;
        musicClip = clip;
        musicLoop = loop;

        if (IsMusicEnabled())
        {
            Play(source, clip, loop);
        }
    }

    public static void PauseStreams(bool pause)
    {
        foreach (AudioSource source in streams)
        {
            if (source == null)
            {
                continue;
            }
            if (pause)
            {
                source.Pause();
            }
            else
            {
                source.UnPause();
            }
        }
    }

    private static void Play(AudioSource source, AudioClip clip, bool loop)
    {
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }
}
