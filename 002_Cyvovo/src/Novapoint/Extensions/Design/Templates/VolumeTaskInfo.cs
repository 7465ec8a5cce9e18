/*
 * Carries the settings that VolumeTaskApplier copies into a volume calculation serializer. Start
 * and End give the chainage range. SegmentType decides whether Step, Segments or neither is used,
 * and GridSize is truncated to an integer when applied. DirectoryName is set by the applier, and
 * TaskType by VolumeTaskSectionHandler.
 */
using System.Collections.Generic;

using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class VolumeTaskInfo
    {
        #region Public properties

        public QuadriTaskDefinition InputTaskDefinition { get; set; }
        public QuadriSelection CalculationBasis { get; set; }
        public QuadriFeatureItem Alignment { get; set; }
        public int AlignmentTaskId { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public double GridSize { get; set; }
        public double Step { get; set; }
        
        public string VolumeDefinition { get; set; }
        public string VolumeDefGroupName { get; set; }
        public string DirectoryName { get; set; }
        public string TaskType { get; set;} 
        
        public SegmentationType SegmentType { get; set; }
        public SurfaceGeometryType CalculationMethod { get; set; }

        public List<SegmentInfo> Segments { get; set; }
        #endregion
    }
}
