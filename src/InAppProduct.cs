/// <summary>
/// In-app gem packs; InAppManager passes each name to billing as its product id.
/// </summary>
public enum InAppProduct
{
    Wallet,
    Backpack,
    TreasureChest
}
