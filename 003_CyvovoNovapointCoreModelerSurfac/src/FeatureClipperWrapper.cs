namespace Cyvovo.Novapoint.Core.Modeler.SurfacePatch
{
    using Cyvovo.Core;
    using Cyvovo.Core.Math;

    /// <summary>
    /// Class FeatureClipperWrapper
    /// </summary>
    public sealed class FeatureClipperWrapper
    {
    }
}
