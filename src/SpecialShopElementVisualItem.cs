/*
 * Shows one special shop offer as a card that the player can get by watching a rewarded video.
 * Init stores the offer and a source material, fills in the name, icon and description, and then
 * colors the card from the current world's UI visual entry. The get button starts a video only
 * when one is ready. The video callback passes the offer and whether the video was fully watched
 * to the pop-up manager.
 */
using JalvoVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpecialShopElementVisualItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private Image iconImage;
    [SerializeField] private TextMeshProUGUI descriptionText;

    [SerializeField] private ButtonWithPressedState buyButton;
    [SerializeField] private TextMeshProUGUI buyButtonText;

    [SerializeField] private Image visualItemBG;
    [SerializeField] private Image iconBG;
    [SerializeField] private Image buyButtonNormalStateBG;
    [SerializeField] private Image buyButtonPressedStateBG;

    [SerializeField] private Button3DClickAnimationController buyButtonAnimationController;

    private SpecialShopProduct specialShopProduct;
    private Material material;

    public void Init(ShopVisualInfo info, Material material)
    {
        specialShopProduct = info.SpecialProduct;
        this.material = material;
        iconImage.sprite = info.Icon;
        nameText.text = info.Name;
        descriptionText.text = info.PremiumProductDescription;
        buyButtonAnimationController.Init();
        RefreshVisual();
    }

    public void OnGetButtonClicked()
    {
        if (Singleton<AdAdapter>.Instance.IsRewardedVideoReady())
            Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
    }

    private void RefreshVisual()
    {
        // List.Find returns the first entry whose WorldID equals the cached world ID, or null when
        // none matches.
        var info = DBs.UIVisuals.UIVisualInfos.Find(x => x.WorldID == CachedPlayerData.CachedWorldID);
        visualItemBG.color = info.VisualItemBG;
        iconBG.color = info.VisualItemIconBG;
        // The normal-state background gets its own copy of the material, so the _R and _B colors
        // set next stay on this button.
        buyButtonNormalStateBG.material = new Material(material);
        buyButtonNormalStateBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        buyButtonNormalStateBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        buyButtonPressedStateBG.color = info.UpgradeButtonPressedBG;
        buyButtonText.color = info.TextsColor;

        // Only text that is exactly white picks the white video icon; every other text color gets
        // the black one.
        if (buyButtonText.color == Color.white)
            buyButtonText.text = "GET <sprite name=\"video_icon_white\">";
        else
            buyButtonText.text = "GET <sprite name=\"video_icon_black\">";
    }

    private void OnVideoWatched(bool wasFullyWatched)
    {
        Singleton<PopUPManager>.Instance.TryDisplaySpecialShopElementPopUp(specialShopProduct, wasFullyWatched);
    }
}
