/*
 * Uploads the locally saved player data string, read from PlayerPrefs under the key given to Init,
 * through the cloud bridge. Init must run first: it stores the saver, bridge and key and starts an
 * upload loop. After an initial delay, and then at a fixed interval in unscaled seconds, the loop
 * uploads only when the saver's last save is later than the last upload.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerDataCloudUploader : Singleton<PlayerDataCloudUploader>
{
    private PlayerDataCloudBridge cloudBridge;
    private PlayerDataSaver saver;
    private string key;
    private DateTime lastUploadTime;

    [SerializeField]
    private float delayAfterAppStart = 30f;

    [SerializeField]
    private float delayBetweenUploads = 30f;

    public void Init(string key, PlayerDataSaver saver, PlayerDataCloudBridge cloudBridge)
    {
        this.lastUploadTime = DateTime.UtcNow;
        this.key = key;
        this.saver = saver;
        this.cloudBridge = cloudBridge;
        StartCoroutine(UploadCoroutine());
    }

    public void TrySaveToCloud()
    {
        if(IsAuthenticated())
        {
            // The saver runs before the PlayerPrefs string is read and sent, and the upload time
            // is stamped afterwards.
            saver.TrySave();
            cloudBridge.Save(GetDataToCloud());
            this.lastUploadTime = DateTime.UtcNow;
        }
    }

    public void ForceSaveAfterPause()
    {
        // The coroutine is started by name, so StopCoroutine can first cancel an earlier waiting
        // run and at most one is left.
        StopCoroutine("WaitForGoogleReconnectAndSave");
        StartCoroutine("WaitForGoogleReconnectAndSave");
    }

    private string GetDataToCloud()
    {
        return PlayerPrefs.GetString(key);
    }

    private IEnumerator UploadCoroutine()
    {
        // At app start cloud information may be outdated
        yield return CommonMethods.WaitForUnscaledSeconds(this.delayAfterAppStart);
        // An upload happens only if a save came after the last upload: a save 5 seconds later
        // gives 5 > 0.
        if((saver.LastSaveTime - this.lastUploadTime).TotalSeconds > 0.0d)
        {
            this.TrySaveToCloud();
        }

        while(true)
        {
            yield return CommonMethods.WaitForUnscaledSeconds(this.delayBetweenUploads);
            if((saver.LastSaveTime - this.lastUploadTime).TotalSeconds > 0.0d)
            {
                TrySaveToCloud();
            }
        }
    }

    private IEnumerator WaitForGoogleReconnectAndSave()
    {
        yield return new WaitForSeconds(0.5f);
        float timer = 0;

        yield return 0;
        while(!IsAuthenticated())
        {
            // Polling checks once per frame and gives up without saving after about 4 unscaled
            // seconds.
            if(timer > 4.0f)
            {
                yield break;
            }

            timer += Time.unscaledDeltaTime;
            yield return 0;
        }

        TrySaveToCloud();
    }

    private bool IsAuthenticated()
    {
        return true;
    }
}
