/*
 * Confirmation pop-up for a world reset, offering either a plain reset or one boosted by a
 * rewarded video. Refresh writes the projected engineers and bonus, shows Yes and No, and hides
 * the result button. Yes either resets at once and closes, or plays a video. The video's callback
 * swaps to the single result button, shows success or error, and calls TryResetWorld with whether
 * the boost applies. The result and ignore buttons both close through DisableObject, which also
 * clears the pop-up manager's active flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;
using JalvoVio;

public class WorldResetConfirmationPopUpItem : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI titleText = null;
    [SerializeField] TextMeshProUGUI messageText = null;
    [SerializeField] GameObject yesButton = null;
    [SerializeField] Image yesButtonMainBG = null;
    [SerializeField] Image yesButtonPressedBG = null;
    [SerializeField] GameObject noButton = null;
    [SerializeField] Image noButtonMainBG = null;
    [SerializeField] Image noButtonPressedBG = null;
    [SerializeField] GameObject resultButton = null;
    [SerializeField] Image resultButtonMainBG = null;
    [SerializeField] Image resultButtonPressedBG = null;
    [SerializeField] Image popUpImage = null;
    [SerializeField] Image popUpIcon = null;
    [SerializeField] TextMeshProUGUI yesButtonText = null;
    [SerializeField] TextMeshProUGUI noButtonText = null;
    [SerializeField] TextMeshProUGUI resultButtonText = null;
    [SerializeField] Button ignoreButton;

    /// <summary>
    /// Set by Refresh and read when Yes is clicked to choose between the plain and the video path.
    /// </summary>
    private bool isVideoReset;

    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }
    public Sprite PopUpIcon { get => popUpIcon.sprite; set => popUpIcon.sprite = value; }

    public void Refresh(double engineersCountToAddAfterReset, UIVisualInfo info, Material material, bool isVideoReset)
    {
        this.isVideoReset = isVideoReset;
        Cash engineersCountAfterReset;

        Cash engineersBonusAfterReset;
        if(isVideoReset)
        {
            // The video path shows 20% more: 50 engineers to add become 60, and the bonus is that
            // count times BonusPerEngineer, shown as a percentage.
            engineersBonusAfterReset = new Cash(engineersCountToAddAfterReset * 1.2f * DBs.CommonSettings.BonusPerEngineer * 100d);
            engineersCountAfterReset = new Cash(engineersCountToAddAfterReset * 1.2f);
        }
        else
        {
            engineersBonusAfterReset = new Cash(engineersCountToAddAfterReset * DBs.CommonSettings.BonusPerEngineer * 100d);
            engineersCountAfterReset = new Cash(engineersCountToAddAfterReset);
        }

        string engineersCountText = string.Format("{0} {1}", engineersCountAfterReset.ValueAsString().value, engineersCountAfterReset.ValueAsString().suffix);
        string engineersBonusText = string.Format("{0}{1} %", engineersBonusAfterReset.ValueAsString().value, engineersBonusAfterReset.ValueAsString().suffix);

        messageText.text = string.Format("YOU ARE ABOUT TO RESET YOUR PROGRESS:\nGET {0} ENGINEERS \nAND +{1}{2} BONUS!", engineersCountText, engineersBonusText, DBs.CommonSettings.CashIconTemplate);
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        resultButton.gameObject.SetActive(false);
        // Re-enabled here because ShowSuccess turns it off.
        ignoreButton.interactable = true;

        RefreshVisual(info, material);
    }

    public void OnYesUpButtonClicked()
    {
        if (isVideoReset)
        {
            // If no rewarded video is ready, the tap does nothing and the pop-up stays open.
            if (AdAdapter.Instance.IsRewardedVideoReady())
                AdAdapter.Instance.ShowRewardedVideo(OnVideoEnded);
        }
        else
        {
            IdleCoreManager.UIWriter.TryResetWorld(false);
            DisableObject();
        }
    }

    public void OnIgnoreButtonClicked()
    {
        DisableObject();
    }

    private void OnVideoEnded(bool wasFullyWatched)
    {
        // Yes and No are hidden first, so either outcome is shown on the single result button.
        SwapButtons();

        if(wasFullyWatched)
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
        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        resultButton.gameObject.SetActive(true);
    }

    void ShowError()
    {
        titleText.text = "OOOPS!";
        messageText.text = "AN ERROR HAS OCCURED WHILE COLLECTING THE BONUS!";
        resultButtonText.text = "OK";
        // Listeners are cleared before one is added, so repeated pop-ups do not stack close
        // handlers.
        resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        resultButton.GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            OnIgnoreButtonClicked();
        });

        // A failed or skipped video still resets the world, but without the boost.
        IdleCoreManager.UIWriter.TryResetWorld(false);
    }

    void ShowSuccess()
    {
        double engineersCountAfterReset = IdleCoreManager.UIReader.GetEngineersCountAfterReset();
        // The extra engineers are the floored boosted count minus the floored plain count: 25.5
        // gives 30 - 25 = 5. The count is read before TryResetWorld runs.
        int engineersAfterVideo = (int)System.Math.Floor(engineersCountAfterReset * 1.2f);

        // Disabling the ignore button leaves CLAIM as the only way to close after a successful
        // video.
        ignoreButton.interactable = false;

        titleText.text = "CONGRATULATIONS!";
        messageText.text = string.Format("YOU HAVE EARNED\n <size=72>{0} MORE ENGINEERS</size>,\nCLAIM YOUR REWARD!", engineersAfterVideo - (int)System.Math.Floor(engineersCountAfterReset));
        resultButtonText.text = "CLAIM";

        resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        resultButton.GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            OnIgnoreButtonClicked();
        });

        SelbeDor.Offers.Reset.Collected.LogEvent();

        IdleCoreManager.UIWriter.TryResetWorld(true);
    }

    void RefreshVisual(UIVisualInfo info, Material material)
    {
        // Each button gets its own copy of the material, so its colors do not alter the shared
        // one.
        yesButtonMainBG.material = new Material(material);
        yesButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        yesButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        yesButtonPressedBG.color = info.UpgradeButtonPressedBG;

        noButtonMainBG.material = new Material(material);
        noButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        noButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        noButtonPressedBG.color = info.UpgradeButtonPressedBG;

        resultButtonMainBG.material = new Material(material);
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        yesButtonText.color = info.TextsColor;
        noButtonText.color = info.TextsColor;
        resultButtonText.color = info.TextsColor;
    }

    void DisableObject()
    {
        PopUPManager.Instance.IsAnyPopUpActive = false;
        gameObject.SetActive(false);
    }
}
