using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class IEnumerableExtensions
{
    /// <summary>
    /// Picks one element with probability proportional to its weight. The sequence is enumerated
    /// twice, so both passes must yield the same items and weights.
    /// </summary>
    public static T RandomElementByWeight<T>(this IEnumerable<T> sequence, Func<T, float> weightSelector)
    {
        float totalWeight = sequence.Sum(weightSelector);
        // The weight we are after...
        float itemWeightIndex = UnityEngine.Random.value*totalWeight;
        float currentWeightIndex = 0f;
 
        foreach (var item in from weightedItem in sequence select new {Value = weightedItem, Weight = weightSelector(weightedItem)})
        {
            currentWeightIndex += item.Weight;
 
            // If we've hit or passed the weight we are after for this item then it's the one we want....
            if(currentWeightIndex >= itemWeightIndex)
                return item.Value;
        }
 
        // Reached when the sequence is empty.
        return default(T);
    }
}
