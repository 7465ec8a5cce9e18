using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// One segment for the report: its range along the alignment, its station, and the formatted
    /// text of each value.
    /// </summary>
    public class BuildQuanitySegmentData
    {
        public double From;
        public double To;
        public double Station;
        public String StationFormat;
        public String FromFormat;
        public String ToFormat; 
    }

    /// <summary>
    /// Report settings for one task. References start as null and strings start empty, so callers
    /// must set the feature set and lists before use.
    /// </summary>
    public class QuantityReportInfo
    {
        #region "Constructors"

        public QuantityReportInfo()
        {
            InterestingFeatures = null;
            AlignmentFeature = null;
            SegmentationList = null;
            PipeVolumes = null;
            ExternalSegmentValues = null;
            SegmentationStep = 0.0;
            StartStationOfAlign = 0.0;
            AlignmentLength = 0.0;
            FullLength = false;
            TrenchName = "";
            TaskGUID = "";
            DumpBoundaryDXFFile = "";
            TaskProperties = null;
        }

        #endregion "Constructors"

        #region "Properties"

        public QuadriFeatureSet InterestingFeatures;        
        public QuadriFeatureItem AlignmentFeature;
        public List<BuildQuanitySegmentData> SegmentationList;
        public List<double> PipeVolumes;
        /// <summary>
        /// Values by segment that come from outside the model (a trench's volume and the shares of its cut
        /// in fill and in soil, from the water and sewer program), by name; each list in segment order.
        /// </summary>
        public Dictionary<string, List<double>> ExternalSegmentValues;
        /// <summary>
        /// Step between segment stations. It is 0.0 until set.
        /// </summary>
        public double SegmentationStep;
        public double StartStationOfAlign;
        public double AlignmentLength;
        public bool FullLength;
        public String TrenchName;
        public String TaskGUID;
        public String DumpBoundaryDXFFile;
        public Dictionary<String, String> TaskProperties;
        
        #endregion "Properties"
    }
}
