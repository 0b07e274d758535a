/*
 * Styles the welcome pop-up's begin button. A click closes the pop-up, clears the first-run flags,
 * reports the one-time milestone and raises the begin event with the Buildings bookmark.
 */
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;


public class WelcomePopUpItem : MonoBehaviour
{
    [SerializeField] Image beginButtonMainBG;
    [SerializeField] Image beginButtonPressedBG;

    public void Refresh(UIVisualInfo info, Material material)
    {
        RefreshVisual(info, material);
    }

    public void OnBeginButtonClick()
    {
        gameObject.SetActive(false);
        PopUPManager.Instance.IsAnyPopUpActive = false;
        DeviceData.IsFirstGameRun = false;
        DeviceData.WelcomePopup = false;

        CAHelper.TryReportOneTimeEvent(SelbeDor.Onboarding.Milestones.WelcomePopupBeginButtonClick.LogEvent, "WelcomePopupBeginButtonClick");

        CoreEventsUnityImpl.OnWelcomePopUpBeginButtonClickedAction.Invoke(IdleSpaceUI.BookmarkType.Buildings);
    }

    void RefreshVisual(UIVisualInfo info, Material material)
    {
        // The material is copied, so setting _R and _B here leaves the shared material untouched.
        beginButtonMainBG.material = new Material(material);
        beginButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        beginButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        beginButtonPressedBG.color = info.UpgradeButtonPressedBG;
    }
}
