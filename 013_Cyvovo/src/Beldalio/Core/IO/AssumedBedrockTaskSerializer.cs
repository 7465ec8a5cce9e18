/*
 * Defines the assumed bedrock task type and gives typed access to its stored parameters. The
 * constructor builds a task type definition with a fixed tag, version 1.0 and three property
 * definitions: an input feature query, a vertical offset as a double and a termination code as an
 * integer. It passes that definition to the base serializer. Each property below reads and writes
 * its value through base helpers, keyed by one of these static definitions.
 */
using System;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// This class is serializing the parameters for an assumed bedrock task(requires 
    /// the same set of parameters as a terrain model task)
    /// </summary>
    public class AssumedBedrockTaskSerializer : GeoSuiteSerializerBase
    {
        /// <summary>
        /// Tag that identifies this task type, passed as the first argument of the task type
        /// definition.
        /// </summary>
        public const string TAG = "GeoSuiteAssumedBedrock";
        #region Generic GeoSuite task serializer members

        /// <summary>
        /// Version 1.0 of the task type, passed as the last argument of the definition.
        /// </summary>
        private static readonly System.Version m_CurrentVersion = new System.Version(1, 0);

        #region Properties
        /// <summary>
        /// Protected, unlike the other two definitions, so derived serializers can reach the input
        /// query definition too.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_InputFeaturesPropDef = new TaskPropertyDefinition("INPUTFEATURES", Resources.AssumedBedrock_INPUTFEATURES_PROPERTY_CAPTION, Resources.AssumedBedrock_INPUTFEATURES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
        private static readonly TaskPropertyDefinition m_VerticalOffsetPropDef = new TaskPropertyDefinition("VerticalOffset", Resources.AssumedBedrock_VerticalOffset_PROPERTY_CAPTION, Resources.AssumedBedrock_VerticalOffset_PROPERTY_DESCRIPTION, TaskPropertyType.Double, true);
        private static readonly TaskPropertyDefinition m_TerminationCodePropDef = new TaskPropertyDefinition("TerminationCode", Resources.AssumedBedrock_TerminationCode_PROPERTY_CAPTION, Resources.AssumedBedrock_TerminationCode_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true);

        #endregion

        public AssumedBedrockTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before any instance state
        /// exists; it only uses the static definitions, which are initialized before any instance
        /// is built.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            return new TaskTypeDefinition(
                    TAG,
                    Resources.GeoSuiteAssumedBedrockTaskSerializer_NAME, 
                    Resources.GeoSuiteAssumedBedrockTaskSerializer_DESCRIPTION,
                    ConfigurationResources.TaskType_AssumedBedrock_16, 
                    new[] { m_InputFeaturesPropDef, m_VerticalOffsetPropDef, m_TerminationCodePropDef },
                    null,
                    false,
                    m_CurrentVersion);
        }
        #endregion

        #region Properties
        public QuadriSelection InputFeaturesSelection
        {
            get { return GetSelection(m_InputFeaturesPropDef); }
            set { SetSelection(m_InputFeaturesPropDef, value); }
        }

        public double VerticalOffset
        {
            // An unset offset reads as 0, so callers cannot tell a missing value from an explicit
            // 0.
            get { return GetDoubleProperty(m_VerticalOffsetPropDef) ?? 0; }
            set { SetDoubleProperty(m_VerticalOffsetPropDef, value); }
        }

        public int TerminationCode
        {
            // An unset termination code also reads as 0.
            get { return GetIntegerProperty(m_TerminationCodePropDef) ?? 0; }
            set { SetIntegerProperty(m_TerminationCodePropDef, value); }
        }
        #endregion
    }
}
