// Stand-in for the OpenSceneGraph renderer library: Texture2D (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A two-dimensional texture, reached through pointers.
    /// </summary>
    public struct Texture2D
    {
    }
}
