/*
 * Runs in edit mode too, keeping the body shown or hidden to match the build setting's debug
 * button flag each frame; SetActive is only called on a mismatch.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugButtonController : MonoBehaviour
{
    [SerializeField] private GameObject body;

    private void Update()
    {
        if (DBs.BuildSettingsDB.DebugButtonActive != body.gameObject.activeSelf)
        {
            body.gameObject.SetActive(DBs.BuildSettingsDB.DebugButtonActive);
        }
    }
}
