/*
 * Rebuilds every themed UI panel for the current world whenever the core's UI refresh action
 * fires, including after cloud data loads. Awake makes private copies of the two source materials
 * and hands them to the panels, so changes made to the copies do not touch the source assets.
 * Refresh looks up the visual entry by world ID and passes it, together with the materials, to
 * each panel before activating the world.
 */
using SpaceClicker_Core;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    //visuals
    [SerializeField] private BuildingsVisualManager buildingsVisualManager;
    [SerializeField] private UpgradesVisualManager upgradesVisualManager;
    [SerializeField] private ShopVisualManager shopVisualManager;
    [SerializeField] private FortuneWheelVisualManager fortuneWheelVisualManager;
    [SerializeField] private WorldResetVisualManager worldResetVisualManager;
    [SerializeField] private WorldVisualManager worldVisualManager;
    [SerializeField] private HUDVisualManager hudVisualManager;

    [SerializeField] private Material popupSourceMaterial;
    [SerializeField] private Material shapeOnlySourceMaterial;

    private Material popupMaterial;
    private Material shapeOnlyMaterial;

    void Awake()
    {
        popupMaterial = new Material(popupSourceMaterial);
        shapeOnlyMaterial = new Material(shapeOnlySourceMaterial);

        CoreEventsUnityImpl.OnUIRefreshAction += Refresh;
        // Delegates are immutable, so this adds the refresh action as it stands now, which already
        // contains Refresh from the line above. Handlers added to the refresh action later are not
        // reached through OnCloudLoaded.
        PlayerDataCloudBridge.OnCloudLoaded += CoreEventsUnityImpl.OnUIRefreshAction;
    }

    void OnDestroy()
    {
        // This is removed before Refresh is taken off, so the delegate value still matches the one
        // added in Awake.
        PlayerDataCloudBridge.OnCloudLoaded -= CoreEventsUnityImpl.OnUIRefreshAction;
        CoreEventsUnityImpl.OnUIRefreshAction -= Refresh;
    }

    private void RefreshUIelements(UIVisualInfo info, int worldID)
    {
        //calling this is necessary to set scroll content to top
        buildingsVisualManager.ScrollRect.verticalNormalizedPosition = 1;
        upgradesVisualManager.ScrollRect.verticalNormalizedPosition = 1;

        buildingsVisualManager.Refresh(info, popupMaterial, shapeOnlyMaterial);
        upgradesVisualManager.Refresh();
        shopVisualManager.Refresh(info);
        fortuneWheelVisualManager.RefreshVisual(info, popupMaterial);
        worldResetVisualManager.RefreshVisual(info, popupMaterial);
        hudVisualManager.RefreshHUDElements(info, popupMaterial);
        worldVisualManager.ActivateWorld(worldID);
    }

    private void Refresh()
    {
        int worldID = CachedPlayerData.CachedWorldID;

        UIVisualInfo info = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == worldID);

        RefreshUIelements(info, worldID);
    }
}
