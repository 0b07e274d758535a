/// <summary>
/// Boost kinds; WheelMultiplier shares FortuneWheelBoost's value of 0.
/// </summary>
public enum TemporaryBoostType
{
    FortuneWheelBoost = 0,
    SpeedUpBoost = 1,
    WheelMultiplier = FortuneWheelBoost
}
