// Stand-in for the OpenSceneGraph renderer library: VertexArray (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// The vertices of a geometry, reached through pointers.
    /// </summary>
    public struct VertexArray
    {
    }
}
