using System;
using UnityEngine;

[Serializable]
public class BuildingProgressData : PlayerDataSerializable
{
    #region Private Fields
    private int old_id;
    private int localID;
    private int worldID;
    private string incomeProgress;
    private bool wasEverBought;

    private const string OBSOLETE_KEY_ID = "ID";
    private const string KEY_WORLD_ID = "WORLD_ID";
    private const string KEY_LOCAL_ID = "LOCAL_ID";
    private const string KEY_LEVEL = "LEVEL";
    private const string KEY_INCOME_PROGRESS = "INCOME_PROGRESS";
    private const string KEY_WAS_EVER_BOUGHT = "WAS_EVER_BOUGHT";

    private AntiHackInt level = new AntiHackInt();
    #endregion

    #region Properties
    public BuildingProgressData() { }

    public BuildingProgressData(SimpleJSON.JSONNode node, string key) : base(node, key) { }

    public int ID
    {
        get => old_id;
        set
        {
            old_id = value;
            OnDataChanged(OBSOLETE_KEY_ID, ID);
        }
    }

    public int Level
    {
        get => level.p_value; //max level is only define th number of levels the player has currently unlocked in local ID, it dosent need to be dynamic or customizable
        set
        {
            level.p_value = value;
            OnDataChanged(KEY_LEVEL, Level);
            CachedPlayerData.SetBuildingLevel(ID, value);
        }
    }

    public double IncomeProgress
    {
        get
        {
            if (!string.IsNullOrEmpty(incomeProgress))
            {
                double val = 0;
                if (double.TryParse(incomeProgress, out val))
                {
                    return val;
                }
                return 0;
            }
            return 0;
        }
        set
        {
            incomeProgress = value.ToString();
            OnDataChanged(KEY_INCOME_PROGRESS, incomeProgress);
        }
    }

    public bool WasEverBought
    {
        get => wasEverBought;
        set
        {
            wasEverBought = value;
            OnDataChanged(KEY_WAS_EVER_BOUGHT, WasEverBought);
        }
    }
    #endregion

    #region Methods
    protected override void InitWithDefaults()
    {
        worldID = -1;
        localID = -1;
        old_id = -1;
        level.p_value = 0;
        incomeProgress = "0";
        wasEverBought = false;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(OBSOLETE_KEY_ID, ID);
        AddToContainer(KEY_LEVEL, Level);
        AddToContainer(KEY_INCOME_PROGRESS, incomeProgress);
        AddToContainer(KEY_WAS_EVER_BOUGHT, wasEverBought);
    }

    protected override void ReadCloudData()
    {
        if (old_id != -1) // For OLD LEVEL SAVE SYSTEM version player, --> to parse data to NEW version
        {
            worldID = old_id / 10;
            localID = old_id % 10;
            old_id = -1;
        }

        // this version below are not considering the NEW version fields at all, but the system just saves anyway, to avoid problems, we still save using multi key
        old_id = Get(OBSOLETE_KEY_ID, ID);
        level.p_value = Get(KEY_LEVEL, Level);
        incomeProgress = Get(KEY_INCOME_PROGRESS, incomeProgress).ToString();
        wasEverBought = Get(KEY_WAS_EVER_BOUGHT, wasEverBought);
    }
    #endregion
}
