/*
 * Keeps string-keyed player values in one SimpleJSON tree and converts them to and from typed
 * values. Add stores primitives as their ToString text. It stores PlayerDataSerializable objects
 * as their JSON node and also caches the live object, and it stores JSONArray values as they are.
 * Get reverses this: it builds a serializable object from its node on first request and returns
 * the cached instance afterwards, so edits made to it survive between reads. A missing key or any
 * failure while reading yields the caller's default.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class PlayerDataContainer
{
    /// <summary>
    /// Live objects by key. Get hands out these instances instead of rebuilding them from JSON, and
    /// Add replaces the entry for its key.
    /// </summary>
    public Dictionary<string, PlayerDataSerializable> cachedSerializedObjects;
    private JSONNode jsonData = new JSONClass();

    public PlayerDataContainer()
    {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = new JSONClass();
    }

    public PlayerDataContainer(string JSON)
    {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = JSONNode.Parse(JSON);

        // A null parse result is replaced by an empty object, so later lookups and enumeration
        // still have a node to work on.
        if (jsonData == null)
        {
            jsonData = new JSONClass();
            Debug.LogWarning("Cannot parse Json data");
        }
    }

    public PlayerDataContainer(JSONArray JSON)
    {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = JSON;

        if (jsonData == null)
        {
            jsonData = new JSONClass();
            Debug.LogWarning("Cannot parse Json data");
        }
    }

    public bool Contains(string key)
    {
        // Linear scan over the object's keys using ordinal string comparison.
        foreach (KeyValuePair<string, JSONNode> kv in jsonData.AsObject)
        {
            if (kv.Key == key) return true;
        }

        return false;
    }

    public void Add<T>(string key, T value)
    {
        switch (PlayerDataUtilities.GetTypeClass<T>())
        {
            case TypeClass.Primitive:
                // For example, int 5 is stored as the text "5" and read back through ChangeType.
                jsonData[key] = value.ToString();
                break;

            case TypeClass.PlayerDataSerializable:
                PlayerDataSerializable serialized = (PlayerDataSerializable)(object)value;
                cachedSerializedObjects[key] = serialized;
                jsonData[key] = serialized.GetJSONNode();
                break;

            case TypeClass.JSONArray:
                jsonData[key] = (JSONArray)(object)value;
                break;

            default:
                break;
        }
    }

    public T Get<T>(string key, T defaultValue)
    {
        try
        {
            object resultValue = null;

            if (Contains(key))
            {
                switch (PlayerDataUtilities.GetTypeClass<T>())
                {
                    case TypeClass.Primitive:
                        resultValue = jsonData[key].Value;
                        break;

                    case TypeClass.PlayerDataSerializable:
                        if (!cachedSerializedObjects.ContainsKey(key))
                        {
                            // T must have a public constructor taking (JSONNode, string). The new
                            // object is cached, so the next Get of this key returns the same
                            // instance.
                            PlayerDataSerializable value = (PlayerDataSerializable)Activator.CreateInstance(typeof(T), new object[] { jsonData[key], key });
                            cachedSerializedObjects[key] = value;
                            resultValue = value;
                        }
                        else
                        {
                            resultValue = cachedSerializedObjects[key];
                        }

                        break;

                    case TypeClass.JSONArray:
                        resultValue = jsonData[key].AsArray;
                        break;
                }
            }
            else
            {
                return defaultValue;
            }

            // Convert.ChangeType parses primitive text. A non-convertible result, such as a
            // serializable object or an array, is returned unchanged only when its runtime type is
            // exactly T; otherwise the call throws and the catch returns the default.
            return PlayerDataUtilities.ChangeType<T>(resultValue);
        }
        catch (Exception)
        {
            Debug.LogWarning(string.Format("Cloud variable :{0} deserialization failed", key));
            return defaultValue;
        }
    }

    public override string ToString()
    {
        return jsonData.ToString();
    }

    /// <summary>
    /// Returns the field itself, so changes made through it alter this container.
    /// </summary>
    public JSONNode GetJSONNode()
    {
        return jsonData;
    }

    /// <summary>
    /// Newer is scanned first, so for a key absent here but present in both sources the newer value
    /// wins, and keys already here are never overwritten. Example: this {a}, newer {a, b}, older
    /// {b, c} gives {a, b from newer, c}.
    /// </summary>
    public void MergeUnknownData(PlayerDataContainer older, PlayerDataContainer newer)
    {
        if (newer != null)
        {
            foreach (KeyValuePair<string, JSONNode> kv in newer.jsonData.AsObject)
            {
                if (!this.Contains(kv.Key))
                {
                    this.jsonData[kv.Key] = kv.Value;
                }
            }
        }

        if (older != null)
        {
            foreach (KeyValuePair<string, JSONNode> kv in older.jsonData.AsObject)
            {
                if (!this.Contains(kv.Key))
                {
                    this.jsonData[kv.Key] = kv.Value;
                }
            }
        }
    }
}
