/*
 * Wraps one wheel slice's VisualMultiplier and exposes its multiplier; on Awake, any bonus text
 * that isn't "X" followed only by digits is replaced with "X3".
 */
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheelPiece : MonoBehaviour
{
    [SerializeField] private VisualMultiplier visualMultiplier;
    
    public int Multiplier => visualMultiplier.Multiplier;

    private void Awake()
    {
        if (!IsBonusTextValid())
        {
            visualMultiplier.BonusText = "X3";
        }
    }

    private bool IsBonusTextValid()
    {
        if (string.IsNullOrEmpty(visualMultiplier.BonusText) || visualMultiplier.BonusText[0] != 'X')
        {
            return false;
        }

        // A bare "X" passes because the loop has nothing to check; char.IsNumber also accepts
        // non-ASCII numeric characters.
        for (int i = 1; i < visualMultiplier.BonusText.Length; i++)
        {
            if (char.IsNumber(visualMultiplier.BonusText[i]))
            {
                continue;
            }

            return false;
        }

        return true;
    }
}
