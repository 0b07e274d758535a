/*
 * Drives the fortune wheel result pop-up. Refresh first re-enables the ignore button and recolors
 * the result button from the world's visual info. OnSpinningEnded then switches the pop-up to a
 * success or an error state. Each state rewires the result button's click handler. On success,
 * clicking the button claims the bonus, raises the income and reward-claimed events, and hides the
 * pop-up. In both states, closing the pop-up clears the shared PopUPManager flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;

public class FortuneWheelPopUpItem : MonoBehaviour
{
    [SerializeField]
    private Image popUpImage;
    [SerializeField]
    private Image popUpIcon;

    [SerializeField]
    private ButtonWithPressedState resultButton;
    [SerializeField]
    private Image resultButtonMainBG;
    [SerializeField]
    private Image resultButtonPressedBG;
    [SerializeField]
    private TextMeshProUGUI resultButtonText;

    [SerializeField]
    private TextMeshProUGUI titleText;
    [SerializeField]
    private TextMeshProUGUI messageText;

    [SerializeField]
    private Button ignoreButton;

    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }
    /// <summary>
    /// The setter writes straight through to the icon Image, so assigning a sprite changes what is
    /// drawn at once.
    /// </summary>
    public Sprite PopUpIcon
    {
        get => popUpIcon.sprite;
        set
        {
            popUpIcon.sprite = value;
        }
    }

    /// <summary>
    /// This is the setup call before each spin result. It undoes the ignoreButton lock that
    /// ShowSuccess may have left from an earlier win.
    /// </summary>
    public void Refresh(UIVisualInfo info, Material material)
    {
        ignoreButton.interactable = true;
        RefreshVisual(info, material);
    }

    /// <summary>
    /// An unwatched or interrupted spin takes the error branch, so the multiplier is ignored unless
    /// wasFullyWatched is true.
    /// </summary>
    public void OnSpinningEnded(bool wasFullyWatched, int multiplier)
    {
        if (wasFullyWatched)
        {
            ShowSuccess(multiplier);
        }
        else
        {
            ShowError();
        }
    }

    /// <summary>
    /// The bonus is claimed before the two events fire, so their listeners run after the core has
    /// recorded the claim. The pop-up is hidden last.
    /// </summary>
    public void OnActivateButtonClicked()
    {
        IdleCoreManager.UIWriter.ClaimFortuneWheelBonus();
        CoreEventsUnityImpl.OnTotalIncomesChangedAction();
        FortuneWheelController.OnFortuneWheelRewardClaimedAction();
        DisableObject();
    }

    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        // The copy keeps these colors off the material that the caller passed in and may share
        // with other widgets.
        resultButtonMainBG.material = new Material(material);
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;
        resultButtonText.color = info.TextsColor;
    }

    private void ShowSuccess(int multiplier)
    {
        // Locking the ignore button after a win leaves the result button as the only way out, so a
        // win cannot be closed without claiming it.
        ignoreButton.interactable = false;
        titleText.text = "CONGRATULATIONS!";
        // For multiplier 3 this shows "YOU HAVE WON", then "3x", sprite 0 and "MULTIPLIER!", using
        // TextMeshPro size tags.
        messageText.text = string.Format("YOU HAVE WON\n <size=72>{0}x <size=62><sprite=0></size> MULTIPLIER!</size>", multiplier);
        resultButtonText.text = "CLAIM";

        // Clearing the listeners first keeps handlers from earlier results from piling up and
        // firing together on one click.
        resultButton.onClick.RemoveAllListeners();
        resultButton.onClick.AddListener(() =>
        {
            OnActivateButtonClicked();
        });
    }

    private void ShowError()
    {
        titleText.text = "OOOPS!";
        messageText.text = "AN ERROR HAS OCCURED WHILE COLLECTING THE BONUS!";
        resultButtonText.text = "OK";

        // After an error the button only hides the pop-up, and no bonus is claimed.
        resultButton.onClick.RemoveAllListeners();
        resultButton.onClick.AddListener(() =>
        {
            DisableObject();
        });
    }

    private void DisableObject()
    {
        gameObject.SetActive(false);
        PopUPManager.Instance.IsAnyPopUpActive = false;
    }
}
