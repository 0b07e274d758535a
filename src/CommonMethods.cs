/*
 * Static helpers grouped on a MonoBehaviour: string and byte conversion, random strings and
 * nicknames, GameObject and list manipulation, and alpha setters for sprites, materials and UI
 * images. It also has screen-ratio checks, time-scale helpers, version comparison, and
 * BinaryFormatter serialization wrapped in Base64. The methods hold no shared state. The chained
 * ones are SerializeToString and DeserializeFromString, which go through the byte methods and
 * Base64, and GetRandomNickname, which uses RandomExtensions.RandomElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public class CommonMethods : MonoBehaviour
{
    /// <summary>
    /// Gets the current device user ID
    /// </summary>
    public static string GetUserID()
    {
        return DeviceIdentifier.generateDeviceUniqueIdentifier(false);
    }

    // This method combines a path with a file/directory name
    public static string CombineUrl(string path, string pathToCombine)
    {
        // Only path is trimmed of whitespace and trailing slashes: "a/b/ " with "c" gives "a/b/c",
        // while pathToCombine is appended as is.
        return path.Trim().TrimEnd('/') + "/" + pathToCombine;
    }

    public static byte[] GetBytes(string str)
    {
        // Copies raw UTF-16 code units at two bytes per char with no text encoding, so "ab"
        // becomes 4 bytes; GetString reverses this.
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }

    public static string GetString(byte[] bytes)
    {
        // Rounds up so an odd byte count still fits: 5 bytes give 3 chars, the last only partly
        // filled.
        char[] chars = new char[Mathf.CeilToInt((float)bytes.Length / sizeof(char))];
        System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
        return new string(chars);
    }

    public static string RandomString(int length, bool numberIncluded = true)
    {
        // The letter O and the digit 0 are not in either source set.
        const string sourceLetters = "ABCDEFGHIJKLMNPQRSTUVWXYZ";
        const string sourceNumbers = "123456789";
        string resultSource = sourceLetters;
        if (numberIncluded)
        {
            resultSource += sourceNumbers;
        }

        System.Random random = new System.Random();
        // Each character is drawn independently from the combined set, so repeats are possible; a
        // length of 0 gives an empty string.
        return new string(Enumerable.Repeat(resultSource, length)
            .Select(s => s[random.Next(s.Length)]).ToArray());
    }

    public static void ActivateObjectParent(MonoBehaviour _object, bool state)
    {
        // Toggles the parent, not the object itself, so the object must have a parent.
        _object.transform.parent.gameObject.SetActive(state);
    }

    public static bool IsParentActive(MonoBehaviour _object)
    {
        // Uses activeInHierarchy, so this is false when any higher ancestor is inactive, even if
        // the parent itself is active.
        return _object.transform.parent.gameObject.activeInHierarchy;
    }

    public static void AddArrayToList<T>(List<T> list, T[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            list.Add(array[i]);
        }
    }

    public static Color GetColorWithAlpha(Color color, float alpha)
    {
        Color resultColor = color;
        resultColor.a = alpha;
        return resultColor;
    }

    public static List<GameObject> FindChildrenWithTag(GameObject parent, string tag)
    {
        List<GameObject> results = new List<GameObject>();
        Transform[] ts = parent.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts)
        {
            if (t.tag == tag)
            {
                results.Add(t.gameObject);
            }
        }
        return results;
    }

    /// <summary>
    /// Destroys every listed object and clears the list, then returns null in every case, so
    /// assigning the result drops the caller's reference.
    /// </summary>
    public static List<GameObject> RemoveListWithDestroyObjects(List<GameObject> list)
    {
        if (list != null)
        {
            foreach (GameObject gameObject in list)
            {
                GameObject.Destroy(gameObject);
            }
            list.Clear();
        }

        return null;
    }

    /// <summary>
    /// Moves one element from list to another a position
    /// </summary>
    /// <returns>List after manipulations</returns>
    /// <param name="list">Target list</param>
    /// <param name="fromIndex">Index of element to replace</param>
    /// <param name="toIndex">New position in list</param>
    /// <typeparam name="T">List type</typeparam>
    public static List<T> MoveElement<T>(List<T> list, int fromIndex, int toIndex)
    {
        // toIndex applies to the list after removal, and any index at or past the new count
        // appends. Example: [A,B,C] with from 0 to 2 becomes [B,C] of count 2, so A is appended,
        // giving [B,C,A]. The same list instance is returned.
        if (list != null)
        {
            T element = list[fromIndex];
            list.RemoveAt(fromIndex);
            if (list.Count <= toIndex)
            {
                list.Add(element);
            }
            else
            {
                list.Insert(toIndex, element);
            }

            return list;
        }
        else
        {
            return null;
        }
    }

    public static void RemoveAndDestroy(List<GameObject> list, int index)
    {
        // Indexes at or past the end are ignored without error.
        if ((list != null) && (list.Count > index))
        {
            GameObject.Destroy(list[index]);
            list.RemoveAt(index);
        }
    }

    public static void SetAlphaToSpriteRenderer(SpriteRenderer spriteRenderer, float alpha)
    {
        Color newColor = spriteRenderer.color;
        newColor.a = alpha;
        spriteRenderer.color = newColor;
    }

    public static void SetAlphaToMaterial(MeshRenderer meshRenderer, float alpha, string propName)
    {
        // Reading material gives this renderer its own material instance, whereas the shared
        // variant below changes the asset seen by every renderer using it.
        Color newColor = meshRenderer.material.GetColor(propName);
        newColor.a = alpha;
        meshRenderer.material.SetColor(propName, newColor);
    }

    public static void SetAlphaToSharedMaterial(MeshRenderer meshRenderer, float alpha, string propName)
    {
        Color newColor = meshRenderer.sharedMaterial.GetColor(propName);
        newColor.a = alpha;
        meshRenderer.sharedMaterial.SetColor(propName, newColor);
    }

    public static void SetAlphaToImage(Image image, float alpha)
    {
        Color newColor = image.color;
        newColor.a = alpha;
        image.color = newColor;
    }

    public static void SetActiveArray(GameObject[] array, bool value)
    {
        foreach (GameObject item in array)
        {
            item.SetActive(value);
        }
    }

    public static float GetSignNotZero(float value)
    {
        // Values within 0.001 of zero count as zero; otherwise Mathf.Sign gives 1 or -1.
        if (Mathf.Abs(value) > 0.001f)
        {
            return Mathf.Sign(value);
        }

        return 0f;
    }

    public static float Round(float value, float precision)
    {
        // Snaps to the nearest multiple of precision: 7.3 with 0.5 becomes 14.6, rounds to 15, and
        // gives 7.5.
        float result = value / precision;
        result = Mathf.Round(result);
        result *= precision;
        return result;
    }

    public static bool IsPortrait()
    {
        return Screen.height > Screen.width;
    }

    public static bool Is2_1Ratio()
    {
        // Height over width, so this is true only for portrait screens at least twice as tall as
        // wide, such as 2160 by 1080; landscape is always false.
        float aspectRatio = (float)Screen.height / Screen.width;
        bool orthodoxEqual = Mathf.Approximately(aspectRatio, 2f);
        return orthodoxEqual || aspectRatio > 2;
    }

    public static float GetRatioFactor()
    {
        // Maps the aspect ratio so the taller ratio gives 0 and the shorter gives 1. In portrait,
        // 1920 by 1080 gives (1.778 - 1.778) / 0.444 = 0 and 2048 by 1536 gives 1. The result is
        // not clamped: a 2:1 portrait screen gives about -0.5. Landscape uses the inverted ratios,
        // so 1080 by 1920 also gives 0.
        float maxPortrait = 1f;
        float minPortrait = 1f;
        if (IsPortrait())
        {
            maxPortrait = (float)16 / 9;
            minPortrait = (float)4 / 3;
        }
        else
        {
            maxPortrait = (float)9 / 16;
            minPortrait = (float)3 / 4;
        }

        float height = Screen.height;
        float screenAspectRatio = height / Screen.width;

        float maxRange = maxPortrait - minPortrait;
        float targetRatio = maxPortrait - screenAspectRatio;
        return targetRatio / maxRange;
    }

    public static int GetRandomSign()
    {
        float value = UnityEngine.Random.value;
        // The comparison is strictly greater, so exactly 0.5 gives -1.
        return value > 0.5f ? 1 : -1;
    }

    public static float OffsetFromNearestXMultiple(float X, float value)
    {
        // Distance to the nearest multiple of X: with X of 10, value 17 leaves 7, which is over 5,
        // so the result is 3; value 13 also gives 3. C# % keeps the sign of value, so a negative
        // value returns a remainder of zero or less, unfolded.
        float result = value % X;
        if (result > X / 2)
        {
            result = X - result;
        }
        return result;
    }

    public static IEnumerator WaitForUnscaledSeconds(float waitTime)
    {
        // Advances by unscaledDeltaTime / waitTime each frame, so it ignores Time.timeScale and
        // ends on the first frame after progress passes 1.
        float t = 0.0f;
        while (t <= 1.0f)
        {
            t += Time.unscaledDeltaTime / waitTime;
            yield return 0;
        }
    }

    // time scale smoothed by recalculating fixedDeltaTime
    public static void SetTimeScaleSmoothed(float value)
    {
        Time.timeScale = value;
        // Scaling the 0.02 step with timeScale keeps physics at 50 steps per real second: a scale
        // of 0.5 gives a 0.01 step in game time.
        Time.fixedDeltaTime = 0.02F * value;
    }

    public static bool IsFirstVersionHigherThanSecond(string first, string second)
    {
        // System.Version needs at least a "major.minor" string, so "1" or a suffixed version
        // throws. Equal versions return false.
        var appVersion = new Version(first);
        var serverVersion = new Version(second);

        var result = appVersion.CompareTo(serverVersion);
        if (result > 0)
        {
            return true;
        }

        return false;
    }

    public static string GetRandomNickname()
    {
        string[] firstWordList = new string[]
        {
            "Fast", "Red", "Ultra", "Angry", "Quick", "Smooth", "Turbo", "Furious",
            "Lucky", "Diesel", "Brute", "Magic", "Little", "Fat", "Big", "Hard"
        };

        string[] secondWordList = new string[]
        {
            "Racer", "Drifter", "Guy", "Thief", "Buddy", "Bandit", "Bullet", "Smoke",
            "Devil", "Clutch", "Apex", "Snake", "Viper", "Bolt", "Duster", "Engine"
        };

        // The integer Range excludes 999, so the suffix is 10 to 998, as in "TurboViper42".
        return firstWordList.RandomElement() + secondWordList.RandomElement() + UnityEngine.Random.Range(10, 999);
    }

    public static DateTime ReadIndependentDate(string date)
    {
        // The invariant culture makes the same string parse alike whatever the device locale.
        return DateTime.Parse(date, CultureInfo.InvariantCulture);
    }

    //Serialization and deserialization
    public static byte[] SerializeToBytes<T>(T toSerialize)
    {
        // The type being serialized must be marked serializable for BinaryFormatter to accept it.
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        formatter.Serialize(stream, toSerialize);
        return stream.ToArray();
    }

    public static T DeserializeFromBytes<T>(byte[] stream)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (var ms = new MemoryStream(stream))
        {
            // Convert.ChangeType returns the object when its runtime type is exactly T; other
            // non-IConvertible types throw InvalidCastException.
            return (T)Convert.ChangeType(formatter.Deserialize(ms), typeof(T));
        }
    }

    public static string BytesToString(byte[] bytes)
    {
        return Convert.ToBase64String(bytes);
    }

    public static byte[] StringToBytes(string data)
    {
        return Convert.FromBase64String(data);
    }

    public static string SerializeToString<T>(T toSerialize)
    {
        return BytesToString(SerializeToBytes(toSerialize));
    }

    public static T DeserializeFromString<T>(string baseEncodedStream) where T : class
    {
        // Malformed Base64 throws FormatException before any deserializing starts.
        byte[] bytes = Convert.FromBase64String(baseEncodedStream);
        return DeserializeFromBytes<T>(bytes);
    }

    public static bool RandomBool(float trueProbability)
    {
        // A trueProbability of 0 or less never returns true.
        return UnityEngine.Random.Range(0f, 1f) < trueProbability;
    }

    /// <summary>
    /// Generates price like 199.99
    /// Works for integers greater than 0
    /// </summary>
    public static string GetPriceAsStringWith99(int price)
    {
        // Subtracts one before appending ".99", so 200 gives "199.99" and 1 gives "0.99".
        return string.Format("{0}.99", price - 1);
    }
}
