/*
 * Fills one card in the upgrades list and keeps its buy button in step with the player's cash.
 * Init is called once per spawned card. It stores the Upgrade, writes the fixed texts, styles the
 * button and writes the cost. After that, Update checks CanAfford every frame to recolor the
 * pressed background and tell the animation controller whether the button is usable. A click asks
 * the core writer to buy the upgrade and then rewrites the cost from NextLevelCost.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;

public class UpgradeVisualItem : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI nameText = null;
    [SerializeField] Image iconImage = null;
    [SerializeField] TextMeshProUGUI bonusText = null;
    [SerializeField] TextMeshProUGUI targetNameText = null;
    [SerializeField] TextMeshProUGUI upgradeCostText = null;
    [SerializeField] Button upgradeButton = null;
    [SerializeField] TextMeshProUGUI upgradeButtonText = null;

    [SerializeField] Image visualItemBG = null;
    [SerializeField] Image iconBG = null;
    [SerializeField] Image upgradeButtonNormalStateBG = null;
    [SerializeField] Image upgradeButtonPressedStateBG = null;

    [SerializeField] Button3DClickAnimationController upgradeButtonAnimationController = null;

    /// <summary>
    /// Set in Init and read by CanAfford, Refresh and the buy click, so Init must run before the
    /// first Update.
    /// </summary>
    Upgrade upgrade;

    public void Init(UpgradeVisualInfo info, Material material, Upgrade upgrade)
    {
        int currentWorldID = CachedPlayerData.CachedWorldID;
        this.upgrade = upgrade;

        // Shows the level the purchase leads to: an upgrade at Level 2 is labeled with its name
        // and 3.
        nameText.text = string.Format("{0} {1}", info.Name, (upgrade.Level + 1));
        iconImage.sprite = info.Icon;

        switch (upgrade.Type)
        {
            case UpgradeType.BuildingIncomeUpgrade:
                // The building entry is chosen by TargetID modulo 10, so TargetID 23 shows entry 3
                // of the current world's building list. Upgrade types other than these two leave
                // the target text unchanged.
                targetNameText.text = DBs.BuildingsVisualInfoDB(currentWorldID).Infos[upgrade.TargetID % 10].Name;
                break;
            case UpgradeType.CashIncomeUpgrade:
                targetNameText.text = "ALL VEHICLES";
                break;
        }

        // The multiplier is shown as a percentage, so an UpgradeMultiplier of 0.25 reads as "+
        // 25%".
        bonusText.text = string.Format("{0} + {1}%", DBs.CommonSettings.CashIconTemplate, (DBs.CommonSettings.UpgradeMultiplier * 100d).ToString());

        // The controller is initialised before RefreshVisual, which already calls its
        // CheckButtonState.
        upgradeButtonAnimationController.Init();

        RefreshVisual(material);
        Refresh();
    }

    public bool IsAvailable()
    {
        return upgradeButton.interactable;
    }

    public void OnBuyButtonClicked()
    {
        // Whether or not the purchase succeeds, the cost text is rewritten from NextLevelCost.
        IdleCoreManager.UIWriter.TryBuyUpgrade(upgrade);
        Refresh();
    }

    void Update()
    {
        UpdateUpgradeButton();
    }

    void RefreshVisual(Material material)
    {
        var currentWorldVisualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);

        visualItemBG.color = currentWorldVisualInfo.VisualItemBG;
        iconBG.color = currentWorldVisualInfo.VisualItemIconBG;
        // The material is copied, so the _R and _B colors set here stay on this button and leave
        // the shared material unchanged.
        upgradeButtonNormalStateBG.material = new Material(material);
        upgradeButtonNormalStateBG.material.SetColor("_R", currentWorldVisualInfo.UpgradeButtonNormalMainBG);
        upgradeButtonNormalStateBG.material.SetColor("_B", currentWorldVisualInfo.UpgradeButtonNormalSecondBG);
        upgradeButtonPressedStateBG.color = currentWorldVisualInfo.UpgradeButtonDisabledBG;
        upgradeButtonText.color = currentWorldVisualInfo.TextsColor;
        upgradeButtonAnimationController.CheckButtonState(CanAfford());
    }

    void UpdateUpgradeButton()
    {
        bool hasEnoughCurrencyForUpgrade = CanAfford();

        if (hasEnoughCurrencyForUpgrade)
        {
            // Affordable upgrades get the pressed color and the rest get the disabled color. Both
            // are looked up again for the current world on every frame.
            upgradeButtonPressedStateBG.color = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID).UpgradeButtonPressedBG;
        }
        else
        {
            upgradeButtonPressedStateBG.color = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID).UpgradeButtonDisabledBG;
        }

        upgradeButtonAnimationController.CheckButtonState(hasEnoughCurrencyForUpgrade);
    }

    void Refresh()
    {
        upgradeCostText.text = string.Format(
          "{0} {1}{2}",
          upgrade.NextLevelCost.ValueAsString().value,
          upgrade.NextLevelCost.ValueAsString().suffix,
          upgrade.NextLevelCost.GetIcon());
    }

    bool CanAfford()
    {
        Cash currentCash = IdleCoreManager.UIReader.GetCurrentCash();

        return currentCash.HasAmmount(upgrade.NextLevelCost);
    }
}
