/*
 * Asset that holds the MoneyInfo list. It is loaded once through DBs.MoneyInfoDB and returned
 * without copying.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoneyInfoDB : ScriptableObject
{
    [SerializeField]
    private List<MoneyInfo> moneyInfos;

    public List<MoneyInfo> MoneyInfos
    {
        get
        { return moneyInfos; }
    }
}
