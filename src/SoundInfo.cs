/*
 * Serializable pair of a SoundType and its AudioClip. SoundsDB looks entries up by type, and
 * SoundPlayer plays the clip.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundInfo
{
    [SerializeField]
    private SoundType type;

    [SerializeField]
    private AudioClip clip;

    public SoundType Type
    {
        get
        { return type; }
    }

    public AudioClip Clip
    {
        get
        { return clip; }
    }
}
