/*
 * A tab button whose look follows the panel's selection. SetPressed swaps the normal and pressed
 * backgrounds and lowers the icon by ICON_OFFSET. Update releases the button whenever the panel
 * has moved to another tab and the button is not being held. Clicks go to the panel's
 * ToggleBookmark, and Lock and Unlock set interactability and tint the pressed background from the
 * current world's UI visuals.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IdleSpaceUI
{
	public class BookmarkButton : BookmarkTypeDependent
	{
		[SerializeField]
		private Image normalBG;
		[SerializeField]
		private Image pressedBG;
		[SerializeField]
		private GameObject onButtonObject;
		[SerializeField]
		private ButtonWithPressedState button;

		private const float ICON_OFFSET = 10f;

		/// <summary>
		/// Makes press and release act only on a change of state, so the icon is never lowered or
		/// raised twice.
		/// </summary>
		private bool alreadyPressed = false;

		private float iconPressLocalPosY;
		private float iconReleaseLocalPosY;

		public override void SetPressed(bool value)
		{
			if (value)
				ButtonPressAction();
			else
				ButtonReleaseAction();
		}

		public void OnButtonClicked()
		{
			panel.ToggleBookmark(bookmarkType);
		}

		public void UnlockButton()
		{
			button.interactable = true;

			pressedBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].MenuButtonPressedBG;
			pressedBG.gameObject.SetActive(false);
			normalBG.gameObject.SetActive(true);
		}

		public void LockButton()
		{
			button.interactable = false;

			pressedBG.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].MenuButtonDisabled;
			pressedBG.gameObject.SetActive(true);
			normalBG.gameObject.SetActive(false);
		}

		#region Monobehaviour Methods
		private void Awake()
		{
			iconReleaseLocalPosY = onButtonObject.transform.localPosition.y;
			// Both heights come from the icon's starting height; e.g. 40 gives a release height of
			// 40 and a press height of 30.
			iconPressLocalPosY = onButtonObject.transform.localPosition.y - ICON_OFFSET;
		}

		private void Update()
		{
			if (button.Pressed) return;

			if (panel.Selected != bookmarkType)
			{
				ButtonReleaseAction();
			}
		}
		#endregion

		private void ButtonPressAction()
		{
			if (!alreadyPressed)
			{
				alreadyPressed = true;

				normalBG.gameObject.SetActive(false);
				pressedBG.gameObject.SetActive(true);
				if (onButtonObject != null)
					onButtonObject.transform.localPosition = onButtonObject.transform.localPosition.ChangeY(iconPressLocalPosY);
			}
		}

		private void ButtonReleaseAction()
		{
			if (alreadyPressed)
			{
				alreadyPressed = false;
				// A locked button keeps its disabled background after release.
				if (button.interactable)
				{
					normalBG.gameObject.SetActive(true);
					pressedBG.gameObject.SetActive(false);
					if (onButtonObject != null)
						onButtonObject.transform.localPosition = onButtonObject.transform.localPosition.ChangeY(iconReleaseLocalPosY);
				}
			}
		}
	}
}
