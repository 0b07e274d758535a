/*
 * Stores per-building display data (icon, name, story text) as a ScriptableObject asset whose
 * fields are set in the inspector and only read from code. Each entry carries its own BuildingID,
 * so lookups can match by ID rather than by list position.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingsVisualInfoDB : ScriptableObject
{
    [SerializeField]
    private List<BuildingVisualInfo> infos;

    public List<BuildingVisualInfo> Infos
    {
        get
        {
            return this.infos;
        }
    }
}

[System.Serializable]
public class BuildingVisualInfo
{
    [SerializeField]
    private int buildingID;
    [SerializeField]
    private Sprite icon;
    [SerializeField]
    private string name;
    [SerializeField]
    private string storyNote;

    public int BuildingID
    {
        get
        {
            return buildingID;
        }
    }

    public Sprite Icon
    {
        get
        {
            return icon;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    public string StoryNote
    {
        get
        {
            return storyNote;
        }
    }
}
