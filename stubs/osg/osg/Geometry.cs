// Stand-in for the OpenSceneGraph renderer library: Geometry (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A drawable geometry of the scene graph, reached through pointers.
    /// </summary>
    public struct Geometry
    {
    }
}
