/*
 * Shows and updates one building row in the buildings list. Init reads the building's cached level
 * to pick a bought or unbought look, applies the world's colours through RefreshVisual, and ends
 * with Refresh, which rewrites the cost, level, boost-progress and income texts. Start hooks
 * Refresh to total-income changes and RefreshCost to multi-buy changes, and Update re-checks
 * affordability and the income bar every frame. nextIncomeSpeedLevel is written by
 * RefreshLevelsBar and read by Refresh and OnUpgradeButtonClick, so RefreshLevelsBar must run
 * before them, as it does in Init.
 */
using System;
using SpaceClicker_Core;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class BuildingVisualItem : MonoBehaviour
{
    [SerializeField]
    private GameObject speedUpText;
    [SerializeField]
    private TextMeshProUGUI nameText;
    [SerializeField]
    private Image iconImage;
    [SerializeField]
    private TextMeshProUGUI levelText;
    [SerializeField]
    private TextMeshProUGUI upgradeCostText;
    [SerializeField]
    private TextMeshProUGUI incomeText;
    [SerializeField]
    private Button3DClickAnimationController upgradeButtonAnimationController;
    [SerializeField]
    private Button3DClickAnimationController infoButtonAnimationController;
    [SerializeField]
    private TextMeshProUGUI upgradeButtonText;
    [SerializeField]
    private Image upgradeButtonNormalStateBG;
    [SerializeField]
    private Image upgradeButtonPressedStateBG;
    [SerializeField]
    private Image infoButtonNormalStateBG;
    [SerializeField]
    private Image infoButtonPressedStateBG;
    [SerializeField]
    private Image visualItemBG;
    [SerializeField]
    private Image iconBG;
    [SerializeField]
    private Image incomeBarImageBG;
    [SerializeField]
    private Image incomeBarImageFill;
    [SerializeField]
    private Image incomeBarImageFillAnimation;
    [SerializeField]
    private Image nextLevelBarImageBG;
    [SerializeField]
    private Image nextLevelBarImageFill;
    [SerializeField]
    private Image levelsBarImageBG;
    [SerializeField]
    private Image levelsBarImageFill;
    [SerializeField]
    private GameObject storyNoteButton;
    [SerializeField]
    private GameObject storyNoteButtonIcon;
    [SerializeField]
    private Image storyNoteButtonIconBG;
    [SerializeField]
    private TextMeshProUGUI storyNoteInfoText;
    [SerializeField]
    private Text storyNoteInfoIconText;

    private int buildingID;
    /// <summary>
    /// Level that ends the current boost segment: Refresh uses it as the top of the next-level bar
    /// and OnUpgradeButtonClick compares against it. The 25 only holds until Init calls
    /// RefreshLevelsBar.
    /// </summary>
    private int nextIncomeSpeedLevel = 25;


    public int BuildingID => buildingID;
    public Image IconImage { get => iconImage; set => iconImage = value; }
    public TextMeshProUGUI NameText { get => nameText; set => nameText = value; }
    public Image IncomeBarImageFill { get => incomeBarImageFill; set => incomeBarImageFill = value; }
    public Image IncomeBarImageBG { get => incomeBarImageBG; set => incomeBarImageBG = value; }

    public TextMeshProUGUI UpgradeCostText { get => upgradeCostText; set => upgradeCostText = value; }
    public TextMeshProUGUI UpgradeButtonText { get => upgradeButtonText; set => upgradeButtonText = value; }

    /// <summary>
    /// Called by BuildingsVisualManager right after it instantiates the row. buildingID is set
    /// first because every later lookup here is keyed on it.
    /// </summary>
    public void Init(BuildingVisualInfo info, Material buttonsMaterial)
    {
        buildingID = info.BuildingID;
        iconImage.sprite = info.Icon;

        int currentLevel = CachedPlayerData.GetBuildingLevel(buildingID);

        // Image materials are shared by default, so the copy keeps the _MaskOpaqueness and
        // _SolidColor changes below on this icon alone.
        iconImage.material = new Material(iconImage.material); //creation a unique material for the icon

        // Sets nextIncomeSpeedLevel and the bar colours before Refresh reads them at the end of
        // Init.
        RefreshLevelsBar();

        // Level 0 means not yet bought: the story note is hidden, the label reads BUY, and the
        // icon material gets full mask opacity with the world's hidden colour as its solid colour.
        if (currentLevel != 0)
        {
            storyNoteButton.SetActiveIfInactive();
            upgradeButtonText.text = "UPGRADE";
            iconImage.material.SetFloat("_MaskOpaqueness", 0f);
            iconImage.color = Color.white;
        }
        else
        {
            storyNoteButton.SetInactiveIfActive();
            storyNoteButtonIcon.SetInactiveIfActive();
            upgradeButtonText.text = "BUY";
            iconImage.material.SetFloat("_MaskOpaqueness", 1f);
            iconImage.material.SetColor("_SolidColor", DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].IconImageHidden);
        }

        // Building IDs divisible by 10 show their name even before purchase, but their income bar
        // stays hidden until bought. For example, ID 20 at level 0 shows its name with no income
        // bar, while ID 21 at level 0 shows neither and gets a hidden-tinted icon.
        if (currentLevel > 0 || buildingID % 10 == 0)
        {
            nameText.text = info.Name;
            if (buildingID % 10 == 0 && currentLevel == 0) {
                incomeBarImageFill.gameObject.SetActive(false);
                incomeBarImageBG.gameObject.SetActive(false);
            }
        }
        else
        {
            nameText.text = string.Empty;
            iconImage.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].IconImageHidden;
            incomeBarImageFill.gameObject.SetActive(false);
            incomeBarImageBG.gameObject.SetActive(false);
        }

        // Lets each button controller record its pressed and released positions before
        // RefreshVisual calls UpdateUpgradeButton, which can move them.
        upgradeButtonAnimationController.Init();
        infoButtonAnimationController.Init();

        RefreshVisual(buttonsMaterial);
        Refresh();
    }

    /// <summary>
    /// Also runs on every total-income change and, through BuildingsVisualManager, after each
    /// upgrade.
    /// </summary>
    public void Refresh()
    {
        RefreshCost();

        var level = CachedPlayerData.GetBuildingLevel(buildingID);

        levelText.text = level.ToString();

        if (level != 0)
        {
            // The next-level bar shows progress from the previous boost level to
            // nextIncomeSpeedLevel. With boost levels 25, 50, 100 and level 30, next is 50 at
            // index 1 and previous is 25, so the fill is (30-25)/(50-25) = 0.2. When next is the
            // max building level and is not in the list, IndexOf gives -1, previous stays 0, and
            // the fill is the level divided by the max.
            var nextIncomeSpeedLevelIndex = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.IndexOf(nextIncomeSpeedLevel);
            var prevSpeedLevel = 0;

            if (nextIncomeSpeedLevelIndex > 0)
            {
                prevSpeedLevel = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels[nextIncomeSpeedLevelIndex - 1];
            }

            nextLevelBarImageFill.fillAmount = (float)(level - prevSpeedLevel) / (this.nextIncomeSpeedLevel - prevSpeedLevel);

            var income = IdleCoreManager.UIReader.GetBuildingIncome(buildingID);

            // When one income cycle takes no longer than IncomeTimeCap, the amount is shown as a
            // per-second rate with "/ s"; slower buildings show the amount per cycle. For example,
            // 100 coins every 0.5 s is shown as 200 / s.
            if (IdleCoreManager.UIReader.GetBuildingIncomeTime(buildingID, level) <= DBs.CommonSettings.IncomeTimeCap)
            {
                income = GetBuildingIncomePerSecond(income, IdleCoreManager.UIReader.GetBuildingIncomeTime(buildingID, level));
                incomeText.text = $"{income.ValueAsString().value} {income.ValueAsString().suffix} {income.GetIcon()} / s";
            }
            else
            {
                incomeText.text = $"{income.ValueAsString().value} {income.ValueAsString().suffix} {income.GetIcon()}";
            }
        }
        else
        {
            nextLevelBarImageFill.fillAmount = 0;
            incomeText.text = string.Empty;
        }

        UpdateUpgradeButton();
    }

    /// <summary>
    /// levelToBuy is taken from the level before the purchase call, so that afterwards it can be
    /// compared with the boost threshold.
    /// </summary>
    public void OnUpgradeButtonClick()
    {
        var oldLevel = CachedPlayerData.GetBuildingLevel(buildingID);
        var levelToBuy = oldLevel + GetCurrentMultiBuyMultiplier();

        if (oldLevel == 0)
        {
            storyNoteButton.SetActive(true);
        }
        
        // This check runs before TryUpgradeBuilding is called.
        if (!StoredDataHelper.WasBuildingEverBought(buildingID))
        {
            PopUPManager.Instance.TryDisplayGameStoryPopUp(buildingID);
        }

        IdleCoreManager.UIWriter.TryUpgradeBuilding(buildingID, GetCurrentMultiBuyMultiplier());

        if (DeviceData.ShouldDisplayRateUsPopUp)
        {
            PopUPManager.Instance.TryDisplayRateUsPopUp();
        }

        // Reaching or passing the threshold moves to the next boost level and plays the speed-up
        // text. For example, with threshold 25, level 20 and a multiplier of 10, levelToBuy is 30,
        // so RefreshLevelsBar reads the new cached level before Refresh redraws the bar.
        if (levelToBuy >= nextIncomeSpeedLevel)
        {
            RefreshLevelsBar();
            ShowSpeedUpAnimation();
        }

        Refresh();
    }

    public void TryDisplayBuildingStoryNote()
    {
        if (StoredDataHelper.WasBuildingEverBought(buildingID))
        {
            PopUPManager.Instance.TryDisplayGameStoryPopUp(buildingID);
        }
    }

    #region UnityMethods

    /// <summary>
    /// Subscribed here and removed in OnDestroy. A multi-buy change only alters the cost, so it
    /// triggers RefreshCost alone.
    /// </summary>
    private void Start()
    {
        CoreEventsUnityImpl.OnTotalIncomesChangedAction += Refresh;
        CoreEventsUnityImpl.OnMultiBuyMultiplierChangedAction += RefreshCost;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnTotalIncomesChangedAction -= Refresh;
        CoreEventsUnityImpl.OnMultiBuyMultiplierChangedAction -= RefreshCost;
    }

    /// <summary>
    /// Runs every frame because cash changes without raising any event this row listens to for the
    /// button.
    /// </summary>
    private void Update()
    {
        UpdateUpgradeButton();
        SetIncomeImageFillAmount();
    }

    /// <summary>
    /// Clears the speed-up text so that an animation cut off by disabling is not left visible when
    /// the row is shown again.
    /// </summary>
    private void OnDisable()
    {
        speedUpText.GetComponent<CanvasGroup>().alpha = 0f;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// The same buttonsMaterial instance is given to every row, so the _R and _B colours set on it
    /// are shared by all buttons that use it. Every row writes the same world values.
    /// </summary>
    private void RefreshVisual(Material material)
    {
        var info = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);

        incomeBarImageFill.color = info.IncomeBarFill;
        incomeBarImageFillAnimation.color = info.IncomeAnimation;
        incomeBarImageBG.color = info.IncomeBarBG;

        visualItemBG.color = info.VisualItemBG;

        upgradeButtonNormalStateBG.color = info.UpgradeButtonNormalMainBG;
        upgradeButtonNormalStateBG.material = material;
        upgradeButtonNormalStateBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        upgradeButtonNormalStateBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

        upgradeButtonPressedStateBG.color = info.UpgradeButtonPressedBG;

        infoButtonNormalStateBG.material = material;
        infoButtonNormalStateBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        infoButtonNormalStateBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

        infoButtonPressedStateBG.color = info.UpgradeButtonPressedBG;

        upgradeButtonAnimationController.Material = upgradeButtonNormalStateBG.material;
        infoButtonAnimationController.Material = infoButtonNormalStateBG.material;

        storyNoteButtonIconBG.color = info.StoryNoteButtonBG;

        upgradeButtonText.color = info.TextsColor;
        storyNoteInfoText.color = info.TextsColor;
        storyNoteInfoIconText.color = Color.white;

        iconBG.color = info.VisualItemIconBG;

        UpdateUpgradeButton();
    }

    private void ShowSpeedUpAnimation()
    {
        speedUpText.GetComponent<BuildingVisualItemSpeedUpTextController>().PlaySpeedUpAnimation();
    }

    private void RefreshLevelsBar()
    {
        nextIncomeSpeedLevel = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Find(x => x > CachedPlayerData.GetBuildingLevel(this.buildingID));

        if (nextIncomeSpeedLevel == 0) // Find gives 0 when no boost level is above the building's level
        {
            // Past the last boost level, the next-level bar measures toward the maximum building
            // level and the levels bar keeps its colours.
            nextIncomeSpeedLevel = DBs.CommonSettings.MaxBuildingLevel;
        }
        else
        {
            var index = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.IndexOf(this.nextIncomeSpeedLevel);
            int colourIndex;

            // Boost levels are grouped in sixes, each group with its own colour, and the fill
            // steps by fifths within a group. For example, index 8 gives colour 1 and a fill of
            // 2/5. The last boost level gets the final colour and a full bar.
            if (index == -1 || DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Count - 1 == index)
            {
                colourIndex = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].LevelsBarBG.Count - 1;
                levelsBarImageFill.fillAmount = 1;
            }
            else
            {
                colourIndex = index / 6; //0-5 = 0, 6-11 = 1, 12-17 = 2, 18-23 = 3
                levelsBarImageFill.fillAmount = (float)(index % 6) / (6 - 1); //0 / 5, 1 / 5, 2 / 5, 3 / 5, 4 / 5, 5 / 5
            }

            RefreshLevelsBarVisuals(colourIndex);
        }
    }

    /// <summary>
    /// levelsIndex must be valid for both LevelsBarBG and LevelsBarFill of the current world.
    /// </summary>
    private void RefreshLevelsBarVisuals(int levelsIndex)
    {
        var info = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];

        levelsBarImageBG.color = info.LevelsBarBG[levelsIndex];
        levelsBarImageFill.color = info.LevelsBarFill[levelsIndex];
        nextLevelBarImageBG.color = info.LevelsBarBG[levelsIndex];
        nextLevelBarImageFill.color = info.LevelsBarFill[levelsIndex];
    }

    private bool CanAfford()
    {
        var cost = IdleCoreManager.UIReader.GetBuildingUpgradeCost(buildingID, GetCurrentMultiBuyMultiplier());
        var curMoney = IdleCoreManager.UIReader.GetCurrentCash();
        return curMoney.HasAmmount(cost);
    }

    private void RefreshCost()
    {
        var cost = IdleCoreManager.UIReader.GetBuildingUpgradeCost(buildingID, GetCurrentMultiBuyMultiplier());
        upgradeCostText.text = $"{cost.ValueAsString().value} {cost.ValueAsString().suffix}{cost.GetIcon()}";
    }

    /// <summary>
    /// When the upgrade is not affordable, the button gets the disabled background and, through
    /// CheckButtonState, becomes non-interactable and stays in its pressed look.
    /// </summary>
    private void UpdateUpgradeButton()
    {
        var canAfford = CanAfford();

        if (canAfford)
        {
            upgradeButtonPressedStateBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].UpgradeButtonPressedBG;
        }
        else
        {
            upgradeButtonPressedStateBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].UpgradeButtonDisabledBG;
        }

        upgradeButtonAnimationController.CheckButtonState(canAfford);
    }

    /// <summary>
    /// When a cycle is longer than IncomeTimeCap, the fill follows the normalised cycle progress,
    /// clamped to 0..1. At or under the cap, the fill image is swapped for the separate animation
    /// image.
    /// </summary>
    private void SetIncomeImageFillAmount()
    {
        var level = CachedPlayerData.GetBuildingLevel(buildingID);

        if (level > 0)
        {
            if (IdleCoreManager.UIReader.GetBuildingIncomeTime(buildingID, level) > DBs.CommonSettings.IncomeTimeCap)
            {
                incomeBarImageFill.fillAmount = Mathf.Clamp01((float) IdleCoreManager.UIReader.GetBuildingIncomeNormalizedProgress(buildingID, level));
            }
            else
            {
                incomeBarImageFillAnimation.gameObject.SetActiveIfInactive();
                incomeBarImageFill.gameObject.SetInactiveIfActive();
            }
        }
        else
        {
            incomeBarImageFill.fillAmount = 0;
        }
    }

    /// <summary>
    /// Divides the coins per cycle by the cycle time in seconds: 100 coins over 0.5 s gives 200.
    /// </summary>
    private Cash GetBuildingIncomePerSecond(Cash income, double time)
    {
        return new Cash(income.Coins / time);
    }

    /// <summary>
    /// Strips leading X characters from the setting's string form and parses the rest, so X25
    /// yields 25. Any non-numeric remainder makes Convert.ToInt32 throw.
    /// </summary>
    private int GetCurrentMultiBuyMultiplier()
    {
        var multiBuyPosition = DeviceData.CurrentMultiBuyMultiplier.ToString();
        multiBuyPosition = multiBuyPosition.TrimStart('X');
        return Convert.ToInt32(multiBuyPosition);
    }

    #endregion
}
