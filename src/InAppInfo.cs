/*
 * Serializable pair of an in-app product and its integer price, both exposed read-only.
 */
using System;
using UnityEngine;

[Serializable]
public class InAppInfo
{
    [SerializeField]
    private InAppProduct product;

    [SerializeField]
    private int price;

    public InAppProduct Product
    {
        get
        { return product; }
    }

    public int Price
    {
        get
        { return price; }
    }
}
