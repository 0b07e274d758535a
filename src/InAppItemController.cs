/*
 * Holds one in-app product and forwards a buy request for it to InAppManager. The product comes
 * from the inspector or from SetProduct.
 */
using UnityEngine;

public class InAppItemController : MonoBehaviour
{
    [SerializeField]
    private InAppProduct product;

    public void SetProduct(InAppProduct product)
    {
        this.product = product;
    }

    public void OnBuyInappButtonClicked()
    {
        InAppManager.Instance.BuyProduct(product);
    }
}
