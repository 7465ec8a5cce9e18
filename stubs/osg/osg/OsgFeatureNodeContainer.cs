// Stand-in for the OpenSceneGraph renderer library: OsgFeatureNodeContainer (osg), written from what our callers use.

namespace osg
{
    /// <summary>
    /// A scene node holding the nodes drawn for features, reached through pointers.
    /// </summary>
    public struct OsgFeatureNodeContainer
    {
    }
}
