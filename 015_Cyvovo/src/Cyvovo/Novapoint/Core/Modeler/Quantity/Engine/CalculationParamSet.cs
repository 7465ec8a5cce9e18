/*
 * Holds, as public fields, the inputs one quantity calculation works from: per-segment boundary
 * data, features, pipe volumes, task properties, an alignment and a few scalar settings.
 */
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    public class CalculationParamSet
    {
        #region Constructors

        /// <summary>
        /// Lists, the dictionary and the alignment start as null and the strings as empty, so each
        /// collection must be assigned before it is enumerated.
        /// </summary>
        public CalculationParamSet()
        {
            Segments = null;
            Features = null;
            PipeVolumes = null;
            TaskProperties = null;
            Alignment = null;
            StringParam = "";
            TrenchName = "";
            StationStartOfAlign = 0.0;
            AlignmentLength = 0.0;
            TotalPreviousSegments = 0;
            FullLength = false;
        }

        #endregion

        #region "Class properties"

        public List<BoundaryDataPerSegment> Segments;
        public List<QuadriFeatureItem> Features;
        public List<double> PipeVolumes;
        public Dictionary<string, string> TaskProperties;
        public QuadriAlignment Alignment;

        public string StringParam;
        public string TrenchName;

        public double StationStartOfAlign;
        public double AlignmentLength;
        public int TotalPreviousSegments;
        public bool FullLength;
        #endregion "Class properties"
    }
}
