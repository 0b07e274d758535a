/*
 * Recolors the "get gems" button and, when it is clicked, scrolls the shop list to its bottom end.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GetGemsButtonController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI getGemsButtonText;

    [SerializeField]
    private Image getGemsButtonNormalBG;
    [SerializeField]
    private Image getGemsButtonPressedBG;

    [SerializeField]
    private ScrollRect shopScrollRect;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        // The private copy keeps these colors from changing the caller's material.
        getGemsButtonNormalBG.material = new Material(material);
        getGemsButtonNormalBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        getGemsButtonNormalBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        getGemsButtonPressedBG.color = info.UpgradeButtonPressedBG;
        getGemsButtonText.color = info.TextsColor;
    }

    public void OnGetGemsButtonClick()
    {
        // In Unity's ScrollRect, 0 is the bottom of the content.
        shopScrollRect.verticalNormalizedPosition = 0;
    }
}
