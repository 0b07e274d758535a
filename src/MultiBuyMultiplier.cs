/// <summary>
/// Multi-buy choices X1, X10, X25 and X50, numbered 0 to 3.
/// </summary>
public enum MultiBuyMultiplier
{
    X1,
    X10,
    X25,
    X50
}
