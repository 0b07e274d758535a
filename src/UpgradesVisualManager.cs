/*
 * Builds the scrolling list of upgrade cards and pulses a reminder animation while any listed
 * upgrade is affordable. Refresh runs at Start and again on each OnUpgradeBoughtAction. It colors
 * the panel and starts SpawnUpgrades, which destroys the old cards, creates one UpgradeVisualItem
 * per next upgrade and records the shown upgrades in currentUpgrades. Update scans that list every
 * frame and starts the animation once the configured delay has passed since the last one ended.
 */
using System.Collections;
using System.Collections.Generic;
using SpaceClicker_Core;
using UnityEngine;
using UnityEngine.UI;

public class UpgradesVisualManager : MonoBehaviour
{
    [SerializeField] Transform waterfall = null;
    [SerializeField] GameObject upgradePrefab = null;
    [SerializeField] RectTransform waterfallRect = null;
    [SerializeField] ScrollRect scrollRect = null;
    [SerializeField] Material material;
    [SerializeField] RotationAnimation actionAnimation;

    [SerializeField] Image upgradesScreenPanelBG;

    bool actionAvailable = false;
    /// <summary>
    /// Time the reminder animation last ended; its default value makes the first reminder due at
    /// once.
    /// </summary>
    System.DateTime lastActionAnimationTime;

    public ScrollRect ScrollRect { get => scrollRect; }

    List<Upgrade> currentUpgrades = new List<Upgrade>();

    public void Refresh()
    {
        // The object is switched on because StartCoroutine needs an active object, then put back
        // to its earlier state.
        bool isObjectActive = gameObject.activeSelf;

        if (!isObjectActive)
            gameObject.SetActive(true);

		upgradesScreenPanelBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].ScreenPanelBG;
        StartCoroutine(SpawnUpgrades(DBs.CommonSettings.UpgradesListCount));

        gameObject.SetActive(isObjectActive);
    }

    void Awake()
    {
        // These subscriptions pair with the removals in OnDestroy, so a destroyed manager receives
        // no more callbacks.
        CoreEventsUnityImpl.OnUpgradeBoughtAction += Refresh;
        actionAnimation.OnAnimationEnd += OnActionAnimationEnd;
    }

    void OnDestroy()
    {
        CoreEventsUnityImpl.OnUpgradeBoughtAction -= Refresh;
        actionAnimation.OnAnimationEnd -= OnActionAnimationEnd;
    }

    void Start()
    {
        Refresh();
	}

	void Update()
    {
        CheckActionAvailability();

        if (actionAvailable)
        {
            TryDisplayActionReminder();
        }
    }

    void TryDisplayActionReminder()
    {
        if ((System.DateTime.UtcNow - lastActionAnimationTime).TotalSeconds > DBs.CommonSettings.DelayBetweenActionAnimations)
        {
            actionAnimation.StartAnimation();
        }
    }

    void OnActionAnimationEnd()
    {
        lastActionAnimationTime = System.DateTime.UtcNow;
    }

    void CheckActionAvailability()
    {
        Cash cash = IdleCoreManager.UIReader.GetCurrentCash();

        Cash price = new Cash(0);
        actionAvailable = false;
        // Stops at the first affordable upgrade; an empty list leaves actionAvailable false.
        foreach (var item in currentUpgrades)
        {
            price = item.NextLevelCost;
            actionAvailable = cash.HasAmmount(price);
            if (actionAvailable)
            {
                break;
            }
        }

    }

    IEnumerator SpawnUpgrades(int count)
    {
        ClearListBeforeSpawning();

        List<UpgradeVisualInfo> infos = DBs.UpgradesVisualInfoDB(CachedPlayerData.CachedWorldID).Infos;
        List<Upgrade> upgrades = IdleCoreManager.UIReader.GetNextNotUnlockedUpgrades();

        currentUpgrades = new List<Upgrade>();

        // The core list is indexed by i, so it must hold at least count upgrades.
        for (int i = 0; i < count; i++)
        {
            UpgradeVisualInfo info;

            if (upgrades[i].Type == UpgradeType.BuildingIncomeUpgrade)
            {
                // Building upgrades match the info whose TargetID equals the upgrade TargetID
                // modulo count, skipping the entry named "ALL". With count 5, TargetID 13 matches
                // info 3. Other upgrade types use the last info.
                info = infos.Find(x => x.Name != "ALL" && x.TargetID == (upgrades[i].TargetID % count));
            }
            else
            {
                info = infos[infos.Count - 1];
            }

            if (info != null)
            {
                UpgradeVisualItem item = Instantiate(upgradePrefab, waterfall).GetComponent<UpgradeVisualItem>();

                item.transform.SetParent(waterfall);
                item.transform.localScale = Vector3.one;

                // Only upgrades that got a card are tracked, so the reminder ignores upgrades that
                // have no visual info.
                currentUpgrades.Add(upgrades[i]);

                item.Init(info, material, upgrades[i]);
            }
            else
            {
                Debug.Log("No Info for upgrade: " + upgrades[i].TargetID + " " + upgrades[i].Type);
            }
        }

        yield return null;
    }

    void ClearListBeforeSpawning()
    {
        currentUpgrades.Clear();

        for (int i = 0; i < waterfall.childCount; ++i)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed during this
            // loop.
            Destroy(waterfall.GetChild(i).gameObject);
        }
    }
}
