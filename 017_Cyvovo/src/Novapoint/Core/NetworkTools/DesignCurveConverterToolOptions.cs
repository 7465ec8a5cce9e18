/*
 * Holds the settings of the design curve converter: the curve selection, conversion method and
 * distance, the 2D and 3D curve counts, two chord heights and three flags, plus a nested
 * ConversionOptions object. The selection, method, distance and count setters call NotifyChange
 * only when the value differs. The chord height and flag setters assign without notifying.
 * UpdateToSubOptions and UpdateFromSubOptions copy the five shared values in either direction
 * between this object and the nested ConversionOptions, which the settings editor edits directly
 * through the ConversionOptions property.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Design curve converter options
    /// </summary>
    public class DesignCurveConverterToolOptions : ToolOptions
    {
        private QuadriSelection                             m_DesignCurveSelection;
        private DesignCurveConversionMethods                m_ConversionMethod;
        private double                                      m_ConversionDistance;
        private bool                                        m_IncludeElevation;
        /// <summary>
        /// Both counts start at 0 and are shown by the ribbon control in parentheses.
        /// </summary>
        private int                                         m_NoOf2DCurves = 0;
        private int                                         m_NoOf3DCurves = 0;
        /// <summary>
        /// The chord heights have no initializer, so they are 0 until Reset sets 0.1 and 0.01 or a
        /// caller assigns them.
        /// </summary>
        private double                                      m_HorizontalChordHeight;
        private double                                      m_VerticalChordHeight;
        private bool                                        m_AlwaysIncludeCurvePointsHorizontalHeight;
        private bool                                        m_AlwaysIncludeCurvePointsVerticalHeight;

        /// <summary>
        /// The ConversionOptions property returns this same instance, so callers edit it in place.
        /// Assign copies values into it instead of replacing it.
        /// </summary>
        protected ConversionOptions m_ConversionOptions = new ConversionOptions();

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignCurveConverterToolOptions() : base()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other"></param>
        public DesignCurveConverterToolOptions(DesignCurveConverterToolOptions other)
            : base()
        {
            // Field initializers run before this body, so m_ConversionOptions already exists when
            // Assign copies into it.
            Assign(other);
        }

        /// <summary>
        /// Assigns the options from another to this
        /// </summary>
        /// <param name="other"></param>
        public void Assign(DesignCurveConverterToolOptions other)
        {
            // The nested options are copied through their own Assign. The setters that follow
            // notify only when a value differs.
            this.m_ConversionOptions.Assign(other.m_ConversionOptions);
            this.CurrentModel = other.CurrentModel;
            this.DesignCurveSelection = other.DesignCurveSelection;
            this.ConversionMethod = other.ConversionMethod;
            this.ConversionDistance = other.ConversionDistance;
            this.NoOf2DCurves = other.NoOf2DCurves;
            this.NoOf3DCurves = other.NoOf3DCurves;
            this.HorizontalChordHeight = other.HorizontalChordHeight;
            this.VerticalChordHeight = other.VerticalChordHeight;
            this.IncludeElevation = other.IncludeElevation;
            this.AlwaysIncludeCurvePointsHorizontalHeight = other.AlwaysIncludeCurvePointsHorizontalHeight;
            this.AlwaysIncludeCurvePointsVerticalHeight = other.AlwaysIncludeCurvePointsVerticalHeight;

            // This final call raises a notification even when only values with silent setters
            // changed. For example, other differs only in HorizontalChordHeight, whose setter
            // never notifies.
            NotifyChange();
        }

        /// <summary>
        /// Resets the options to the default values
        /// </summary>
        public override void Reset()
        {
            // EndUpdate sits in a finally block, so it runs even if one of the assignments throws.
            BeginUpdate();
            try
            {
                m_ConversionOptions.Reset();
                // Defaults: no selection, Undefined method, distance 0, elevation included, both
                // counts 0, horizontal chord height 0.1, vertical 0.01, and both curve point flags
                // true.
                DesignCurveSelection = null;
                ConversionMethod = DesignCurveConversionMethods.Undefined;
                ConversionDistance = 0;
                IncludeElevation = true;
                NoOf2DCurves = 0;
                NoOf3DCurves = 0;
                HorizontalChordHeight = 0.1;
                VerticalChordHeight = 0.01;
                AlwaysIncludeCurvePointsHorizontalHeight = true;
                AlwaysIncludeCurvePointsVerticalHeight = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Updates the sub-options
        /// </summary>
        public void UpdateToSubOptions()
        {
            // Only the five values present in both objects are pushed down. The selection, method,
            // distance and counts stay on this object only.
            m_ConversionOptions.HorizontalChordHeight = HorizontalChordHeight;
            m_ConversionOptions.VerticalChordHeight = VerticalChordHeight;
            m_ConversionOptions.IncludeElevation = IncludeElevation;
            m_ConversionOptions.AlwaysIncludeCurvePointsHorizontalHeight = AlwaysIncludeCurvePointsHorizontalHeight;
            m_ConversionOptions.AlwaysIncludeCurvePointsVerticalHeight = AlwaysIncludeCurvePointsVerticalHeight;
        }

        /// <summary>
        /// Updates options from the sub-options
        /// </summary>
        public void UpdateFromSubOptions()
        {
            // These setters do not call NotifyChange, so pulling the values back up raises no
            // notification by itself.
            VerticalChordHeight = m_ConversionOptions.VerticalChordHeight;
            HorizontalChordHeight = m_ConversionOptions.HorizontalChordHeight;
            IncludeElevation = m_ConversionOptions.IncludeElevation;
            AlwaysIncludeCurvePointsVerticalHeight = m_ConversionOptions.AlwaysIncludeCurvePointsVerticalHeight;
            AlwaysIncludeCurvePointsHorizontalHeight = m_ConversionOptions.AlwaysIncludeCurvePointsHorizontalHeight;
        }

        /// <summary>
        /// A QuadriModel that's passed around internally in the tool
        /// </summary>
        public QuadriModel CurrentModel { get; set; }

        /// <summary>
        /// The conversion options
        /// </summary>
        public ConversionOptions ConversionOptions { get { return m_ConversionOptions; } }

        /// <summary>
        /// The selection of DesignCurves
        /// </summary>
        public QuadriSelection DesignCurveSelection { 
            get { return m_DesignCurveSelection; } 
            set
            {
                // Assigning a value that is equal under != skips both the store and the
                // notification.
                if (m_DesignCurveSelection != value)
                {
                    m_DesignCurveSelection = value;
                    NotifyChange();
                }
            }
        }

        public DesignCurveConversionMethods ConversionMethod { get { return m_ConversionMethod; } 
            set
            {
                if (m_ConversionMethod != value)
                {
                    m_ConversionMethod = value;
                    NotifyChange();
                }
            }
        }

        public double ConversionDistance { get { return m_ConversionDistance; }
            set
            {
                // The comparison is exact. Assigning 2.5 over 2.5 notifies nothing, while
                // 2.5000001 stores the value and notifies.
                if (m_ConversionDistance != value)
                {
                    m_ConversionDistance = value;
                    NotifyChange();
                }
            }
         }
        /// <summary>
        /// No change notification and no equality check; the value is stored as given.
        /// </summary>
        public bool IncludeElevation
        {
            get { return m_IncludeElevation; }
            set
            {
                m_IncludeElevation = value;
            }
        }

        /// <summary>
        /// Setting NoOf2DCurves from 0 to 3 stores the value and calls NotifyChange once, and
        /// setting 3 again does nothing.
        /// </summary>
        public int NoOf2DCurves { get { return m_NoOf2DCurves; } set { if (m_NoOf2DCurves != value) { m_NoOf2DCurves = value; NotifyChange(); } } }
        public int NoOf3DCurves { get { return m_NoOf3DCurves; } set { if (m_NoOf3DCurves != value) { m_NoOf3DCurves = value; NotifyChange(); } } }
        /// <summary>
        /// No range check and no notification. A negative or zero height is stored unchanged.
        /// </summary>
        public double VerticalChordHeight
        {
            get { return m_VerticalChordHeight; }
            set { m_VerticalChordHeight = value; }
        }

        public double HorizontalChordHeight
        {
            get { return m_HorizontalChordHeight; }
            set { m_HorizontalChordHeight = value; }
        }

        /// <summary>
        /// Like the other flags, this stores without notifying; Reset sets it to true.
        /// </summary>
        public bool AlwaysIncludeCurvePointsVerticalHeight
        {
            get { return m_AlwaysIncludeCurvePointsVerticalHeight; }
            set { m_AlwaysIncludeCurvePointsVerticalHeight = value; }
        }

        public bool AlwaysIncludeCurvePointsHorizontalHeight
        {
            get { return m_AlwaysIncludeCurvePointsHorizontalHeight; }
            set { m_AlwaysIncludeCurvePointsHorizontalHeight = value; }
        }
    }


}
