/*
 * Unity singleton that writes the facade's store to PlayerPrefs. Init records the key and starts a
 * coroutine that calls TrySave once a second. TrySave writes only when the store reports NeedSave,
 * then calls OnSaved. Init must run before TrySave.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;

public class PlayerDataSaver : Singleton<PlayerDataSaver>
{
    private PlayerDataFacade target;
    private string key;

    public DateTime LastSaveTime { get; private set; }

    public void Init(PlayerDataFacade target, string key)
    {
        LastSaveTime = DateTime.UtcNow;

        this.target = target;
        this.key = key;
        StartCoroutine(IntervalSave());
    }

    private IEnumerator IntervalSave()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the interval save
            // stops.
            yield return new WaitForSeconds(1);
            TrySave();
        }
    }

    public void TrySave()
    {
        if (target.PlayerData.NeedSave)
        {
            SaveOnDisk();
            target.PlayerData.OnSaved();
        }
    }

    private void SaveOnDisk()
    {  
        PlayerPrefs.SetString(key, target.PlayerData.Data.ToString());
        LastSaveTime = DateTime.UtcNow;
    }

    private void DEBUG_SaveToFile()
    {
        File.WriteAllText(@"d:\DEBUG_cloudPrefs.txt", target.PlayerData.Data.ToString());
    }
}
