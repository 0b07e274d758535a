/*
 * Wraps a PlayerDataContainer with a lock, a dirty flag and key validation. SetValue writes to the
 * container only when the data is unlocked and the key passes the validator. It then marks the
 * data dirty, so ISaveable.NeedSave reports true until OnSaved clears the flag. Values whose type
 * is PlayerDataSerializable are tagged with their key on both writes and reads.
 */
using UnityEngine;

public class PlayerData : ISaveable
{
    private bool isLocked;
    private bool isDirty;
    private PlayerDataContainer playerDataContainer;
    private PlayerDataKeyValidator keyValidator;

    public PlayerData(PlayerDataContainer playerDataContainer)
    {
        this.playerDataContainer = playerDataContainer;
        keyValidator = new PlayerDataKeyValidator();
    }

    bool ISaveable.NeedSave
    {
        get
        {
            return isDirty;
        }
    }

    PlayerDataContainer ISaveable.Data
    {
        get
        {
            return playerDataContainer;
        }
    }

    void ISaveable.OnSaved()
    {
        isDirty = false;
    }

    public void SetValue<T>(string key, T value)
    {
        // While the data is locked, writes are dropped silently and the dirty flag is left
        // untouched.
        if(isLocked)
        {
            return;
        }
        if(!keyValidator.IsValid(key))
        {
            Debug.LogError("Bad Key!");
            return;
        }

        playerDataContainer.Add<T>(key, value);
        TryMarkAsSerializableClass<T>(key, value);
        isDirty = true;
    }

    /// <summary>
    /// Reads ignore the lock, and the returned value is still tagged with its key if its type is
    /// PlayerDataSerializable.
    /// </summary>
    public T GetValue<T>(string key, T defaultValue)
    {
        var value = playerDataContainer.Get<T>(key, defaultValue);
        TryMarkAsSerializableClass<T>(key, value);
        return value;
    }

    public void SetAsDirty()
    {
        if(!isLocked)
        {
            isDirty = true;
        }
    }

    public void SetAsOld()
    {
        // Null entries in the cache are skipped.
        foreach(var item in playerDataContainer.cachedSerializedObjects)
        {
            if(item.Value != null)
            {
                item.Value.MarkAsNormalClass();
            }
        }
    }

    public void Lock()
    {
        isLocked = true;
    }

    public void Unlock()
    {
        isLocked = false;
    }

    private void TryMarkAsSerializableClass<T>(string key, T data)
    {
        var typeClass = PlayerDataUtilities.GetTypeClass<T>();
        if(typeClass != TypeClass.PlayerDataSerializable)
        {
            return;
        }
        else
        {
            // The cast goes through object because T is unconstrained and cannot be cast straight
            // to a class type.
            PlayerDataSerializable typed = (PlayerDataSerializable) (object) data;
            typed.MarkAsSerializableClass(key);
        }
    }
}
