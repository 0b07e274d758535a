/*
 * Game-wide tuning values kept in a ScriptableObject asset. The field initializers are defaults
 * that the asset's serialized values override. Nearly every value is read-only through a property.
 * CurrentFortuneWheelBonusMultiplier and SpeedUpWelcomeDelay also have setters, so runtime writes
 * to them change this shared asset instance, which every holder of the reference sees.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonSettings : ScriptableObject
{
    /// <summary>
    /// Each template begins with a space so that it sits apart from the amount it follows; the size
    /// and sprite tags are rich-text markup, with sprite index 0.
    /// </summary>
    [SerializeField]
    private string coinIconTemplate = " <size=30><sprite=0></size>";
    [SerializeField]
    private string premiumCashIconTemplate = " <sprite=0>";
    [SerializeField]
    private string statsCoinTemplate = " <size=33><sprite=0></size>";

    [SerializeField]
    private int maxBuildingLevel = 999;

    [SerializeField]
    private int upgradesListCount = 5;

    [SerializeField]
    private double incomeTimeCap = 0.33;

    [SerializeField]
    private double startCash = 50;

    [SerializeField]
    private double bonusPerEngineer = 0.05;

    [SerializeField]
    private int buildingsAmount = 60;

    [SerializeField]
    private int lastWorldID = 5;

    //Boosts stuff
    [SerializeField]
    private int speedUpMultiplier = 30;
    [SerializeField]
    private FortuneWheelBonus currentFortuneWheelBonusMultiplier;
    [SerializeField]
    private double speedUpBonusTime = 60;
    [SerializeField]
    private double fortuneWheelBonusTime = 7200;
    /// <summary>
    /// Unity does not serialize Dictionary fields, so this map is neither shown in the inspector
    /// nor stored in the asset; its values come only from this initializer, 4 for key 0 and 50 for
    /// key 1.
    /// </summary>
    [SerializeField]
    private Dictionary<int, double> temporaryBoostsMultipliers = new Dictionary<int, double>
    {
        {0, 4f}, //AdsBoostersManager.DoubleEarningsID
        {1, 50f} //AdsBoostersManager.AdsBannerID
    };
    /// <summary>
    /// The float literal 0.5f converts exactly to the double 0.5.
    /// </summary>
    [SerializeField]
    private double upgradeMultiplier = 0.5f;
    /// <summary>
    /// Eighteen ascending level thresholds from 25 to 1000, kept in the order written.
    /// </summary>
    [SerializeField]
    private List<int> buildingsIncomeSpeedBoostsLevels = new List<int>()
    {
        25, 50, 100, 150, 200,
        300, 400, 500, 550, 600,
        650, 700, 750, 800, 850,
        900, 950, 1000
    };
    [SerializeField]
    private int speedUpWelcomeDelay = 11;

    //% of buildings to be unlocked to recommend engineers reset popup
    [SerializeField]
    private double recommendedEngineersPercentToReset = 0.25f;

    [SerializeField]
    private double delayBetweenActionAnimations = 5f;

    [SerializeField]
    private double speedUpPopUpFrequency = 15;
    [SerializeField]
    private double speedUpPopUpHigherFrequency = 4;
    [SerializeField]
    private double speedUpPopUpTimeReduceAfterStart = 13f;

    [SerializeField]
    private float delayBetweenRateUsPopups = 60;

    [SerializeField]
    private double speedUpButtonShowDuration = 10f;

    public string CashIconTemplate
    {
        get
        {
            return coinIconTemplate;
        }
    }

    public string PremiumCashIconTemplate
    {
        get
        {
            return premiumCashIconTemplate;
        }
    }

    public string StatsCoinTemplate
    {
        get
        {
            return statsCoinTemplate;
        }
    }

    public int MaxBuildingLevel
    {
        get
        {
            return maxBuildingLevel;
        }
    }

    public int UpgradesListCount
    {
        get
        {
            return upgradesListCount;
        }
    }

    public double IncomeTimeCap
    {
        get
        {
            return incomeTimeCap;
        }
    }

    public double StartCash
    {
        get
        {
            return startCash;
        }
    }

    public double BonusPerEngineer
    {
        get {
            return bonusPerEngineer;
        }
    }

    public int BuildingsAmount
    {
        get
        {
            return buildingsAmount;
        }
    }

    public int LastWorldID
    {
        get
        {
            return lastWorldID;
        }
    }

    public int SpeedUpMultiplier
    {
        get
        {
            return speedUpMultiplier;
        }
    }

    public FortuneWheelBonus CurrentFortuneWheelBonusMultiplier
    {
        get
        {
            return currentFortuneWheelBonusMultiplier;
        }

        // The setter writes into the asset instance, so the change is visible to every object
        // holding this settings reference.
        set
        {
            currentFortuneWheelBonusMultiplier = value;
        }
    }

    public double SpeedUpBonusTime
    {
        get
        {
            return speedUpBonusTime;
        }
    }

    public double FortuneWheelBonusTime
    {
        get
        {
            return fortuneWheelBonusTime;
        }
    }

    public Dictionary<int, double> TemporaryBoostsMultipliers
    {
        get
        {
            return temporaryBoostsMultipliers;
        }
    }

    public double UpgradeMultiplier
    {
        get
        {
            return upgradeMultiplier;
        }
    }

    public List<int> BuildingsIncomeSpeedBoostsLevels
    {
        get
        {
            return buildingsIncomeSpeedBoostsLevels;
        }
    }

    public int SpeedUpWelcomeDelay
    {
        get
        {
            return speedUpWelcomeDelay;
        }
        // Like the other setter, this writes into the shared asset instance rather than into a
        // per-session copy.
        set
        {
            speedUpWelcomeDelay = value;
        }
    }

    /// <summary>
    /// The value is a fraction, not a percent: with the default buildingsAmount of 60, 0.25 means
    /// 15 buildings.
    /// </summary>
    public double RecommendedEngineersPercentToReset
    {
        get
        {
            return recommendedEngineersPercentToReset;
        }
    }

    public double DelayBetweenActionAnimations
    {
        get
        {
            return delayBetweenActionAnimations;
        }
    }

    public double SpeedUpPopUpFrequency
    {
        get
        {
            return speedUpPopUpFrequency;
        }
    }

    public double SpeedUpPopUpHigherFrequency
    {
        get
        {
            return speedUpPopUpHigherFrequency;
        }
    }

    public double SpeedUpPopUpTimeReduceAfterStart
    {
        get
        {
            return speedUpPopUpTimeReduceAfterStart;
        }
    }

    public float DelayBetweenRateUsPopups
    {
        get
        {
            return delayBetweenRateUsPopups;
        }
    }

    public double SpeedUpButtonShowDuration
    {
        get
        {
            return speedUpButtonShowDuration;
        }
    }
}
