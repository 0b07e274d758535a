/*
 * Per-world list of shop visuals. The capacity of 6 only presizes the list, and the public field
 * and the property expose the same list.
 */
using System.Collections.Generic;
using UnityEngine;
using SpaceClicker_Core;

public class ShopVisualInfoDB : ScriptableObject
{
    public List<ShopVisualInfo> infos = new List<ShopVisualInfo>(6);

    public List<ShopVisualInfo> Infos
    {
        get
        {
            return infos;
        }
    }
}   
