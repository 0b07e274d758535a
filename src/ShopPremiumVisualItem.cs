/*
 * Shows one premium-cash shop product and keeps its buy button in step with the player's balance.
 * Init sets the icon, name and description and calls RefreshVisual, which works out the displayed
 * cost. Update re-checks affordability every frame through UpdateBuyButton and CanAfford. The
 * PocketBooster product has a price and description that double with its level. The static
 * OnPocketBoosterBought event lets a purchase make every live card recompute its cost.
 */
using SpaceClicker_Core;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopPremiumVisualItem : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI nameText;
	[SerializeField] private Image iconImage;
	[SerializeField] private TextMeshProUGUI buyCostText;
	[SerializeField] private TextMeshProUGUI descriptionText;

	[SerializeField] private ButtonWithPressedState buyButton;
	[SerializeField] private TextMeshProUGUI buyButtonText;
	[SerializeField] private Image visualItemBG;
	[SerializeField] private Image iconBG;
	[SerializeField] private Image buyButtonNormalStateBG;
	[SerializeField] private Image buyButtonPressedStateBG;


	[SerializeField] private Button3DClickAnimationController buyButtonAnimationController;

	Material material;
	PremiumShopProduct type;

	/// <summary>
	/// It starts as an empty delegate, so invoking it with no subscribers does nothing. Each card
	/// adds RefreshVisual in Start and removes it in OnDestroy.
	/// </summary>
	public static Action OnPocketBoosterBought = () => { };
	public void Start()
	{
		OnPocketBoosterBought += RefreshVisual;
	}
	public void OnDestroy()
	{
		OnPocketBoosterBought -= RefreshVisual;
	}
	public void Init(ShopVisualInfo info, Material material)
	{
		this.material = material;
		iconImage.sprite = info.Icon;
		nameText.text = info.Name;

		type = info.PremiumProduct;
		if (type == PremiumShopProduct.PocketBooster)
		{
			int pocketBoosterLevel = IdleCoreManager.UIReader.GetPocketBoosterLevel();
			// The description's format slot gets 2 to the power of level + 1. Level 0 shows 2, and
			// level 2 shows 8.
			descriptionText.text = string.Format(info.PremiumProductDescription, Math.Pow(2, pocketBoosterLevel + 1));
		}
		else
		{
			descriptionText.text = info.PremiumProductDescription;
		}


		buyButtonAnimationController.Init();

		RefreshVisual();
	}

	public void OnBuyButtonClicked()
	{
		Singleton<PopUPManager>.Instance.TryDisplayPremiumProductBoughtPopUp(type);
	}
	void Update()
	{
		UpdateBuyButton();
	}
	private void RefreshVisual()
	{
		UIVisualInfo currentVisualizationInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
		visualItemBG.color = currentVisualizationInfo.VisualItemBG;
		iconBG.color = currentVisualizationInfo.VisualItemIconBG;



		double currentCost = RV.RV.PremiumProductCost(type);

		if (type == PremiumShopProduct.PocketBooster)
		{
			int pocketBoosterLevel = IdleCoreManager.UIReader.GetPocketBoosterLevel();
			// The description template is fetched again from the current world's shop DB, because
			// this path runs from the event and has no ShopVisualInfo to hand.
			descriptionText.text = string.Format(DBs.ShopVisualInfoDB(CachedPlayerData.CachedWorldID).infos.Find(x => x.PremiumProduct == PremiumShopProduct.PocketBooster && x.Type == ShopElementType.PremiumProduct).PremiumProductDescription, Math.Pow(2, pocketBoosterLevel + 1));

			// Level 0 is skipped because 2^0 is 1 and would leave the cost unchanged. At level 3,
			// a base cost of 50 becomes 8 × 50 = 400.
			if (pocketBoosterLevel != 0)
			{
				currentCost = Math.Pow(2, IdleCoreManager.UIReader.GetPocketBoosterLevel()) * currentCost;
			}
		}



		buyCostText.text = string.Format("{0} <size=55>{1}</size>", currentCost.ToString(), DBs.CommonSettings.PremiumCashIconTemplate);

		buyButtonNormalStateBG.material = new Material(material);
		buyButtonNormalStateBG.material.SetColor("_R", currentVisualizationInfo.UpgradeButtonNormalMainBG);
		buyButtonNormalStateBG.material.SetColor("_B", currentVisualizationInfo.UpgradeButtonNormalSecondBG);

		buyButtonText.color = currentVisualizationInfo.TextsColor;
		UpdateBuyButton();
	}

	private bool CanAfford()
	{
		Cash currentCost = RV.RV.PremiumProductCost(type);
		// This repeats the doubling from RefreshVisual on a Cash value, so the affordability check
		// and the displayed cost match for every level, including 0.
		if (type == PremiumShopProduct.PocketBooster)
			currentCost = currentCost * Math.Pow(2, IdleCoreManager.UIReader.GetPocketBoosterLevel());
		Cash premiumCash = IdleCoreManager.UIReader.GetCurrentPremiumCash();
		return premiumCash.HasAmmount(currentCost);
	}
	private void UpdateBuyButton()
	{
		// The interactable state chooses both the pressed-state colour and the animation state
		// below, so it is set first.
		buyButton.interactable = CanAfford();

		UIVisualInfo currentWorldVisualInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);

		if (buyButton.interactable)
		{
			buyButtonPressedStateBG.color = currentWorldVisualInfo.UpgradeButtonPressedBG;
		}
		else
		{
			buyButtonPressedStateBG.color = currentWorldVisualInfo.UpgradeButtonDisabledBG;
		}

		// The animation controller receives the same affordability result, so its state stays in
		// step with the button.
		buyButtonAnimationController.CheckButtonState(buyButton.interactable);
	}
}
