/*
 * Describes a geometry analysis task as a set of named, typed stored properties and exposes them
 * as typed C# properties. InitializeDefinition builds one TaskPropertyDefinition per setting,
 * keeps each in a field, and returns a TaskTypeDefinition tagged "GeometryAnalysis". Every
 * accessor hands its stored definition to a base-class getter or setter. The fields are null until
 * InitializeDefinition assigns them, so it must run before any property is read or written. The
 * numeric and boolean getters return 0 or false when no value is stored, never null.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GeometryAnalysisTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// TAG is public and becomes the type key of the returned definition. Each private string
        /// constant below is the stored key of one property, kept separate from its localized
        /// caption.
        /// </summary>
        public const string TAG = "GeometryAnalysis";
        
        private const string ANALYSIS_TYPE = "ANALYSIS_TYPE";
        /// <summary>
        /// The key "CALCBASIS" is also used by the cleanup and grid surface serializers in this
        /// namespace, so each of these task types stores its calculation basis under the same name.
        /// </summary>
        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        private const string EPSILON_VALUE = "EPSILON_VALUE";
        
        private const string IS_FIX_ERROR = "IS_FIX_ERROR";
           
        private const string SHAPETYPE_VALUE = "SHAPETYPE_VALUE";
        
        private const string SUPPLEMENT_DISTANCE = "SUPPLEMENT_DISTANCE";
        
        private const string WEEDING_ANGLE = "WEEDING_ANGLE";
        
        private const string WEEDING_DISTANCE = "WEEDING_DISTANCE";
        
        /// <summary>
        /// NAME and DESCRIPTION are read from localized resources each time an instance is created.
        /// </summary>
        private readonly string NAME = Resources.GeometryAnalysisTaskSerializer_NAME;
        
        private readonly string DESCRIPTION = Resources.GeometryAnalysisTaskSerializer_DESCRIPTION;

        private TaskPropertyDefinition m_AnalysisTypePropertyDefinition;

        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        private TaskPropertyDefinition m_EpsilonPropertyDefinition;
        
        private TaskPropertyDefinition m_IsFixErrorPropertyDefinition;
        
        private TaskPropertyDefinition m_ShapeTypePropertyDefinition;

        private TaskPropertyDefinition m_SupplementDistancePropertyDefinition;
        
        private TaskPropertyDefinition m_WeedingAnglePropertyDefinition;

        private TaskPropertyDefinition m_WeedingDistancePropertyDefinition;

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Each definition pairs a stored key with a resource caption, a description and a
            // TaskPropertyType: Integer for the analysis type, Double for the tolerance and
            // distances, String for the shape type, Boolean for the fix flag and NormalInputQuery
            // for the calculation basis.
            m_AnalysisTypePropertyDefinition = new TaskPropertyDefinition(ANALYSIS_TYPE, Resources.ANALYSIS_TYPE_CAPTION, Resources.ANALYSIS_TYPE_DESCRIPTION,
                TaskPropertyType.Integer);

            m_EpsilonPropertyDefinition = new TaskPropertyDefinition(EPSILON_VALUE, Resources.EPSILON_VALUE_CAPTION, Resources.EPSILON_VALUE_DESCRIPTION,
                TaskPropertyType.Double);

            m_ShapeTypePropertyDefinition = new TaskPropertyDefinition(SHAPETYPE_VALUE, Resources.SHAPETYPE_VALUE_CAPTION, Resources.SHAPETYPE_VALUE_DESCRIPTION,
                TaskPropertyType.String);

            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY, Resources.CALCBASIS_PROPERTY_CAPTION, Resources.CALCBASIS_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery);

            m_IsFixErrorPropertyDefinition = new TaskPropertyDefinition(IS_FIX_ERROR, Resources.IS_FIX_ERROR_CAPTION, Resources.IS_FIX_ERROR_DESCRIPTION, TaskPropertyType.Boolean);
            
            m_WeedingDistancePropertyDefinition = new TaskPropertyDefinition(WEEDING_DISTANCE, Resources.WEEDING_DISTANCE_CAPTION,Resources.WEEDING_DISTANCE_DESCRIPTION, TaskPropertyType.Double);

            m_WeedingAnglePropertyDefinition = new TaskPropertyDefinition(WEEDING_ANGLE, Resources.WEEDING_ANGLE_CAPTION,
                Resources.WEEDING_ANGLE_DESCRIPTION, TaskPropertyType.Double);

            m_SupplementDistancePropertyDefinition = new TaskPropertyDefinition(SUPPLEMENT_DISTANCE, Resources.SUPPLEMENT_DISTANCE_CAPTION,
                Resources.SUPPLEMENT_DISTANCE_DESCRIPTION, TaskPropertyType.Double);

            // The returned definition lists the analysis-type and calculation-basis definitions.
            // The other six are held in fields and are used only by the accessors below.
            return new TaskTypeDefinition(
                TAG, NAME, DESCRIPTION,
                new[]
                {
                    m_AnalysisTypePropertyDefinition,
                    m_CalculationBasisPropertyDefinition
                });
        }


        #region public properties

        public int AnalysisType
        {
            get
            {
                // GetIntegerProperty yields a nullable int. A value that was never stored comes
                // back as null and is read as 0, so an unset analysis type looks the same as an
                // explicit 0.
                var val = GetIntegerProperty(m_AnalysisTypePropertyDefinition);
                if (val!=null)
                    return val.Value;
            
                return 0;
            }
            set { SetIntegerProperty(m_AnalysisTypePropertyDefinition, value); }
        }

        /// <summary>
        /// Obsolete accessor for the same calculation-basis definition that CalcBasisSelection
        /// uses. It reads and writes the value as a QuadriFeatureQuery through the
        /// selection-property helpers.
        /// </summary>
        [Obsolete("Use CalcBasisSelection instead")]
        public QuadriFeatureQuery CalcBasis
        {
            get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
            set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
        }

        public QuadriSelection CalcBasisSelection
        {
            get { return GetSelection(m_CalculationBasisPropertyDefinition); }
            set { SetSelection(m_CalculationBasisPropertyDefinition, value); }
        }

        public double Epsilon
        {
            get
            {
                var val = GetDoubleProperty(m_EpsilonPropertyDefinition);
                // For example, an unset epsilon reads as 0.0, exactly like an explicitly stored
                // zero.
                if (!val.HasValue) return 0;
                return val.Value;
            }
            set { SetDoubleProperty(m_EpsilonPropertyDefinition, value); }
        }

        public bool IsFixError
        {
            get
            {
                var val = GetBooleanProperty(m_IsFixErrorPropertyDefinition);
                // A null or a stored false both read as false, so only a stored true turns error
                // fixing on.
                return (val != null && val.Value);
            }
            set { SetBooleanProperty(m_IsFixErrorPropertyDefinition, value); }
        }

        public string ShapeType
        {
            // Unlike the numeric getters, this getter applies no substitute for a missing value.
            get { return GetStringProperty(m_ShapeTypePropertyDefinition); }
            set { SetStringProperty(m_ShapeTypePropertyDefinition, value); }
        }

        public double SupplementDistance
        {
            get
            {
                var val = GetDoubleProperty(m_SupplementDistancePropertyDefinition);
                if (!val.HasValue) return 0;
                return val.Value;
            }
            set { SetDoubleProperty(m_SupplementDistancePropertyDefinition, value); }
        }

        public double WeedingAngle
        {
            get
            {
                var val = GetDoubleProperty(m_WeedingAnglePropertyDefinition);
                if (!val.HasValue) return 0;
                return val.Value;
            }
            set { SetDoubleProperty(m_WeedingAnglePropertyDefinition, value); }
        }

        public double WeedingDistance
        {
            get
            {
                var val = GetDoubleProperty(m_WeedingDistancePropertyDefinition);
                if (!val.HasValue) return 0;
                return val.Value;
            }
            set { SetDoubleProperty(m_WeedingDistancePropertyDefinition, value); }
        }

        #endregion
    }
}
