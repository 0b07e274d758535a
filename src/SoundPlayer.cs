/*
 * Plays the SoundsDB clip of each sound type on its own audio source. Music follows
 * DeviceData.Music and every other sound DeviceData.SFX; Mute silences all of them. OnSFXChanged
 * is raised whenever those settings change, and every player then mutes or unmutes its sources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static Action OnSFXChanged = () => { };

    private Dictionary<SoundType, AudioSource> sources = new Dictionary<SoundType, AudioSource>();
    private bool isMuted;

    public void PlaySound(SoundType type)
    {
        PlaySound(type, false, 1f);
    }

    public void PlaySound(SoundType type, bool loop)
    {
        PlaySound(type, loop, 1f);
    }

    public void PlaySound(SoundType type, float volume)
    {
        PlaySound(type, false, volume);
    }

    public void StopSound(SoundType type)
    {
        if (sources.ContainsKey(type))
        {
            sources[type].Stop();
        }
    }

    public void Mute()
    {
        isMuted = true;
        RefreshMute();
    }

    public void UnMute()
    {
        isMuted = false;
        RefreshMute();
    }

    private void Awake()
    {
        OnSFXChanged += RefreshMute;
    }

    private void OnDestroy()
    {
        OnSFXChanged -= RefreshMute;
    }

    private void PlaySound(SoundType type, bool loop, float volume)
    {
        SoundInfo sound = DBs.SoundsDB.GetSound(type);
        if (sound == null)
        {
            return;
        }

        if (!sources.ContainsKey(type))
        {
            sources.Add(type, gameObject.AddComponent<AudioSource>());
        }

        AudioSource source = sources[type];
        source.clip = sound.Clip;
        source.loop = loop;
        source.volume = volume;
        source.mute = IsSoundMuted(type);
        if (!source.mute || loop)
        {
            source.Play();
        }
    }

    private bool IsSoundMuted(SoundType type)
    {
        return isMuted || (type == SoundType.MusicBG ? !DeviceData.Music : !DeviceData.SFX);
    }

    private void RefreshMute()
    {
        foreach (var source in sources)
        {
            source.Value.mute = IsSoundMuted(source.Key);
        }
    }
}
