/*
 * Drives the speed-up offer pop-up, which grants a timed income bonus either for free or after a
 * rewarded video. Refresh decides whether the offer is free, then RefreshVisual colors the buttons
 * and picks a layout: a free pop-up shows only a claim button, and a paid one shows watch-video
 * and no-thanks buttons. After a video, OnVideoWatched switches to the result button and wires it
 * to activation on success or to the skip path on error. Activation logs onboarding milestones,
 * claims the bonus, fires the events for the clock animation and the income refresh, and closes
 * the pop-up.
 */
using System;
using JalvoVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class SpeedUpPopUpItem : MonoBehaviour
{
    //main
    [SerializeField] private GameObject watchVideoButton;
    [SerializeField] private Image watchVideoButtonMainBG;
    [SerializeField] private Image watchVideoButtonPressedBG;

    [SerializeField] private GameObject noThanksButton;
    [SerializeField] private Image noThanksButtonMainBG;
    [SerializeField] private Image noThanksButtonPressedBG;

    [SerializeField] private Image popUpImage;
    [SerializeField] private Image popUpIcon;

    //result
    [SerializeField] private GameObject resultButton;
    [SerializeField] private Image resultButtonMainBG;
    [SerializeField] private Image resultButtonPressedBG;
    [SerializeField] private TextMeshProUGUI resultButtonText;

    [SerializeField] private TextMeshProUGUI watchVideoButtonText;
    [SerializeField] private TextMeshProUGUI noThanksButtonText;
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI messageText;
    [SerializeField] private Button ignoreButton;

    /// <summary>
    /// True while the player is in world 0 and has not yet seen the second world. It is set only in
    /// Refresh.
    /// </summary>
    private bool isFree;

    public Image PopUpImage
    {
        get => popUpImage;
        set => popUpImage = value;
    }

    public Sprite PopUpIcon { get => popUpIcon.sprite; set => popUpIcon.sprite = value; }

    public void Refresh(UIVisualInfo info, Material material)
    {
        // isFree must be set before RefreshVisual runs, because RefreshVisual reads it to choose
        // the layout.
        if (CachedPlayerData.CachedWorldID == 0 && !IdleCoreManager.UIReader.WasSecondWorldSeen())
            isFree = true;
        else
            isFree = false;

        ignoreButton.interactable = true;
        RefreshVisual(info, material);
    }

    public void OnActivateButtonClicked()
    {
        // The count before the increment selects the milestone: 0 reports the first collection, 1
        // the second and 2 the third, and from 3 on nothing is reported. Each report goes through
        // TryReportOneTimeEvent under its own key.
        switch (DeviceData.SpeedUpCollectedCount)
        {
            case 0:
                CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.FirstSpeedUpCollected.LogEvent(CachedPlayerData.CachedWorldID), "FirstSpeedUpCollected");
                break;
            case 1:
                CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.SecondSpeedUpCollected.LogEvent(CachedPlayerData.CachedWorldID), "SecondSpeedUpCollected");
                break;
            case 2:
                CAHelper.TryReportOneTimeEvent(() => SelbeDor.Onboarding.Milestones.ThirdSpeedUpCollected.LogEvent(CachedPlayerData.CachedWorldID), "ThirdSpeedUpCollected");
                break;
        }

        // The count is incremented after the switch, so the next activation reaches the next
        // milestone.
        DeviceData.SpeedUpCollectedCount++;

        // Free pop-ups log under SpeedUpFree and paid ones under SpeedUp.
        if (!isFree)
            SelbeDor.Offers.SpeedUp.Collected.LogEvent();
        else
            SelbeDor.Offers.SpeedUpFree.Collected.LogEvent();

        IdleCoreManager.UIWriter.ClaimSpeedUpBonus();
        // This static action starts the clock and trail animation in each subscribed
        // SpeedUpVisualManager.
        SpeedUpVisualManager.OnSpeedUpBonusActivateButtonClick.Invoke();
        SpaceClicker_Core.CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke();

        DisableObject();
    }

    public void OnIgnoreButtonClicked()
    {
        // The error state's OK button also ends here. A failed video is therefore logged as
        // skipped and stamps the current UTC time as the last speed-up pop-up.
        SelbeDor.Offers.SpeedUp.Skipped.LogEvent();
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow;
        DisableObject();
    }

    public void OnSpeedUpButtonClicked()
    {
        // If no rewarded video is ready, the click does nothing and the pop-up stays as it is.
        if (Singleton<AdAdapter>.Instance.IsRewardedVideoReady())
            Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
    }

    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        // Each of the three button backgrounds gets its own material copy, so setting their _R and
        // _B colors changes neither the source material nor the other buttons.
        watchVideoButtonMainBG.material = new Material(material);
        watchVideoButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        watchVideoButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        watchVideoButtonPressedBG.color = info.UpgradeButtonPressedBG;
        noThanksButtonMainBG.material = new Material(material);
        noThanksButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        noThanksButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        noThanksButtonPressedBG.color = info.UpgradeButtonPressedBG;
        resultButtonMainBG.material = new Material(material);
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;
        resultButtonText.color = info.TextsColor;
        watchVideoButtonText.color = info.TextsColor;
        noThanksButtonText.color = info.TextsColor;

        // Text that is exactly white picks the white video icon; any other color picks the black
        // one.
        if (watchVideoButtonText.color == Color.white)
            watchVideoButtonText.text = "SPEED UP? <sprite name=\"video_icon_white\">";
        else
            watchVideoButtonText.text = "SPEED UP? <sprite name=\"video_icon_black\">";

        if (!isFree)
        {
            watchVideoButton.gameObject.SetActive(true);
            noThanksButton.gameObject.SetActive(true);
            resultButton.gameObject.SetActive(false);
            messageText.text = "WATCH A VIDEO AND GET\n30x <size=36><sprite=0></size> INCOME SPEED FOR 60 SEC!";
        }
        else
        {
            // A free pop-up cannot be dismissed with the ignore button. Its claim button calls
            // OnActivateButtonClicked directly, and old listeners are removed first so repeated
            // refreshes do not stack activations.
            ignoreButton.interactable = false;
            watchVideoButton.gameObject.SetActive(false);
            noThanksButton.gameObject.SetActive(false);
            resultButton.gameObject.SetActive(true);
            messageText.text = "GET 30x <size=36><sprite=0></size> INCOME SPEED BONUS\nFOR 60 SEC!";
            resultButtonText.text = "CLAIM";
            resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            resultButton.GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                OnActivateButtonClicked();
            });
        }

        // Logged on every refresh under the SpeedUp offer, for free and paid pop-ups alike.
        SelbeDor.Offers.SpeedUp.Displayed.LogEvent();
    }

    private void OnVideoWatched(bool wasFullyWatched)
    {
        // Both outcomes use the result button, so it is shown before the texts and listener are
        // set.
        SwapButtons();

        if (wasFullyWatched)
            ShowSuccess();
        else
            ShowError();
    }

    private void SwapButtons()
    {
        watchVideoButton.gameObject.SetActive(false);
        noThanksButton.gameObject.SetActive(false);
        resultButton.gameObject.SetActive(true);
    }

    private void ShowSuccess()
    {
        ignoreButton.interactable = false;

        titleText.text = "CONGRATULATIONS!";
        messageText.text = "YOU HAVE WON\n <size=72>30x <size=62><sprite=0></size> MULTIPLIER</size>,\nCLAIM YOUR REWARD!";
        resultButtonText.text = "ACTIVATE";

        // Clearing first leaves exactly one listener, even if the free layout had already wired
        // this button.
        resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        resultButton.GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            OnActivateButtonClicked();
        });
    }

    private void ShowError()
    {
        titleText.text = "OOOPS!";
        messageText.text = "AN ERROR HAS OCCURED WHILE COLLECTING THE BONUS!";

        resultButtonText.text = "OK";

        resultButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        resultButton.GetComponentInChildren<Button>().onClick.AddListener(() => OnIgnoreButtonClicked());
    }

    /// <summary>
    /// Hides the pop-up and clears the manager's open-pop-up flag; it logs nothing itself.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
        Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
    }
}
