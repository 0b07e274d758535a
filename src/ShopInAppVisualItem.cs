/*
 * Fills one in-app purchase card in the shop. Init stores the base material, sets the icon and
 * name, hands the product to the InAppItemController on the same object, and prepares the button
 * animation. RefreshVisual then applies the current world's colours, the formatted price and the
 * premium-cash reward text. The card has no Update, so its text changes only when Init runs again.
 */
using SpaceClicker_Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopInAppVisualItem : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI nameText;
	[SerializeField] private Image iconImage;
	[SerializeField] private TextMeshProUGUI buyCostText;

	[SerializeField] private TextMeshProUGUI premiumIncomeText;
	[SerializeField] private TextMeshProUGUI buyButtonText;

	[SerializeField] private ButtonWithPressedState buyButton;
	
	[SerializeField] private Image visualItemBG;
	[SerializeField] private Image iconBG;
	[SerializeField] private Image buyButtonNormalStateBG;
	[SerializeField] private Image buyButtonPressedStateBG;


	[SerializeField] private Button3DClickAnimationController buyButtonAnimationController;

	private Material material;
	private InAppProduct type;


	public void Init(ShopVisualInfo info, Material material)
	{
		this.material = material;
		iconImage.sprite = info.Icon;
		nameText.text = info.Name;

		type = info.IappProduct;
		// An InAppItemController must sit on the same GameObject; the product type is passed to it
		// here.
		GetComponent<InAppItemController>().SetProduct(type);

		buyButtonAnimationController.Init();


		RefreshVisual();
	}
	private void RefreshVisual()
	{
		// The visual info is found by matching WorldID rather than by indexing, so the order of
		// the list does not matter.
		UIVisualInfo currentVisualizationInfo = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
		visualItemBG.color = currentVisualizationInfo.VisualItemBG;
		iconBG.color = currentVisualizationInfo.VisualItemIconBG;

		// The price from the in-app DB goes through GetPriceAsStringWith99 and gets a dollar sign
		// in front.
		buyCostText.text = string.Format("${0}", CommonMethods.GetPriceAsStringWith99(DBs.InAppDB.GetInAppInfo(type).Price));

		// Shows the premium cash icon template at size 55, followed by a plus sign and the amount
		// that RV.RV gives for this product.
		premiumIncomeText.text = string.Format("<size=55>{0}</size> +{1}", DBs.CommonSettings.PremiumCashIconTemplate, RV.RV.PremiumCashAmountToAdd(type));

		// This copy of the material keeps the button's _R and _B colours separate from other users
		// of the base material.
		buyButtonNormalStateBG.material = new Material(material);
		buyButtonNormalStateBG.material.SetColor("_R", currentVisualizationInfo.UpgradeButtonNormalMainBG);
		buyButtonNormalStateBG.material.SetColor("_B", currentVisualizationInfo.UpgradeButtonNormalSecondBG);

		buyButtonPressedStateBG.color = currentVisualizationInfo.UpgradeButtonPressedBG;

		buyButtonText.color = currentVisualizationInfo.TextsColor;
	}
}
