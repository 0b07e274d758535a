/*
 * Builds the settings pop-up and keeps its income lines up to date. Init passes the world's
 * UIVisualInfo and a base material to RefreshVisual, which fills the stats, forwards colours to
 * the rate, music and sounds controllers, and gives the exit button its own material copy. The
 * total-income line refreshes through a core event subscribed in Awake, while the session-income
 * line is rebuilt every frame in Update. Closing hides the object and clears the pop-up manager's
 * active flag.
 */
using static SelbeDor.Offers.RateMe;
using SpaceClicker_Core;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sirenix.OdinInspector;

public class SettingsPopUpItem : MonoBehaviour
{
	[SerializeField] private Image popUpImage;

	[SerializeField] private TextMeshProUGUI coinsIncomeText;
	[SerializeField] private TextMeshProUGUI coinsGenerated;
	[SerializeField] private Image coinsImage;

	[SerializeField] private Image exitButtonNormalBG;
	[SerializeField] private Image exitButtonPressedBG;

	[SerializeField] private SettingsRateButtonController rateButtonController;

	[SerializeField] private SettingsMusicButtonController musicButtonController;
	[SerializeField] private SettingsSoundsButtonController soundsButtonController;

	public Image PopUpImage
	{
		get { return popUpImage; }
		set { popUpImage = value; }
	}

	public void OnIgnoreButtonClick()
	{
		DisableObject();
	}
	public void Init(UIVisualInfo info, Material material)
	{
		RefreshVisual(info, material);
	}

	private void Awake()
	{
		// Unsubscribed in OnDestroy, so the handler only runs while this pop-up exists, including
		// while it is hidden.
		CoreEventsUnityImpl.OnTotalIncomesChangedAction += RefreshStats;
	}
	private void OnDestroy()
	{
		CoreEventsUnityImpl.OnTotalIncomesChangedAction -= RefreshStats;
	}
	private void RefreshStats()
	{
		ValueAsString income = IdleCoreManager.UIReader.GetTotalIncomes(true).ValueAsString();
		coinsIncomeText.text = string.Format("YOU ARE GENERATING: {0} {1} {2}/s", income.value, income.suffix, DBs.CommonSettings.StatsCoinTemplate);



		// When the remote flag is set, the line is wrapped in a size tag two points larger and
		// made bold. A font size of 36, for example, produces a size of 38.
		if (RV.RV.SettingsStatsTextBolded)
		{
			var size = coinsIncomeText.fontSize;
			coinsIncomeText.text = $"<size={size+2}><b>{coinsIncomeText.text}</b>";

		}
		// The sprite is looked up again on every refresh, so a world change shows the new world's
		// cash image.
		coinsImage.sprite = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID].SettingsCashImage;

    }
	private void RefreshVisual(UIVisualInfo info, Material material)
	{
		RefreshStats();

		rateButtonController.RefreshVisual(info, material);

		musicButtonController.Init(info);
		soundsButtonController.Init(info);

		// Each Image gets its own copy of the shared material, so setting _R and _B here leaves
		// other buttons that use the base material unchanged.
		exitButtonNormalBG.material = new Material(material);
		exitButtonNormalBG.material.SetColor("_R", info.SettingsExitButtonNormalMainBG);
		exitButtonNormalBG.material.SetColor("_B", info.SettingsExitButtonNormalSecondBG);

		exitButtonPressedBG.color = info.SettingsExitButtonPressedBG;


	}
	void Update()
	{
		// Session income is read once into coinsGeneratedStats, and the text is reformatted every
		// frame from it.
		Cash coinsGeneratedStats = IdleCoreManager.UIReader.GetCurrentSessionIncome();
		coinsGenerated.text = string.Format("YOU HAVE GENERATED: {0} {1} {2}", coinsGeneratedStats.ValueAsString().value, coinsGeneratedStats.ValueAsString().suffix, DBs.CommonSettings.StatsCoinTemplate);
	}
	private void DisableObject()
	{
		gameObject.SetActive(false);
		// Clears the manager's flag together with hiding the pop-up, so that another pop-up can be
		// opened.
		Singleton<PopUPManager>.Instance.IsAnyPopUpActive = false;
	}
}
