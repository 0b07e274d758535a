/*
 * Extension helpers for strings, dates and GameObjects: tagged logging, URL joining through
 * CommonMethods, culture-independent date text, and activation toggles that call SetActive only
 * when the state really changes. Separated name-weight text is parsed into ObjectWithProbability
 * entries, with each value read by ParseValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class CommonExtensions
{
    /// <summary>
    /// The format has seven fractional-second digits and is used with the invariant culture, so the
    /// text is the same on every device locale.
    /// </summary>
    private const string INDEPENDENT_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss.fffffff";

    public static void DebugLog(this string message, string tag)
    {
        Debug.Log(tag + ": " + message);
    }

    public static string CombineUrl(this string path, string pathToCombine)
    {
        return CommonMethods.CombineUrl(path, pathToCombine);
    }

    /// <summary>
    /// Writes the date in a culture-independent form that CommonMethods.ReadIndependentDate reads back.
    /// </summary>
    public static string IndependentFormat(this DateTime date)
    {
        return date.ToString(INDEPENDENT_DATE_FORMAT, CultureInfo.InvariantCulture);
    }

    public static void SetActiveIfInactive(this GameObject gameObject)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public static void SetInactiveIfActive(this GameObject gameObject)
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Parses "Name-weight;Name-weight;" into objects with probabilities; empty entries, such as the
    /// one after a trailing separator, are skipped.
    /// </summary>
    public static List<ObjectWithProbability<TObject>> SplitToObjectWithProbabilities<TObject, TProbability>(this string payload, char entriesSeparator, char valuesSeparator)
    {
        var result = new List<ObjectWithProbability<TObject>>();

        foreach (string entry in payload.Split(entriesSeparator))
        {
            if (string.IsNullOrEmpty(entry))
            {
                continue;
            }

            // Each non-empty entry must contain valuesSeparator, since values[1] is read;
            // whitespace around either value is trimmed in ParseValue.
            string[] values = entry.Split(valuesSeparator);
            TObject targetObject = ParseValue<TObject>(values[0]);
            // The weight is read as TProbability and then converted to float. For example,
            // "Gold-3;" with separators ';' and '-' gives the object "Gold" and a probability of
            // 3f.
            float probability = Convert.ToSingle(ParseValue<TProbability>(values[1]), CultureInfo.InvariantCulture);
            result.Add(new ObjectWithProbability<TObject>(targetObject, probability));
        }

        return result;
    }

    private static T ParseValue<T>(string value)
    {
        // Enums are parsed by member name, so " X2" gives FortuneWheelBonus.X2. Other types go
        // through Convert.ChangeType with the invariant culture, so "0.5" reads as 0.5 whatever
        // the device locale.
        if (typeof(T).IsEnum)
        {
            return (T)Enum.Parse(typeof(T), value.Trim());
        }

        return (T)Convert.ChangeType(value.Trim(), typeof(T), CultureInfo.InvariantCulture);
    }
}
