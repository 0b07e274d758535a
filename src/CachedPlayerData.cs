/*
 * Mirrors world ID, engineer count and per-building levels from player data into PlayerPrefs,
 * where the static members read them back without the player data; missing keys read as 0. Init
 * copies the current values once.
 */
using UnityEngine;

public class CachedPlayerData
{
	const string CachedWorldID_KEY = "CachedWorldID_KEY";
	const string CachedEngineersCount_KEY = "CachedEngineersCount_KEY";
	const string CachedBuildingLevel_KEY = "CachedBuildingLevel_KEY";

	public void Init(PlayerDataFacade playerDataFacade)
	{
		Refresh(playerDataFacade);
	}

	void Refresh(PlayerDataFacade playerDataFacade)
	{
		CachedWorldID = playerDataFacade.CommonVariables.WorldID;
		CachedEngineersCount = (int)playerDataFacade.CommonVariables.Engineers;
		// Buildings are keyed by list position: index 3 is stored as "CachedBuildingLevel_KEY_3".
		for (int i = 0; i < playerDataFacade.BuildingsProgressData.Count; i++)
		{
			SetBuildingLevel(i, playerDataFacade.BuildingsProgressData[i].Level);
		}
	}

	public static int CachedWorldID
	{
		get
		{
			return PlayerPrefs.GetInt(CachedWorldID_KEY, 0);
		}
		set
		{
			PlayerPrefs.SetInt(CachedWorldID_KEY, value);
		}
	}

	public static int CachedEngineersCount
	{
		get
		{
			return PlayerPrefs.GetInt(CachedEngineersCount_KEY, 0);
		}
		set
		{
			PlayerPrefs.SetInt(CachedEngineersCount_KEY, value);
		}
	}

	public static int GetBuildingLevel(int buildingID)
	{
		// Uses the same key format as SetBuildingLevel, so a building never cached reads 0.
		string key = string.Format("{0}_{1}", CachedBuildingLevel_KEY, buildingID);
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetBuildingLevel(int buildingID, int level)
	{
		string key = string.Format("{0}_{1}", CachedBuildingLevel_KEY, buildingID);
		PlayerPrefs.SetInt(key, level);
	}
}
