/*
 * Opens the game's modal pop-ups one at a time and controls when the speed-up icon appears. Each
 * public TryDisplay method returns early while isAnyPopUpActive is set. Otherwise it activates its
 * pop-up object, sets the flag, and styles the pop-up from the current world's UIVisualInfo using
 * a fresh copy of the shared pop-up material. Pop-up items such as PremiumProductBoughtPopUpItem
 * and RateUsPopUpItem clear the flag through IsAnyPopUpActive when they close. Each frame, Update
 * compares the time since DeviceData.LastSpeedUpPopup against a per-world threshold to show or
 * hide the speed-up icon, and it reports the icon's first displays to analytics.
 */
using System;
using Firebase.Analytics;
using SpaceClicker_Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton, so pop-up items and buttons reach it through Singleton&lt;PopUPManager&gt;.Instance.
/// </summary>
public class PopUPManager : Singleton<PopUPManager>
{
    #region Varibles

    /// <summary>
    /// Template material. Each display copies it, so the per-pop-up color written to "_B" never
    /// changes this asset or any other pop-up.
    /// </summary>
    [SerializeField] Material popUPMaterialSource;

    /// <summary>
    /// Icon whose visibility Update toggles. Its SpeedUpVisualManager is fetched in Start.
    /// </summary>
    [SerializeField] private GameObject speedUpIcon;
    [SerializeField] private GameObject comebackPopUp;
    [SerializeField] private GameObject worldResetConfirmationPopUp;
    [SerializeField] private GameObject welcomePopUp;
    [SerializeField] private GameObject speedUpPopUp;
    [SerializeField] private GameObject settingsPopUp;
    [SerializeField] private GameObject fortuneWheelPopUp;
    /// <summary>
    /// Holds the SpecialShopProductPopUpItem used by TryDisplaySpecialShopElementPopUp.
    /// </summary>
    [SerializeField] private GameObject clockAcceleratorPopUp;
    [SerializeField] private GameObject rateUsPopUp;

    [SerializeField] private GameObject inAppResultPopUp;
    [SerializeField] private GameObject premiumProductBoughtPopUp;

    [SerializeField] private GameObject gameStoryPopUp;
    [SerializeField] private GameObject debugPopUp;

    private SpeedUpVisualManager speedUpVisualManager;
    /// <summary>
    /// One gate for all pop-ups: set by each TryDisplay method and cleared by the pop-up item when
    /// it closes. While it is true, further display requests are dropped, not queued.
    /// </summary>
    private bool isAnyPopUpActive = false;

    #endregion

    #region Properties

