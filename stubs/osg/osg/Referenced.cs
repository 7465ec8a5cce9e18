// Stand-in for the OpenSceneGraph renderer library: Referenced (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A reference-counted scene object, reached through pointers.
    /// </summary>
    public struct Referenced
    {
    }
}
