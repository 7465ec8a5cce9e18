using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The options of the CRS step of an export: the CRS tool's options, with whether the export is to
    /// DBS and whether the coordinate system the export asks for is ready to be set.
    /// </summary>
    public class SetCrsToolOptions : AssignCrsToolOptions
    {
        /// <summary>The system to export to starts unset, as the export's own options do.</summary>
        public SetCrsToolOptions()
        {
            ToCrs = new CrsData();
        }

        /// <summary>The export writes DBS (set by the export tool from its format).</summary>
        public bool IsDBS { get; set; }

        /// <summary>The system to export to was taken over from the export's options.</summary>
        public bool ReadyToChange { get; set; }

        /// <summary>
        /// True when the coordinates of <paramref name="model"/> must be transformed to be in the system to
        /// export to; false when either system is unset.
        /// </summary>
        public bool IsTransformationNeeded(QuadriModel model)
        {
            ICrsData from = model?.Project?.CRS;
            return from != null && ToCrs != null && !from.IsUndefined && !ToCrs.IsUndefined && from.RequiresTransformation(ToCrs);
        }
    }
}
