/*
 * Central audio player. At Start it fills two tables that map a key to an array of clips from the
 * inspector lists. Static calls then look up a key and play a random clip from its array:
 * background music on one source, sound effects as one-shots on another. Every static call goes
 * through the instance stored in Awake, and the tables exist only after Start, so calls need the
 * component in the scene and started. The last requested music key is remembered, so asking for it
 * again doesn't restart the track.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioTool : MonoBehaviour
{
    /// <summary>
    /// AudioTool的实例
    /// </summary>
    public static AudioTool Instance = null;
    /// <summary>
    /// BGM播放器
    /// </summary>
    [SerializeField]
    public AudioSource asBGM;
    /// <summary>
    /// SE播放器
    /// </summary>
    [SerializeField]
    public AudioSource asSE;

    public AudioListener audioListener;

    [SerializeField]
    private AudioConfig[] 背景音乐;//背景音乐
    [SerializeField]
    private AudioConfig[] 音效组; //音效
    Dictionary<string, AudioClip[]> dictBGM = new Dictionary<string, AudioClip[]>();    //动态加载背景音乐
    Dictionary<string, AudioClip[]> dictSE = new Dictionary<string, AudioClip[]>(); //动态加载音效
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(this.gameObject);
        Init();
        // Saved volume defaults to 1 and mute defaults to off. Both are applied to the global
        // listener, so they affect the music and effect sources alike.
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1);
        AudioListener.pause = PlayerPrefs.GetInt("mute") == 1;
    }


    static public void StopBGM()
    {
        Instance.asBGM.Stop();
        // Clearing the remembered key lets a later PlayBGM with the same key start the track
        // again.
        Instance.nowplayBGM = null;
    }

    static public void PlayBGM(string key)
    {
        Instance.PlayMusic(key);
    }
    static public void SetBgmVol(float v)
    {
        Instance.asBGM.volume = v;
    }
    string nowplayBGM;
    public void PlayMusic(string key)
    {
        // The key is stored before the lookup. An unknown key is still remembered, and a repeat
        // call with it returns here without touching the current clip.
        if (nowplayBGM == key) return;
        nowplayBGM = key;
        if (!dictBGM.ContainsKey(key)) return;
        var BGMs = dictBGM[key];
        // Integer Random.Range excludes its maximum, so 3 clips give index 0, 1 or 2.
        asBGM.clip = BGMs[UnityEngine.Random.Range(0, BGMs.Length)];
        asBGM.Play();
    }

    static public void PlaySE(string key)
    {
        Instance._PlaySE(key);
    }

    public void _PlaySE(string key)
    {
        if (!dictSE.ContainsKey(key)) return;
        var SEs = dictSE[key];
        asSE.PlayOneShot(SEs[UnityEngine.Random.Range(0, SEs.Length)]);
    }

    private void Init()
    {
        foreach (AudioConfig m in 背景音乐)
        {
            // With duplicate keys the first entry wins; later ones are logged and skipped.
            if (dictBGM.ContainsKey(m.key))
            {
                Debug.Log("警告：发现重复的背景音乐配置 " + m.key);
                continue;
            }
            dictBGM.Add(m.key, m.clips);//载入音频配置文件
        }
        foreach (AudioConfig e in 音效组)
        {
            if (dictSE.ContainsKey(e.key))
            {
                Debug.Log("警告：发现重复的音效配置 " + e.key);
                continue;
            }
            dictSE.Add(e.key, e.clips);//载入音效配置文件
        }
    }
}
///音频文件类
[System.Serializable]
public class AudioConfig
{
    /// <summary>
    /// 音频文件的键
    /// </summary>
    public string key;
    /// <summary>
    /// 音频文件数组
    /// </summary>
    public AudioClip[] clips;
}
