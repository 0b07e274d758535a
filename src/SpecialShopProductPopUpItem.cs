/*
 * Result pop-up shown after a rewarded video for a special shop offer. Refresh must run first: it
 * clears the result button's listeners, re-enables the ignore button, stores the offer and
 * restyles the button. OnVideoEnded then switches the pop-up to a success or error state, and each
 * state adds one listener to the result button. Claiming grants the offer and logs it as
 * collected; closing any other way logs it as skipped.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpecialShopProductPopUpItem : MonoBehaviour
{
    [SerializeField] private Image popUpImage;
    [SerializeField] private Image popUpIcon;

    //result
    [SerializeField] private ButtonWithPressedState resultButton;
    [SerializeField] private Image resultButtonMainBG;
    [SerializeField] private Image resultButtonPressedBG;
    [SerializeField] private TextMeshProUGUI resultButtonText;
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI messageText;
    [SerializeField] private Button ignoreButton;

    private SpecialShopProduct specialProduct;

    public Image PopUpImage
    {
        get => popUpImage;
        set => popUpImage = value;
    }

    public Sprite PopUpIcon { get => popUpIcon.sprite; set => popUpIcon.sprite = value; }

    public void Refresh(UIVisualInfo info, Material material, SpecialShopProduct specialProduct)
    {
        // ShowSuccess and ShowError only add listeners, so clearing them here stops a reused
        // pop-up from firing handlers left over from an earlier video.
        resultButton.onClick.RemoveAllListeners();
        ignoreButton.interactable = true;
        this.specialProduct = specialProduct;
        RefreshVisual(info, material);
    }

    public void OnVideoEnded(bool wasFullyWatched)
    {
        if (wasFullyWatched)
            ShowSuccess();
        else
            ShowError();
    }

    /// <summary>
    /// ClockAccelerator fires the income calculator's event. GemsStack claims the gems and
    /// announces the premium cash change. Any other offer grants nothing but still closes the
    /// pop-up.
    /// </summary>
    public void OnClaimButtonClicked()
    {
        if (specialProduct == SpecialShopProduct.ClockAccelerator)
        {
            SpaceClicker_Core.IncomeCalculator.OnClockAcceleratorBought.Invoke();
            SelbeDor.Offers.ClockAccelerator.Collected.LogEvent();
        }
        else if (specialProduct == SpecialShopProduct.GemsStack)
        {
            IdleCoreManager.UIWriter.ClaimGemsStackProduct();
            ShopVisualManager.OnPremiumCashAmountChanged.Invoke();
            SelbeDor.Offers.GemsStack.Collected.LogEvent();
        }

        // Passing true closes the pop-up without logging a skip, because the offer was just
        // collected.
        DisableObject(true);
    }

    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        // A fresh material copy on each refresh keeps the _R and _B colors on this button only.
        resultButtonMainBG.material = new Material(material);
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;
        resultButtonText.color = info.TextsColor;
    }

    private void ShowSuccess()
    {
        // With the ignore button disabled, the claim button is the way to close the success state.
        ignoreButton.interactable = false;

        titleText.text = "CONGRATULATIONS!";
        if (specialProduct == SpecialShopProduct.ClockAccelerator)
            messageText.text = string.Format("YOU ARE ABOUT TO ACCELERATE YOUR CLOCK!");
        else if (specialProduct == SpecialShopProduct.GemsStack)
            messageText.text = string.Format($"YOU HAVE EARN {RV.RV.GemsStackPremiumCashAmountToAdd} GEMS!");

        resultButtonText.text = "CLAIM";

        resultButton.onClick.AddListener(() => OnClaimButtonClicked());
    }

    private void ShowError()
    {
        titleText.text = "OOOPS!";
        messageText.text = "AN ERROR HAS OCCURED WHILE COLLECTING THE BONUS!";

        resultButtonText.text = "OK";

        // OK passes no flag, so DisableObject logs the offer as skipped.
        resultButton.onClick.AddListener(() => DisableObject());
    }

    private void DisableObject(bool wasCollected = false)
    {
        // Only ClockAccelerator and GemsStack have skip events; any other offer, or a collected
        // one, logs nothing.
        if (!wasCollected && specialProduct == SpecialShopProduct.ClockAccelerator)
            SelbeDor.Offers.ClockAccelerator.Skipped.LogEvent();
        else if (!wasCollected && specialProduct == SpecialShopProduct.GemsStack)
            SelbeDor.Offers.GemsStack.Skipped.LogEvent();

        gameObject.SetActive(false);
        // Clearing this flag tells the pop-up manager that no pop-up is open.
        Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
    }
}
