// Stand-in for the OpenSceneGraph renderer library: Node (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A node of the scene graph, reached through pointers.
    /// </summary>
    public struct Node
    {
    }
}
