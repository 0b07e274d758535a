/*
 * Picks random elements from arrays and lists, using Unity's global generator or a caller-supplied
 * System.Random for repeatable sequences, and also makes weighted picks over ObjectWithProbability
 * entries. Empty collections throw on indexing, because both generators return the lower bound 0
 * for an empty range.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class RandomExtensions
{
    public static T RandomElement<T>(this T[] list)
    {
        // The integer Range excludes its upper bound, so the index is 0 to Length - 1.
        int randomIndex = UnityEngine.Random.Range(0, list.Length);
        return list[randomIndex];
    }

    public static T RandomElement<T>(this T[] list, System.Random random)
    {
        int randomIndex = random.Next(0, list.Length);
        return list[randomIndex];
    }

    public static T RandomElement<T>(this List<T> list)
    {
        int randomIndex = UnityEngine.Random.Range(0, list.Count);
        return list[randomIndex];
    }

    public static T RandomElement<T>(this List<T> list, System.Random random)
    {
        int randomIndex = random.Next(0, list.Count);
        return list[randomIndex];
    }

    public static T RandomElementExcluding<T>(this List<T> list, T elementToExclude)
    {
        T element;
        // Redraws until the element differs from the excluded one. If every element equals it, the
        // Exists check fails and the first draw is returned. Each loop rescans the whole list.
        do
        {
            element = list.RandomElement();
        }
        while (list.Exists(x => !x.Equals(elementToExclude)) && element.Equals(elementToExclude));
        return element;
    }

    public static T RandomWithProbability<T>(this List<ObjectWithProbability<T>> probabilities)
    {
        float totalProbabilities = 0;

        foreach (ObjectWithProbability<T> probability in probabilities)
        {
            totalProbabilities += probability.probability;
        }

        // Weights need not sum to 1: with weights 1 and 3 the total is 4. A draw of 2.5 fails 2.5
        // <= 1, then passes 2.5 <= 4, so the second object is returned.
        float randomNumber = UnityEngine.Random.Range(0f, totalProbabilities);

        float currentProbabilitySum = 0;

        for (int i = 0; i < probabilities.Count; i++)
        {
            if (randomNumber <= currentProbabilitySum + probabilities[i].probability)
            {
                return probabilities[i].targetObject;
            }
            currentProbabilitySum += probabilities[i].probability;
        }

        // This is reached with an empty list: the total is 0 and the loop never runs, so
        // default(T) is returned.
        Debug.LogError("RandomIndex exception");
        return default(T);
    }
}

public class ObjectWithProbability<T>
{
    public T targetObject;
    public float probability;

    public ObjectWithProbability(T targetObject, float probability)
    {
        this.targetObject = targetObject;
        this.probability = probability;
    }
}
