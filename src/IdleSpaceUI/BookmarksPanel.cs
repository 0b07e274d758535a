/*
 * Runs the tab system. At Start it collects every BookmarkButton and BookmarkScreen under the two
 * holders, including inactive ones, keyed by type. It then hides all screens, locks the Shop
 * button, and opens the saved tab, or Buildings on the first run. ToggleBookmark deactivates the
 * previous tab's button and screen, activates the new ones, and stores the choice in DeviceData.
 * The welcome pop-up's begin button and a world reset also switch tabs, through events subscribed
 * in Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using static SelbeDor.Onboarding.Milestones;
using SpaceClicker_Core;
using UnityEngine;

namespace IdleSpaceUI
{
	public class BookmarksPanel : MonoBehaviour
	{
		[SerializeField]
		private GameObject buttonsHolder;
		[SerializeField]
		private GameObject screensHolder;

		private Dictionary<BookmarkType, BookmarkButton> buttons;
		private Dictionary<BookmarkType, BookmarkScreen> screens;

		/// <summary>
		/// Starts as Buildings, so the first selection deactivates Buildings before activating the
		/// chosen type.
		/// </summary>
		BookmarkType selected = BookmarkType.Buildings;

		public BookmarkType Selected
		{
			get
			{
				return selected;
			}
		}

		public void ToggleBookmark(BookmarkType toToggle)
		{
			SelectBookmark(toToggle);
			DeviceData.CurrentBookmark = toToggle;
		}

		#region Monobehaviour Methods
		void Awake ()
		{
			CoreEventsUnityImpl.OnWelcomePopUpBeginButtonClickedAction += ToggleBookmark;
			CoreEventsUnityImpl.OnWorldResetAction += OnWorldReset;
		}

		void OnDestroy()
		{
			CoreEventsUnityImpl.OnWelcomePopUpBeginButtonClickedAction -= ToggleBookmark;
			CoreEventsUnityImpl.OnWorldResetAction -= OnWorldReset;
		}
		#endregion

		private void Init()
		{
			buttons = new Dictionary<BookmarkType, BookmarkButton>();
			screens = new Dictionary<BookmarkType, BookmarkScreen>();

			InitScreensAndButtons();
		}
		
		void Start ()
		{
			Init();

			if (!DeviceData.IsFirstGameRun)
				ToggleBookmark(DeviceData.CurrentBookmark);
			else
				ToggleBookmark(BookmarkType.Buildings);
		}

		private void SelectBookmark(BookmarkType toSelect)
		{
			// Reports a first-visit analytics event for four tab types; other types report
			// nothing.
			CheckFirstTimeSelect(toSelect);

			SetBookmarkActive(selected, false);
			SetBookmarkActive(toSelect, true);
			
			selected = toSelect;
		}

		private void CheckFirstTimeSelect(BookmarkType toSelect)
		{
			switch (toSelect)
			{
				case BookmarkType.Upgrades:
					CAHelper.TryReportOneTimeEvent(UpgradesScreenButtonClick.LogEvent, "UpgradesScreenButtonClicked");
					break;
				case BookmarkType.Reset_world:
					CAHelper.TryReportOneTimeEvent(ResetScreenButtonClick.LogEvent, "ResetScreenButtonClicked");
					break;
				case BookmarkType.Shop:
					CAHelper.TryReportOneTimeEvent(ShopScreenButtonClick.LogEvent, "ShopScreenButtonClicked");
					break;
				case BookmarkType.Fortune_wheel:
					CAHelper.TryReportOneTimeEvent(FortuneWheelScreenButtonClick.LogEvent, "FortuneWheelScreenButtonClicked");
					break;
			}
		}

		/// <summary>
		/// A type with no registered button or screen is skipped, so a tab may have only one of the
		/// two.
		/// </summary>
		private void SetBookmarkActive(BookmarkType type, bool value)
		{
			if (buttons.ContainsKey(type))
				buttons[type].SetPressed(value);
			if (screens.ContainsKey(type))
				screens[type].SetPressed(value);
		}

		private void InitScreensAndButtons()
		{
			var bookmarkButtons = buttonsHolder.GetComponentsInChildren<BookmarkButton>(true);
			var bookmarkScreens = screensHolder.GetComponentsInChildren<BookmarkScreen>(true);

			foreach (var screen in bookmarkScreens)
			{
				// Dictionary.Add throws on a second child with the same BookmarkType, so each type
				// may appear only once per holder.
				screens.Add(screen.BookmarkType, screen);
				screen.Init(this);
				SetBookmarkActive(screen.BookmarkType, false);
			}

			foreach (var button in bookmarkButtons)
			{
				buttons.Add(button.BookmarkType, button);
				button.Init(this);

				if (button.BookmarkType == BookmarkType.Shop)
				{
					button.GetComponent<BookmarkButton>().LockButton();
				}
			}
		}

		private void OnWorldReset()
		{
			ToggleBookmark(BookmarkType.Buildings);
		}
	}
}
