/*
 * A single RefreshVisual call applies a world's UIVisualInfo colours to the bar's two backgrounds,
 * passes the info and material to each menu button, and then re-initialises the fortune wheel
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BottomMenuBarVisualManager : MonoBehaviour
{
	[SerializeField]
	private List<MenuButtonVisualItem> menuButtons;
	[SerializeField]
	private Image menuBarMainBG;
	[SerializeField]
	private Image menuBarSecondBG;
	[SerializeField]
	private FortuneWheelMenuButtonController fortuneWheelMenuButtonController;
	
	public void RefreshVisual(UIVisualInfo info, Material material)
	{
		menuBarMainBG.color = info.MenuBarMainBG;
		menuBarSecondBG.color = info.MenuBarSecondBG;
		foreach (MenuButtonVisualItem menuButton in menuButtons)
		{
			menuButton.RefreshVisual(info, material);
		}
		fortuneWheelMenuButtonController.Init();
	}
}
