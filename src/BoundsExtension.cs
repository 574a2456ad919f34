/*
 * Tests whether one box fully encloses another by checking both corners.
 */
using UnityEngine;

public static class BoundsExtension
{
    public static bool ContainBounds(this Bounds bounds, Bounds target)
    {
        return bounds.Contains(target.min) && bounds.Contains(target.max);
    }
}
