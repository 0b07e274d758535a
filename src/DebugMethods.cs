/*
 * Static entry points for debug tools. Most forward to IdleCoreManager.UIDebug, and the rest wipe
 * saved prefs or add to the skip time stored in DeviceData.
 */
using UnityEngine;
using SpaceClicker_Core;

public static class DebugMethods
{
	public static void AddCash(Cash amount)
	{
		IdleCoreManager.UIDebug.AddCash(amount);
	}

	public static void RemovePrefs()
	{
		// Deletes every PlayerPrefs key, including the CachedPlayerData values, then reloads
		// DirectorScene.
		PlayerPrefs.DeleteAll();
		UnityEngine.SceneManagement.SceneManager.LoadScene("DirectorScene");
	}

	public static void SkipTime(int hours)
	{
		double currentSkipTime = DeviceData.SkipTime;
		// Adds to the existing skip: 2 hours on top of 1800 gives 9000. The product is int
		// arithmetic, so hours above 596523 overflow.
		double newSkipTime = hours * 3600 + currentSkipTime;
		DeviceData.SkipTime = newSkipTime;
	}

	public static void GoToWorld(int worldID)
	{
		IdleCoreManager.UIDebug.SetWorldID(worldID);
		// Raises the UI refresh event after the world changes.
		CoreEventsUnityImpl.OnUIRefreshAction.Invoke();
	}

	public static void SetSpeedUpBonusActive(bool state)
	{
		IdleCoreManager.UIDebug.SetSpeedUpBonusActive(state);
	}

	public static void SetFortuneWheelBonusActive(bool state)
	{
		IdleCoreManager.UIDebug.SetFortuneWheelBonusActive(state);
	}

	public static bool IsSpeedUpBonusActive()
	{
		return IdleCoreManager.UIDebug.IsSpeedUpBonusActive();
	}

	public static bool IsFortuneWheelBonusActive()
	{
		return IdleCoreManager.UIDebug.IsFortuneWheelBonusActive();
	}

	public static double GetSpeedUpBonusTimeLeft()
	{
		return IdleCoreManager.UIDebug.GetSpeedUpBonusTimeLeft();
	}

	public static void SetSpeedUpBonustimeLeft(double timeLeft)
	{
		IdleCoreManager.UIDebug.SetSpeedUpBonustimeLeft(timeLeft);
	}

	public static double GetFortuneWheelBonusTimeLeft()
	{
		return IdleCoreManager.UIDebug.GetFortuneWheelBonusTimeLeft();
	}

	public static void SetFortuneWheelBonusTimeLeft(double timeLeft)
	{
		IdleCoreManager.UIDebug.SetFortuneWheelBonusTimeLeft(timeLeft);
	}
}
