/*
 * Keeps one world object active. ActivateWorld hides the previous world, if any, and shows the
 * entry at index worldID, which must lie within the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldVisualManager : MonoBehaviour
{
    [SerializeField] List<WorldVisualItem> worlds;
    private WorldVisualItem currentWorld;

    public void ActivateWorld(int worldID)
    {
        if (currentWorld != null)
        {
            currentWorld.gameObject.SetActive(false);
        }

        currentWorld = worlds[worldID];
        currentWorld.gameObject.SetActive(true);
    }
}
