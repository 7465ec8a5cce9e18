/*
 * Describes a task type that presents a view task as 3D Tiles output and exposes that task's
 * stored settings as typed properties. InitializeDefinition builds a property definition for each
 * setting, keeps them in fields, and returns a TaskTypeDefinition. That definition holds the tag,
 * the localized name and description, a 16x16 icon rendered from an SVG resource and a list of
 * definitions. Each public property then reads or writes its value through the base-class property
 * methods, keyed by the matching definition field. Those fields are only assigned in
 * InitializeDefinition, so the properties rely on it having run first.
 */
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    public class PresentAs3DTilesTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// Passed as the first argument of the TaskTypeDefinition to identify this task type.
        /// </summary>
        public const string TAG = "PRESENT_AS_3DTiles_TOOL";

        private const string VIEW_TASK_ID = "VIEW_TASK_ID";
        private const string OUTPUT_3DTILES_FILE = "OUTPUT_3DTiles_FILE";
        private const string STORAGE_TYPE = "STORAGE_TYPE";

        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAs3DTilesTaskSerializer_NAME;

        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAs3DTilesTaskSerializer_DESC;

        private TaskPropertyDefinition m_viewTaskIdDef;
        private TaskPropertyDefinition m_output3DTilesFileDef;
        private TaskPropertyDefinition m_storageDef;

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Strong task relation pointing at the view task; ViewTaskID reads and writes it as a
            // single id.
            m_viewTaskIdDef =
              new TaskPropertyDefinition(
                VIEW_TASK_ID,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_ViewTaskID_CAP,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_ViewTaskID_DES,
                TaskPropertyType.TaskRelationStrong);

            m_output3DTilesFileDef =
              new TaskPropertyDefinition(
                OUTPUT_3DTILES_FILE,
                Resources.PresentAs3DTilesTaskSerializer_OUTPUT_3DTILES_FILE,
                Resources.PresentAs3DTilesTaskSerializer_OUTPUT_3DTILES_DES,
                TaskPropertyType.String);

            m_storageDef =
              new TaskPropertyDefinition(
                    STORAGE_TYPE,
                    Resources.PresentAs3DTilesTaskSerializer_STORAGE_TYPE,
                    Resources.PresentAs3DTilesTaskSerializer_STORAGE_TYPE_DES,
                    TaskPropertyType.Integer);

            // With the null-conditional call, image stays null if Create returns null, and that
            // null is passed into the definition; the raw SVG resource is passed alongside it
            // either way.
            var image = BaseSvgImageHelper.Create()?.ConvertSvgToBitmap_FromResource(nameof(ConfigurationResources.OutputExportToFile_svg), ConfigurationResources.OutputExportToFile_svg, 16, 16);

            return new TaskTypeDefinition(
            TAG,
            NAME,
             DESCRIPTION,
             image,
             ConfigurationResources.OutputExportToFile_svg,
            new TaskPropertyDefinition[]
            {
              m_viewTaskIdDef,
              m_output3DTilesFileDef
            });
        }

        #region Public properties

        public int ViewTaskID
        {
            get
            {
                System.Collections.ObjectModel.ReadOnlyCollection<int> taskIDs = GetTaskRelationsProperty(m_viewTaskIdDef);
                // Only the first related id is reported, and with no relation the getter returns
                // 0, the same value the setter treats as none.
                if (taskIDs.Count > 0)
                    return taskIDs[0];
                else return 0;
            }
            set
            {
                // Zero removes the relation instead of storing it, and any other value replaces
                // the list with a single id, so setting 42 and reading back gives 42.
                if (value == 0)
                    RemoveProperty(m_viewTaskIdDef);
                else
                    SetTaskRelationsProperty(m_viewTaskIdDef, new int[] { value });
            }
        }

        public string Output3DTileFile
        {
            get
            {
                return GetStringProperty(m_output3DTilesFileDef);
            }
            set
            {
                SetStringProperty(m_output3DTilesFileDef, value);
            }
        }

        public int StorageType
        {
            get
            {
                // An unset value comes back as null and is reported as -1, so callers see -1 when
                // nothing is stored; a stored 2 is returned as 2.
                var storageType = GetIntegerProperty(m_storageDef);
                return (storageType == null) ? -1 : (int)storageType;
            }
            set
            {
                SetIntegerProperty(m_storageDef, value);
            }
        }

        #endregion Properties
    }
}
