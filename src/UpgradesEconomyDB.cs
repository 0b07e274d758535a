/*
 * Builds upgrade cost entries from a string table, where data[row, column] holds row 0 as the type
 * code, row 1 as the target code and row 3 as the cost. Columns that share a type and a target
 * collapse into one UpgradeInfo, whose Costs grow in column order.
 */
using System.Collections.Generic;
using UnityEngine;
using SpaceClicker_Core;
using System;

public class UpgradesEconomyDB : ScriptableObject
{
    [SerializeField]
    private List<UpgradeInfo> upgradesInfo;

    public List<UpgradeInfo> UpgradesInfo
    {
        get
        {
            return upgradesInfo;
        }
    }

    private static Dictionary<string, int> fm;

    /// <summary>
    /// Replaces upgradesInfo outright. Only columns from 1 up to, but not including, the last are
    /// read. Cash income targets are offset by worldID*10, so "b3" in world 2 gives 2 + 20 = 22.
    /// Unknown codes still produce an entry with type None or target -1.
    /// </summary>
    public void AddElemToList(string[,] data, int worldID)
    {
        upgradesInfo = new List<UpgradeInfo>();
        double cost = 0;
        var upgradeType = UpgradeType.None;
        int targetID;
        for (int column = 1; column < data.GetLength(1) - 1; column++)
        {
            data[0, column] = RemoveCommas(data[0, column]);
            data[1, column] = RemoveCommas(data[1, column]);
            data[2, column] = RemoveCommas(data[2, column]);
            data[3, column] = RemoveCommas(data[3, column]);

            upgradeType = GetUpgradeType(data[0, column]);
            targetID = GetTargetID(data[1, column]);
            if (upgradeType == UpgradeType.CashIncomeUpgrade)
            {
                targetID = targetID + worldID * 10;
            }
            // Commas were stripped earlier, so "1,500" parses as 1500. A failed parse leaves cost
            // at 0, and that 0 is still stored.
            double.TryParse(data[3, column], out cost);
            // The search is linear for each column and must match both target and type.
            var upgradeInfo = upgradesInfo.Find(x => x.TargetID == targetID && x.UpgradeType == upgradeType);
            if (upgradeInfo == null)
            {
                upgradesInfo.Add(new UpgradeInfo(targetID, upgradeType, cost));
            }
            else
            {
                upgradeInfo.Costs.Add(cost);
            }
        }
    }

    /// <summary>
    /// "b1" through "b10" map to 0 through 9, and "b11" also maps to 0. Null and any other text
    /// give -1.
    /// </summary>
    private int GetTargetID(string data)
    {
        switch (data)
        {
            case "b1":
                return 0;

            case "b2":
                return 1;

            case "b3":
                return 2;

            case "b4":
                return 3;

            case "b5":
                return 4;

            case "b6":
                return 5;

            case "b7":
                return 6;

            case "b8":
                return 7;

            case "b9":
                return 8;

            case "b10":
                return 9;

            case "b11":
                return 0;

            default:
                return -1;
        }
    }

    private UpgradeType GetUpgradeType(string data)
    {
        switch (data)
        {
            case "u1":
                return UpgradeType.BuildingIncomeUpgrade;

            case "u2":
                return UpgradeType.CashIncomeUpgrade;

            default:
                return UpgradeType.None;
        }
    }

    /// <summary>
    /// Null passes through unchanged.
    /// </summary>
    private string RemoveCommas(string data)
    {
        if (data != null)
        {
            data = data.Replace(",", string.Empty);
        }
        return data;
    }
}
