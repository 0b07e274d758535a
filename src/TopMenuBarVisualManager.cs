/*
 * Colors the top menu bar from one world's UI visual entry. The settings button's normal
 * background is colored through the _R and _B colors of the given material, and the other
 * backgrounds through Image.color.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopMenuBarVisualManager : MonoBehaviour
{
    [SerializeField] private Image settingsButtonNormalBG;
    [SerializeField] private Image settingsButtonPressedBG;
    [SerializeField] private Image settingsButtonIconBG;

    [SerializeField] private Image coinsAmountBG;

    [SerializeField] private Image topMenuBarBG;
    [SerializeField] private Image topMenuSmallBarBG;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        // No copy is made here, so the colors are set on the material object that was passed in.
        settingsButtonNormalBG.material = material;
        settingsButtonNormalBG.material.SetColor("_R", info.MenuButtonNormalMainBG);
        settingsButtonNormalBG.material.SetColor("_B", info.MenuButtonNormalSecondBG);
        settingsButtonPressedBG.color = info.MenuButtonPressedBG;
        settingsButtonIconBG.color = info.MenuButtonIconBG;
        coinsAmountBG.color = info.CashInfoBarBG;
        topMenuBarBG.color = info.TopMenuBarBG;
        topMenuSmallBarBG.color = info.TopMenuSmallBarBG;
    }
}
