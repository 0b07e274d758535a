/*
 * Fills and closes the pop-up that shows a building's story. Refresh recolors the exit button on a
 * private material copy. It then looks up the building's name, story text and icon in the current
 * world's building visual database. Closing the pop-up deactivates it and clears the shared
 * PopUPManager flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameStoryPopUpItem : MonoBehaviour
{
    [SerializeField]
    private Image popUpImage;
    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }

    [SerializeField]
    private TextMeshProUGUI titleText;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image iconBG;
    [SerializeField]
    private TextMeshProUGUI storyNote;
    [SerializeField]
    private Image exitButtonNormalBG;
    [SerializeField]
    private Image exitButtonPressedBG;
    [SerializeField]
    private TextMeshProUGUI okButtonText;

    public void OnIgnoreButtonClick()
    {
        DisableObject();
    }

    public void Refresh(UIVisualInfo info, Material material, int buildingID)
    {
        RefreshVisual(info, material, buildingID);
    }

    private void RefreshVisual(UIVisualInfo info, Material material, int buildingID)
    {
        exitButtonNormalBG.material = new Material(material);
        exitButtonNormalBG.material.SetColor("_R", info.SettingsExitButtonNormalMainBG);
        exitButtonNormalBG.material.SetColor("_B", info.SettingsExitButtonNormalSecondBG);
        exitButtonPressedBG.color = info.SettingsExitButtonPressedBG;

        // The modulo maps buildingID into the per-world list, e.g. 23 gives index 3. The list is
        // taken from the world the core reports, not from CachedPlayerData.
        BuildingVisualInfo buildingInfo = DBs.BuildingsVisualInfoDB(IdleCoreManager.UIReader.GetCurrentWorldID()).Infos[buildingID % 10];
        iconBG.color = info.PopupGameStoryIconBG;
        titleText.text = buildingInfo.Name;
        storyNote.text = buildingInfo.StoryNote;
        icon.sprite = buildingInfo.Icon;
        okButtonText.color = info.TextsColor;

        // SetNativeSize sizes the icon to its sprite first, and the 1.5 scale then enlarges it by
        // the same factor for every building.
        icon.SetNativeSize();
        icon.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }

    private void DisableObject()
    {
        gameObject.SetActive(false);
        PopUPManager.Instance.IsAnyPopUpActive = false;
    }
}
