/*
 * Debug buttons that each call DebugMethods.SkipTime with a fixed amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipTimeButtonsController : MonoBehaviour
{
    public void OnClick1()
    {
        DebugMethods.SkipTime(1);
    }
    public void OnClick6()
    {
        DebugMethods.SkipTime(6);
    }
    public void OnClick24()
    {
        DebugMethods.SkipTime(24);
    }
    public void OnClick7d()
    {
        // Passes 24 * 7 = 168, which is seven times the value OnClick24 passes.
        DebugMethods.SkipTime(24 * 7);
    }
}
