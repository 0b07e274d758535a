/*
 * Drives the button that unlocks the next world. Init writes the unlock cost and the next-era
 * image, colors the button on the given material, and sets up the click animation. Update then
 * calls Refresh every frame. Refresh re-checks whether the current cash covers the cost and
 * switches the button, animation and image between enabled and dimmed looks. A click asks the core
 * to try moving to the next world.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;

public class NextWorldButtonController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI costText;

    [SerializeField]
    private Image buttonNormalBG;
    [SerializeField]
    private Image buttonPressedBG;

    [SerializeField]
    private Button3DClickAnimationController nextWorldButtonAnimationController;

    [SerializeField]
    private ButtonWithPressedState button;
    [SerializeField]
    private Image image;

    [SerializeField]
    private TextMeshProUGUI nextWorldButtonText;

    public void Init(Material material)
    {
        int worldID = CachedPlayerData.CachedWorldID;
        Cash cost = new Cash(DBs.CommonWorldSettings.WorldSettings[worldID].NextWorldUnlockCost);
        // The cost shows as the formatted value, its suffix and the currency icon, separated by
        // spaces.
        costText.text = string.Format("{0} {1} {2}", cost.ValueAsString().value, cost.ValueAsString().suffix, cost.GetIcon());

        image.sprite = DBs.UIVisuals.UIVisualInfos[worldID].NextEraImage;

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos[worldID];
        // The material is used without copying, so its _R and _B colors are set on the object that
        // was passed in.
        buttonNormalBG.material = material;
        buttonNormalBG.material.SetColor("_R", visualInfo.UpgradeButtonNormalMainBG);
        buttonNormalBG.material.SetColor("_B", visualInfo.UpgradeButtonNormalSecondBG);
        buttonPressedBG.color = visualInfo.UpgradeButtonPressedBG;
        nextWorldButtonText.color = visualInfo.TextsColor;

        nextWorldButtonAnimationController.Init();
        Refresh();
    }

    public void ChangeWorld()
    {
        // The core decides whether the move happens. This method does not check the cost itself.
        IdleCoreManager.UIWriter.TryGoToNextWorld();
    }

    private void Refresh()
    {
        // Affordability is recomputed from the core's current cash on each call, so the button
        // follows income changes frame by frame.
        button.interactable = CanAfford();
        nextWorldButtonAnimationController.CheckButtonState(button.interactable);

        UIVisualInfo visualInfo = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];
        if (button.interactable)
        {
            image.color = Color.white;
            buttonPressedBG.color = visualInfo.UpgradeButtonPressedBG;
        }
        else
        {
            image.color = visualInfo.VisualItemIconBG;
            // Disabled look: the image takes the icon background color at half alpha.
            CommonMethods.SetAlphaToImage(image, 0.5f);
            buttonPressedBG.color = visualInfo.UpgradeButtonDisabledBG;
        }
    }

    void Update()
    {
        Refresh();
    }

    private bool CanAfford()
    {
        Cash cost = new Cash(DBs.CommonWorldSettings.WorldSettings[CachedPlayerData.CachedWorldID].NextWorldUnlockCost);
        return (IdleCoreManager.UIReader.GetCurrentCash().HasAmmount(cost));
    }
}
