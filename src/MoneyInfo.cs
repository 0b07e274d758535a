/*
 * Serialized, read-only record of one money magnitude: an exponent paired with its full and short
 * display names, as listed in MoneyInfoDB.
 */
using System;
using UnityEngine;

[Serializable]
public class MoneyInfo
{
    [SerializeField]
    private int exponent;

    [SerializeField]
    private string fullName;

    [SerializeField]
    private string shortName;

    public int Exponent
    {
        get
        { return exponent; }
    }

    public string FullName
    {
        get
        { return fullName; }
    }

    public string ShortName
    {
        get
        { return shortName; }
    }
}
