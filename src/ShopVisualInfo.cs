/*
 * Serialized display data for one shop element: icon, name, element type, a description, and three
 * product fields for in-app, premium and special products. All fields are private and exposed only
 * through read-only getters. Nothing here links the element type to the product field that
 * applies, so readers choose which one to use.
 */
using System;
using UnityEngine;
using SpaceClicker_Core;

[Serializable]
public class ShopVisualInfo
{
    [SerializeField]
    private Sprite icon;

    [SerializeField]
    private string name;

    [SerializeField]
    private ShopElementType type;

    [SerializeField]
    private InAppProduct iappProduct;

    [SerializeField]
    private PremiumShopProduct premiumProduct;

    [SerializeField]
    private SpecialShopProduct specialProduct;

    [SerializeField]
    private string premiumProductDescription;

    public InAppProduct IappProduct
    {
        get
        { return iappProduct; }
    }

    public PremiumShopProduct PremiumProduct
    {
        get
        { return premiumProduct; }
    }

    public SpecialShopProduct SpecialProduct
    {
        get
        { return specialProduct; }
    }

    public Sprite Icon
    {
        get
        { return icon; }
    }

    public string Name
    {
        get
        { return name; }
    }

    public ShopElementType Type
    {
        get
        { return type; }
    }

    public string PremiumProductDescription
    {
        get
        { return premiumProductDescription; }
    }
}
