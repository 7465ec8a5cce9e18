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

        /// <summary>
        /// Restores the options a new instance has.
        /// </summary>
        public void Reset()
        {
            m_drawIn3D = true;
            m_useGlobalColor = false;
            m_globalColor = System.Drawing.Color.Empty;
            m_useByLayerColor = false;
            m_prefixOption = PrefixOptionEnum.NO_PREFIX;
            m_useGeometryTypeAsSuffix = true;
            m_nameSchema = null;
            m_fieldCode.Clear();
            m_multifeildcodeseparator = string.Empty;
            m_customLayerTable.Clear();
            m_sampling = new SamplingParameter();
            m_unit = IO.LinearUnits.UNKNOWN;
            m_doesNotExportUnClassifiedObject = false;
            BoundaryExtent = null;
        }

        private void ReleaseUnmanagedResources()
        {
        }
    }
}
