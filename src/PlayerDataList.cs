/*
 * Stores a list as a PlayerDataSerializable whose whole container is one JSON array. Every
 * mutation calls OnDataChanged, and its ManageChangedData override rebuilds the array from the
 * full list before the change notice goes on to the parent or the facade. Items that are
 * themselves PlayerDataSerializable get this list as their parent under the key "Data", so their
 * own edits also rewrite the array.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class PlayerDataList<T> : PlayerDataSerializable, IEnumerable<T>
{
    private List<T> data;

    public PlayerDataList() { }

    /// <summary>
    /// Falls back to an empty array when the container does not hold an array.
    /// </summary>
    public override JSONNode GetJSONNode()
    {
        var node = cachedData.GetJSONNode();
        var array = node.AsArray;

        if (array == null)
        {
            array = new JSONArray();
        }
        return array;
    }

    public PlayerDataList(JSONNode node, string key) : base(node, key) { }

    protected override void InitWithDefaults()
    {
        data = new List<T>();
    }

    protected override void GetDataToCloud()
    {
        AddListToContainer(data);
    }

    protected override void ReadCloudData()
    {
        // GetList receives the current empty list as its fallback, so a container without an array
        // reads as an empty list.
        data = GetList(data);
        TryCastAndInitData();
    }

    /// <summary>
    /// Ignores which child changed and rebuilds from the entire list.
    /// </summary>
    protected override void ManageChangedData<TT>(string childKey, TT target)
    {
        AddListToContainer(data);
    }

    private void TryCastAndInitData()
    {
        if (typeof(T).IsSubclassOf(typeof(PlayerDataSerializable)))
        {
            foreach (var item in data)
            {
                CastAndInit(item, "Data");
            }
        }
    }

    public int Count => data.Count;

    public void Add(T newObject)
    {
        TryCastAndInit(newObject, "Data");

        data.Add(newObject);
        OnDataChanged("Data", data);
    }

    public void Clear()
    {
        data.Clear();
        OnDataChanged("Data", data);
    }

    public void Remove(T toRemove)
    {
        data.Remove(toRemove);
        OnDataChanged("Data", data);
    }

    public void RemoveAt(int index)
    {
        data.RemoveAt(index);
        OnDataChanged("Data", data);
    }

    public List<T> ToList()
    {
        // Returns a copy; edits to it are neither tracked nor saved.
        return new List<T>(data);
    }

    public T this[int index]
    {
        get => data[index];
        set
        {
            data[index] = value;
            OnDataChanged("Data", data);
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        return data.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return data.GetEnumerator();
    }
}
