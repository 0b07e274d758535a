/// <summary>
/// Story note display variants: None is 0, then Default, Popup and two button forms as 1 to 4.
/// </summary>
public enum StoryNotesDisplayingExperimentVariant
{
    None = 0,
    Default,
    Popup,
    ButtonWithAnimation,
    ButtonWithoutAnimation
}
