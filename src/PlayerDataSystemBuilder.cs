/*
 * Assembles the persistence system in Awake from components on the same GameObject. Saved JSON
 * under "CLOUD_DATA" becomes the PlayerData store, a facade over it is shared by the saver and
 * StoredData, and the uploader gets the same key. When the cloud bridge reports a load, StoredData
 * is re-initialised from whatever facade StoredData.CloudData then holds.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class PlayerDataSystemBuilder : MonoBehaviour
{
    private const string KEY = "CLOUD_DATA";

    private PlayerData playerData;
    private PlayerDataSaver playerDataSaver;
    private PlayerDataCloudUploader playerDataCloudUploader;
    private StoredData storedData;
    private PlayerDataCloudBridge cloudBridge;

    void Awake()
    {
        playerDataSaver = gameObject.GetComponent<PlayerDataSaver>();
        playerDataCloudUploader = gameObject.GetComponent<PlayerDataCloudUploader>();
        cloudBridge = gameObject.GetComponent<PlayerDataCloudBridge>();

        var reader = new PlayerDataReader(PlayerPrefs.GetString(KEY));

        playerData = new PlayerData(reader.ReadData());

        // Constructing this subclass sets the static instance that SetDirty uses, so it must come
        // before any serializable root reports a change.
        PlayerDataFacade playerDataFacade = new PlayerDataFacadeMain(playerData);
        playerDataSaver.Init(playerDataFacade, KEY);
        playerDataCloudUploader.Init(KEY, playerDataSaver, cloudBridge);

        storedData = new StoredData();

        storedData.Init(playerDataFacade);
        PlayerDataCloudBridge.OnCloudLoaded += OnCloudLoaded;
    }

    void OnDestroy()
    {
        PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
    }

    void OnCloudLoaded()
    {
        storedData.Init(StoredData.CloudData);
    }
}
