/*
 * Holds two inspector-editable colors as a ScriptableObject asset, a tint for locked building
 * icons and a text color, defaulting to grey and white.
 */
using UnityEngine;

public class CommonVisuals : ScriptableObject
{
    [SerializeField]
    private Color lockedBuildingIcon = Color.grey;
    [SerializeField]
    private Color textColor = Color.white;

    public Color LockedBuildingIcon
    {
        get
        {
            return this.lockedBuildingIcon;
        }
    }

    public Color TextColor
    {
        get
        {
            return this.textColor;
        }
    }
}
