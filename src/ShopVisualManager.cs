/*
 * Builds the shop screen's scrolling list from the current world's ShopVisualInfo entries.
 * SpawnShopItems clears the list container, creates a premium, in-app or special prefab for each
 * entry, and initialises it with the shared material. Start runs it once, and Refresh recolours
 * the panel and runs it again. The premium-cash label updates after each spawn and whenever the
 * static OnPremiumCashAmountChanged event fires. Two handlers update BuildingVisualItem entries
 * held in the buildings list by ID.
 */
using SpaceClicker_Core;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopVisualManager : MonoBehaviour
{
	[SerializeField] private Transform waterfall;
	[SerializeField] private GameObject shopInAppPrefab;
	[SerializeField] private GameObject shopPremiumPrefab;

	[SerializeField] private RectTransform waterfallRect;

	[SerializeField] private ScrollRect scrollRect;
	[SerializeField] private TextMeshProUGUI premiumCashAmountText;
	[SerializeField] private Image shopScreenPanelBG;


	[SerializeField] private Material material;

	[SerializeField] private GameObject specialShopElementPrefab;


	[SerializeField] private GetGemsButtonController getGemsButtonController;

	List<BuildingVisualItem> buildings;

	/// <summary>
	/// It starts as an empty delegate, so invoking it with no subscribers is harmless. Start adds
	/// RefreshPremiumCashAmount and OnDestroy removes it.
	/// </summary>
	public static Action OnPremiumCashAmountChanged = () => { };

	public RectTransform WaterfallRect
	{
		get { return waterfallRect; }
	}
	public void Refresh(UIVisualInfo info)
	{
		bool wasActive = gameObject.activeSelf;
		// Unity cannot start a coroutine on an inactive GameObject. The object is switched on just
		// long enough for StartCoroutine, then returned to its earlier state.
		if (!wasActive) gameObject.SetActive(true);    // allows to avoid issues with IEnumeratorFailing

		shopScreenPanelBG.color = info.ScreenPanelBG;
		getGemsButtonController.RefreshVisual(info, material);


		// Everything before the coroutine's first yield runs inside StartCoroutine, so all items
		// exist before the object may be switched off again.
		StartCoroutine(SpawnShopItems());


		gameObject.SetActive(wasActive);
	}
	void Awake()
	{
		buildings = new List<BuildingVisualItem>();
	}
	void Start()
	{
		OnPremiumCashAmountChanged += RefreshPremiumCashAmount;
		StartCoroutine(SpawnShopItems());
	}
	void OnDestroy()
	{
		OnPremiumCashAmountChanged -= RefreshPremiumCashAmount;
	}
	public void RefreshPremiumCashAmount()
	{
		premiumCashAmountText.text = string.Format("<size=85>{0}</size> {1}", DBs.CommonSettings.PremiumCashIconTemplate, IdleCoreManager.UIReader.GetCurrentPremiumCash().ToString());
	}

	IEnumerator SpawnShopItems()
	{
		ClearListBeforeSpawning();

		List<ShopVisualInfo> infos = DBs.ShopVisualInfoDB(CachedPlayerData.CachedWorldID).Infos;
		GameObject item = null;

		foreach (ShopVisualInfo info in infos)
		{
			switch (info.Type)
			{
				case ShopElementType.PremiumProduct:
					item = Instantiate(shopPremiumPrefab, waterfall);
					item.GetComponent<ShopPremiumVisualItem>().Init(info, material);
					break;
				case ShopElementType.InAppProduct:
					item = Instantiate(shopInAppPrefab, waterfall);
					item.GetComponent<ShopInAppVisualItem>().Init(info, material);
					break;
				case ShopElementType.Other:
					item = Instantiate(specialShopElementPrefab, waterfall);
					item.GetComponent<SpecialShopElementVisualItem>().Init(info, material);
					break;
			}
			// Each new item's scale is set to one after it is parented under the list container.
			item.transform.localScale = Vector3.one;

		}

		RefreshPremiumCashAmount();
		// The yield comes after all spawning, so the whole list is built in the frame the
		// coroutine starts.
		yield return null;
	}
	private void ClearListBeforeSpawning()
	{
		// Destroy is deferred to the end of the frame, so childCount does not shrink during this
		// loop and every index stays valid.
		for (int i = 0; i < waterfall.childCount; i++)
		{
			Destroy(waterfall.GetChild(i).gameObject);
		}
		buildings.Clear();
	}
	void OnBuildingBought(int buildingID)
	{
		// Finds the item by BuildingID in the buildings list.
		BuildingVisualItem currentBuildingItem = buildings.Find(x => x.BuildingID == buildingID);


		// The icon and name come from the current world's building DB. The sprite is replaced only
		// when it differs, and the name is filled only when it is empty.
		Sprite currentWorldIcon = DBs.BuildingsVisualInfoDB(CachedPlayerData.CachedWorldID).Infos.Find(x => x.BuildingID == buildingID).Icon;
		if (currentBuildingItem.IconImage.sprite != currentWorldIcon)
		{
			currentBuildingItem.IconImage.sprite = currentWorldIcon;
		}

		if (currentBuildingItem.NameText.text == string.Empty)
		{
			currentBuildingItem.NameText.text = DBs.BuildingsVisualInfoDB(CachedPlayerData.CachedWorldID).Infos.Find(x => x.BuildingID == buildingID).Name;
		}


		// Shows the income bar with the fill at zero, restores the icon's white tint and sets the
		// button text to "BUY".
		currentBuildingItem.IncomeBarImageBG.gameObject.SetActive(true);
		currentBuildingItem.IncomeBarImageFill.gameObject.SetActive(true);
		currentBuildingItem.IncomeBarImageFill.fillAmount = 0;

		currentBuildingItem.IconImage.color = Color.white;
		currentBuildingItem.UpgradeButtonText.text = "BUY";

	}
	void OnBuildingUpgraded(int buildingID)
	{
		BuildingVisualItem currentBuildingItem = buildings.Find(x => x.BuildingID == buildingID);
		// All visual updates after an upgrade are delegated to the item's own Refresh.
		currentBuildingItem.Refresh();
	}
}
