/*
 * Every frame, rewrites the coin label with the cash value on one line and its suffix name below
 * it, wrapped in a TextMeshPro size tag of suffixSize.
 */
using SpaceClicker_Core;
using TMPro;
using UnityEngine;

public class TopMenuCashAmountDisplayer : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI coinsText;
    [SerializeField]
    private int suffixSize = 33;

    private void Update()
    {
        var valueAsString = IdleCoreManager.UIReader.GetCurrentCash().ValueAsString();
        coinsText.text = string.Format("{0}\n<size={1}>{2}</size>", valueAsString.value, suffixSize, valueAsString.fullName);
    }
}
