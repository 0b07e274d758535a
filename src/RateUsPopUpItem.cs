/*
 * Rate-us pop-up opened by PopUPManager.TryDisplayRateUsPopUp. Refresh sets the message, styles
 * both buttons and logs a displayed event. Rating marks the game as rated, stamps LastRateUsPopup
 * and opens a URL in the editor or on Android. Ignoring logs a skip and stamps the same time. Both
 * paths close through DisableObject, which reopens the manager's gate.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPopUpItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI messageText;

    [SerializeField] private GameObject rateUsButton;
    [SerializeField] private Image rateUsButtonMainBG;
    [SerializeField] private Image rateUsButtonPressedBG;
    
    [SerializeField] private GameObject noThanksButton;
    [SerializeField] private Image noThanksButtonMainBG;
    [SerializeField] private Image noThanksButtonPressedBG;
    
    [SerializeField] private Image popUpImage;
    [SerializeField] private Image popUpIcon;

    [SerializeField] TextMeshProUGUI rateUsButtonText;
    [SerializeField] TextMeshProUGUI noThanksButtonText;

    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }
    public Sprite PopUpIcon { get => popUpIcon.sprite; set => popUpIcon.sprite = value; }

    public void Refresh(UIVisualInfo info, Material material)
    {
        messageText.text = $"ENJOYING OUR GAME?\nRATE US <b>5 STARS</b>!";
        RefreshVisual(info, material);
    }

    /// <summary>
    /// On platforms that are neither the editor nor Android, no URL opens, but the game is still
    /// marked as rated and the time is stamped.
    /// </summary>
    public void OnRateUsButtonClicked()
    {
        DeviceData.WasGameRatedByUser = true;
        DeviceData.LastRateUsPopup = DateTime.UtcNow;

        // The analytics event is logged only in the Android branch, not in the editor.
        if (PlatformRecognition.IsEditor == true)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.idleskies");
        }
        else if (PlatformRecognition.IsAndroidDevice == true) 
        {
            SelbeDor.Offers.RateMe.FromPopupOpened.LogEvent();
            Application.OpenURL("market://details?id=com.example.idleskies");
        }

        DisableObject();
    }

    public void OnIgnoreButtonClicked()
    {
        SelbeDor.Offers.RateMe.Skipped.LogEvent();
        DeviceData.LastRateUsPopup = DateTime.UtcNow;
        DisableObject();
    }

    /// <summary>
    /// Each button gets its own copy of the material, so their colors are set independently of the
    /// source and of each other.
    /// </summary>
    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        rateUsButtonMainBG.material = new Material(material);
        rateUsButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        rateUsButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        rateUsButtonPressedBG.color = info.UpgradeButtonPressedBG;
        
        noThanksButtonMainBG.material = new Material(material);
        noThanksButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        noThanksButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        noThanksButtonPressedBG.color = info.UpgradeButtonPressedBG;

        rateUsButtonText.color = info.TextsColor;
        noThanksButtonText.color = info.TextsColor;

        // The displayed event is logged each time Refresh runs.
        SelbeDor.Offers.RateMe.Displayed.LogEvent();
    }

    /// <summary>
    /// Clearing the gate before deactivating lets PopUPManager accept the next pop-up.
    /// </summary>
    private void DisableObject()
    {
        Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
        gameObject.SetActive(false);
    }
}
