/*
 * One upgrade's type, target and list of costs, either serialized in the economy asset or built
 * when a table is imported.
 */
using System.Collections.Generic;
using UnityEngine;
using SpaceClicker_Core;
using System;

[Serializable]
public class UpgradeInfo
{
    [SerializeField]
    private UpgradeType upgradeType;

    [SerializeField]
    private int targetID;

    [SerializeField]
    private List<double> costs;

    /// <summary>
    /// Starts Costs with the single given cost. Later costs for the same type and target are
    /// appended through the Costs list.
    /// </summary>
    public UpgradeInfo(int targetID, UpgradeType upgradeType, double cost)
    {
        this.targetID = targetID;
        this.upgradeType = upgradeType;
        costs = new List<double>();
        costs.Add(cost);
    }

    public int TargetID
    {
        get
        {
            return targetID;
        }
    }

    public UpgradeType UpgradeType
    {
        get
        {
            return upgradeType;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<double> Costs
    {
        get
        { return costs; }
    }
}
