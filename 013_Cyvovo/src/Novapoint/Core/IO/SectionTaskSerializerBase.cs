/*
 * Adds the baseline and range properties shared by the section presentation tasks. A baseline is
 * stored either as a selected feature query or as a sketched 2D line string, with a boolean
 * recorded under "Baseline Is Sketched". The sketched line is written with the coordinate
 * reference system passed earlier to InitCrs. Start, End, Forward and Backward are length
 * properties whose getters substitute defaults when unset, and some setters ignore or rewrite
 * certain values.
 */
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.IO
{
    public abstract class SectionTaskSerializerBase : PresentationTaskSerializerBase
    {
        /// <summary>
        /// Set only by InitCrs and read only by the sketched baseline setter. It is per instance
        /// and is not persisted as a task property.
        /// </summary>
        private ICrsData m_Crs;


        /// <summary>
        /// Gets and sets the Base Line Query.
        /// </summary>
        public QuadriGeoBaseQuery BaselineForSelectedFeature
        {
            get { return (GetSelectionProperty(m_BaselinePropDef)); }
            set
            {
                // Only a QuadriFeatureQuery is stored. Null or any other query type is ignored and
                // leaves the existing baseline in place.
                if (value is QuadriFeatureQuery)
                {
                    SetSelectionProperty(m_BaselinePropDef, value as QuadriFeatureQuery);
                }
                
            }
        }


        /// <summary>
        /// Sets and gets a sketched line
        /// </summary>
        public LineString2D BaselineForSketchedFeature
        {
            get { return (GetLineStringProperty(m_BaselineSketchedPropDef)); }
            set
            {
                // A null line is ignored, so this setter cannot clear a stored sketch.
                if (value != null)
                {
                    // InitCrs must be called before this point; until then the field holds null,
                    // and that null is what gets passed.
                    SetLineStringProperty(m_BaselineSketchedPropDef, value, m_Crs);
                }
            }
        }

        /// <summary>
        /// Gets and sets if sketch is baseline
        /// </summary>
        public bool SketchedBaseLine
        {
            get
            {
                var isSketched = GetBooleanProperty(m_SketchedBaseLine);
                // An unset flag reads as false.
                return isSketched != null && isSketched.Value;
            }
            set { SetBooleanProperty(m_SketchedBaseLine, value); }
        }

        /// <summary>
        /// Function to Init what Crstype sketched basline should have
        /// </summary>
        /// <param name="crs"></param>
        public void InitCrs(ICrsData crs)
        {
            m_Crs = crs;
        }

        /// <summary>
        /// Gets and sets whether start and end are entered in meters from the start of the baseline.
        /// </summary>
        public bool StartEndInMeter
        {
            get
            {
                bool? inMeter = GetBooleanProperty(m_StartEndInMeter);
                // An unset flag reads as true, so a task without it is treated as having start and
                // end entered in meters.
                return (inMeter == null || inMeter.Value);
            }
            set
            {
                SetBooleanProperty(m_StartEndInMeter, value);
            }
        }

        /// <summary>
        /// Gets and sets the <c>Baseline.Start</c> property of the task.
        /// </summary>
        public double Start
        {
            get
            {
                double? start = GetDoubleProperty(m_BaselineStartPropDef);
                // An unset start reads as -1.
                return (start.HasValue ? start.Value : -1);
            }
            set
            {
                // Writing -1 stores 0 instead, so after setting Start to -1 the getter returns 0
                // rather than the unset marker.
                if (value == -1)
                {
                    value = 0;
                }
                SetDoubleProperty(m_BaselineStartPropDef, value);
            }
        }

        /// <summary>
        /// Gets and sets the <c>Baseline.End</c> property of the task.
        /// </summary>
        public double End
        {
            get
            {
                double? end = GetDoubleProperty(m_BaselineEndPropDef);
                // End has no such mapping: an unset End reads as -1, and writing -1 stores -1.
                return (end.HasValue ? end.Value : -1);
            }
            set
            {
                SetDoubleProperty(m_BaselineEndPropDef, value);
            }
        }

        /// <summary>
        /// Gets and sets the <c>Forward</c> property of the task.
        /// </summary>
        public double Forward
        {
            get
            {
                double? forward = GetDoubleProperty(m_ForwardPropDef);
                // Forward and Backward both default to 25 when unset.
                return (forward.HasValue ? forward.Value : 25);
            }
            set
            {
                SetDoubleProperty(m_ForwardPropDef, value);
            }
        }

        /// <summary>
        /// Gets and sets the <c>Backward</c> property of the task.
        /// </summary>
        public double Backward
        {
            get
            {
                double? backward = GetDoubleProperty(m_BackwardPropDef);
                return ( backward.HasValue ? backward.Value : 25);
            }
            set
            {
                SetDoubleProperty(m_BackwardPropDef, value);
            }
        }

        #region TaskPropertyDefinitions

        /// <summary>
        /// These definitions are instance fields, not static, so subclasses list them from instance
        /// methods such as InitializeDefinition.
        /// </summary>
        protected readonly TaskPropertyDefinition m_BaselinePropDef = new TaskPropertyDefinition("Selected Baseline", Properties.Resources.Baseline_PropertyCaption,
            Properties.Resources.Baseline_PropertyDescription, TaskPropertyType.NormalInputQuery);

        protected readonly TaskPropertyDefinition m_BaselineSketchedPropDef = new TaskPropertyDefinition("Sketched Baseline", Properties.Resources.SketchedBaseline_PropertyCaption,
            Properties.Resources.SketchedBaseline_PropertyDescription, TaskPropertyType.LineString2D);


        protected readonly TaskPropertyDefinition m_SketchedBaseLine = new TaskPropertyDefinition("Baseline Is Sketched", Properties.Resources.IsBaseLineSketched_PropertyCaption,
            Properties.Resources.IsBaseLineSketched_PropertyDescription, TaskPropertyType.Boolean);

        /// <summary>
        /// Start, End, Forward and Backward are all length-measurement definitions that are read
        /// and written as doubles.
        /// </summary>
        protected readonly TaskPropertyDefinition m_BaselineStartPropDef = new TaskPropertyDefinition("Baseline.Start", Properties.Resources.BaselineStart_PropertyCaption,
            Properties.Resources.BaselineStart_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

        protected readonly TaskPropertyDefinition m_BaselineEndPropDef = new TaskPropertyDefinition("Baseline.End", Properties.Resources.BaselineEnd_PropertyCaption,
            Properties.Resources.BaselineEnd_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

        protected readonly TaskPropertyDefinition m_ForwardPropDef = new TaskPropertyDefinition("Forward", Properties.Resources.ForwardDepth_PropertyCaption,
            Properties.Resources.ForwardDepth_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

        protected readonly TaskPropertyDefinition m_BackwardPropDef = new TaskPropertyDefinition("Backward", Properties.Resources.BackwardDepth_PropertyCaption,
            Properties.Resources.BackwardDepth_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

        protected readonly TaskPropertyDefinition m_StartEndInMeter = new TaskPropertyDefinition("Start and End is entered in meter from start of baseline", Properties.Resources.StartEndInMeter_PropertyCaption,
            Properties.Resources.StartEndInMeter_PropertyDescription, TaskPropertyType.Boolean, true);
        #endregion
    }
}