    /// <summary>
    /// The public setter lets pop-up items reset the gate on close. If the gate is left true, every
    /// later pop-up is blocked.
    /// </summary>
    public bool IsAnyPopUpActive { get => isAnyPopUpActive; set => isAnyPopUpActive = value; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Shows the offline earnings pop-up. time is in seconds, since GetComebackTime converts it
    /// with TimeSpan.FromSeconds. It is also invoked by the core comeback event subscribed in
    /// Awakened.
    /// </summary>
    public void TryDisplayComebackPopUp(double income, double time)
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        string comebackTime = GetComebackTime(time);
        // An empty string means the absence was 5 minutes or less, so no pop-up is shown and the
        // gate stays open.
        if (comebackTime == string.Empty)
        {
            return;
        }

        string comebackIncome = GetComebackIncome(income);

        int actualWorldID = CachedPlayerData.CachedWorldID;

        ComebackPopUpItem popUpItem = comebackPopUp.GetComponent<ComebackPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        // Visuals are matched by WorldID. The material copy then gets that world's fade color on
        // its "_B" property.
        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == actualWorldID);
        popUpItem.PopupImage.material = new Material(popUPMaterialSource);
        popUpItem.PopupImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.PopUpIcon = visualInfo.PopUpComebackIcon;
        popUpItem.Refresh(comebackIncome, comebackTime, income, visualInfo, popUPMaterialSource);
    }

    /// <summary>
    /// isVideoReset is passed to the item unchanged; ResetWorldButtonController calls this with
    /// true from its video reset button.
    /// </summary>
    public void TryDisplayWorldResetConfirmationPopUp(bool isVideoReset = false)
    {
        if (isAnyPopUpActive == true)

        {
            return;
        }

        WorldResetConfirmationPopUpItem popUpItem = worldResetConfirmationPopUp.GetComponent<WorldResetConfirmationPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.PopUpIcon = visualInfo.PopUpWorldResetIcon;

        // The engineer count the player would have after the reset comes from the core UI reader
        // and is shown in the confirmation.
        double engineersCountAfterReset = IdleCoreManager.UIReader.GetEngineersCountAfterReset();
        popUpItem.Refresh(engineersCountAfterReset,  visualInfo, popUPMaterialSource, isVideoReset);
    }

    public void TryDisplayWelcomePopUp()
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        WelcomePopUpItem popUpItem = welcomePopUp.GetComponent<WelcomePopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        // Unlike the other pop-ups, this indexes the list by world ID, so it relies on the entry
        // at that position belonging to that world. The item styles its own image and icon here.
        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];
        popUpItem.Refresh(visualInfo, popUPMaterialSource);
    }

    public void TryDisplaySpeedUpPopUp()
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        // The speed-up button milestone is reported before the pop-up opens, keyed by its event
        // name.
        CAHelper.TryReportOneTimeEvent(SelbeDor.Onboarding.Milestones.SpeedUpButtonClick.LogEvent, "SpeedUpButtonClick");
        
        SpeedUpPopUpItem popUpItem = speedUpPopUp.GetComponent<SpeedUpPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.PopUpIcon = visualInfo.PopUpSpeedUpIcon;
        popUpItem.Refresh(visualInfo, popUPMaterialSource);
    }

    public void TryDisplaySettingsPopUp()
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        SettingsPopUpItem popUpItem = settingsPopUp.GetComponent<SettingsPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        var visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        // Settings uses Init instead of Refresh and is given no icon.
        popUpItem.Init(visualInfo, popUPMaterialSource);
    }

    public void TryDisplayFortuneWheelPopUp(bool videoWatched, int multiplier)
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        FortuneWheelPopUpItem popUpItem = fortuneWheelPopUp.GetComponent<FortuneWheelPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        var visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.PopUpIcon = visualInfo.PopUpFortuneWheelIcon;
        popUpItem.Refresh(visualInfo, popUPMaterialSource);
        // The result handling runs after Refresh, so the visuals are already in place.
        // videoWatched and multiplier come from the caller's spin.
        popUpItem.OnSpinningEnded(videoWatched, multiplier);
    }

    public void TryDisplaySpecialShopElementPopUp(SpecialShopProduct specialProduct, bool videoWatched)
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        SpecialShopProductPopUpItem popUpItem = clockAcceleratorPopUp.GetComponent<SpecialShopProductPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        var visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);

        int worldID = CachedPlayerData.CachedWorldID;
        // The icon comes from the current world's shop visuals, matching entries of type Other for
        // this special product.
        var specialProductVisualInfo = DBs.ShopVisualInfoDB(worldID).infos.Find(x => x.Type == ShopElementType.Other && x.SpecialProduct == specialProduct);
        popUpItem.PopUpIcon = specialProductVisualInfo.Icon;
        popUpItem.Refresh(visualInfo, popUPMaterialSource, specialProduct);
        // videoWatched is handed to the item after its visuals are refreshed.
        popUpItem.OnVideoEnded(videoWatched);
    }

    public void TryDisplayRateUsPopUp()
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        // This device flag is cleared only when the rate pop-up is actually shown, not when the
        // gate blocks it.
        DeviceData.FirstBuildingUpgradeAfterWorldAdvance = false;

        RateUsPopUpItem popUpItem = rateUsPopUp.GetComponent<RateUsPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.PopUpIcon = visualInfo.PopUpRateUsIcon;
        popUpItem.Refresh(visualInfo, popUPMaterialSource);
    }

    public void TryDisplayInAppResultPopUp()
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        InAppResultPopUpItem popUpItem = inAppResultPopUp.GetComponent<InAppResultPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.Refresh(visualInfo, popUPMaterialSource);
    }

    public void TryDisplayPremiumProductBoughtPopUp(PremiumShopProduct product)
    { 
        if (isAnyPopUpActive == true) 
        { 
            return; 
        }

        PremiumProductBoughtPopUpItem popUpItem = premiumProductBoughtPopUp.GetComponent<PremiumProductBoughtPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        var visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);

        int worldID = CachedPlayerData.CachedWorldID;
        // Same icon lookup as the special product case, but it matches PremiumProduct entries for
        // the bought product.
        var productVisualInfo = DBs.ShopVisualInfoDB(worldID).infos.Find(x => x.Type == ShopElementType.PremiumProduct && x.PremiumProduct == product);
        popUpItem.PopUpIcon = productVisualInfo.Icon;
        popUpItem.Refresh(visualInfo, popUPMaterialSource, product);
    }

    public void TryDisplayGameStoryPopUp(int buildingID)
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        // Records in the cloud-stored common variables that a story note has been seen. The flag
        // is only ever raised here.
        if (StoredData.CloudData.CommonVariables.WasAnyPlaneNoteEverSeen == false)
        {
            StoredData.CloudData.CommonVariables.WasAnyPlaneNoteEverSeen = true;
        }

        GameStoryPopUpItem popUpItem = gameStoryPopUp.GetComponent<GameStoryPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos.Find(x=>x.WorldID == CachedPlayerData.CachedWorldID);
        popUpItem.PopUpImage.material = new Material(popUPMaterialSource);
        popUpItem.PopUpImage.material.SetColor("_B", visualInfo.PopupFadeColor);
        popUpItem.Refresh(visualInfo, popUPMaterialSource, buildingID);
    }

    /// <summary>
    /// The debug pop-up only activates and closes the gate; it gets no world styling.
    /// </summary>
    public void TryDisplayDebugPopUp()
    {
        if (isAnyPopUpActive == true)
        {
            return;
        }

        DebugPopUpItem popUpItem = debugPopUp.GetComponent<DebugPopUpItem>();
        popUpItem.gameObject.SetActive(true);
        isAnyPopUpActive = true;
    }
    #endregion

    #region UnityMethods
    /// <summary>
    /// Subscribes the comeback display to the core event. OnDestroy removes the same handler so the
    /// event does not call a destroyed manager.
    /// </summary>
    protected override void Awakened()
    {
        CoreEventsUnityImpl.OnComebackPopUpDisplayedAction += TryDisplayComebackPopUp;
    }
    void OnDestroy()
    {
        CoreEventsUnityImpl.OnComebackPopUpDisplayedAction -= TryDisplayComebackPopUp;
    }
    
    private void Start()
    {
        // Cached here because both world update helpers read IsAnimating every frame.
        speedUpVisualManager = speedUpIcon.GetComponent<SpeedUpVisualManager>();
        // Backdates the speed-up timer at launch before any Update runs.
        SetSpeedUpShowDelayAfterAppStart();

        if (DeviceData.IsFirstGameRun == true)

        {
            // The welcome pop-up is requested only on the device's first run and goes through the
            // same gate.
            TryDisplayWelcomePopUp();
        }

        // The icon starts hidden; Update decides when it appears.
        speedUpIcon.SetActive(false);
    }

    /// <summary>
    /// Sets LastSpeedUpPopup 5 s in the past. For example, world 2 has a threshold of 20 + 2 * 10 =
    /// 40 s, so its icon can appear about 35 s after launch.
    /// </summary>
    private void SetSpeedUpShowDelayAfterAppStart()
    {
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow;
        DeviceData.LastSpeedUpPopup = DeviceData.LastSpeedUpPopup.AddSeconds(-5);
    }
    
    void Update()
    {
        // This elapsed time feeds both world branches below.
        TimeSpan timeAfterLastSpeedUp = DateTime.UtcNow - DeviceData.LastSpeedUpPopup;

        // Display logging runs only while the icon is visible and the displayed count is below 4.
        // Counts 1 to 3 each map to one milestone.
        if (speedUpIcon.activeSelf && DeviceData.SpeedUpDisplayedCount < 4)
        {
            TrySendSpeedUpButtonDisplayedLog();
        }

        // World 0 has extra onboarding gating. Every other world uses a threshold that grows with
        // its ID.
        switch (CachedPlayerData.CachedWorldID)
        {
            case 0:
                FirstWorldUpdate(timeAfterLastSpeedUp);

                break;
            default:
                OtherWorldUpdate(timeAfterLastSpeedUp, CachedPlayerData.CachedWorldID);
                break;

        }
    }

    void OtherWorldUpdate(TimeSpan timeAfterLastSpeedUp, int worldID)
    {
        // The threshold is 20 + worldID * 10 seconds, so world 1 waits more than 30 s and world 3
        // more than 50 s.
        if (timeAfterLastSpeedUp.TotalSeconds > 20 + worldID * 10)
        {
            speedUpIcon.SetActiveIfInactive();
        }
        else if (speedUpVisualManager.IsAnimating == false)
        {
            // Hiding waits until the icon's animation ends, so an animation in progress is not cut
            // off.
            speedUpIcon.SetInactiveIfActive();
        }
    }

    void FirstWorldUpdate(TimeSpan timeAfterLastSpeedUp)
    {
        // While building 2 is below level 15, building 3 is below level 1 and no speed-up has been
        // collected, the icon keeps whatever state it has. For example, levels 14 and 0 with no
        // collections return here; levels 14 and 1 continue.
        if (CachedPlayerData.GetBuildingLevel(2) < 15  && CachedPlayerData.GetBuildingLevel(3) < 1 && DeviceData.SpeedUpCollectedCount == 0)
        {
            return;
        }
        
        // Once past the gate, world 0 uses a fixed 20 s threshold.
        if (timeAfterLastSpeedUp.TotalSeconds > 20)
        {
            speedUpIcon.SetActiveIfInactive();
        }
        else if (speedUpVisualManager.IsAnimating == false)
        {
            speedUpIcon.SetInactiveIfActive();
        }      
    }

    private void TrySendSpeedUpButtonDisplayedLog()
    {
        // Count 0 and counts above 3 send nothing. Each case passes its event name as the one-time
        // key.
        switch (DeviceData.SpeedUpDisplayedCount)
        {
            case 1:
                CAHelper.TryReportOneTimeEvent(() =>
                {
                    SelbeDor.Onboarding.Milestones.FirstSpeedUpButtonDisplayed.LogEvent();
                }, "FirstSpeedUpButtonDisplayed");
                break;
            case 2:
                CAHelper.TryReportOneTimeEvent(() =>
                {
                    SelbeDor.Onboarding.Milestones.SecondSpeedUpButtonDisplayed.LogEvent();
                }, "SecondSpeedUpButtonDisplayed");
                break;
            case 3:
                CAHelper.TryReportOneTimeEvent(() =>
                {
                    SelbeDor.Onboarding.Milestones.ThirdSpeedUpButtonDisplayed.LogEvent();
                }, "ThirdSpeedUpButtonDisplayed");
                break;
        }
    }

    #endregion

    #region PrivateMethods

    /// <summary>
    /// Builds the text from the TimeSpan components: days, then remaining hours, then remaining
    /// minutes. For example, 90061 s gives "1d 1h 1m", 360 s gives "6m", and 300 s gives an empty
    /// string.
    /// </summary>
    private string GetComebackTime(double time)
    {
        TimeSpan ts = TimeSpan.FromSeconds(time);

        int day = ts.Days;
        int hour = ts.Hours;
        int min = ts.Minutes;

        string comebackTime = string.Empty;

        if (day != 0)
        {
            comebackTime = day + "d " + hour + "h " + min + "m"; 
        }
        else if (hour != 0)
        {
            comebackTime = hour + "h " + min + "m"; 
        }
        else if (min > 5)
        {
            comebackTime = min + "m"; 
        }

        return comebackTime;
    }

    /// <summary>
    /// Converts the income to Cash and joins its formatted value and suffix with a space.
    /// </summary>
    private string GetComebackIncome(double income)
    {
        Cash value = income;

        return string.Format("{0} {1}", value.ValueAsString().value, value.ValueAsString().suffix);
    }

    #endregion
}
