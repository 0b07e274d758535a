/*
 * Base for objects that persist themselves as JSON inside their own PlayerDataContainer.
 * Subclasses fill fields in InitWithDefaults, read them back in ReadCloudData and write them in
 * GetDataToCloud. A change reported through OnDataChanged is first written into the container,
 * then passed to the parent under this object's key; a root marked serializable hands itself to
 * PlayerDataFacadeMain.SetDirty instead. A static stack counts constructors in progress across all
 * instances and blocks that propagation while any of them is running.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public abstract class PlayerDataSerializable
{
    protected string key = string.Empty;
    protected PlayerDataContainer cachedData = new PlayerDataContainer();

    private bool isSerialized;
    protected PlayerDataSerializable parent;

    protected abstract void InitWithDefaults();
    protected abstract void ReadCloudData();
    protected abstract void GetDataToCloud();

    public PlayerDataSerializable()
    {
        // Pushed before the virtual calls, so changes they report are stored locally without
        // propagating.
        initializationStack.Push(true);

        InitWithDefaults();
        GetDataToCloud();

        initializationStack.Pop();
    }

    public PlayerDataSerializable(JSONNode node, string key)
    {
        initializationStack.Push(true);

        try
        {
            // The key is set before InitWithDefaults because AddListToContainer builds its array
            // entries with it.
            cachedData = new PlayerDataContainer(node.ToString());
            SetKey(key);

            InitWithDefaults();

            // Reloaded because OnDataChanged calls made during InitWithDefaults still write into
            // cachedData. This restores the loaded node before ReadCloudData, and GetDataToCloud
            // then writes the read fields back.
            cachedData = new PlayerDataContainer(node.ToString());
            ReadCloudData();
            GetDataToCloud();
        }
        finally
        {
            // Popped even when reading throws; otherwise the stack would stay non-empty and every
            // later change would stop propagating.
            initializationStack.Pop();
        }
    }

    public void MarkAsSerializableClass(string key)
    {
        SetKey(key);
        isSerialized = true;
    }

    public void MarkAsNormalClass()
    {
        isSerialized = false;
    }

    private void SetKey(string key)
    {
        this.key = key;
    }

    public virtual JSONNode GetJSONNode()
    {
        return cachedData.GetJSONNode();
    }

    protected virtual void AddToContainer<T>(string key, T data)
    {
        cachedData.Add(key, data);
        TryCastAndInit(data, key);
    }

    protected virtual void AddListToContainer<T>(List<T> data)
    {
        JSONArray array = CreateJsonArrayFromList(data);
        // The whole container is replaced by the array, so an object using this holds no other
        // keys.
        cachedData = new PlayerDataContainer(array);
        TryCastAndInit(data, key);
    }

    protected T Get<T>(string key, T defaultValue)
    {
        var value = cachedData.Get(key, defaultValue);
        TryCastAndInit(value, key);
        return value;
    }

    /// <summary>
    /// Reads the entire container as an array. Primitives are converted from each element's text,
    /// serializable types are built with their (JSONNode, string) constructor, and any other
    /// element type throws.
    /// </summary>
    protected List<T> GetList<T>(List<T> defaultValue)
    {
        JSONArray array = cachedData.GetJSONNode().AsArray;

        if (array == null)
        {
            array = CreateJsonArrayFromList(defaultValue);
        }

        List<T> result = new List<T>();
        switch (PlayerDataUtilities.GetTypeClass<T>())
        {
            case TypeClass.Primitive:
                foreach (JSONNode node in array)
                {
                    result.Add(PlayerDataUtilities.ChangeType<T>(node.Value));
                }

                break;

            case TypeClass.PlayerDataSerializable:
                foreach (JSONNode node in array)
                {
                    T newObject = PlayerDataUtilities.ChangeType<T>(Activator.CreateInstance(typeof(T), new object[] { node, key }));
                    result.Add(newObject);
                }

                break;

            default:
                throw new Exception("Not supported");
        }

        return result;
    }

    private JSONArray CreateJsonArrayFromList<T>(List<T> data)
    {
        JSONArray array = new JSONArray();

        switch (PlayerDataUtilities.GetTypeClass<T>())
        {
            case TypeClass.Primitive:
                foreach (T child in data)
                {
                    array[key] = child.ToString();
                }

                break;
            case TypeClass.PlayerDataSerializable:
                foreach (T child in data)
                {
                    var serializable = (PlayerDataSerializable)(object)child;
                    array[key] = serializable.GetJSONNode();
                }

                break;
        }

        return array;
    }

    /// <summary>
    /// Checks the static type T, not the runtime type, and a T that is exactly
    /// PlayerDataSerializable is not a subclass of itself.
    /// </summary>
    protected void TryCastAndInit<T>(T variable, string key)
    {
        if (typeof(T).IsSubclassOf(typeof(PlayerDataSerializable)))
        {
            CastAndInit(variable, key);
        }
    }

    protected void CastAndInit<T>(T variable, string key)
    {
        var data = (PlayerDataSerializable)(object)variable;
        // Parenting makes the child's OnDataChanged reach this object under the given key.
        data.SetParent(this);
        data.SetKey(key);
    }

    protected void OnDataChanged<T>(string childKey, T target)
    {
        ManageChangedData(childKey, target);

        // The local container is updated even during construction; only the upward notice is
        // suppressed.
        if (IsDuringInitialization()) return;

        if (parent != null)
        {
            parent.OnDataChanged(key, this);
        }
        else if (isSerialized)
        {
            PlayerDataFacadeMain.SetDirty(key, this);
        }
        else
        {
            Debug.LogWarning("This object will be not serialized to persistenet data, because is not set to Serialized or dont have parent");
        }
    }

    protected virtual void ManageChangedData<T>(string childKey, T target)
    {
        AddToContainer(childKey, target);
    }

    protected bool IsDuringInitialization()
    {
        return initializationStack.Count > 0;
    }

    private void SetParent(PlayerDataSerializable parent)
    {
        this.parent = parent;
    }

    public override string ToString()
    {
        return cachedData.ToString();
    }

    /// <summary>
    /// Same merge rule as the container: missing keys are filled from newer, then from older.
    /// </summary>
    public void MergeUnknownData(PlayerDataSerializable older, PlayerDataSerializable newer)
    {
        var olderCachedData = older != null ? older.cachedData : null;
        var newerCachedData = newer != null ? newer.cachedData : null;

        cachedData.MergeUnknownData(olderCachedData, newerCachedData);
    }

    private static Stack<bool> initializationStack = new Stack<bool>();
}
