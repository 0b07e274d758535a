/*
 * Keeps the player's core progress values, such as cash, premium cash, engineers, current world,
 * session income, bonus timers and flags, the temporary boost list and a few seen flags, and
 * exposes each as a typed property. Large numbers are kept as strings and parsed back to double on
 * every read, falling back to 0, while flags are kept as 0/1 ints. Each setter stores the new
 * value and then reports its key and the re-read value through OnDataChanged. The three overrides
 * seed starting values, write every value into the container under its key and read them back, so
 * each key must match in GetDataToCloud and ReadCloudData.
 */
using System;
using UnityEngine;

[Serializable]
public class CommonVariables : PlayerDataSerializable
{
    /// <summary>
    /// Kept as a plain reference rather than a wrapper; the setter and ReadCloudData replace it
    /// wholesale, and InitWithDefaults gives it an empty list.
    /// </summary>
    private PlayerDataList<TemporaryBoostData> temporaryBoostsData;
    /// <summary>
    /// Plain bool, unlike the other flags, which are stored as 0 or 1 in AntiHackInt fields.
    /// </summary>
    private bool wasAnyPlaneNoteEverSeen;

    /// <summary>
    /// These key strings are used both when writing to and when reading from the container, so
    /// renaming one leaves values stored under the old key unread.
    /// </summary>
    private const string KEY_CASH = "CASH";
    private const string KEY_PREMIUM_CASH = "PREMIUM_CASH";
    private const string KEY_ENGINEERS = "ENGINEERS";
    private const string KEY_WORLD_ID = "WORLD_ID";
    private const string KEY_SESSION_INCOME = "SESSION_INCOME";
    private const string KEY_USER_MAX_SESSION_INCOME = "USER_MAX_SESSION_INCOME";
    private const string KEY_LAST_INCOME = "LAST_INCOME_TIME";
    private const string KEY_SPEED_UP_BONUS_TIME_LEFT = "SPEED_UP_BONUS_TIME_LEFT";
    private const string KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT = "FORTUNE_WHEEL_BONUS_TIME_LEFT";
    private const string KEY_SPEED_UP_BONUS_ACTIVE = "SPEED_UP_BONUS_ACTIVE";
    private const string KEY_FORTUNE_WHEEL_BONUS_ACTIVE = "FORTUNE_WHEEL_BONUS_ACTIVE";
    private const string KEY_TEMPORARY_BOOSTS_DATA = "TEMPORARY_BOOSTS_DATA";
    private const string KEY_POCKET_BOOSTER_LEVEL = "POCKET_BOOSTER_LEVEL";
    private const string KEY_RESET_NUMBER = "RESET_NUMBER";
    private const string KEY_WAS_SECOND_WORLD_SEEN = "WAS_SECOND_WORLD_SEEN";
    private const string KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN = "WAS_ANY_PLANE_NOTE_EVER_SEEN";

    /// <summary>
    /// Double-valued data (cash, engineers, incomes, bonus timers) and the last income time are
    /// held as text in AntiHackString fields, while integers and flags are held in AntiHackInt
    /// fields.
    /// </summary>
    private AntiHackString cash = new AntiHackString();
    private AntiHackInt premiumCash = new AntiHackInt();
    private AntiHackString engineers = new AntiHackString();
    private AntiHackInt worldID = new AntiHackInt();
    private AntiHackString sessionIncome = new AntiHackString();
    private AntiHackString userMaxSessionIncome = new AntiHackString();
    private AntiHackString lastIncomeTime = new AntiHackString();
    private AntiHackString speedUpBonusTimeLeft = new AntiHackString();
    private AntiHackString fortuneWheelBonusTimeLeft = new AntiHackString();
    private AntiHackInt speedUpBonusActive = new AntiHackInt();
    private AntiHackInt fortuneWheelBonusActive = new AntiHackInt();
    private AntiHackInt pocketBoosterLevel = new AntiHackInt();
    private AntiHackInt resetNumber = new AntiHackInt();
    private AntiHackInt wasSecondWorldSeen = new AntiHackInt();

