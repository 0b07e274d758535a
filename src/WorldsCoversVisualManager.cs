/*
 * At Start, gives each before-unlock cover a world ID counting up from 1 in list order; every
 * frame, hides the cover of the current world.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldsCoversVisualManager : MonoBehaviour
{
    [SerializeField] List<BeforeUnlockScreenVisualItem> beforeUnlockScreens = null;


    void Start()
    {
        int worldID = 1;

		foreach (var item in beforeUnlockScreens)
        {
            item.Init(worldID);
            worldID++;
        }
    }

    void Update()
    {
        CheckUnlockScreenActivation();
    }

    void CheckUnlockScreenActivation()
    {
        int worldIndex = CachedPlayerData.CachedWorldID;

        // World N uses entry N - 1, so CachedWorldID 2 hides the cover initialised with 2. World 0
        // has no cover.
        if (worldIndex != 0 && beforeUnlockScreens[worldIndex - 1].gameObject.activeSelf)
            beforeUnlockScreens[worldIndex - 1].gameObject.SetActive(false);
    }
}
