using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// The boundary of the DWG options: the extent of the features a boundary query chooses.
    /// </summary>
    public partial class PresentAsDwgOptions
    {
        /// <summary>
        /// The extent the written objects must touch, or null when the whole drawing is written.
        /// </summary>
        public BoundingBox3D BoundaryExtent { get; private set; }

        /// <summary>
        /// Takes the extent of the features the boundary tool's query chooses; no query (or no feature) sets no boundary.
        /// </summary>
        public void SetBoundary(FeatureQueryToolOptions boundaryOption)
        {
            QuadriFeatureSet features = boundaryOption != null && boundaryOption.SelectionQuery != null ? boundaryOption.CurrentFeatures : null;
            BoundaryExtent = features != null && features.Count > 0 ? features.BoundingBox : null;
        }

        private void ReleaseUnmanagedResources()
        {
        }
    }
}
