/// <summary>
/// Temporary bonus kinds: lucky wheel collection is 0 and speed-up collection is 1.
/// </summary>
public enum STemporaryBonusType
{
    LuckyWheelCollection = 0,
    SpeedUpCollection = 1
}
