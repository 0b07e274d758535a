/*
 * Debug popup that hides itself and clears the popup manager's active flag when ignored, and can
 * ask the ranking adapter to show leaderboards. Its image and exit button background are exposed
 * for other code to style.
 */
using JalvoVio;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DebugPopUpItem : MonoBehaviour
{
    [SerializeField] private Image popUpImage;
    [SerializeField] private Image exitButtonBG;

    public Image ExitButtonBG
    {
        get => exitButtonBG;
        set => exitButtonBG = value;
    }

    public Image PopUpImage
    {
        get => popUpImage;
        set => popUpImage = value;
    }

    public void OnIgnoreButtonClick()
    {
        gameObject.SetActive(false);
        Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
    }

    public void ShowLeaderboards()
    {
        // The attempt is logged under the JBTEST tag before the call.
        CommonExtensions.DebugLog("Trying to show leaderboards", "JBTEST");
        Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards();
    }
}
