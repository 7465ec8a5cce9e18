/*
 * Declares the "GeoSuiteInterpretedPointBatch" task type, stamped with version 1.20, on top of
 * GeoSuiteSerializerBaseConversionFile. The constructor hands the base class a definition built by
 * the static SetupDefinition. That definition holds an input feature selection, three optional
 * integer layer settings and a free-text layer description. The nullable integer properties map
 * null to removal of the stored property, so an unset value and a cleared value end up the same.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class InterpretedPointBatchTaskSerializer : GeoSuiteSerializerBaseConversionFile
	{
		/// <summary>
		/// Identifier of this task type, passed first to TaskTypeDefinition in SetupDefinition.
		/// </summary>
		public const string TAG = "GeoSuiteInterpretedPointBatch";
		
		// Version history:
		//
		// 1.20 (2011-06-16)
		//  - Adding new parameters : LayerClassification, LayerClassificationMethod, LayerRating, DetailedLayerDescription
		//
		// 1.10 (2011-05-13)
		//  - First stable version
		//
		static readonly Version m_CurrentVersion = new Version( 1, 20 );
	
		/// <summary>
		/// SetupDefinition runs once per instance, before the base constructor, so each instance
		/// gets its own TaskTypeDefinition built from the shared static property definitions.
		/// </summary>
		public InterpretedPointBatchTaskSerializer()
            :base(SetupDefinition())
		{
		}
        
        #region TASKTYPEDEFINITION
        /// <summary>
        /// Shared static definitions; the same objects are registered in SetupDefinition and used
        /// as keys by the accessors.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_InputFeaturesPropDef =
            new TaskPropertyDefinition(
                    "INPUTFEATURES",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_INPUTFEATURES_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_INPUTFEATURES_PROPERTY_DESCRIPTION,
                    TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// Integer-typed; the LayerClassification accessor below treats it as optional by removing
        /// it when set to null.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_LayerClassificationPropDef =
            new TaskPropertyDefinition(
                "LAYERCLASSIFICATION",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATION_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                true,
                true);

        protected static readonly TaskPropertyDefinition m_LayerClassificationMethodPropDef =
            new TaskPropertyDefinition(
                "LAYERCLASSIFICATIONMETHOD",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATIONMETHOD_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_LAYERCLASSIFICATIONMETHOD_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                true,
                true);

        /// <summary>
        /// Integer-typed and built with the four-argument constructor; the LayerRating accessor
        /// still supports null by removal.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_LayerRatingPropDef =
            new TaskPropertyDefinition(
                "LAYERRATING",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_LAYERRATING_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_LAYERRATING_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer);

        protected static readonly TaskPropertyDefinition m_DetailedLayerDescriptionPropDef =
            new TaskPropertyDefinition(
                "DETAILEDLAYERDESCRIPTION",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_DETAILEDLAYERDESCRIPTION_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_MATERIALPARAMETER_DETAILEDLAYERDESCRIPTION_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// Creates the definition with an empty property array, the current version and the
        /// remaining arguments as shown, then adds the properties one by one.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
		{
            // m_CurrentVersion is passed in here, so definitions built by this code carry version
            // 1.20.
            TaskTypeDefinition lReturnValue = new TaskTypeDefinition(TAG,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.InterpretedPointTaskBatchSerializer_NAME,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.InterpretedPointTaskBatchSerializer_DESCRIPTION,
                            ConfigurationResources.EditAtributes_Import_16,
                            new TaskPropertyDefinition[0], null, false, m_CurrentVersion);
            // Properties are added in this order: input features, classification, classification
            // method, rating, detailed description.
            lReturnValue.AddProperty(m_InputFeaturesPropDef);
            lReturnValue.AddProperty(m_LayerClassificationPropDef);
            lReturnValue.AddProperty(m_LayerClassificationMethodPropDef);
            lReturnValue.AddProperty(m_LayerRatingPropDef);
            lReturnValue.AddProperty(m_DetailedLayerDescriptionPropDef);
            return lReturnValue;
		}
        #endregion

        #region PROPERTIES
        public QuadriSelection InputFeaturesSelection
        {
            get { return GetSelection(m_InputFeaturesPropDef); }
            set { SetSelection(m_InputFeaturesPropDef, value); }
        }

        /// <summary>
        /// Setting 5 stores 5; setting null calls RemoveProperty, so the task no longer holds a
        /// value for this key.
        /// </summary>
        public int? LayerClassification
        {
            get { return GetIntegerProperty(m_LayerClassificationPropDef); }
            set
            {
                // Null has to be handled apart from other values because the (int) cast below
                // would throw on a null value.
                if (value == null)
                    RemoveProperty(m_LayerClassificationPropDef);
                else
                    SetIntegerProperty(m_LayerClassificationPropDef, (int)value);
            }
        }

        /// <summary>
        /// Same null-means-remove rule as LayerClassification, applied to the classification
        /// method.
        /// </summary>
        public int? LayerClassificationMethod
        {
            get { return GetIntegerProperty(m_LayerClassificationMethodPropDef); }
            set
            {
                if (value == null)
                    RemoveProperty(m_LayerClassificationMethodPropDef);
                else
                    SetIntegerProperty(m_LayerClassificationMethodPropDef, (int)value);
            }
        }

        /// <summary>
        /// Same null-means-remove rule, for the layer rating.
        /// </summary>
        public int? LayerRating
        {
            get { return GetIntegerProperty(m_LayerRatingPropDef); }
            set
            {
                if (value == null)
                    RemoveProperty(m_LayerRatingPropDef);
                else
                    SetIntegerProperty(m_LayerRatingPropDef, (int)value);
            }
        }

        /// <summary>
        /// Passes the string straight through with no null handling of its own.
        /// </summary>
        public string DetailedLayerDescription
        {
            get { return GetStringProperty(m_DetailedLayerDescriptionPropDef); }
            set { SetStringProperty(m_DetailedLayerDescriptionPropDef, value); }
        }
        #endregion
    }
}
