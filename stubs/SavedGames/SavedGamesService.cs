// Stand-in for the platform's saved-games (cloud save) service, which is not here: it keeps one
// snapshot in cloud-save.json under Application.persistentDataPath. A snapshot changed in that file
// since this device last read or wrote it counts as a conflict, as another device's save would.
using System.IO;
using UnityEngine;

namespace SavedGames
{
    public static class SavedGamesService
    {
        private static string lastKnownSnapshot;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "cloud-save.json");

        public static string Read()
        {
            lastKnownSnapshot = File.Exists(FilePath) ? File.ReadAllText(FilePath) : string.Empty;
            System.Console.WriteLine("[cloud] snapshot read (" + lastKnownSnapshot.Length + " chars)");
            return lastKnownSnapshot;
        }

        /// <summary>
        /// Writes the snapshot unless the stored one changed since it was last seen; then it gives
        /// that one back and writes nothing.
        /// </summary>
        public static bool TryCommit(string data, out string otherDeviceSnapshot)
        {
            string stored = File.Exists(FilePath) ? File.ReadAllText(FilePath) : string.Empty;
            if (lastKnownSnapshot != null && stored != lastKnownSnapshot)
            {
                otherDeviceSnapshot = stored;
                System.Console.WriteLine("[cloud] conflict with another device's snapshot");
                return false;
            }

            otherDeviceSnapshot = null;
            Commit(data);
            return true;
        }

        public static void Commit(string data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, data);
            lastKnownSnapshot = data;
            System.Console.WriteLine("[cloud] snapshot committed (" + data.Length + " chars)");
        }
    }
}
