using DBs;
using UnityEngine;

[ExecuteInEditMode]
public class DebugButtonController : MonoBehaviour
{
    [SerializeField] private GameObject body;

    private void Update()
    {
        if (BuildSettingsDB.DebugButtonActive != body.gameObject.activeSelf)
        {
            body.gameObject.SetActive(BuildSettingsDB.DebugButtonActive);
        }
    }
}
