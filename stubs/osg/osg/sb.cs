// Stand-in for the OpenSceneGraph renderer library: sb (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A native scene object our decompiled code names only as sb, reached through pointers.
    /// </summary>
    public struct sb
    {
    }
}
