/*
 * Publishes the last constructed facade in a static field. Code without a facade reference, such
 * as root PlayerDataSerializable objects, can then push values to the store and lock or unlock it,
 * provided a facade was created first.
 */
using UnityEngine;
using SimpleJSON;

public class PlayerDataFacadeMain : PlayerDataFacade
{
    static PlayerDataFacadeMain instance;

    public PlayerDataFacadeMain(PlayerData playerData) : base(playerData)
    {
        instance = this;
    }

    public static void SetDirty<T>(string key, T data)
    {
        instance.playerData.SetValue(key, data);
    }

    public static void Lock()
    {
        instance.playerData.Lock();
    }

    public static void Unlock()
    {
        instance.playerData.Unlock();
    }
}
