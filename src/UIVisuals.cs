/*
 * Holds per-world UI styling read from a ScriptableObject asset: sprites, single colors and color
 * lists, grouped under Inspector headers. UIVisuals wraps a serialized list of UIVisualInfo
 * entries, and DBs.UIVisuals loads and caches one shared asset. Each entry carries a worldID and a
 * worldName, but the list is not keyed, so finding the entry for a world is left to whoever reads
 * UIVisualInfos. Every property only returns its backing field; nothing is computed or validated
 * here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Read through the cached DBs.UIVisuals instance, so all readers share this one object.
/// </summary>
public class UIVisuals : ScriptableObject
{
    /// <summary>
    /// Order and count come from the asset. Nothing here sorts the entries or checks for duplicate
    /// world IDs.
    /// </summary>
    [SerializeField]
    private List<UIVisualInfo> uiVisualInfos;

    /// <summary>
    /// Returns the same list instance, not a copy, so adding or removing entries changes what every
    /// other reader of the cached asset sees.
    /// </summary>
    public List<UIVisualInfo> UIVisualInfos
    {
        get
        {
            return uiVisualInfos;
        }
    }
}

/// <summary>
/// One world's UI look. The fields are private and serialized, so only the asset sets them; the
/// public side is read-only getters.
/// </summary>
[Serializable]
public class UIVisualInfo
{
    /// <summary>
    /// The Header attributes only group fields in the Inspector; they do not change how the fields
    /// are serialized.
    /// </summary>
    [Header("IDs")]
    [SerializeField]
    private int worldID;

    [SerializeField]
    private string worldName;

    [SerializeField]
    private Sprite settingsCashImage;

    /// <summary>
    /// Background and fill colors for the levels bar are kept as separate lists. Their lengths come
    /// from the asset, and nothing here checks that they match or are non-empty.
    /// </summary>
    [SerializeField]
    private List<Color> levelsBarBG;

    [SerializeField]
    private List<Color> levelsBarFill;

    [SerializeField]
    private Sprite popUpWorldResetIcon;

    [SerializeField]
    private Sprite popUpSpeedUpIcon;

    [SerializeField]
    private Sprite popUpFortuneWheelIcon;

    [SerializeField]
    private Sprite popUpComebackIcon;

    [SerializeField]
    private Sprite popUpRateUsIcon;

    [Header("Other")]
    [SerializeField]
    private Sprite worldBG;

    [SerializeField]
    private Sprite nextEraImage;

    [SerializeField]
    private Sprite engineersResetIcon;

    /// <summary>
    /// Each color starts as Color.red. Values stored in the asset replace it on deserialization, so
    /// red remains only where the asset holds no value for a field.
    /// </summary>
    [Header("HUD")]
    [SerializeField]
    private Color cashInfoBarBG = Color.red;

    [SerializeField]
    private Color screenPanelBG = Color.red;

    [SerializeField]
    private Color settingsExitButtonNormalMainBG = Color.red;

    [SerializeField]
    private Color settingsExitButtonNormalSecondBG = Color.red;

    [SerializeField]
    private Color settingsExitButtonPressedBG = Color.red;

    [SerializeField]
    private Color speedUpButtonNormalBG = Color.red;

    [SerializeField]
    private Color speedUpButtonSecondBG = Color.red;

    [SerializeField]
    private Color speedUpButtonPressedBG = Color.red;

    [SerializeField]
    private Color speedUpButtonClockHand = Color.red;

    [SerializeField]
    private Color speedUpButtonTimeleftBG = Color.red;

    [SerializeField]
    private Color speedUpButtonTrailBG = Color.red;

    [SerializeField]
    private Color topMenuBarBG = Color.red;

    [SerializeField]
    private Color topMenuSmallBarBG = Color.red;

    [SerializeField]
    private Color settingsButtonIconColor = Color.red;

    [SerializeField]
    private Color settingsButtonIconColorDisabled = Color.red;

    /// <summary>
    /// Screen UI colors follow the same rule: red until the asset supplies a value.
    /// </summary>
    [Header("Screen UI")]
    [SerializeField]
    private Color visualItemBG = Color.red;

    [SerializeField]
    private Color visualItemIconBG = Color.red;

    [SerializeField]
    private Color incomeBarBG = Color.red;

    [SerializeField]
    private Color incomeBarFill = Color.red;

    [SerializeField]
    private Color upgradeButtonNormalMainBG = Color.red;

    [SerializeField]
    private Color upgradeButtonNormalSecondBG = Color.red;

    [SerializeField]
    private Color upgradeButtonPressedBG = Color.red;

    [SerializeField]
    private Color upgradeButtonDisabledBG = Color.red;

    [SerializeField]
    private Color iconImageHidden = Color.red;

    [SerializeField]
    private Color incomeAnimation = Color.red;

    [SerializeField]
    private Color textsColor = Color.red;

    [SerializeField]
    private Color storyNoteButtonBG = Color.red;

    /// <summary>
    /// This field is exposed as PopupFadeColor, not under a Comeback name.
    /// </summary>
    [Header("Popup")]
    [SerializeField]
    private Color popupComebackFadeColor = Color.red;

    [SerializeField]
    private Color popupGameStoryIconBG = Color.red;

    [Header("Menu")]
    [SerializeField]
    private Color menuBarMainBG = Color.red;

    [SerializeField]
    private Color menuBarSecondBG = Color.red;

    [SerializeField]
    private Color menuButtonIconBG = Color.red;

    [SerializeField]
    private Color menuButtonNormalMainBG = Color.red;

    [SerializeField]
    private Color menuButtonNormalSecondBG = Color.red;

    [SerializeField]
    private Color menuButtonPressedBG = Color.red;

    [SerializeField]
    private Color menuButtonDisabled = Color.red;

    /// <summary>
    /// Separate background and text colors for each wheel multiplier X2, X3 and X4, plus one color
    /// for the arrow.
    /// </summary>
    [Header("Fortune Wheel")]
    [SerializeField]
    private Color fortuneWheelX2BG = Color.red;

    [SerializeField]
    private Color fortuneWheelX3BG = Color.red;

    [SerializeField]
    private Color fortuneWheelX4BG = Color.red;

    [SerializeField]
    private Color fortuneWheelX2TextBG = Color.red;

    [SerializeField]
    private Color fortuneWheelX3TextBG = Color.red;

    [SerializeField]
    private Color fortuneWheelX4TextBG = Color.red;

    [SerializeField]
    private Color fortuneWheelArrow = Color.red;

    /// <summary>
    /// The value to match when picking an entry out of UIVisualInfos.
    /// </summary>
    public int WorldID
    {
        get
        { return worldID; }
    }

    public string WorldName
    {
        get
        { return worldName; }
    }

    public Color CashInfoBarBG
    {
        get
        { return cashInfoBarBG; }
    }

    public Color ScreenPanelBG
    {
        get
        { return screenPanelBG; }
    }

    public Color SettingsExitButtonNormalMainBG
    {
        get
        { return settingsExitButtonNormalMainBG; }
    }

    public Color SettingsExitButtonNormalSecondBG
    {
        get
        { return settingsExitButtonNormalSecondBG; }
    }

    public Color SettingsExitButtonPressedBG
    {
        get
        { return settingsExitButtonPressedBG; }
    }

    public Color SpeedUpButtonNormalBG
    {
        get
        { return speedUpButtonNormalBG; }
    }

    public Color SpeedUpButtonSecondBG
    {
        get
        { return speedUpButtonSecondBG; }
    }

    public Color SpeedUpButtonPressedBG
    {
        get
        { return speedUpButtonPressedBG; }
    }

    public Color SpeedUpButtonClockHand
    {
        get
        { return speedUpButtonClockHand; }
    }

    public Color SpeedUpButtonTimeleftBG
    {
        get
        { return speedUpButtonTimeleftBG; }
    }

    public Color SpeedUpButtonTrailBG
    {
        get
        { return speedUpButtonTrailBG; }
    }

    public Color TopMenuBarBG
    {
        get
        { return topMenuBarBG; }
    }

    public Color TopMenuSmallBarBG
    {
        get
        { return topMenuSmallBarBG; }
    }

    public Sprite SettingsCashImage
    {
        get
        { return settingsCashImage; }
    }

    public Color SettingsButtonIconColor
    {
        get
        { return settingsButtonIconColor; }
    }

    public Color SettingsButtonIconColorDisabled
    {
        get
        { return settingsButtonIconColorDisabled; }
    }

    public Color VisualItemBG
    {
        get
        { return visualItemBG; }
    }

    public Color VisualItemIconBG
    {
        get
        { return visualItemIconBG; }
    }

    public Color IncomeBarBG
    {
        get
        { return incomeBarBG; }
    }

    public Color IncomeBarFill
    {
        get
        { return incomeBarFill; }
    }

    public Color UpgradeButtonNormalMainBG
    {
        get
        { return upgradeButtonNormalMainBG; }
    }

    public Color UpgradeButtonNormalSecondBG
    {
        get
        { return upgradeButtonNormalSecondBG; }
    }

    public Color UpgradeButtonPressedBG
    {
        get
        { return upgradeButtonPressedBG; }
    }

    public Color UpgradeButtonDisabledBG
    {
        get
        { return upgradeButtonDisabledBG; }
    }

    public Color IconImageHidden
    {
        get
        { return iconImageHidden; }
    }

    public Color IncomeAnimation
    {
        get
        { return incomeAnimation; }
    }

    public Color TextsColor
    {
        get
        { return textsColor; }
    }

    public Color StoryNoteButtonBG
    {
        get
        { return storyNoteButtonBG; }
    }

    /// <summary>
    /// Returns the list itself. Callers that index it must stay within the count the asset defines.
    /// </summary>
    public List<Color> LevelsBarBG
    {
        get
        { return levelsBarBG; }
    }

    public List<Color> LevelsBarFill
    {
        get
        { return levelsBarFill; }
    }

    /// <summary>
    /// The name differs from its field: this returns popupComebackFadeColor.
    /// </summary>
    public Color PopupFadeColor
    {
        get
        { return popupComebackFadeColor; }
    }

    public Color PopupGameStoryIconBG
    {
        get
        { return popupGameStoryIconBG; }
    }

    /// <summary>
    /// Sprite references can be null when the asset leaves them unset, and these getters pass null
    /// through unchanged.
    /// </summary>
    public Sprite PopUpWorldResetIcon
    {
        get
        {
            return popUpWorldResetIcon;
        }
    }

    public Sprite PopUpSpeedUpIcon
    {
        get
        {
            return popUpSpeedUpIcon;
        }
    }

    public Sprite PopUpFortuneWheelIcon
    {
        get
        {
            return popUpFortuneWheelIcon;
        }
    }

    public Sprite PopUpComebackIcon
    {
        get
        {
            return popUpComebackIcon;
        }
    }

    public Sprite PopUpRateUsIcon
    {
        get
        { return popUpRateUsIcon; }
    }

    public Color MenuBarMainBG
    {
        get
        { return menuBarMainBG; }
    }

    public Color MenuBarSecondBG
    {
        get
        { return menuBarSecondBG; }
    }

    public Color MenuButtonNormalMainBG
    {
        get
        { return menuButtonNormalMainBG; }
    }

    public Color MenuButtonNormalSecondBG
    {
        get
        { return menuButtonNormalSecondBG; }
    }

    public Color MenuButtonPressedBG
    {
        get
        { return menuButtonPressedBG; }
    }

    public Color MenuButtonIconBG
    {
        get
        { return menuButtonIconBG; }
    }

    public Color MenuButtonDisabled
    {
        get
        { return menuButtonDisabled; }
    }

    public Color FortuneWheelX2BG
    {
        get
        { return fortuneWheelX2BG; }
    }

    public Color FortuneWheelX3BG
    {
        get
        { return fortuneWheelX3BG; }
    }

    public Color FortuneWheelX4BG
    {
        get
        { return fortuneWheelX4BG; }
    }

    public Color FortuneWheelX2TextBG
    {
        get
        { return fortuneWheelX2TextBG; }
    }

    public Color FortuneWheelX3TextBG
    {
        get
        { return fortuneWheelX3TextBG; }
    }

    public Color FortuneWheelX4TextBG
    {
        get
        { return fortuneWheelX4TextBG; }
    }

    public Color FortuneWheelArrow
    {
        get
        { return fortuneWheelArrow; }
    }

    public Sprite WorldBG
    {
        get
        {
            return worldBG;
        }
    }

    public Sprite NextEraImage
    {
        get
        {
            return nextEraImage;
        }
    }

    public Sprite EngineersResetIcon
    {
        get
        {
            return engineersResetIcon;
        }
    }
}
