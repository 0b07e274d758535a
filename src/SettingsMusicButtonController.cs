/*
 * Drives a two-state music toggle made of a sliding background and two icons, and stores the
 * choice in DeviceData.Music. Awake reads the resting positions from the prefab layout and hooks
 * the child DraggableButton. A click or the end of a drag then moves the visuals to the chosen
 * state through MuteMusic or UnmuteMusic. Init paints the current world's colours and has to run
 * after Awake, because MuteMusic places elements at the positions Awake captured. Each change ends
 * by invoking SoundPlayer.OnSFXChanged.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsMusicButtonController : MonoBehaviour
{

	[SerializeField] private Image mainBG;
	[SerializeField] private Image secondBG;
	/// <summary>
	/// Distance the background slides left in the muted state; the muted x is the starting x minus
	/// this value.
	/// </summary>
	[SerializeField] private float mainBGOffset;

	[SerializeField] private Image normalIcon;
	[SerializeField] private Image mutedIcon;
	/// <summary>
	/// Distance an icon drops when it is not the selected one; the unselected y is the normal
	/// icon's starting y minus this value.
	/// </summary>
	[SerializeField] private float iconOffset;

	[SerializeField] private TextMeshProUGUI stateText;

	/// <summary>
	/// These are set in Awake from the prefab's starting layout, which counts as the unmuted state.
	/// For example, a start x of 40 with mainBGOffset 80 gives a muted x of -40 and an unmuted x of
	/// 40.
	/// </summary>
	private float mutedMainBGPosX;
	private float unmutedMainBGPosX;
	private float chosenIconPosY;
	private float notSelectedIconPosY;
	private bool isMuted;


	public void OnClick()
	{
		// Refresh reads Music before the flip, so it draws the state the toggle is about to take.
		// With Music true it shows the muted look, and then Music becomes false.
		Refresh();
		DeviceData.Music = !DeviceData.Music;
		SoundPlayer.OnSFXChanged.Invoke();
	}
	public void Init(UIVisualInfo info)
	{
		RefreshVisual(info);
		if (!DeviceData.Music)
		{
			MuteMusic(info);
		}
		else
		{
			// The on branch only sets text and colours. Positions stay where they are, and they
			// match the on layout as long as nothing has moved them since Awake.
			stateText.text = "ON";

			normalIcon.color = info.SettingsButtonIconColor;
			mutedIcon.color = info.SettingsButtonIconColorDisabled;
		}
	}

	private void Awake()
	{
		// Both handlers attach to the first DraggableButton found on this object or its children.
		// OnDestroy removes them through the same lookup.
		GetComponentInChildren<DraggableButton>().OnMouseDragEnded += OnMouseDragEndedAction;
		GetComponentInChildren<DraggableButton>().OnMouseClick += OnClick;


		chosenIconPosY = normalIcon.transform.localPosition.y;
		notSelectedIconPosY = normalIcon.transform.localPosition.y - iconOffset;

		unmutedMainBGPosX = mainBG.transform.localPosition.x;
		mutedMainBGPosX = mainBG.transform.localPosition.x - mainBGOffset;
	}
	private void OnDestroy()
	{
		GetComponentInChildren<DraggableButton>().OnMouseDragEnded -= OnMouseDragEndedAction;
		GetComponentInChildren<DraggableButton>().OnMouseClick -= OnClick;
	}

	private void OnMouseDragEndedAction()
	{
		CommonExtensions.DebugLog("OnMouseDragEndedAction", "JBTEST");

		UIVisualInfo refreshedInfo = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];

		var prevMusicValue = DeviceData.Music;

		// The side of zero the background ends on decides the state, not how far it moved. With
		// the example positions 40 and -40, a release at x = 5 turns music on and snaps to 40,
		// while a release at x = -1 turns it off and snaps to -40.
		if (mainBG.transform.localPosition.x >= 0)
		{
			DeviceData.Music = true;
			UnmuteMusic(refreshedInfo);
		}
		else
		{
			DeviceData.Music = false;
			MuteMusic(refreshedInfo);
		}

		// The click sound plays only when the drag really changed the setting, so dropping the
		// background back on its own side makes no sound.
		if(prevMusicValue != DeviceData.Music)
        {
			Singleton<SoundManager>.Instance.PlayButtonClick();
        }

		SoundPlayer.OnSFXChanged.Invoke();
	}
	private void RefreshVisual(UIVisualInfo info)
	{
		mainBG.color = info.UpgradeButtonNormalMainBG;
		secondBG.color = info.UpgradeButtonNormalSecondBG;

		stateText.color = info.TextsColor;
	}

	private void Refresh()
	{
		UIVisualInfo refreshedInfo = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];

		if (DeviceData.Music)
		{
			MuteMusic(refreshedInfo);
		}
		else
		{
			UnmuteMusic(refreshedInfo);
		}
	}
	/// <summary>
	/// The muted icon takes the active colour and the chosen height, and the normal icon is greyed
	/// and lowered. UnmuteMusic mirrors this exactly.
	/// </summary>
	private void MuteMusic(UIVisualInfo info)
	{
		this.isMuted = true;
		stateText.text = "OFF";

		mutedIcon.color = info.SettingsButtonIconColor;
		normalIcon.color = info.SettingsButtonIconColorDisabled;

		mutedIcon.transform.localPosition = mutedIcon.transform.localPosition.ChangeY(chosenIconPosY);
		normalIcon.transform.localPosition = normalIcon.transform.localPosition.ChangeY(notSelectedIconPosY);

		mainBG.transform.localPosition = mainBG.transform.localPosition.ChangeX(mutedMainBGPosX);
	}
	private void UnmuteMusic(UIVisualInfo info)
	{
		this.isMuted = false;

		stateText.text = "ON";
		normalIcon.color = info.SettingsButtonIconColor;
		mutedIcon.color = info.SettingsButtonIconColorDisabled;

		normalIcon.transform.localPosition = normalIcon.transform.localPosition.ChangeY(chosenIconPosY);
		mutedIcon.transform.localPosition = mutedIcon.transform.localPosition.ChangeY(notSelectedIconPosY);


		mainBG.transform.localPosition = mainBG.transform.localPosition.ChangeX(unmutedMainBGPosX);
	}
}
