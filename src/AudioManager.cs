using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips from Resources by path. It creates itself on first use and survives scene loads.
/// Every sound plays on an AudioSource of its own on the manager: one for the background music,
/// one per effect path and one per music path.
/// </summary>
public class AudioManager : MonoBehaviour
{
    static AudioManager instance;
    public static AudioManager Instance
    {
        get
        {
            // A destroyed manager equals null, so a new one is made.
            if (instance == null)
            {
                GameObject go = new GameObject("[AudioManager]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioManager>();
            }
            return instance;
        }
    }

    AudioSource bgSource;
    Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();
    Dictionary<string, AudioSource> musics = new Dictionary<string, AudioSource>();

    void Awake()
    {
        bgSource = gameObject.AddComponent<AudioSource>();
        bgSource.loop = true;
    }

    /// <summary>
    /// Plays the clip once after delay seconds; volume is capped at 1. Playing a path again
    /// restarts it.
    /// </summary>
    public void PlaySoundEffect(string path, float volume = 1f, float delay = 0f)
    {
        AudioSource source = sourceFor(effects, path);
        source.volume = Mathf.Min(volume, 1f);
        source.PlayDelayed(delay);
    }

    // The path's own source, made with its clip on first use.
    AudioSource sourceFor(Dictionary<string, AudioSource> sources, string path)
    {
        AudioSource source;
        if (!sources.TryGetValue(path, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(path);
            sources[path] = source;
        }
        return source;
    }

    public void StopSoundEffect(string path)
    {
        AudioSource source;
        if (effects.TryGetValue(path, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Does nothing while the path is already playing, so a hover reported every frame keeps one
    /// loop going. dontDestroy changes nothing: the manager, and so its music, is kept anyway.
    /// </summary>
    public void PlayMusic(string path, float volume = 1f, bool loop = true, bool dontDestroy = false)
    {
        AudioSource source = sourceFor(musics, path);
        if (source.isPlaying)
        {
            return;
        }
        source.volume = Mathf.Min(volume, 1f);
        source.loop = loop;
        source.Play();
    }

    public void StopMusicByPath(string path)
    {
        AudioSource source;
        if (musics.TryGetValue(path, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// With isContinue, the same clip already playing goes on undisturbed (pages share their music).
    /// </summary>
    public void PlayBgMusic(AudioClip clip, bool isContinue = true)
    {
        if (isContinue && bgSource.clip == clip && bgSource.isPlaying)
        {
            return;
        }
        bgSource.clip = clip;
        bgSource.Play();
    }

    public void StopBgMusic()
    {
        bgSource.Stop();
    }

    public void StopAll()
    {
        bgSource.Stop();
        foreach (AudioSource source in effects.Values)
        {
            source.Stop();
        }
        foreach (AudioSource source in musics.Values)
        {
            source.Stop();
        }
    }
}
