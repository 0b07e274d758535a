/// <summary>
/// Special shop products: ClockAccelerator and GemsStack.
/// </summary>
public enum SpecialShopProduct
{
    ClockAccelerator,
    GemsStack
}
