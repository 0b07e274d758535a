/// <summary>
/// Kinds of shop entry: premium product, in-app product or other.
/// </summary>
public enum ShopElementType
{
    PremiumProduct,
    InAppProduct,
    Other
}
