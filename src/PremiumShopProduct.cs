/// <summary>
/// Premium shop products: PocketBooster, ExtraEngineers and TimeSkipper.
/// </summary>
public enum PremiumShopProduct
{
    PocketBooster,
    ExtraEngineers,
    TimeSkipper
}
