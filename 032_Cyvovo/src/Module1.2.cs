/// <summary>
/// The rest of Module1 (032): the reference counts of the renderer's scene objects, which the renderer keeps.
/// </summary>
internal partial class Module1
{
    /// <summary>Takes one more reference to a scene object.</summary>
    internal static unsafe void IncrementReference(osg.Referenced* referenced)
    {
        OsgReferenced.Ref(referenced);
    }

    /// <summary>Drops one reference to a scene object; the last one releases it.</summary>
    internal static unsafe void DecrementReference(osg.Referenced* referenced)
    {
        OsgReferenced.Unref(referenced);
    }

    /// <summary>Takes one more reference to a scene object.</summary>
    internal static unsafe void ReferencedRef(osg.Referenced* referenced)
    {
        OsgReferenced.Ref(referenced);
    }

    /// <summary>Drops one reference to a scene object; the last one releases it.</summary>
    internal static unsafe void ReferencedUnref(osg.Referenced* referenced)
    {
        OsgReferenced.Unref(referenced);
    }
}
