/*
 * Button click handler that clears stored prefs through DebugMethods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefsResetButtonController : MonoBehaviour
{
    #region PUBLIC_METHODS

    public void OnClick()
    {
        DebugMethods.RemovePrefs();
    }

    #endregion
}
