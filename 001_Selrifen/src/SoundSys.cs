/*
 * Plays sound groups by name: each group holds several clips and one is picked at random for each
 * play. The static name table is filled only by the first SoundSys to Awake, while the static me
 * always points to the latest one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class 音效组 {
    /// <summary>
    /// Range with int bounds excludes the maximum, so any clip index from 0 to Length - 1 can come
    /// up.
    /// </summary>
    public AudioClip 随机音效{get{ return 音效表[UnityEngine.Random.Range(0, 音效表.Length)]; } }
    public string Name;
    public AudioClip[] 音效表;
}
public class SoundSys : MonoBehaviour {
    public static bool IsPlaySound = true;

    public AudioSource source;
    public 音效组[] 音效组;
    public static SoundSys me;

    private static Dictionary<string, 音效组> 音效组字典 = new Dictionary<string, 音效组>();

    void Awake()
    {
        SoundSys.me = this;

        // Later instances leave the shared table as it is; a repeated Name in the first instance's
        // groups would make Add throw.
        if (SoundSys.音效组字典.Count != 0) return;

        foreach (var s in this.音效组)
        {
            SoundSys.音效组字典.Add(s.Name, s);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void 播放音效组(string name)
    {
        // Does nothing while sound is off or the name is not in the table.
        if (!IsPlaySound)
            return;
        if (SoundSys.音效组字典.ContainsKey(name))
            SoundSys.me.source.PlayOneShot(SoundSys.音效组字典[name].随机音效);
    }
}
