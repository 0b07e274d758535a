/*
 * Passes the world's visual info to the top bar, bottom bar and speed-up managers.
 */
using UnityEngine;

public class HUDVisualManager : MonoBehaviour
{
    [SerializeField]
    private TopMenuBarVisualManager topMenuVisualManager;
    [SerializeField]
    private BottomMenuBarVisualManager bottomMenuBarVisualManager;
    [SerializeField]
    private SpeedUpVisualManager speedUpVisualManager;

    public void RefreshHUDElements(UIVisualInfo info, Material material)
    {
        // The top and bottom bars share this one copy, while the speed-up manager receives the
        // caller's original material.
        Material newMaterial = new Material(material);
        topMenuVisualManager.RefreshVisual(info, newMaterial);
        bottomMenuBarVisualManager.RefreshVisual(info, newMaterial);
        speedUpVisualManager.RefreshVisual(info, material);
    }
}
