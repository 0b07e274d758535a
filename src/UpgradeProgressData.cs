/*
 * Holds one upgrade entry: target ID, level and upgrade type, all stored as ints, with the type
 * exposed as SpaceClicker_Core.UpgradeType. Unlike CommonVariables, its cloud write and read use
 * the raw stored ints, including the type's numeric value. As a result, the enum's integer values
 * are what end up in the container.
 */
using System;

[Serializable]
public class UpgradeProgressData : PlayerDataSerializable
{
    private const string KEY_TARGET_ID = "TARGET_ID";
    private const string KEY_UPGRADE_LEVEL = "UPGRADE_LEVEL";
    private const string KEY_UPGRADE_TYPE = "UPGRADE_TYPE";

    private AntiHackInt targetID = new AntiHackInt();
    private AntiHackInt upgradeLevel = new AntiHackInt();
    private AntiHackInt upgradeType = new AntiHackInt();

    public UpgradeProgressData() { }

    public UpgradeProgressData(SimpleJSON.JSONNode node, string key)
    : base(node, key) { }

    public int TargetID
    {
        get
        {
            return targetID.p_value;
        }
        set
        {
            targetID.p_value = value;
            OnDataChanged(KEY_TARGET_ID, this.TargetID);
        }
    }

    public int UpgradeLevel
    {
        get
        {
            return upgradeLevel.p_value;
        }
        set
        {
            upgradeLevel.p_value = value;
            OnDataChanged(KEY_UPGRADE_LEVEL, this.UpgradeLevel);
        }
    }

    public SpaceClicker_Core.UpgradeType UpgradeType
    {
        get
        {
            try
            {
                // The stored int is cast straight to the enum type.
                return (SpaceClicker_Core.UpgradeType) upgradeType.p_value;
            }
            catch
            {
                UnityEngine.Debug.Log("Bad upgrade type: " + upgradeType.p_value);
                return SpaceClicker_Core.UpgradeType.None;
            }
        }
        set
        {
            upgradeType.p_value = (int) value;
            // The setter reports the stored int rather than the enum value.
            OnDataChanged(KEY_UPGRADE_TYPE, upgradeType.p_value);
        }
    }

    protected override void InitWithDefaults()
    {
        targetID.p_value = 0;
        upgradeLevel.p_value = 0;
        // New entries default to the Clicker type rather than None.
        upgradeType.p_value = (int) SpaceClicker_Core.UpgradeType.Clicker;
    }

    protected override void GetDataToCloud()
    {
        // Raw ints are written instead of the properties, so the type goes out as its number.
        AddToContainer(KEY_TARGET_ID, targetID.p_value);
        AddToContainer(KEY_UPGRADE_LEVEL, upgradeLevel.p_value);
        AddToContainer(KEY_UPGRADE_TYPE, upgradeType.p_value);
    }

    protected override void ReadCloudData()
    {
        // Each Get receives the current int as its second argument, and the result is stored
        // straight back into the wrapper.
        targetID.p_value = Get(KEY_TARGET_ID, targetID.p_value);
        upgradeLevel.p_value = Get(KEY_UPGRADE_LEVEL, upgradeLevel.p_value);
        upgradeType.p_value = Get(KEY_UPGRADE_TYPE, upgradeType.p_value);
    }
}
