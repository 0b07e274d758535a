/*
 * Instantiates each prefab in globals as a child of this object, waits one frame, runs the
 * callback, then additively loads GameScene, keeping the current scene and the spawned globals
 * loaded. A null callback throws before the scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalInitializer : MonoBehaviour
{
    public List<Transform> globals;
    
    public void Init(Action onInitialized)
    {
        StartCoroutine(SpawnGlobals(onInitialized));
    }

    private IEnumerator SpawnGlobals(Action onInitialized)
    {
        globals.ForEach(prefab => {
            Transform instance = Instantiate(prefab);
            instance.SetParent(gameObject.transform);
        });

        yield return null;
        onInitialized.Invoke();

        OnGlobalsSpawningEnd();
    }

    private void OnGlobalsSpawningEnd()
    {
        SceneManager.LoadScene("GameScene", LoadSceneMode.Additive);
    }
}
