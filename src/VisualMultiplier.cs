/*
 * Colors and scales a fortune-wheel multiplier tile for the current world, based on the number
 * parsed from its bonus text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VisualMultiplier : MonoBehaviour
{
    [SerializeField] Image mainBG = null;
    [SerializeField] Image textBG = null;
    [SerializeField] TextMeshProUGUI bonusText = null;

    public Image MainBG { get => mainBG; set => mainBG = value; }
    public Image TextBG { get => textBG; set => textBG = value; }
    public string BonusText { get => bonusText.text; set => bonusText.text = value; }
    /// <summary>
    /// Parses the text after any leading X characters, so "X3" gives 3; text that is not an integer
    /// makes Convert throw.
    /// </summary>
    public int Multiplier { get => System.Convert.ToInt32(bonusText.text.TrimStart('X')); }

    public void RefreshVisual()
    {
        UIVisualInfo info = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.CachedWorldID];

        // Larger multipliers get larger text backgrounds, scaled 0.75, 1 and 1.25. Values other
        // than 2, 3 or 4 leave the tile unchanged.
        if (Multiplier == 2)
        {
            mainBG.color = info.FortuneWheelX2BG;
            textBG.color = info.FortuneWheelX2TextBG;
            textBG.transform.localScale = new Vector3(.75f, .75f, .75f);
        }
        else if (Multiplier == 3)
        {
            mainBG.color = info.FortuneWheelX3BG;
            textBG.color = info.FortuneWheelX3TextBG;
            textBG.transform.localScale = Vector3.one;
        }
        else if (Multiplier == 4)
        {
            mainBG.color = info.FortuneWheelX4BG;
            textBG.color = info.FortuneWheelX4TextBG;
            textBG.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
        }
    }
}
