/*
 * Declares the "GeoSuiteParameterCloudData" task type, stamped with version 1.10, on top of
 * GeoSuiteSerializerBaseConversionFile. Its definition holds three feature selections, for the
 * GOM, the base layer and the material parameters, plus a file name string. SetupDefinition
 * registers the four static definitions, and the typed accessors read and write the task values
 * keyed by those same objects.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class ParameterCloudTaskSerializer : GeoSuiteSerializerBaseConversionFile
	{
		/// <summary>
		/// Identifier of this task type, passed first to TaskTypeDefinition.
		/// </summary>
		public const string TAG = "GeoSuiteParameterCloudData";
		
		// Version history:
		//
		// 1.10 (2011-05-13)
		//  - First stable version
		//
		static readonly Version m_CurrentVersion = new Version( 1, 10 );
	
		/// <summary>
		/// SetupDefinition runs for each instance, and its result goes to the base constructor.
		/// </summary>
		public ParameterCloudTaskSerializer()
            :base(SetupDefinition())
		{
		}

        #region TASKTYPEDEFINITION
        /// <summary>
        /// The three selection definitions are query-typed and are exposed below as QuadriSelection
        /// values.
        /// </summary>
        protected static readonly TaskPropertyDefinition InputGomSelectionPropDef =
            new TaskPropertyDefinition(
                    "INPUTGOMSELECTION",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_PARAMETERCLOUD_GOM_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_PARAMETERCLOUD_GOM_PROPERTY_DESCRIPTION,
                    TaskPropertyType.NormalInputQuery);

        protected static readonly TaskPropertyDefinition InputBaseLayerSelectionPropDef =
            new TaskPropertyDefinition(
                    "INPUTBASELAYERSELECTION",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_PARAMETERCLOUD_BASELAYER_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_PARAMETERCLOUD_BASELAYER_PROPERTY_DESCRIPTION,
                    TaskPropertyType.NormalInputQuery);

        protected static readonly TaskPropertyDefinition InputMaterialParameterSelectionPropDef =
            new TaskPropertyDefinition(
                    "INPUTMATERIALPARAMETERSELECTION",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE__PARAMETERCLOUD_MATERIALPARAMETER_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE__PARAMETERCLOUD_MATERIALPARAMETER_PROPERTY_DESCRIPTION,
                    TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// String-typed and built with the two extra flags, as in the other file-name properties of
        /// these serializers.
        /// </summary>
        protected static readonly TaskPropertyDefinition InputFilePropDef =
            new TaskPropertyDefinition(
                    "INPUTFILE",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_PARAMETERCLOUD_FILENAME_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_PARAMETERCLOUD_FILENAME_PROPERTY_DESCRIPTION,
                    TaskPropertyType.String,
                    true,
                    false);

        /// <summary>
        /// Starts with an empty property array and the current version, then adds the properties
        /// one by one.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
		{
            TaskTypeDefinition lReturnValue = new TaskTypeDefinition(TAG,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.ParameterCloudTaskSerializer_NAME,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.ParameterCloudTaskSerializer_DESCRIPTION,
                            ConfigurationResources.microscope_16,
                            new TaskPropertyDefinition[0], null, false, m_CurrentVersion);
            // Adds the three selections first and the file name last.
            lReturnValue.AddProperty(InputGomSelectionPropDef);
            lReturnValue.AddProperty(InputBaseLayerSelectionPropDef);
            lReturnValue.AddProperty(InputMaterialParameterSelectionPropDef);
            lReturnValue.AddProperty(InputFilePropDef);
            
            return lReturnValue;
		}
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Each selection accessor goes through GetSelection or SetSelection with its own static
        /// definition.
        /// </summary>
        public QuadriSelection InputGomSelection
        {
            get { return GetSelection(InputGomSelectionPropDef); }
            set { SetSelection(InputGomSelectionPropDef, value); }
        }

        public QuadriSelection InputBaseLayerSelection
        {
            get { return GetSelection(InputBaseLayerSelectionPropDef); }
            set { SetSelection(InputBaseLayerSelectionPropDef, value); }
        }

        public QuadriSelection InputMaterialParameterSelection
        {
            get { return GetSelection(InputMaterialParameterSelectionPropDef); }
            set { SetSelection(InputMaterialParameterSelectionPropDef, value); }
        }

        /// <summary>
        /// Reads and writes the "INPUTFILE" value as a plain string.
        /// </summary>
        public string FileName
        {
            get { return GetStringProperty(InputFilePropDef); }
            set { SetStringProperty(InputFilePropDef, value); }
        }
        #endregion
    }
}
