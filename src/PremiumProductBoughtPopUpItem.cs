/*
 * Confirmation pop-up shown after a premium product is bought, opened by
 * PopUPManager.TryDisplayPremiumProductBoughtPopUp. Refresh stores the product, then styles the
 * claim button and writes the product into the message. The claim button asks the core to buy that
 * product and closes the pop-up, which also clears the manager's gate.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PremiumProductBoughtPopUpItem : MonoBehaviour
{
    [SerializeField] Image popUpImage;
    [SerializeField] Image popUpIcon;

    [SerializeField] Image resultButtonMainBG;
    [SerializeField] Image resultButtonPressedBG;

    [SerializeField] TextMeshProUGUI resultButtonText;
    [SerializeField] TextMeshProUGUI titleText;
    [SerializeField] TextMeshProUGUI messageText;

    [SerializeField] Button ignoreButton;

    private PremiumShopProduct product;

    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }
    public Sprite PopUpIcon { get => popUpIcon.sprite; set => popUpIcon.sprite = value; }
    /// <summary>
    /// The product must be stored before RefreshVisual runs, because the message prints it.
    /// </summary>
    public void Refresh(UIVisualInfo info, Material material, PremiumShopProduct product)
    {
        this.product = product;
        RefreshVisual(info, material);
    }

    /// <summary>
    /// The purchase request goes through the core UI writer only when the player claims.
    /// </summary>
    public void OnClaimButtonClicked()
    {
        IdleCoreManager.UIWriter.TryBuyPremiumProduct(product);
        DisableObject();
    }
    
    private void RefreshVisual(UIVisualInfo info, Material material)
    {
        //Result
        resultButtonMainBG.material = new Material(material);
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;
        
        messageText.text = $"You have bought\n{product}\n\n<color=white>THANK YOU!</color>";
        resultButtonText.color = info.TextsColor;
    }

    /// <summary>
    /// Resetting IsAnyPopUpActive lets PopUPManager show the next pop-up.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
        Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
    }
}
