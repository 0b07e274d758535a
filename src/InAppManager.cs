/*
 * Buys the in-app gem packs through the store's billing service. A paid purchase is recorded in
 * the player data, adds the pack's gems, is reported to analytics and refreshes the gems text;
 * paid or not, the result popup is shown.
 */
using Billing;

public class InAppManager : Singleton<InAppManager>
{
    public void BuyProduct(InAppProduct product)
    {
        BillingService.Purchase(product.ToString(), wasPaid => OnPurchaseFinished(product, wasPaid));
    }

    private void OnPurchaseFinished(InAppProduct product, bool wasPaid)
    {
        if (wasPaid)
        {
            StoredDataHelper.BuyInApp(product);
            StoredData.CloudData.CommonVariables.PremiumCash += RV.RV.PremiumCashAmountToAdd(product);
            SelbeDor.Transaction.InApp.Purchased.LogEvent(product);
            CAHelper.Instance.ReportDollarsSpent(DBs.InAppDB.GetInAppInfo(product).Price);
            ShopVisualManager.OnPremiumCashAmountChanged();
        }

        PopUPManager.Instance.TryDisplayInAppResultPopUp();
    }
}
