/*
 * Fisher–Yates shuffles that permute arrays and lists in place, using either a given System.Random
 * or Unity's global random state. Each pass picks k from 0 to n-1, decrements n, then swaps slot n
 * with slot k.
 */
using UnityEngine;
using System.Collections.Generic;
using UObject = UnityEngine.Object;
using System;

public static class Random_Shuffle
{
    public static void Shuffle<T>(this System.Random random, T[] array)
    {
        int n = array.Length;
        while (n > 1)
        {
            // The decrement is postfix: with n=5, k = Next() % 5 is in 0..4, and the swap then
            // uses index 4.
            int k = random.Next() % n--;
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }

    public static void Shuffle<T>(this System.Random random, List<T> array)
    {
        int n = array.Count;
        while (n > 1)
        {
            int k = random.Next() % n--;
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }

    public static void Shuffle<T>(this T[] array)
    {
        int n = array.Length;
        while (n > 1)
        {
            // The int overload of Range excludes its max, so k falls in 0..n-1 of the
            // pre-decrement n.
            int k = UnityEngine.Random.Range(0, n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }

    public static void Shuffle<T>(this List<T> array)
    {
        int n = array.Count;
        while (n > 1)
        {
            int k = UnityEngine.Random.Range(0,n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }

}
