/*
 * Declares the "GeoSuiteLabData" task type, stamped with version 1.10, on top of
 * GeoSuiteSerializerBaseConversionFile. It has a single integer feature type id property. The
 * constructor passes the definition built by SetupDefinition to the base class, and the
 * FeatureTypeId accessor reads and writes through the same static definition.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class LabDataTaskSerializer : GeoSuiteSerializerBaseConversionFile
    {
        public const string TAG = "GeoSuiteLabData";

        // Version history:
        //
        // 1.10 (2011-05-13)
        //  - First stable version
        //
        static readonly Version m_CurrentVersion = new Version(1, 10);

        /// <summary>
        /// SetupDefinition builds a new definition for each instance.
        /// </summary>
        public LabDataTaskSerializer()
            : base(SetupDefinition())
        { }

        #region PROPERTIES
        /// <summary>
        /// The getter returns the stored nullable integer as given by GetIntegerProperty; the
        /// setter casts to int before storing.
        /// </summary>
        public int? FeatureTypeId
        {
            get { return GetIntegerProperty(FeatureTypeIdPropDef); }
            set { SetIntegerProperty(FeatureTypeIdPropDef, (int)value); }
        }
        #endregion

        #region TASKTYPEDEFINITION
        /// <summary>
        /// Declared after the property that uses it, but static initialization completes before any
        /// instance exists, so it is set by the time the accessors run.
        /// </summary>
        protected static readonly TaskPropertyDefinition FeatureTypeIdPropDef =
            new TaskPropertyDefinition(
                    "FEATURETYPEID",
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_LABDATA_FEATURETYPEID_PROPERTY_CAPTION,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_LABDATA_FEATURETYPEID_PROPERTY_DESCRIPTION,
                    TaskPropertyType.Integer);


        /// <summary>
        /// Starts with an empty property array and adds the one feature type id definition.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            TaskTypeDefinition lReturnValue = new TaskTypeDefinition(TAG,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.LabDataTaskSerializer_NAME,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.LabDataTaskSerializer_DESCRIPTION,
                            ConfigurationResources.microscope_16,
                            new TaskPropertyDefinition[0], null, false, m_CurrentVersion);

            lReturnValue.AddProperty(FeatureTypeIdPropDef);

            return lReturnValue;
        }
        #endregion
    }

}
