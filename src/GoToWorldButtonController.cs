/*
 * Sends the player to the world number typed in a debug text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToWorldButtonController : MonoBehaviour
{
    [SerializeField]
    private Text worldIDtext;
    public void OnClick()
    {
        int worldID = 0;
        // Text that does not parse leaves worldID at 0. A value above the last world, e.g. 99 with
        // LastWorldID 5, is lowered to 5.
        int.TryParse(worldIDtext.text, out worldID);

        if (worldID > DBs.CommonSettings.LastWorldID)
        {
            worldID = DBs.CommonSettings.LastWorldID;
        }

        DebugMethods.GoToWorld(worldID);
    }
}
