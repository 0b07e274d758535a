/*
 * Links the cloud save manager to player data. Incoming cloud text is parsed into a container, a
 * PlayerData and a PlayerDataFacade, then merged with StoredData.CloudData. The merged data is
 * installed as the new cloud data, saved locally and announced through OnCloudLoaded. Conflicting
 * snapshots take the same parse-and-resolve path, and the winner is serialized back to text.
 */
using System;
using UnityEngine;

public class PlayerDataCloudBridge : SaveLoadManager<PlayerDataCloudBridge>
{
    private PlayerDataSaver saver;

    protected override void Awakened()
    {
        base.Awakened();
        saver = GetComponent<PlayerDataSaver>();
    }

    public void ClearCloudData()
    {
        var data = new PlayerDataContainer();
        var playerData = new PlayerData(data);
        PlayerDataFacade facade = new PlayerDataFacade(playerData);
        // Installs a facade over an empty container, then saves it and announces it in the same
        // way as a real cloud load.
        StoredData.CloudData.SetNewData(facade);
        Debug.Log("Cloud loaded");
        saver.TrySave();
        OnCloudLoaded();
    }

    public void Save(string data)
    {
        SaveGameState(data);
    }

    protected override string ResolveCloudConflict(string newerSnapshot, string olderSnapshot)
    {
        // Both snapshots are parsed outside the try, so a reader failure propagates to the caller.
        var olderReader = new PlayerDataReader(olderSnapshot);
        PlayerDataContainer olderContainer = olderReader.ReadData();
        PlayerData olderPlayerData = new PlayerData(olderContainer);
        PlayerDataFacade older = new PlayerDataFacade(olderPlayerData);

        var newerReader = new PlayerDataReader(newerSnapshot);
        PlayerDataContainer newerContainer = newerReader.ReadData();
        PlayerData newerPlayerData = new PlayerData(newerContainer);
        PlayerDataFacade newer = new PlayerDataFacade(newerPlayerData);

        string cloudData = string.Empty;

        try
        {
            cloudData = ResolveConflicts(older, newer).PlayerData.Data.ToString();
        }
        catch(System.Exception e)
        {
            // If resolving or serializing throws, the warning is logged and an empty string is
            // returned.
            Debug.LogWarning("Cloud: IN Conflict : Cannot serialize data returned by resolver" + e.Message);
        }

        return cloudData;
    }

    private PlayerDataFacade ResolveConflicts(PlayerDataFacade older,
        PlayerDataFacade newer)
    {
        // PlayerDataFacadeMain stays locked for the whole resolve and the unknown-data merge. The
        // finally block releases it even when the resolver throws.
        PlayerDataFacadeMain.Lock();

        // The starting result is an empty facade passed into Resolve, which returns its own choice
        // instead.
        PlayerDataFacade result = new PlayerDataFacade(new PlayerData(new PlayerDataContainer()));
        try
        {
            result = PlayerDataConflictResolver.Resolve(older, newer, result);

            // merge any unknown data
            result.PlayerData.Data.MergeUnknownData(older.PlayerData.Data, newer.PlayerData.Data);
        }
        finally
        {
            PlayerDataFacadeMain.Unlock();
        }
        return result;
    }

    private DateTime GetOlderDate(string first, string second)
    {
        var firstDate = CommonMethods.ReadIndependentDate(first);
        var secondDate = CommonMethods.ReadIndependentDate(second);
        return firstDate < secondDate ? firstDate : secondDate;
    }

    private DateTime GetNewerDate(string first, string second)
    {
        var firstDate = CommonMethods.ReadIndependentDate(first);
        var secondDate = CommonMethods.ReadIndependentDate(second);
        return firstDate > secondDate ? firstDate : secondDate;
    }

    public void EditorCloudLoad_DEBUG(string cloudData)
    {
        GameStateLoadedFromCloud(cloudData);
    }

    protected override void GameStateLoadedFromCloud(string dataFromCloud)
    {
        try
        {
            var reader = new PlayerDataReader(dataFromCloud);
            PlayerDataContainer container = reader.ReadData();
            PlayerData playerData = new PlayerData(container);
            PlayerDataFacade newer = new PlayerDataFacade(playerData);

            // The stored cloud data is treated as the older snapshot, and the incoming one as the
            // newer.
            PlayerDataFacade finalData = ResolveConflicts(StoredData.CloudData, newer);

            StoredData.CloudData.SetNewData(finalData);
            Debug.Log("Cloud loaded");
            saver.TrySave();
            OnCloudLoaded();
        }
        catch(System.Exception e)
        {
            // Any parse or resolve failure lands here before SetNewData runs, so the stored cloud
            // data is left as it was.
            Debug.LogWarning("Cloud: Cannot deserialize data on loading data " + e.Message);
        }
    }

    /// <summary>
    /// The action starts as an empty lambda, so it can be invoked when there are no subscribers.
    /// </summary>
    public static Action OnCloudLoaded = () => { };
}
