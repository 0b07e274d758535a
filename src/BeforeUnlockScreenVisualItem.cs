/*
 * Each frame, shows the unlock-available object when the player's current world is the one just
 * before worldID, and otherwise shows the object asking to unlock the previous world; e.g. worldID
 * 3 is unlockable only while CachedWorldID is 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeforeUnlockScreenVisualItem : MonoBehaviour
{
	[SerializeField]
	private GameObject unlockAvailable;

	[SerializeField]
	private GameObject neeedToUnlockPreviousWorld;

	private int worldID;

	public void Init(int worldID)
	{
		this.worldID = worldID;
		SetUnlockAvailability(false);
	}

	private void Update()
	{
		if (CachedPlayerData.CachedWorldID + 1 == worldID)
			SetUnlockAvailability(true);
		else
			SetUnlockAvailability(false);
	}

	private void SetUnlockAvailability(bool state)
	{
		unlockAvailable.SetActive(state);
		neeedToUnlockPreviousWorld.SetActive(!state);
	}
}