    public CommonVariables() { }

    public CommonVariables(SimpleJSON.JSONNode node, string key)
    : base(node, key) { }

    public double Cash
    {
        get
        {
            // The stored text is parsed on each read. Null, empty or unparsable text yields 0, so
            // "1500.5" returns 1500.5 and "abc" returns 0. The parse uses the current culture, as
            // does ToString in the setter.
            string value = cash.p_value;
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
            // The value is stored through ToString, and OnDataChanged receives the value read back
            // through the getter, so listeners see the parsed number rather than the raw argument.
            cash.p_value = value.ToString();
            OnDataChanged(KEY_CASH, this.Cash);
        }
    }

    public int PremiumCash
    {
        get
        {
            return premiumCash.p_value;
        }
        set
        {
            premiumCash.p_value = value;
            OnDataChanged(KEY_PREMIUM_CASH, this.PremiumCash);
        }
    }

    public double Engineers
    {
        get
        {
            // This uses the same parse with a 0 fallback as Cash.
            string value = engineers.p_value;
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
            engineers.p_value = value.ToString();
            // After the notification, the value is also copied into CachedPlayerData as an int
            // with the fraction dropped, so 12.9 engineers are cached as 12.
            OnDataChanged(KEY_ENGINEERS, this.Engineers);

            // move data to cache
            CachedPlayerData.CachedEngineersCount = (int) value;
        }
    }

    public int WorldID
    {
        get
        {
            return worldID.p_value;
        }
        set
        {
            worldID.p_value = value;
            OnDataChanged(KEY_WORLD_ID, this.WorldID);

            // move data to cache
            CachedPlayerData.CachedWorldID = value;
        }
    }

    /// <summary>
    /// Session income uses the same string-backed storage as Cash; an empty or unreadable value
    /// reads as 0.
    /// </summary>
    public double SessionIncome
    {
        get
        {
            string value = sessionIncome.p_value;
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
            sessionIncome.p_value = value.ToString();
            OnDataChanged(KEY_SESSION_INCOME, this.SessionIncome);
        }
    }

    public double UserMaxSessionIncome
    {
        get
        {
            // This uses the same parse with a 0 fallback; the value is stored and notified
            // independently of SessionIncome.
            string value = userMaxSessionIncome.p_value;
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
            userMaxSessionIncome.p_value = value.ToString();
            OnDataChanged(KEY_USER_MAX_SESSION_INCOME, this.UserMaxSessionIncome);
        }
    }

    public DateTime LastIncomeTime
    {
        get
        {
            // CommonMethods.ReadIndependentDate turns the string into a DateTime. It is the
            // counterpart of the IndependentFormat extension used in the setter and in
            // InitWithDefaults.
            return CommonMethods.ReadIndependentDate(lastIncomeTime.p_value);
        }
        set
        {
            lastIncomeTime.p_value = value.IndependentFormat();
            // Unlike the numeric setters, this one reports the stored string itself rather than a
            // DateTime.
            OnDataChanged(KEY_LAST_INCOME, lastIncomeTime.p_value);
        }
    }

    /// <summary>
    /// The bonus timers use the same string-backed double storage, so a cleared or unreadable timer
    /// reads as 0.
    /// </summary>
    public double SpeedUpBonusTimeLeft
    {
        get
        {
            string value = speedUpBonusTimeLeft.p_value;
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
            speedUpBonusTimeLeft.p_value = value.ToString();
            OnDataChanged(KEY_SPEED_UP_BONUS_TIME_LEFT, this.SpeedUpBonusTimeLeft);
        }
    }

    public double FortuneWheelBonusTimeLeft
    {
        get
        {
            string value = fortuneWheelBonusTimeLeft.p_value;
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
            fortuneWheelBonusTimeLeft.p_value = value.ToString();
            OnDataChanged(KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT, this.FortuneWheelBonusTimeLeft);
        }
    }

