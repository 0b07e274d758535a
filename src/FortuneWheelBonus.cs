/// <summary>
/// Fortune wheel bonus values: NONE and X2 to X4, numbered 0 to 3.
/// </summary>
public enum FortuneWheelBonus
{
    NONE = 0,
    X2 = 1,
    X3 = 2,
    X4 = 3
}
