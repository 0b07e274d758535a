/*
 * Gives the three income animation images the current world's income animation color when Init is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncomeAnimationController : MonoBehaviour
{
    [SerializeField]
    private Image animation1;
    [SerializeField]
    private Image animation2;
    [SerializeField]
    private Image animation3;

    public void Init()
    {
        Refresh();
    }

    private void Refresh()
    {
        // The color comes from CachedPlayerData's world, so Init must run after that value is set
        // for the world being shown.
        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];

        animation1.color = visualInfo.IncomeAnimation;
        animation2.color = visualInfo.IncomeAnimation;
        animation3.color = visualInfo.IncomeAnimation;
    }
}