    public bool SpeedUpBonusActive
    {
        get
        {
            // The flag is stored as an int. Convert.ToBoolean turns any nonzero value into true
            // and 0 into false, and the setter writes 1 or 0.
            return System.Convert.ToBoolean(speedUpBonusActive.p_value);
        }
        set
        {
            speedUpBonusActive.p_value = System.Convert.ToInt32(value);
            OnDataChanged(KEY_SPEED_UP_BONUS_ACTIVE, this.SpeedUpBonusActive);
        }
    }

    public bool FortuneWheelBonusActive
    {
        get
        {
            return System.Convert.ToBoolean(fortuneWheelBonusActive.p_value);
        }
        set
        {
            fortuneWheelBonusActive.p_value = System.Convert.ToInt32(value);
            OnDataChanged(KEY_FORTUNE_WHEEL_BONUS_ACTIVE, this.FortuneWheelBonusActive);
        }
    }

    /// <summary>
    /// The setter replaces the whole list and notifies. Changes made inside the returned list do
    /// not pass through this setter.
    /// </summary>
    public PlayerDataList<TemporaryBoostData> TemporaryBoostsData
    {
        get
        {
            return temporaryBoostsData;
        }
        set
        {
            temporaryBoostsData = value;
            OnDataChanged(KEY_TEMPORARY_BOOSTS_DATA, this.TemporaryBoostsData);
        }
    }

    public int PocketBoosterLevel
    {
        get
        {
            return pocketBoosterLevel.p_value;
        }
        set
        {
            pocketBoosterLevel.p_value = value;
            OnDataChanged(KEY_POCKET_BOOSTER_LEVEL, this.PocketBoosterLevel);
        }
    }

    public int ResetNumber
    {
        get
        {
            return resetNumber.p_value;
        }
        set
        {
            resetNumber.p_value = value;
            OnDataChanged(KEY_RESET_NUMBER, this.ResetNumber);
        }
    }

    public bool WasSecondWorldSeen
    {
        get
        {
            // The same 0/1 int storage applies here: any nonzero stored value reads as true.
            return Convert.ToBoolean(wasSecondWorldSeen.p_value);
        }
        set
        {
            wasSecondWorldSeen.p_value = Convert.ToInt32(value);
            OnDataChanged(KEY_WAS_SECOND_WORLD_SEEN, this.WasSecondWorldSeen);
        }
    }

    public bool WasAnyPlaneNoteEverSeen
    {
        get
        {
            return wasAnyPlaneNoteEverSeen;
        }
        set
        {
            wasAnyPlaneNoteEverSeen = value;
            OnDataChanged(KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN, this.WasAnyPlaneNoteEverSeen);
        }
    }

    protected override void InitWithDefaults()
    {
        // Starting cash comes from DBs.CommonSettings.StartCash. Every other number starts at 0,
        // except resetNumber, which starts at 1.
        cash.p_value = DBs.CommonSettings.StartCash.ToString();
        premiumCash.p_value = 0;
        engineers.p_value = "0";
        worldID.p_value = 0;
        sessionIncome.p_value = "0";
        userMaxSessionIncome.p_value = "0";
        // The last income time starts at the current UTC time, in the same text format the getter
        // reads.
        lastIncomeTime.p_value = DateTime.UtcNow.IndependentFormat();
        speedUpBonusTimeLeft.p_value = "0";
        fortuneWheelBonusTimeLeft.p_value = "0";
        speedUpBonusActive.p_value = 0;
        fortuneWheelBonusActive.p_value = 0;
        temporaryBoostsData = new PlayerDataList<TemporaryBoostData>();
        pocketBoosterLevel.p_value = 0;
        resetNumber.p_value = 1;
        wasSecondWorldSeen.p_value = 0;
        wasAnyPlaneNoteEverSeen = false;
    }

