/*
 * Holds each building's per-level economy figures as a Unity asset and builds them from a grid of
 * strings. BuildingsEconomyDB.AddElemToList reads the grid in groups of three rows per building,
 * in the order income, cost, time. It reads one column per level and passes each parsed triple to
 * BuildingInfo.AddElemToList, which wraps it in a BuildingLevelInfo. Levels are appended in column
 * order, so an index in EconomyInfo follows the column position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BuildingInfo
{
    [SerializeField]
    private int buildingID;
    [SerializeField]
    private List<BuildingLevelInfo> economyInfo;

    public int BuildingID
    {
        get
        {
            return buildingID;
        }

        set
        {
            buildingID = value;
        }
    }

    public List<BuildingLevelInfo> EconomyInfo
    {
        get
        {
            return economyInfo;
        }

        set
        {
            economyInfo = value;
        }
    }

    public void AddElemToList(double cost, double income, double time)
    {
        // A BuildingInfo made with new has a null economyInfo until EconomyInfo is assigned, as
        // the loader below does before it adds levels.
        economyInfo.Add(new BuildingLevelInfo(cost, income, time));
    }
}

[System.Serializable]
public class BuildingLevelInfo
{
    [SerializeField]
    private double cost;
    [SerializeField]
    private double income;
    [SerializeField]
    private double time;

    public BuildingLevelInfo(double cost, double income, double time)
    {
        this.cost = cost;
        this.income = income;
        this.time = time;
    }

    public double Cost
    {
        get
        {
            return cost;
        }
    }

    public double Income
    {
        get
        {
            return income;
        }
    }

    public double Time
    {
        get
        {
            return time;
        }
    }
}

public class BuildingsEconomyDB : ScriptableObject
{
    [SerializeField]
    private List<BuildingInfo> buildings;

    public List<BuildingInfo> Buildings
    {
        get
        {
            return this.buildings;
        }
    }

    public void AddElemToList(string[,] data, int worldID)
    {
        // Any previously held buildings are discarded, not merged.
        buildings = new List<BuildingInfo>();

        double cost = 0;
        double income = 0;
        double time = 0;

        // The bound GetLength(0) - 2 skips a trailing group of fewer than three rows: with 6 rows,
        // i takes 0 and 3, so there are two buildings.
        for (int i = 0, j = 0; i < data.GetLength(0) - 2; i += 3, j++)
        {
            BuildingInfo buildingEconomy = new BuildingInfo();
            buildingEconomy.EconomyInfo = new List<BuildingLevelInfo>();
            // IDs are worldID * 10 + j, so world 2 yields IDs 20, 21 and so on, in group order.
            buildingEconomy.BuildingID = (worldID * 10) + j;
            // Column 0 and the last three columns are skipped: with 10 columns, levelNum runs 1 to
            // 6, giving six levels.
            for (int levelNum = 1; levelNum < data.GetLength(1) - 3; levelNum++)
            {
                // Commas are stripped in place, so the caller's array is changed as well.
                data[i, levelNum] = RemoveCommas(data[i, levelNum]);
                data[i + 1, levelNum] = RemoveCommas(data[i + 1, levelNum]);
                data[i + 2, levelNum] = RemoveCommas(data[i + 2, levelNum]);

                // The first row of each group is read as income and the second as cost, although
                // the constructor takes cost first. A failed TryParse sets the value to 0, so an
                // empty or non-numeric cell becomes 0.
                double.TryParse(data[i, levelNum], out income);
                double.TryParse(data[i + 1, levelNum], out cost);
                double.TryParse(data[i + 2, levelNum], out time);

                buildingEconomy.AddElemToList(cost, income, time);
            }

            buildings.Add(buildingEconomy);
        }
    }

    private string RemoveCommas(string data)
    {
        // Null cells pass through unchanged, and TryParse then yields 0 for them.
        if (data != null)
        {
            data = data.Replace(",", string.Empty);
        }
        return data;
    }
}
