// Stand-in for the device identifier plugin (not available here): a unique id generated once for this
// "device" and kept in device-id.txt in Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class DeviceIdentifier
{
    private const string FileName = "device-id.txt";

    // The id does not depend on the flag here: there is one id per persistent data folder.
    public static string generateDeviceUniqueIdentifier(bool flag)
    {
        string path = Path.Combine(Application.persistentDataPath, FileName);
        if (File.Exists(path))
        {
            string stored = File.ReadAllText(path).Trim();
            if (stored.Length > 0)
            {
                return stored;
            }
        }

        string id = Guid.NewGuid().ToString("N");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(path, id);
        Console.Out.WriteLine("[device] new device id " + id);
        return id;
    }
}
