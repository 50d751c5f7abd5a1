using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and UI sounds on two AudioSources of a persistent "[AudioPlayer]" object. Clips load
/// from Resources "Audio/"+name; UI sounds asked for in one frame play once each in Update.
/// </summary>
public static class AudioPlayer
{
    static Dictionary<AudioTypeCode, AudioSource> mSources = new Dictionary<AudioTypeCode, AudioSource>();
    static List<string> mPendingUI = new List<string>();

    static AudioSource GetSource(AudioTypeCode type)
    {
        AudioSource source;
        if (!mSources.TryGetValue(type, out source) || source == null)
        {
            GameObject go = new GameObject("[AudioPlayer]" + type);
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
            mSources[type] = source;
        }
        return source;
    }

    static AudioClip LoadClip(string name)
    {
        return ResourcesMgr.Instance.Load<AudioClip>("Audio/" + name);
    }

    public static void SetVolume(AudioTypeCode type, float volume)
    {
        GetSource(type).volume = volume;
    }

    public static void PlayMusic(string name, bool loop)
    {
        AudioSource source = GetSource(AudioTypeCode.Music);
        if (source.isPlaying && source.clip != null && source.clip.name == name)
        {
            return;
        }
        source.clip = LoadClip(name);
        source.loop = loop;
        source.Play();
    }

    public static void PlayUI(string name)
    {
        if (!mPendingUI.Contains(name))
        {
            mPendingUI.Add(name);
        }
    }

    public static void Stop(AudioTypeCode type)
    {
        GetSource(type).Stop();
    }

    public static void Update()
    {
        if (mPendingUI.Count == 0)
        {
            return;
        }
        AudioSource source = GetSource(AudioTypeCode.UI);
        foreach (string name in mPendingUI)
        {
            AudioClip clip = LoadClip(name);
            if (clip != null)
            {
                source.PlayOneShot(clip);
            }
        }
        mPendingUI.Clear();
    }
}
