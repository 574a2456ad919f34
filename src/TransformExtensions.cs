/*
 * Builds a slash-separated hierarchy path for a Transform, and reorders a Transform's children by
 * a comparison by detaching them all and reattaching them in sorted order.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions
{
    public static string GetPath(this Transform current)
    {
        // Recursion reaches the root first, so a child "Arm" under root "Body" gives "/Body/Arm".
        if (current.parent == null)
            return "/" + current.name;
        return current.parent.GetPath() + "/" + current.name;
    }

    public static void SortChildren(
        this Transform lTransform,
        System.Comparison<Transform>  lComparison
    )
    {
        InternalSort(lTransform, lComparison);
    }

    public static void SortChildrenByName( this Transform lTransform )
    {
        InternalSort(
            lTransform,
            delegate(Transform t1, Transform t2)
            {
                return t1.name.CompareTo (t2.name);
            }
        );
    }

    private static void InternalSort(
        this Transform lTransform,
        System.Comparison<Transform>  lComparison
    )
    {
        List<Transform> lTransformList =
            new List<Transform> ();
        
        // Going from the last index down means each removal leaves the lower indices still valid.
        for (int i=lTransform.childCount-1; i>=0; i--)
        {
            Transform child = lTransform.GetChild (i);
            lTransformList.Add (child);
            child.parent = null;
        }
        
        lTransformList.Sort (lComparison);
        
        foreach (Transform child in lTransformList)
        {
            // Each reattached child goes to the end of the sibling list, so the list order becomes
            // the sibling order.
            child.parent = lTransform;
        }
    }
}
