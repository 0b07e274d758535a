/*
 * Drives the world reset button. It styles the button from world visuals, sends normal and video
 * resets to PopUPManager's confirmation pop-up, and switches the pressed color and interactable
 * state through the click animation controller.
 */
using SpaceClicker_Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Cash = SpaceClicker_Core.Cash;

public class ResetWorldButtonController : MonoBehaviour
{
    //UI
    [SerializeField] Image buttonNormalBG;
    [SerializeField] Image buttonPressedBG;

    [SerializeField] TextMeshProUGUI resetWorldText;
    [SerializeField] Button3DClickAnimationController resetButtonAC;
    
    /// <summary>
    /// Interactability is owned by the animation controller, which Refresh updates.
    /// </summary>
    public bool Interactable => resetButtonAC.Interactable;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        buttonNormalBG.material = material;
        buttonNormalBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        buttonNormalBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        buttonPressedBG.color = info.UpgradeButtonPressedBG;

        resetWorldText.color = info.TextsColor;
    }
    
    public void OnNormalResetClick()
    {
        Singleton<PopUPManager>.Instance.TryDisplayWorldResetConfirmationPopUp();
    }

    public void OnVideoResetClick()
    {
        Singleton<PopUPManager>.Instance.TryDisplayWorldResetConfirmationPopUp(true);
    }

    /// <summary>
    /// Visuals are indexed directly by world ID here. When the button is not interactable, the
    /// disabled color replaces the pressed color before the controller's state is updated.
    /// </summary>
    public void Refresh(bool shouldBeInteractable)
    {
        UIVisualInfo info = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];

        if (shouldBeInteractable == true)
        {
            buttonPressedBG.color = info.UpgradeButtonPressedBG;
        }
        else
        {
            buttonPressedBG.color = info.UpgradeButtonDisabledBG;
        }
        
        resetButtonAC.CheckButtonState(shouldBeInteractable);
    }
}
