/*
 * Static access point: each Init replaces CloudData and builds a fresh CachedPlayerData from the
 * given facade.
 */
using SpaceClicker_Core;

public class StoredData
{
    public static PlayerDataFacade CloudData { get; private set; }
    public static CachedPlayerData CachedPlayerData { get; private set; }

    public void Init(PlayerDataFacade playerDataFacade)
    {
        CloudData = playerDataFacade;
        CachedPlayerData = new CachedPlayerData();
        CachedPlayerData.Init(playerDataFacade);
    }
}
