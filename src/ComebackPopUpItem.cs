/*
 * Shows the offline-earnings popup and offers either a rewarded video for a bonus or a way to
 * dismiss it. Refresh has to run first: it stores the income, writes the message, shows the two
 * choice buttons, restyles them and logs the display. The video callback swaps those buttons for
 * one result button, whose click listener is rewired to claim or to close. Every way out goes
 * through DisableObject, which zeroes the stored bonus, hides the popup and clears the popup
 * manager's active flag.
 */
using JalvoVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ComebackPopUpItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI messageText;

    [SerializeField] private GameObject doubleUpButton;
    [SerializeField] private Image doubleUpButtonMainBG;
    [SerializeField] private Image doubleUpButtonPressedBG;
    [SerializeField] private GameObject noThanksButton;
    [SerializeField] private Image noThanksButtonMainBG;
    [SerializeField] private Image noThanksButtonPressedBG;

    [SerializeField] private Image popupImage;
    [SerializeField] private Image popUpIcon;

    [SerializeField] private GameObject resultButton;
    [SerializeField] private Image resultButtonMainBG;
    [SerializeField] private Image resultButtonPressedBG;
    [SerializeField] private TextMeshProUGUI resultButtonText;
    [SerializeField] private TextMeshProUGUI doubleUpButtonText;
    [SerializeField] private TextMeshProUGUI noThanksButtonText;

    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private Button ignoreButton;

    /// <summary>
    /// Income from the last Refresh; it is granted on claim and reset to 0 whenever the popup
    /// closes.
    /// </summary>
    private double doubleUpBonus;
    /// <summary>
    /// Kept so the success message can repeat the same formatted amount after the video.
    /// </summary>
    private string incomeText = string.Empty;

    public Image PopupImage
    {
        get => popupImage;
        set => popupImage = value;
    }

    public Sprite PopUpIcon
    {
        get => popUpIcon.sprite;
        set => popUpIcon.sprite = value;
    }

    /// <summary>
    /// Resets the layout that a previous success or error screen left behind, including the ignore
    /// button that ShowSuccess disabled.
    /// </summary>
    public void Refresh(string incomeText, string timeText, double income, UIVisualInfo info, Material material)
    {
        doubleUpBonus = income;
        this.incomeText = incomeText;
        messageText.text = string.Format(
            "YOU WERE AWAY FOR {0} AND EARNED\n <b>{1}{2}</b> \nWHILE YOU WERE GONE!",
            timeText, incomeText, DBs.CommonSettings.CashIconTemplate);
        doubleUpButton.gameObject.SetActive(true);
        noThanksButton.gameObject.SetActive(true);
        resultButton.gameObject.SetActive(false);
        ignoreButton.interactable = true;
        RefreshVisual(info, material);
    }

    public void OnDoubleUpButtonClicked()
    {
        // With no video ready the click does nothing and the choice buttons stay up.
        if (Singleton<AdAdapter>.Instance.IsRewardedVideoReady())
        {
            Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
        }
    }

    public void OnIgnoreButtonClicked()
    {
        SelbeDor.Offers.Comeback.Skipped.LogEvent();
        DisableObject();
    }

    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        // Each button gets its own copy of the material, so setting _R and _B changes neither the
        // caller's material nor the other buttons.
        doubleUpButtonMainBG.material = new Material(material);
        doubleUpButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        doubleUpButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

        doubleUpButtonPressedBG.color = info.UpgradeButtonPressedBG;

        noThanksButtonMainBG.material = new Material(material);
        noThanksButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        noThanksButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

        noThanksButtonPressedBG.color = info.UpgradeButtonPressedBG;

        resultButtonMainBG.material = new Material(material);
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        resultButtonText.color = info.TextsColor;
        doubleUpButtonText.color = info.TextsColor;
        noThanksButtonText.color = info.TextsColor;

        // Text that is exactly white gets the white video icon; any other colour gets the black
        // one.
        if (doubleUpButtonText.color == Color.white)
        {
            doubleUpButtonText.text = "DOUBLE UP? <sprite name=\"video_icon_white\">";
        }
        else
        {
            doubleUpButtonText.text = "DOUBLE UP? <sprite name=\"video_icon_black\">";
        }

        popUpIcon.SetNativeSize();

        SelbeDor.Offers.Comeback.Displayed.LogEvent();
    }

    private void OnVideoWatched(bool wasFullyWatched)
    {
        // The buttons swap whatever the outcome, so both success and error end on the single
        // result button.
        SwapButtons();

        if (wasFullyWatched)
        {
            ShowSuccess();
        }
        else
        {
            ShowError();
        }
    }

    private void SwapButtons()
    {
        doubleUpButton.gameObject.SetActive(false);
        noThanksButton.gameObject.SetActive(false);
        resultButton.gameObject.SetActive(true);
    }

    private void ShowSuccess()
    {
        // With ignore disabled, the success screen can only be left through Claim.
        ignoreButton.interactable = false;
        titleText.text = "CONGRATULATIONS!";
        messageText.text = string.Format("YOU HAVE EARN\n <size=72>{0} </size><size=62><sprite=0></size>,\nCLAIM YOUR REWARD!",
            incomeText);
        resultButtonText.text = "CLAIM";
        // Old listeners are removed first so repeated results don't stack claim and ignore
        // handlers on the one button.
        resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        resultButton.GetComponentInChildren<Button>().onClick.AddListener(() => { OnClaimButtonClicked(); });
    }

    private void ShowError()
    {
        titleText.text = "OOOPS!";
        messageText.text = "AN ERROR HAS OCCURED WHILE COLLECTING THE REWARD!";
        resultButtonText.text = "OK";
        resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        // OK behaves like ignoring: it logs a skip and closes without granting anything.
        resultButton.GetComponentInChildren<Button>().onClick.AddListener(() => { OnIgnoreButtonClicked(); });
    }

    private void OnClaimButtonClicked()
    {
        SelbeDor.Offers.Comeback.Collected.LogEvent();

        // The grant must come before DisableObject, which sets doubleUpBonus to 0.
        IdleCoreManager.UIWriter.ClaimDoubleUpVideoBonus(doubleUpBonus);
        DisableObject();
    }

    private void DisableObject()
    {
        doubleUpBonus = 0;
        gameObject.SetActive(false);
        Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
    }
}
