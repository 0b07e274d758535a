/*
 * Asset that lists in-app product infos; GetInAppInfo returns the first match, or null when there
 * is none.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppDB : ScriptableObject
{
    [SerializeField]
    private List<InAppInfo> inAppInfos;

    public InAppInfo GetInAppInfo(InAppProduct product)
    {
        return inAppInfos.Find(x => x.Product == product);
    }
}
