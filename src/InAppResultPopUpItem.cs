/*
 * Recolors the in-app purchase result pop-up. Refresh gives the success and failure buttons
 * separate material copies with the same upgrade-button colors and text color. The public
 * properties expose the pop-up image and its icon sprite for the caller to set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InAppResultPopUpItem : MonoBehaviour
{
    [SerializeField]
    private Image popUpImage;
    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }
    [SerializeField]
    private Image popUpIcon;
    /// <summary>
    /// Assigning a sprite changes the icon Image at once.
    /// </summary>
    public Sprite PopUpIcon
    {
        get => popUpIcon.sprite;
        set
        {
            popUpIcon.sprite = value;
        }
    }

    [SerializeField]
    private Image successResultButtonMainBG;
    [SerializeField]
    private Image successResultButtonPressedBG;

    [SerializeField]
    private Image failureResultButtonMainBG;
    [SerializeField]
    private Image failureResultButtonPressedBG;

    [SerializeField]
    private TextMeshProUGUI successResultButtonText;
    [SerializeField]
    private TextMeshProUGUI failureResultButtonText;

    [SerializeField]
    private Button ignoreButton;

    public void Refresh(UIVisualInfo info, Material material)
    {
        RefreshVisual(info, material);
    }

    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        // Each button gets its own copy, so changing one button's material later leaves the other
        // and the caller's material unchanged.
        successResultButtonMainBG.material = new Material(material);
        successResultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        successResultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        successResultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        failureResultButtonMainBG.material = new Material(material);
        failureResultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        failureResultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        failureResultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        // Both labels share the world's text color whichever result is shown.
        successResultButtonText.color = info.TextsColor;
        failureResultButtonText.color = info.TextsColor;
    }
}
