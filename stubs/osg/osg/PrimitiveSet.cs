// Stand-in for the OpenSceneGraph renderer library: PrimitiveSet (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A set of primitives of a geometry, reached through pointers.
    /// </summary>
    public struct PrimitiveSet
    {
        /// <summary>
        /// The kind of primitive: points, lines, triangles, ...
        /// </summary>
        public enum Mode
        {
        }
    }
}
