/*
 * Builds and maintains the list of building rows for the current world. Refresh stores the
 * materials, colours the panel and the multi-buy button, sets the world name, and then respawns
 * the rows: one BuildingVisualItem per entry in the world's visual info DB, followed by a
 * next-world button unless this is the last world. Core bought and upgraded events are routed to
 * the matching row. Each frame it checks whether any unbought building is affordable and, if so,
 * starts a reminder animation once DelayBetweenActionAnimations seconds have passed since the last
 * one ended.
 */
using System;
using System.Collections.Generic;
using SpaceClicker_Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuildingsVisualManager : MonoBehaviour
{
    [SerializeField]
    private Transform waterfall;
    [SerializeField]
    private GameObject buildingPrefab;
    [SerializeField]
    private RectTransform waterfallRect;
    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private GameObject nextWorldButtonPrefab;

    [SerializeField]
    private SoundPlayer soundPlayer;

    [SerializeField]
    private MultiBuyButtonController multiBuyButton;
    [SerializeField]
    private RotationAnimation actionAnimation;

    [SerializeField]
    private TextMeshProUGUI worldNameText;

    [SerializeField]
    private Image buildingsScreenPanelBG;
    
    public ScrollRect ScrollRect  { get { return scrollRect; } }
    public RectTransform WaterfallRect { get { return waterfallRect; } }

    private List<BuildingVisualItem> buildings = new List<BuildingVisualItem>();
    
    private Material buttonsMaterial;
    private Material popupMaterial;

    private bool actionAvailable;
    /// <summary>
    /// Starts as DateTime.MinValue, so the first reminder does not wait for the delay.
    /// </summary>
    private DateTime lastActionAnimationTime;

    public void Refresh(UIVisualInfo info, Material popupMaterial, Material shapeOnlyMaterial)
    {
        this.popupMaterial = popupMaterial;
        // Rows set colours on this copy, which leaves popupMaterial, used by the multi-buy button,
        // unchanged.
        buttonsMaterial = new Material(popupMaterial);

        buildingsScreenPanelBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].ScreenPanelBG;
        multiBuyButton.RefreshVisual(info, popupMaterial);
   
        worldNameText.text = info.WorldName;
        
        SpawnBuildings();
    }

    #region UnityMethods

    private void Awake()
    {
        CoreEventsUnityImpl.OnBuildingBoughtAction += OnBuildingBought;
        CoreEventsUnityImpl.OnBuildingUpgradedAction += OnBuildingUpgraded;

        actionAnimation.OnAnimationEnd += OnActionAnimationEnd;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnBuildingBoughtAction -= OnBuildingBought;
        CoreEventsUnityImpl.OnBuildingUpgradedAction -= OnBuildingUpgraded;

        actionAnimation.OnAnimationEnd -= OnActionAnimationEnd;
    }

    private void Update()
    {
        CheckActionAvailability();

        if (actionAvailable)
        {
            TryDisplayActionReminder();
        }
    }

    #endregion
    
    #region Private methods

    private void TryDisplayActionReminder()
    {
        // The delay is measured from the end of the previous animation, which OnActionAnimationEnd
        // records.
        if ((DateTime.UtcNow - lastActionAnimationTime).TotalSeconds > DBs.CommonSettings.DelayBetweenActionAnimations)
        {
            actionAnimation.StartAnimation(null);
        }
    }

    private void OnActionAnimationEnd()
    {
        lastActionAnimationTime = DateTime.UtcNow;
    }

    /// <summary>
    /// Only unbought buildings count, each priced at one level regardless of the multi-buy setting.
    /// The scan stops at the first affordable one.
    /// </summary>
    private void CheckActionAvailability()
    {
        var cash = IdleCoreManager.UIReader.GetCurrentCash();
        Cash cost = 0;
        actionAvailable = false;

        foreach (var building in buildings)
        {
            if (CachedPlayerData.GetBuildingLevel(building.BuildingID) == 0)
            {
                cost = IdleCoreManager.UIReader.GetBuildingUpgradeCost(building.BuildingID, 1);

                actionAvailable = cash.HasAmmount(cost);

                if (actionAvailable)
                {
                    return;
                }
            }
        }
    }

    private void SpawnBuildings()
    {
        ClearListBeforeSpawning();

        var infoDB = DBs.BuildingsVisualInfoDB(CachedPlayerData.CachedWorldID).Infos;

        foreach (var info in infoDB)
        {
            var building = Instantiate(buildingPrefab, waterfall).GetComponent<BuildingVisualItem>();
            building.transform.localScale = Vector3.one;
            building.Init(info, buttonsMaterial);
            buildings.Add(building);
        }

        // The next-world button is appended after all rows, except in the last world.
        if (CachedPlayerData.CachedWorldID != DBs.CommonSettings.LastWorldID)
        {
            var nextWorldButton = Instantiate(nextWorldButtonPrefab, waterfall);
            nextWorldButton.transform.localScale = Vector3.one;
            nextWorldButton.GetComponentInChildren<NextWorldButtonController>().Init(buttonsMaterial);
        }
    }
    
    private void ClearListBeforeSpawning()
    {
        // Destroy is deferred to the end of the frame, so the children stay in place and indexing
        // by childCount visits each one.
        for (int i = 0; i < waterfall.childCount; i++)
        {
            Destroy(waterfall.GetChild(i).gameObject);
        }

        buildings.Clear();
    }

    #endregion

    #region UpdateMethods

    /// <summary>
    /// Switches the row to its bought look in place: real icon and name, visible and empty income
    /// bar, UPGRADE label, and mask turned off.
    /// </summary>
    private void OnBuildingBought(int buildingID)
    {
        var building = buildings.Find(x => x.BuildingID == buildingID);
        var icon = DBs.BuildingsVisualInfoDB(CachedPlayerData.CachedWorldID).Infos.Find(x => x.BuildingID == buildingID).Icon;
        building.IconImage.sprite = icon;
        building.NameText.text = DBs.BuildingsVisualInfoDB(CachedPlayerData.CachedWorldID).Infos.Find(x => x.BuildingID == buildingID).Name;

        building.IncomeBarImageBG.gameObject.SetActive(true);
        building.IncomeBarImageFill.gameObject.SetActive(true);
        building.IncomeBarImageFill.fillAmount = 0f;

        building.IconImage.color = Color.white;

        building.UpgradeButtonText.text = "UPGRADE";

        // A fresh copy again keeps the mask change on this icon only.
        building.IconImage.material = new Material(building.IconImage.material); //creation a unique material for the icon

        building.IconImage.material.SetFloat("_MaskOpaqueness", 0f);

        soundPlayer.PlaySound(SoundType.BuildingField);
    }

    private void OnBuildingUpgraded(int buildingID)
    {
        var building = buildings.Find(x => x.BuildingID == buildingID);
        building.Refresh();
    }

    #endregion
}
