/*
 * Keeps a per-world settings list as a ScriptableObject; each WorldSettings entry holds only the
 * cost to unlock the next world, set in the inspector and read-only from code.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonWorldSettings : ScriptableObject
{
    [SerializeField]
    private List<WorldSettings> worldSettings;

    public List<WorldSettings> WorldSettings
    {
        get
        {
            return worldSettings;
        }
    }
}

[System.Serializable]
public class WorldSettings
{
    [SerializeField]
    private double nextWorldUnlockCost;

    public double NextWorldUnlockCost
    {
        get
        {
            return nextWorldUnlockCost;
        }
    }
}
