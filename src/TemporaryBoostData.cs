/*
 * Holds one timed boost entry: its ID, an active flag kept as a 0/1 int, and the time left kept as
 * text and parsed to double on read. Like the other player data classes, it fills in defaults,
 * writes each value into the container under its key and reads each value back with the current
 * value as the second argument.
 */
using System;
using UnityEngine;

[Serializable]
public class TemporaryBoostData : PlayerDataSerializable
{
    private const string KEY_ID = "ID";
    private const string KEY_IS_ACTIVE = "IS_ACTIVE";
    private const string KEY_TIME_LEFT = "TIME_LEFT";

    private AntiHackInt id = new AntiHackInt();
    private AntiHackInt isActive = new AntiHackInt();
    private AntiHackString timeLeft = new AntiHackString();

    public TemporaryBoostData(int boostID)
    {
        // Sets the ID directly, without calling OnDataChanged.
        id.p_value = boostID;
    }

    public TemporaryBoostData(SimpleJSON.JSONNode node, string key)
    : base(node, key) { }

    public int ID
    {
        get
        {
            return id.p_value;
        }
        set
        {
            id.p_value = value;
            OnDataChanged(KEY_ID, this.ID);
        }
    }

    public bool IsActive
    {
        get
        {
            // Any nonzero stored value reads as true.
            return System.Convert.ToBoolean(isActive.p_value);
        }
        set
        {
            isActive.p_value = System.Convert.ToInt32(value);
            OnDataChanged(KEY_IS_ACTIVE, this.IsActive);
        }
    }

    public double TimeLeft
    {
        get
        {
            // Empty or unparsable text yields 0 rather than throwing; for example, "12.5" reads as
            // 12.5 and "x" as 0.
            string value = timeLeft.p_value;
            if(!String.IsNullOrEmpty(value))
            {
                double result = 0;
                if(double.TryParse(value, out result))
                {
                    return result;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        set
        {
            // OnDataChanged receives the value parsed back from the stored text, not the raw
            // argument.
            timeLeft.p_value = value.ToString();
            OnDataChanged(KEY_TIME_LEFT, this.TimeLeft);
        }
    }

    protected override void InitWithDefaults()
    {
        id.p_value = 0;
        isActive.p_value = 0;
        timeLeft.p_value = "0";
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(KEY_ID, this.ID);
        AddToContainer(KEY_IS_ACTIVE, this.IsActive);
        AddToContainer(KEY_TIME_LEFT, this.TimeLeft);
    }

    protected override void ReadCloudData()
    {
        // Each Get is given the current value. The flag comes back as a bool and is stored as 1 or
        // 0, and the time left is turned back into text.
        id.p_value = Get(KEY_ID, this.ID);
        isActive.p_value = Get(KEY_IS_ACTIVE, this.IsActive) ? 1 : 0;
        timeLeft.p_value = Get(KEY_TIME_LEFT, this.TimeLeft).ToString();
    }
}
