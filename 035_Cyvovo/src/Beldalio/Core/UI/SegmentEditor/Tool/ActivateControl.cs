/*
 * Which control to activate, if any; NoChange is the zero default.
 */
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool
{
    public enum ActivateControl
    {
        NoChange = 0,
        FeatureControl = 1,
        LinkSequenceControl = 2,
    }
}
