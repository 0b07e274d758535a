/*
 * Asset list of sounds. GetSound returns the first entry of a type or null, and SoundPlayer skips
 * playing on null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundsDB : ScriptableObject
{
    [SerializeField]
    private List<SoundInfo> sounds;

    public SoundInfo GetSound(SoundType type)
    {
        return sounds.Find(x => x.Type == type);
    }
}
