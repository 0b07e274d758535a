/// <summary>
/// Sound keys that SoundsDB maps to clips. In SoundPlayer, MusicBG follows the music setting and
/// every other key follows SFX.
/// </summary>
public enum SoundType
{
    MusicBG,
    MoveWithMelody,
    BuildingField,
    NextLevelButtonClicked,
    NextLevelButtonClicked2,
    RefreshSpinning,
    LevelCompleted,
    Confetti,
    BackButtonInGameplay,
    ScrollSwipe,
    ScrollTick
}
