/*
 * Turns a label's text into a Cash amount and passes it to DebugMethods.AddCash on click. GetValue
 * splits the text into a number and a letter suffix, and GetPowerIndex maps that suffix to a power
 * of ten through the MoneyInfo table.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SpaceClicker_Core;

public class AddCashButtonController : MonoBehaviour
{
	[SerializeField]
    private Text amountText;

	public void OnClick()
	{
		Cash value = GetValue(amountText.text);

		DebugMethods.AddCash(value);
	}

	Cash GetValue(string text)
	{
		string value = string.Empty;
		string shortName = string.Empty;
		double valueDouble = 0;
		float power = 0;

		// Digits build the number, spaces are skipped and any other character, including '.' or
		// ',', joins the suffix; e.g. "12 k" gives "12" and "K", so the result is 12 × 10^exponent
		// of "K".
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] >= '0' && text[i] <= '9')
				value += text[i];
			else if (text[i] == ' ')
				continue;
			else
				shortName += text[i];
		}
		shortName = shortName.ToUpper();

		power = GetPowerIndex(shortName);

		double.TryParse(value, out valueDouble);
		return valueDouble * System.Math.Pow(10, power);
	}

	float GetPowerIndex(string shortName)
	{
		MoneyInfo moneyInfo = DBs.MoneyInfoDB.MoneyInfos.Find(x => x.ShortName == shortName);

		if (moneyInfo == null)
			moneyInfo = DBs.MoneyInfoDB.MoneyInfos.Last();

		return moneyInfo.Exponent;
	}
}
