/*
 * Declares the "GeoSuiteMaterialParameterData" task type, stamped with version 1.10, on top of
 * GeoSuiteSerializerBaseConversionFile. SetupDefinition registers two feature selections, lab data
 * and ground solid, plus three strings: parameter name, unit and calculation model. The typed
 * accessors read and write each one through the same static definition object. The constructor
 * passes the freshly built definition to the base class.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class MaterialParameterTaskSerializer : GeoSuiteSerializerBaseConversionFile
	{
		/// <summary>
		/// Identifier of this task type, passed first to TaskTypeDefinition.
		/// </summary>
		public const string TAG = "GeoSuiteMaterialParameterData";
		
		// Version history:
		//
		// 1.10 (2011-05-13)
		//  - First stable version
		//
		static readonly Version m_CurrentVersion = new Version( 1, 10 );
	
		/// <summary>
		/// Each instance gets its own TaskTypeDefinition, built before the base constructor runs.
		/// </summary>
		public MaterialParameterTaskSerializer()
            :base(SetupDefinition())
		{
		}

        #region TASKTYPEDEFINITION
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
        /// Query-typed; the InputLabDataSelection accessor reads and writes it as a
        /// QuadriSelection.
        /// </summary>
        protected static readonly TaskPropertyDefinition InputLabDataPropDef =
            new TaskPropertyDefinition(
                    "INPUTLABDATA",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_INPUTLABDATA_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_INPUTLABDATA_PROPERTY_DESCRIPTION,
                    TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// Query-typed like the lab data input; the InputGroundSolidSelection accessor uses it.
        /// </summary>
        protected static readonly TaskPropertyDefinition InputGroundSolidPropDef =
            new TaskPropertyDefinition(
                    "INPUTGROUNDSOLID",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_INPUTGROUNDSOLID_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_INPUTGROUNDSOLID_PROPERTY_DESCRIPTION,
                    TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// The name, unit and calculation model definitions are plain strings with no extra flags.
        /// </summary>
        protected static readonly TaskPropertyDefinition ParameterNamePropDef =
            new TaskPropertyDefinition(
                    "PARAMETERNAME",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_NAME_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_NAME_PROPERTY_DESCRIPTION,
                    TaskPropertyType.String);

        protected static readonly TaskPropertyDefinition ParameterUnitPropDef =
            new TaskPropertyDefinition(
                    "PARAMETERUNIT",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_UNIT_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_UNIT_PROPERTY_DESCRIPTION,
                    TaskPropertyType.String);

        protected static readonly TaskPropertyDefinition CalculationModelPropDef =
            new TaskPropertyDefinition(
                    "CALCULATIONMODEL",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_CALCULATIONMODEL_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_CALCULATIONMODEL_PROPERTY_DESCRIPTION,
                    TaskPropertyType.String);
        

        /// <summary>
        /// Starts with an empty property array and the current version, then adds the properties
        /// one at a time.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
		{
            TaskTypeDefinition lReturnValue = new TaskTypeDefinition(TAG,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.MaterialParameterTaskSerializer_NAME,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.MaterialParameterTaskSerializer_DESCRIPTION,
                            ConfigurationResources.materialParameter_16,
                            new TaskPropertyDefinition[0], null, false, m_CurrentVersion);

            // Adds five properties in this order: lab data selection, ground solid selection,
            // name, unit, calculation model.
            lReturnValue.AddProperty(InputLabDataPropDef);
            lReturnValue.AddProperty(InputGroundSolidPropDef);
            lReturnValue.AddProperty(ParameterNamePropDef);
            lReturnValue.AddProperty(ParameterUnitPropDef);
            lReturnValue.AddProperty(CalculationModelPropDef);
            return lReturnValue;
		}
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Accessors for the two registered selections, each keyed by its static definition.
        /// </summary>
        public QuadriSelection InputLabDataSelection
        {
            get { return GetSelection(InputLabDataPropDef); }
            set { SetSelection(InputLabDataPropDef, value); }
        }

        public QuadriSelection InputGroundSolidSelection
        {
            get { return GetSelection(InputGroundSolidPropDef); }
            set { SetSelection(InputGroundSolidPropDef, value); }
        }

        /// <summary>
        /// String accessors pass values straight to the base helpers, null included.
        /// </summary>
        public string ParameterName
        {
            get { return GetStringProperty(ParameterNamePropDef); }
            set { SetStringProperty(ParameterNamePropDef, value); }
        }
        public string ParameterUnit
        {
            get { return GetStringProperty(ParameterUnitPropDef); }
            set { SetStringProperty(ParameterUnitPropDef, value); }
        }
        public string CalculationModel
        {
            get { return GetStringProperty(CalculationModelPropDef); }
            set { SetStringProperty(CalculationModelPropDef, value); }
        }
        #endregion
    }
}
