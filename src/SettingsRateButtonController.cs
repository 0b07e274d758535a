/*
 * Handles the settings rate button. A click marks the game as rated in DeviceData and opens the
 * store page: the web page in the editor, or the store app after logging an event on Android.
 * RefreshVisual colours the button from the current world's UIVisualInfo.
 */
using static SelbeDor.Offers.RateMe;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsRateButtonController : MonoBehaviour
{
	[SerializeField] private Button button;
	[SerializeField] private Image buttonMainBG;
	[SerializeField] private Image buttonSecondBG;

	[SerializeField] private TextMeshProUGUI rateButtonText;

	public void OnClick()
	{
		// The flag is set before the platform check, so it is stored even on platforms where no
		// page opens.
		DeviceData.WasGameRatedByUser = true;



		if (PlatformRecognition.IsEditor)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
		}
		else if (PlatformRecognition.IsAndroidDevice)
		{
			FromSettingsOpened.LogEvent();
			Application.OpenURL("market://details?id=com.example.app");
		}
	}
	public void RefreshVisual(UIVisualInfo info, Material material)
	{
		// A per-button material copy keeps the _R and _B colour changes off the shared base
		// material.
		buttonMainBG.material = new Material(material);
		buttonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
		buttonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

		buttonSecondBG.color = info.UpgradeButtonPressedBG;
		rateButtonText.color = info.TextsColor;
	}
}
