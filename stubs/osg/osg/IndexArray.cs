// Stand-in for the OpenSceneGraph renderer library: IndexArray (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// The vertex indices of a geometry, reached through pointers.
    /// </summary>
    public struct IndexArray
    {
    }
}
