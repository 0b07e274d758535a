/*
 * Serialized list of upgrade visuals, each pairing a targetID with an icon and a display name. It
 * is loaded per world through DBs.UpgradesVisualInfoDB and does no lookup itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SpaceClicker_Core;

public class UpgradesVisualInfoDB : ScriptableObject
{
    [SerializeField]
    private List<UpgradeVisualInfo> infos;

    /// <summary>
    /// Returns the asset's own list, not a copy.
    /// </summary>
    public List<UpgradeVisualInfo> Infos
    {
        get
        {
            return infos;
        }
    }
}

[Serializable]
public class UpgradeVisualInfo
{
    [SerializeField]
    private int targetID;

    [SerializeField]
    private Sprite icon;

    [SerializeField]
    private string name;

    public int TargetID
    {
        get
        {
            return targetID;
        }
    }

    public Sprite Icon
    {
        get
        { return icon; }
    }

    public string Name
    {
        get
        { return name; }
    }
}
