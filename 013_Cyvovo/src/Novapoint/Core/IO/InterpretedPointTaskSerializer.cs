/*
 * Declares the "GeoSuiteInterpretedPoint" task type, stamped with version 1.10, on top of
 * GeoSuiteSerializerBaseConversionFile. Its definition holds two string properties for conversion
 * files, one for input and one for the result. The constructor passes the definition built by the
 * static SetupDefinition to the base class.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Task serialiser to import interpreted point data from an external ground model source 
    /// and store them as feature in specified locations in the Novapoint database.
    /// </summary>
    public class InterpretedPointTaskSerializer : GeoSuiteSerializerBaseConversionFile
    {
        /// <summary>
        /// Identifier of this task type, passed first to TaskTypeDefinition.
        /// </summary>
        public const string TAG = "GeoSuiteInterpretedPoint";

        // Version history:
        //
        // 1.10 (2011-05-13)
        //  - First stable version
        //
        static readonly Version m_CurrentVersion = new Version(1, 10);

        /// <summary>
        /// Each instance gets a freshly built definition that shares the static property
        /// definitions.
        /// </summary>
        public InterpretedPointTaskSerializer()
            : base(SetupDefinition())
        { }

        #region TASKTYPEDEFINITION
        /// <summary>
        /// Static and shared; key "ConversionFileToGetInput", string-typed.
        /// </summary>
        protected static readonly TaskPropertyDefinition ConversionFileToGetInputPropDef =
            new TaskPropertyDefinition(
                    "ConversionFileToGetInput",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOGETINPUT_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOGETINPUT_PROPERTY_DESCRIPTION,
                    TaskPropertyType.String);

        protected static readonly TaskPropertyDefinition ConversionFileToMakeResultPropDef =
            new TaskPropertyDefinition(
                    "ConversionFileToMakeResult",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOMAKERESULT_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.CONVERSIONFILETOMAKERESULT_PROPERTY_DESCRIPTION,
                    TaskPropertyType.String);

        /// <summary>
        /// Unlike the batch variant, passes the properties directly in the constructor array
        /// instead of adding them afterwards.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            return new TaskTypeDefinition(TAG,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.InterpretedPointTaskSerializer_NAME,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.InterpretedPointTaskSerializer_DESCRIPTION,
                            ConfigurationResources.Modelling_UnderSuface_16,
                            new TaskPropertyDefinition[] {
                                ConversionFileToGetInputPropDef,
                                ConversionFileToMakeResultPropDef}
                        , null, false, m_CurrentVersion);
        }
        #endregion
    }
}
