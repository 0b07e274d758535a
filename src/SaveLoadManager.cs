/*
 * Base of the cloud save: at start it reads the saved-games snapshot and hands it to
 * GameStateLoadedFromCloud; SaveGameState commits a snapshot, and when the stored one was changed
 * by another device since it was read, the two go through ResolveCloudConflict and the result is
 * committed.
 */
using System.Collections;
using SavedGames;
using UnityEngine;

public abstract class SaveLoadManager<T> : Singleton<T> where T : MonoBehaviour
{
    protected override void Awakened()
    {
        StartCoroutine(LoadFromCloud());
    }

    protected void SaveGameState(string data)
    {
        string otherDeviceSnapshot;
        if (!SavedGamesService.TryCommit(data, out otherDeviceSnapshot))
        {
            SavedGamesService.Commit(ResolveCloudConflict(otherDeviceSnapshot, data));
        }
    }

    protected abstract string ResolveCloudConflict(string newerSnapshot, string olderSnapshot);

    protected abstract void GameStateLoadedFromCloud(string dataFromCloud);

    private IEnumerator LoadFromCloud()
    {
        yield return null;

        string snapshot = SavedGamesService.Read();
        if (!string.IsNullOrEmpty(snapshot))
        {
            GameStateLoadedFromCloud(snapshot);
        }
    }
}
