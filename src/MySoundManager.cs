/*
 * Makes its one instance on the first call, on a new object kept across scene loads, with a
 * looping source for background tunes and a second source for effects. Each play loads its clip
 * from Resources by name and sets the current GameData volume; a name not registered there gives a
 * null clip.
 */
using UnityEngine;

/// <summary>
/// Plays the background tunes and the sound effects; lives across scenes.
/// </summary>
public class MySoundManager : MonoBehaviour
{
    public enum BgmType { MainmenuBgm, GameBgm }

    static MySoundManager instance;

    AudioSource bgm;
    AudioSource sound;

    public static MySoundManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("MySoundManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<MySoundManager>();
            instance.bgm = go.AddComponent<AudioSource>();
            instance.bgm.loop = true;
            instance.sound = go.AddComponent<AudioSource>();
        }
        return instance;
    }

    public void PlayBgm(BgmType type)
    {
        AudioClip clip = Resources.Load(type.ToString()) as AudioClip;
        // The tune already playing goes on without restarting.
        if (bgm.isPlaying && bgm.clip == clip)
        {
            return;
        }
        bgm.clip = clip;
        bgm.volume = GameData.soundValue;
        bgm.Play();
    }

    public void StopBgm()
    {
        bgm.Stop();
    }

    public void PlaySound(string name)
    {
        sound.clip = Resources.Load(name) as AudioClip;
        sound.volume = GameData.soundValue;
        sound.Play();
    }
}
