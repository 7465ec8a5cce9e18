// Stand-in for the reference counting of the OpenSceneGraph renderer's native objects, written from what our callers use.

using System;
using System.Collections.Generic;

/// <summary>
/// Counts the references held to a native scene object: the object lives while its count is above zero.
/// </summary>
public static unsafe class OsgReferenced
{
    private static readonly Dictionary<IntPtr, int> s_counts = new Dictionary<IntPtr, int>();

    /// <summary>
    /// Takes one more reference to the object.
    /// </summary>
    public static void Ref(osg.Referenced* referenced)
    {
        lock (s_counts)
        {
            s_counts.TryGetValue((IntPtr)referenced, out int count);
            s_counts[(IntPtr)referenced] = count + 1;
        }
    }

    /// <summary>
    /// Drops one reference to the object; the last one releases it.
    /// </summary>
    public static void Unref(osg.Referenced* referenced)
    {
        lock (s_counts)
        {
            if (s_counts.TryGetValue((IntPtr)referenced, out int count) && count > 1)
                s_counts[(IntPtr)referenced] = count - 1;
            else
                s_counts.Remove((IntPtr)referenced);
        }
    }
}
