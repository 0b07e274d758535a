/*
 * Asset listing shop price entries. Each entry ties an InAppProduct to an item cost and a premium
 * cash bonus, both stored as double. It is loaded once through DBs.ShopPrices. Entries are not
 * keyed, so finding a product means searching the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopPrices : ScriptableObject
{
    [SerializeField]
    private List<ShopPricesInfo> shopPricesInfo;

    public List<ShopPricesInfo> ShopPricesInfo
    {
        get
        {
            return shopPricesInfo;
        }
    }
}

[Serializable]
public class ShopPricesInfo
{
    [SerializeField]
    private InAppProduct shopItemType;

    [SerializeField]
    private double itemCost;

    [SerializeField]
    private double premiumCashBonus;

    public InAppProduct ShopItemType
    {
        get
        { return shopItemType; }
    }

    public double ItemCost
    {
        get
        { return itemCost; }
    }

    public double PremiumCashBonus
    {
        get
        { return premiumCashBonus; }
    }
}