    protected override void GetDataToCloud()
    {
        // Doubles and flags are written through their typed properties, so the stored text is sent
        // as parsed numbers and the ints as bools.
        AddToContainer(KEY_CASH, this.Cash);
        AddToContainer(KEY_PREMIUM_CASH, this.PremiumCash);
        AddToContainer(KEY_ENGINEERS, this.Engineers);
        AddToContainer(KEY_WORLD_ID, this.WorldID);
        AddToContainer(KEY_SESSION_INCOME, this.SessionIncome);
        AddToContainer(KEY_USER_MAX_SESSION_INCOME, this.UserMaxSessionIncome);
        // The last income time is written as its raw string rather than through LastIncomeTime.
        AddToContainer(KEY_LAST_INCOME, lastIncomeTime.p_value);
        AddToContainer(KEY_SPEED_UP_BONUS_TIME_LEFT, this.SpeedUpBonusTimeLeft);
        AddToContainer(KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT, this.FortuneWheelBonusTimeLeft);
        AddToContainer(KEY_SPEED_UP_BONUS_ACTIVE, this.SpeedUpBonusActive);
        AddToContainer(KEY_FORTUNE_WHEEL_BONUS_ACTIVE, this.FortuneWheelBonusActive);
        AddToContainer(KEY_TEMPORARY_BOOSTS_DATA, this.TemporaryBoostsData);
        AddToContainer(KEY_POCKET_BOOSTER_LEVEL, this.PocketBoosterLevel);
        AddToContainer(KEY_RESET_NUMBER, this.ResetNumber);
        AddToContainer(KEY_WAS_SECOND_WORLD_SEEN, this.WasSecondWorldSeen);
        AddToContainer(KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN, this.wasAnyPlaneNoteEverSeen);
    }

    protected override void ReadCloudData()
    {
        // Each Get receives the current value as its second argument, the same shape as
        // PlayerData.GetValue's default. Each result is then converted back to its storage form:
        // doubles to text, bools to 1 or 0.
        this.cash.p_value = this.Get(KEY_CASH, this.Cash).ToString();
        this.premiumCash.p_value = this.Get(KEY_PREMIUM_CASH, this.PremiumCash);
        this.engineers.p_value = this.Get(KEY_ENGINEERS, this.Engineers).ToString();
        this.worldID.p_value = this.Get(KEY_WORLD_ID, this.WorldID);
        this.sessionIncome.p_value = this.Get(KEY_SESSION_INCOME, this.SessionIncome).ToString();
        this.userMaxSessionIncome.p_value = this.Get(KEY_USER_MAX_SESSION_INCOME, this.UserMaxSessionIncome).ToString();
        // The date is read and stored as text, which keeps it in the independent format.
        this.lastIncomeTime.p_value = this.Get(KEY_LAST_INCOME, this.lastIncomeTime.p_value).ToString();
        this.speedUpBonusTimeLeft.p_value = this.Get(KEY_SPEED_UP_BONUS_TIME_LEFT, this.SpeedUpBonusTimeLeft).ToString();
        this.fortuneWheelBonusTimeLeft.p_value = this.Get(KEY_FORTUNE_WHEEL_BONUS_TIME_LEFT, this.FortuneWheelBonusTimeLeft).ToString();
        this.speedUpBonusActive.p_value = this.Get(KEY_SPEED_UP_BONUS_ACTIVE, this.SpeedUpBonusActive) ? 1 : 0;
        this.fortuneWheelBonusActive.p_value = this.Get(KEY_FORTUNE_WHEEL_BONUS_ACTIVE, this.FortuneWheelBonusActive) ? 1 : 0;
        // The boost list reference is replaced with whatever Get returns.
        this.temporaryBoostsData = Get(KEY_TEMPORARY_BOOSTS_DATA, this.TemporaryBoostsData);
        this.pocketBoosterLevel.p_value = Get(KEY_POCKET_BOOSTER_LEVEL, this.PocketBoosterLevel);
        this.resetNumber.p_value = Get(KEY_RESET_NUMBER, this.ResetNumber);
        this.wasSecondWorldSeen.p_value = Get(KEY_WAS_SECOND_WORLD_SEEN, this.WasSecondWorldSeen) ? 1 : 0;
        this.wasAnyPlaneNoteEverSeen = Get(KEY_WAS_ANY_PLANE_NOTE_EVER_SEEN, this.wasAnyPlaneNoteEverSeen);
    }
}
