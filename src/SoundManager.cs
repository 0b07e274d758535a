/*
 * Plays game sounds through a serialized SoundPlayer, with a method per game event that passes the
 * matching SoundType. It is reached through Singleton<SoundManager>.Instance, as the button click
 * components do. Start subscribes to the core world-change event and starts background music.
 */
using RV;
using SpaceClicker_Core;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField] private SoundPlayer player;

    private SoundType moveSoundType = SoundType.MoveWithMelody;

    public void Start()
    {
        CoreEventsUnityImpl.OnWorldChangedAction += PlayOnWorldChangedSound;
        PlayMusicBG();
    }

    public void OnDestroy()
    {
        // The event is static, so without this removal it would keep calling into a destroyed
        // manager.
        CoreEventsUnityImpl.OnWorldChangedAction -= PlayOnWorldChangedSound;
    }

    /// <summary>
    /// The world id is ignored; every world change plays the same sound.
    /// </summary>
    private void PlayOnWorldChangedSound(int worldID)
    {
        player.PlaySound(SoundType.NextLevelButtonClicked);
    }

    public void PlaySoundFromSoundTriggeredByAnimation(SoundType soundType)
    {
        player.PlaySound(soundType);
    }

    public void Mute()
    {
        player.Mute();
    }

    public void UnMute()
    {
        player.UnMute();
    }

    public void PlayMusicBG()
    {
        // Background music and refresh spinning both pass true as the second argument, and each
        // has a matching Stop method.
        player.PlaySound(SoundType.MusicBG, true);
    }

    public void StopMusicBG()
    {
        player.StopSound(SoundType.MusicBG);
    }

    public void PlayMoveWrongDirection()
    {
    }

    public void PlayBuildingField()
    {
        player.PlaySound(SoundType.BuildingField);
    }

    public void PlayNextLevelButtonClicked()
    {
        player.PlaySound(SoundType.NextLevelButtonClicked);
        // One click plays two separate sound types in sequence.
        player.PlaySound(SoundType.NextLevelButtonClicked2);
    }

    public void PlayRefreshSpinning()
    {
        player.PlaySound(SoundType.RefreshSpinning, true);
    }

    public void StopRefreshSpinning()
    {
        player.StopSound(SoundType.RefreshSpinning);
    }

    public void PlayLevelCompleted()
    {
        player.PlaySound(SoundType.LevelCompleted, .1f);
    }

    public void PlayConfetti()
    {
        player.PlaySound(SoundType.Confetti, .1f);
    }

    /// <summary>
    /// Button clicks use the MoveWithMelody sound type.
    /// </summary>
    public void PlayButtonClick()
    {
        player.PlaySound(SoundType.MoveWithMelody);
    }

    public void PlayBackButtonInGameplayClicked()
    {
        player.PlaySound(SoundType.BackButtonInGameplay);
    }

    public void PlayScrollSwipe()
    {
        player.PlaySound(SoundType.ScrollSwipe);
    }

    public void PlayScrollTick()
    {
        player.PlaySound(SoundType.ScrollTick);
    }

    public void PlayPopupShow()
    {
    }

    public void PlayPopupHide()
    {
    }
}
