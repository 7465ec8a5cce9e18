/*
 * Declares the property schema of a task type tagged PRESENT_AS_TRIMBIM_TOOL and gives typed read
 * and write access to the values stored under that schema. The parameterless InitializeDefinition
 * renders a 16x16 icon and hands the tag, name and description to the protected overload. That
 * overload creates nine definitions on first call and returns a TaskTypeDefinition listing them
 * together with the ten definitions created as field initializers. Every accessor reads or writes
 * through the TaskSerializerBase helpers, keyed by one of those definition objects, so the fields
 * are the state shared between the schema and the accessors. Accessors that use one of the lazily
 * built definitions depend on the overload having run first, since those fields start as null.
 */
using System.Collections.ObjectModel;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// The type definition for the present as TrimBIM task.
    /// </summary>
    public class PresentAsTrimBIMTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The correct tag to indicate this serializer.
        /// </summary>
        public const string TAG = "PRESENT_AS_TRIMBIM_TOOL";
        /// <summary>
        /// Resolved from the localized resources once per instance, when the serializer is
        /// constructed; the parameterless InitializeDefinition passes this and DESCRIPTION below as
        /// the task type's name and description.
        /// </summary>
        private readonly string NAME = Resources.PresentAsTrimBIMTaskSerializer_NAME;
        private readonly string DESCRIPTION = Resources.PresentAsTrimBIMTaskSerializer_DESC;
        /// <summary>
        /// Key strings for the lazily built definitions, each passed as the first constructor
        /// argument in InitializeDefinition, so changing a value changes the key the property is
        /// defined under.
        /// </summary>
        private const string VIEW_TASK_ID = "VIEW_TASK_ID";
        /// <summary>
        /// Null until the InitializeDefinition overload creates it; ViewTaskID reads and writes
        /// through this field, so that accessor depends on the overload having run.
        /// </summary>
        private TaskPropertyDefinition m_viewTaskIdDef;
        private const string OUTPUT_TRIMBIM_FILE = "OUTPUT_TRIMBIM_FILE";
        private const string LOCATIONAL_CLIP = "LOCATIONAL_CLIP";
        private const string EXPORT_ATTRIBUTES = "EXPORT_ATTRIBUTES";
        private const string EXPORT_CLASSIFICATION_DATA = "EXPORT_CLASSFICIATION_DATA";
        private const string USER_DEFINED_ORIGIN = "USER_DEFINED_ORIGIN";
        private const string ORIGIN_X = "ORIGIN_X";
        private const string ORIGIN_Y = "ORIGIN_Y";
        private const string ORIGIN_Z = "ORIGIN_Z";
        /// <summary>
        /// Protected, unlike the other lazily built fields, so a derived type can reach the output
        /// file definition; like the fields here without an initializer, it stays null until
        /// InitializeDefinition creates it.
        /// </summary>
        protected TaskPropertyDefinition m_outputTrimBIMFileDef;
        private TaskPropertyDefinition m_LocationalClip;
        private TaskPropertyDefinition m_ExportAttributes;
        private TaskPropertyDefinition m_ExportClassificationData;
        private TaskPropertyDefinition m_UserDefinedOrigin;
        private TaskPropertyDefinition m_OriginX;
        private TaskPropertyDefinition m_OriginY;
        private TaskPropertyDefinition m_OriginZ;
        /// <summary>
        /// Created with each instance, unlike the null-checked fields above, so this definition and
        /// those after it exist before InitializeDefinition runs; DoExportToConnection reads it as
        /// a boolean.
        /// </summary>
        private readonly TaskPropertyDefinition m_ExportToConnection = new TaskPropertyDefinition("EXPORT_TO_CONNECTION",
            Resources.ExportToConnection_PROPERTY_CAPTION,
            Resources.ExportToConnection_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        /// <summary>
        /// Backs the string property ConnectedProject.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedProject = new TaskPropertyDefinition("CONECTED_PROJECT",
            Resources.ConnectedProject_PROPERTY_DESCRIPTION,
            Resources.ConnectedExportProject_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        /// <summary>
        /// This and m_ConnectedObjectIdPath share caption and description resources and differ only
        /// in key and in the accessor that uses them, ConnectedObjectPath versus
        /// ConnectedObjectIdPath.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedObjectPath = new TaskPropertyDefinition("CONNECTED_FOLDER_PATH",
            Resources.ConnectedFolderPath_PROPERTY_CAPTION,
            Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_ConnectedObjectIdPath = new TaskPropertyDefinition("CONNECTED_FOLDER_ID_PATH",
            Resources.ConnectedFolderPath_PROPERTY_CAPTION,
            Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_ConnectedServiceProvider = new TaskPropertyDefinition("CONNECTED_SERVICE_PROVIDER",
            Resources.ConnectedServiceProvider_PROPERTY_CAPTION,
            Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_ConnectedRepositoryId = new TaskPropertyDefinition("CONNECTED_REPOSITORY_ID",
            Resources.ConnectedRepositoryId_PROPERTY_CAPTION,
            Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        /// <summary>
        /// Boolean flag read by SaveToTask, which treats an unset value as false.
        /// </summary>
        private readonly TaskPropertyDefinition m_SaveToTask = new TaskPropertyDefinition("SAVE_TO_TASK",
            Resources.SaveToTask_PROPERTY_CAPTION,
            Resources.SaveToTask_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);
        /// <summary>
        /// AttachmentList type, holding several files: ApplyExportedFiles writes them and
        /// ExportedFiles reads them back as full paths.
        /// </summary>
        private readonly TaskPropertyDefinition m_ExportedFiles = new TaskPropertyDefinition("STORED_EXPORT_FILE",
            Resources.StoredExportedFiles_PROPERTY_CAPTION,
            Resources.StoredExportedFiles_PROPERTY_DESCRIPTION,
            TaskPropertyType.AttachmentList);
        /// <summary>
        /// This and m_LayerPrefix share caption and description resources; they differ in key and
        /// in type, boolean for the flag and string for the prefix text.
        /// </summary>
        private readonly TaskPropertyDefinition m_UseTaskNameAsPrefix = new TaskPropertyDefinition("USE_TASK_NAME_AS_LAYER_PREFIX",
            Resources.PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_CAPTION,
            Resources.PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_DESCRIPTION,
            TaskPropertyType.Boolean);
        private readonly TaskPropertyDefinition m_LayerPrefix = new TaskPropertyDefinition("LAYER_PREFIX",
            Resources.PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_CAPTION,
            Resources.PresentAsTrimBIMTaskSerializer_UseTaskNameAsPrefix_DESCRIPTION,
            TaskPropertyType.String);
        
        /// <summary>
        /// Same strings as the keys passed literally to m_UseTaskNameAsPrefix and m_LayerPrefix
        /// above.
        /// </summary>
        private const string USE_TASK_NAME_AS_LAYER_PREFIX = "USE_TASK_NAME_AS_LAYER_PREFIX";
        
        private const string LAYER_PREFIX = "LAYER_PREFIX";

        /// <summary>
        /// Builds the task type from the given tag, name, description and icon. Because it is
        /// protected, a derived type can call it with its own values, while the svg resource passed
        /// on is always OutputExportToFile_svg.
        /// </summary>
        protected TaskTypeDefinition InitializeDefinition(string tag, string name, string des, System.Drawing.Image icon)
        {

            // Each null check creates a definition only once per instance, so repeated calls reuse
            // the same objects, and any TaskTypeDefinition built later refers to the definitions
            // the accessors use.
            if (m_viewTaskIdDef == null)
            {
                m_viewTaskIdDef = new TaskPropertyDefinition(VIEW_TASK_ID,
                    Resources.PresentAsTrimBIMTaskSerializer_ViewTaskID_CAP,
                    Resources.PresentAsTrimBIMTaskSerializer_ViewTaskID_DES,
                    TaskPropertyType.TaskRelationStrong);
            }

            if (m_outputTrimBIMFileDef == null)
            {
                m_outputTrimBIMFileDef = new TaskPropertyDefinition(OUTPUT_TRIMBIM_FILE,
                    Resources.PresentAsTrimBIMTaskSerializer_OUTPUT_TRIMBIM_FILE_CAP,
                    Resources.PresentAsTrimBIMTaskSerializer_OUTPUT_TRIMBIM_FILE_DES,
                    TaskPropertyType.String);
            }

            if (m_LocationalClip == null)
            {
                m_LocationalClip = new TaskPropertyDefinition(LOCATIONAL_CLIP,
                    Resources.PresentAsTrimBIMTaskSerializer_LOCATIONAL_CLIP_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_LOCATIONAL_CLIP_DESC,
                    TaskPropertyType.Boolean);
            }

            if (m_ExportAttributes == null)
            {
                m_ExportAttributes = new TaskPropertyDefinition(EXPORT_ATTRIBUTES,
                    Resources.PresentAsTrimBIMTaskSerializer_EXPORT_ATTRIBUTES_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_EXPORT_ATTRIBUTES_DESC,
                    TaskPropertyType.Boolean);
            }

            if (m_ExportClassificationData == null)
            {
                m_ExportClassificationData = new TaskPropertyDefinition(EXPORT_CLASSIFICATION_DATA,
                    Resources.PresentAsTrimBIMTaskSerializer_EXPORT_CLASSIFICATION_DATA_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_EXPORT_CLASSIFICATION_DATA_DESC,
                    TaskPropertyType.Boolean);
            }

            if (m_UserDefinedOrigin == null)
            {
                m_UserDefinedOrigin = new TaskPropertyDefinition(USER_DEFINED_ORIGIN,
                    Resources.PresentAsTrimBIMTaskSerializer_USER_DEFINED_ORIGIN_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_USER_DEFINED_ORIGIN_DESC,
                    TaskPropertyType.Boolean);
            }

            // The three origin coordinates are doubles stored as separate properties; Origin
            // combines them into one Point3D.
            if (m_OriginX == null)
            {
                m_OriginX = new TaskPropertyDefinition(ORIGIN_X,
                    Resources.PresentAsTrimBIMTaskSerializer_ORIGIN_X_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_ORIGIN_X_DESC,
                    TaskPropertyType.Double);
            }

            if (m_OriginY == null)
            {
                m_OriginY = new TaskPropertyDefinition(ORIGIN_Y,
                    Resources.PresentAsTrimBIMTaskSerializer_ORIGIN_Y_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_ORIGIN_Y_DESC,
                    TaskPropertyType.Double);
            }

            if (m_OriginZ == null)
            {
                m_OriginZ = new TaskPropertyDefinition(ORIGIN_Z,
                    Resources.PresentAsTrimBIMTaskSerializer_ORIGIN_Z_CAPTION,
                    Resources.PresentAsTrimBIMTaskSerializer_ORIGIN_Z_DESC,
                    TaskPropertyType.Double);
            }

            // The array lists all nineteen definition fields of this class, the lazily built ones
            // and the field-initialized ones alike.
            return new TaskTypeDefinition(tag,
                name,
                des,
                icon,
                ConfigurationResources.OutputExportToFile_svg,
                new TaskPropertyDefinition[]
                {
                    m_viewTaskIdDef,
                    m_outputTrimBIMFileDef,
                    m_LocationalClip,
                    m_ExportAttributes,
                    m_ExportClassificationData,
                    m_UserDefinedOrigin,
                    m_OriginX,
                    m_OriginY,
                    m_OriginZ,
                    m_ExportToConnection,
                    m_ConnectedProject,
                    m_ConnectedObjectPath,
                    m_ConnectedServiceProvider,
                    m_SaveToTask,
                    m_ExportedFiles,
                    m_ConnectedRepositoryId,
                    m_UseTaskNameAsPrefix,
                    m_LayerPrefix,
                    m_ConnectedObjectIdPath
                });
        }

        /// <summary>
        /// Initializes the definition for this task.
        /// </summary>
        /// <returns>Shared meta information for all instances of this type.</returns>
        /// <remarks>The description is later used to create an serializer.</remarks>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Because the call below is null-conditional, a null helper yields a null bitmap,
            // which is then passed on as the icon.
            var svgHelper = BaseSvgImageHelper.Create();

            // Create a bitmap version of the vector-graphics image that can be used in the definition.
            System.Drawing.Image bitmap = svgHelper?.ConvertSvgToBitmap_FromResource("OutputExportToFile_svg",
                ConfigurationResources.OutputExportToFile_svg,
                16,
                16);

            // Passes the per-instance NAME and DESCRIPTION resolved from resources at
            // construction.
            return InitializeDefinition(TAG,
                NAME,
                DESCRIPTION,
                bitmap);
        }

        /// <summary>
        /// Gets or sets the boolean that determines if the task name should be used as a prefix by the tool.
        /// </summary>
        /// <remarks>A null value is the same as false in the task serializer tool
        /// and does not use the task name as prefix.</remarks>
        public bool UseTaskNameAsLayerPrefix
        {
            get =>
                GetBooleanProperty(m_UseTaskNameAsPrefix) ?? false;
            set => SetBooleanProperty(m_UseTaskNameAsPrefix, value);
        }

        /// <summary>
        /// Gets or sets a the string used as prefix by the tool.
        /// </summary>
        public string LayerPrefix
        {
            // No fallback is applied here, unlike the boolean accessors; the value comes straight
            // from GetStringProperty.
            get => GetStringProperty(m_LayerPrefix);
            set => SetStringProperty(m_LayerPrefix, value);
        }

        /// <summary>
        /// Gets or sets the view task id. Zero is a valid input that clears the value.
        /// </summary>
        public int ViewTaskID
        {
            get
            {
                // Reads the relation list and uses only its first entry; for example, a stored
                // list [42] gives 42 and an empty list gives 0.
                ReadOnlyCollection<int> propOfRelations = GetTaskRelationsProperty(m_viewTaskIdDef);
                if (propOfRelations.Count > 0)
                {
                    return propOfRelations[0];
                }

                return 0;
            }
            set
            {
                // Zero removes the property rather than storing [0], so after setting 0 the getter
                // finds no relation and returns 0 again; any other value is written as a
                // one-element list, so 42 becomes [42].
                if (value == 0)
                {
                    RemoveProperty(m_viewTaskIdDef);
                }
                else
                {
                    this.SetTaskRelationsProperty(m_viewTaskIdDef, new int[] { value });
                }
            }
        }

        /// <summary>
        /// The getter returns the stored value as is, null when unset, while the setter turns null
        /// into true, so assigning null and reading back gives true, not null. The same pattern
        /// holds for ExportAttributes and UserDefinedOrigin.
        /// </summary>
        public bool? LocationalClip
        {
            get {
                return GetBooleanProperty(m_LocationalClip);
            }
            set {
                SetBooleanProperty(m_LocationalClip, value ?? true);
            }
        } 

        public bool? ExportAttributes
        {
            get {
                return GetBooleanProperty(m_ExportAttributes);
            }
            set {
                SetBooleanProperty(m_ExportAttributes, value ?? true);
            }
        }

        public bool? ExportClassificationData
        {
            get {
                return GetBooleanProperty(m_ExportClassificationData);
            }
            set {
                // Unlike its neighbours, this setter stores a null assignment as false.
                SetBooleanProperty(m_ExportClassificationData, value ?? false);
            }
        }

        public bool? UserDefinedOrigin
        {
            get {
                return GetBooleanProperty(m_UserDefinedOrigin);
            }
            set {
                SetBooleanProperty(m_UserDefinedOrigin, value ?? true);
            }
        } 

        /// <summary>
        /// Backed by m_outputTrimBIMFileDef, which is null until InitializeDefinition has run.
        /// </summary>
        public string OutputTrimBIMFile
        {
            get => GetStringProperty(m_outputTrimBIMFileDef);
            set => SetStringProperty(m_outputTrimBIMFileDef, value);
        }

        public Point3D Origin
        {
            get {
                // Each axis falls back to 0 when its double property is unset, reading the
                // property twice, once to test and once to cast; for example, with only ORIGIN_X
                // stored as 5 the result is (5, 0, 0).
                double x = (GetDoubleProperty(m_OriginX) != null) ? (double)GetDoubleProperty(m_OriginX) : 0;
                double y = (GetDoubleProperty(m_OriginY) != null) ? (double)GetDoubleProperty(m_OriginY) : 0;
                double z = (GetDoubleProperty(m_OriginZ) != null) ? (double)GetDoubleProperty(m_OriginZ) : 0;
                Point3D Origin = new Point3D(x, y, z);
                return Origin;
            }
            set {
                // Always writes all three coordinates, including zeros, and leaves the
                // UserDefinedOrigin flag unchanged.
                SetDoubleProperty(m_OriginX, value.X);
                SetDoubleProperty(m_OriginY, value.Y);
                SetDoubleProperty(m_OriginZ, value.Z);
            }
        }

        /// <summary>
        /// Gets or sets if the project should be exported to the project base Storage/Connection
        /// </summary>
        public bool DoExportToConnection
        {
            get
            {
                // An unset property reads as false.
                bool? b = this.GetBooleanProperty(m_ExportToConnection);
                return b.HasValue && b.Value;
            }
            set => this.SetBooleanProperty(m_ExportToConnection, value);
        }

        /// <summary>
        /// Gets or sets the Id of the folder in 'Storage/Connection' folder that the project should be exportet to.
        /// </summary>
        public string ConnectedProject
        {
            get => this.GetStringProperty(m_ConnectedProject);
            set => this.SetStringProperty(m_ConnectedProject, value);
        }
        /// <summary>
        /// Gets or sets the folder path from the connected project that the project should be exportet to.
        /// </summary>
        public string ConnectedObjectIdPath
        {
            get => this.GetStringProperty(m_ConnectedObjectIdPath);
            set => this.SetStringProperty(m_ConnectedObjectIdPath, value);
        }

        /// <summary>
        /// Gets or sets the folder path from the connected project that the project should be exportet to.
        /// </summary>
        public string ConnectedObjectPath
        {
            get => GetStringProperty(m_ConnectedObjectPath);
            set => SetStringProperty(m_ConnectedObjectPath, value);
        }

        /// <summary>
        /// Gets or sets the service provider of the project that the file should be exported to.
        /// </summary>
        public string ConnectedServiceProvider
        {
            get => GetStringProperty(m_ConnectedServiceProvider);
            set => SetStringProperty(m_ConnectedServiceProvider, value);
        }


        /// <summary>
        ///    Gets or sets the repository id of the project that the file should be exported to.
        /// </summary>
        public string ConnectedRepositoryId
        {
            get => GetStringProperty(m_ConnectedRepositoryId);
            set => SetStringProperty(m_ConnectedRepositoryId, value);
        }

        /// <summary>
        /// Gets or sets if the exported files should be saved to the task.
        /// </summary>
        public bool SaveToTask
        {
            get
            {
                bool? b = GetBooleanProperty(m_SaveToTask);
                return b.HasValue && b.Value;
            }

            set => SetBooleanProperty(m_SaveToTask, value);
        }

        /// <summary>
        /// Gets the exported files by the task serializer
        /// </summary>
        public string[] ExportedFiles
        {
            // Resolves the attachments stored under STORED_EXPORT_FILE to full paths through the
            // base helper.
            get => GetFullPathOfAttachments(m_ExportedFiles);
        }

        /// <summary>
        /// Sets the attachments for the exported files.
        /// </summary>
        /// <param name="fullFileNames"></param>
        public void ApplyExportedFiles(string[] fullFileNames)
        {
            // Writes to the same definition ExportedFiles reads, so files applied here are the
            // ones that getter resolves.
            ApplyAttachments(fullFileNames, m_ExportedFiles);
        }
    }
}
