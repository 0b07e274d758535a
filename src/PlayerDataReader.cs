/*
 * Turns a saved JSON string into a PlayerDataContainer. Any exception is logged and an empty
 * container is returned instead; unparseable text already falls back to an empty object inside the
 * container.
 */
using UnityEngine;

public class PlayerDataReader
{
    private string data;

    public PlayerDataReader(string data)
    {
        this.data = data;
    }

    public PlayerDataContainer ReadData()
    {
        try
        {
            return Read();
        }
        catch (System.Exception exception)
        {
            Debug.LogWarning("Cannot deserialize data " + exception.Message);
        }

        return new PlayerDataContainer();
    }

    private PlayerDataContainer Read()
    {
        return new PlayerDataContainer(data);
    }
}
