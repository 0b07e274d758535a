/*
 * Colors a menu button's normal, pressed and icon backgrounds from the world's visual info.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonVisualItem : MonoBehaviour
{
    [SerializeField]
    private Image buttonNormalBG;
    [SerializeField]
    private Image buttonPressedBG;
    [SerializeField]
    private Image buttonIconBG;
    [SerializeField]
    private ButtonWithPressedState button;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        // The material is used as given, so its _R and _B colors land on the caller's object.
        buttonNormalBG.material = material;
        buttonNormalBG.material.SetColor("_R", info.MenuButtonNormalMainBG);
        buttonNormalBG.material.SetColor("_B", info.MenuButtonNormalSecondBG);
        buttonNormalBG.color = info.MenuButtonNormalMainBG;

        // The state is read only at refresh time. A button whose interactable changes later keeps
        // its old pressed color until the next RefreshVisual.
        if (!button.interactable)
        {
            buttonPressedBG.color = info.MenuButtonDisabled;
        }
        else
        {
            buttonPressedBG.color = info.MenuButtonPressedBG;
        }

        buttonIconBG.color = info.MenuButtonIconBG;
    }
}
