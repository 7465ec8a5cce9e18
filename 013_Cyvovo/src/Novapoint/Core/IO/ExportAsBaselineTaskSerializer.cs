/*
 * Describes the ExportAsBaseline task type, with a string property for the output model file and a
 * boolean approval flag. The constructor builds the type definition through the static
 * SetupDefinition and hands it to the base constructor. The two public properties then store and
 * fetch values through the base class's typed accessors, keyed by the same static definitions
 * listed in that type definition.
 */
using System;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// This task serializer reads and writes tasks to and from the storage.
    /// </summary>
    public class ExportAsBaselineTaskSerializer : CalculationBasisTaskSerializerBase
    {
        public const string TAG = "ExportAsBaseline";
        private const string OUTPUT_MODEL_FILE = "OUTPUT_MODEL_FILE";
        private const string IS_APPROVED = "IS_APPROVED";
        static TaskPropertyDefinition m_outputModelFileDef = new TaskPropertyDefinition(OUTPUT_MODEL_FILE, Resources.ExportAsBaseline_OUTPUT_MODEL_FILE_CAP, Resources.ExportAsBaseline_OUTPUT_MODEL_FILE_DES, TaskPropertyType.String);
        static TaskPropertyDefinition m_isApprovedDef = new TaskPropertyDefinition(IS_APPROVED, Resources.ExportAsBaseline_IS_APPROVED_CAP, Resources.ExportAsBaseline_IS_APPROVED_DES, TaskPropertyType.Boolean);

        /// <summary>
        /// SetupDefinition is static because it runs inside the base constructor call, before any
        /// instance member exists.
        /// </summary>
        public ExportAsBaselineTaskSerializer()
            : base(SetupDefinition(), false)
        {
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // Passed as the task type's version in the last argument below.
            var version = new Version(1, 0);
            TaskPropertyDefinition[] taskPropertyDefinitions =
            {
                m_outputModelFileDef,
                m_isApprovedDef
            };

            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(nameof(ConfigurationResources.OutputExportToFile_svg), ConfigurationResources.OutputExportToFile_svg, 16, 16);

            return new TaskTypeDefinition(
                TAG,
                Resources.ExportAsBaseline_NAME,
                Resources.ExportAsBaseline_DESC,    
                icon,
                ConfigurationResources.OutputExportToFile_svg,
                taskPropertyDefinitions,
                null,
                false,
                version);
        }

        public string OutputModelFile 
        { 
            set 
            {
                base.SetStringProperty(m_outputModelFileDef, value); 
            }
            get { return base.GetStringProperty(m_outputModelFileDef); }
        }

        public bool IsApproved
        {
            set
            {
                base.SetBooleanProperty(m_isApprovedDef, value);
            }
            get 
            {
                // An absent stored value comes back as null and is reported as false, so unset and
                // explicitly false read the same.
                return base.GetBooleanProperty(m_isApprovedDef) ?? false; 
            }
        }
    }
}
