/// <summary>
/// Directions for a repeatable texture animation: four straight and four diagonal.
/// </summary>
public enum RepeatableTextureAnimationDirection
{
    Right,
    Left,
    Up,
    Down,
    RightUp,
    RightDown,
    LeftUp,
    LeftDown
}
