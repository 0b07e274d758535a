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
        var reader = new PlayerDataReader(olderSnapshot);
        PlayerDataContainer container = reader.ReadData();
        PlayerData playerData1 = new PlayerData(container);
        PlayerDataFacade older1 = new PlayerDataFacade(playerData1);

        var reader1 = new PlayerDataReader(newerSnapshot);
        PlayerDataContainer container2 = reader1.ReadData();
        PlayerData playerData2 = new PlayerData(container2);
        PlayerDataFacade newer2 = new PlayerDataFacade(playerData2);

        string cloudData = string.Empty;

        try
        {
            cloudData = ResolveConflicts(older1, newer2).PlayerData.Data.ToString();
        }
        catch(System.Exception e)
        {
            Debug.LogWarning("Cloud: IN Conflict : Cannot serialize data returned by resolver" + e.Message);
        }

        return cloudData;
    }

    private PlayerDataFacade ResolveConflicts(PlayerDataFacade older,
        PlayerDataFacade newer)
    {
        PlayerDataFacadeMain.Lock();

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

            PlayerDataFacade finalData = ResolveConflicts(StoredData.CloudData, newer);

            StoredData.CloudData.SetNewData(finalData);
            Debug.Log("Cloud loaded");
            saver.TrySave();
            OnCloudLoaded();
        }
        catch(System.Exception e)
        {
            Debug.LogWarning("Cloud: Cannot deserialize data on loading data " + e.Message);
        }
    }

    public static Action OnCloudLoaded = () => { };
}
