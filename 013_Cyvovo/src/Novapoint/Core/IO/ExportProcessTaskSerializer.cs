/*
 * Describes the settings of an export task as typed properties. Each setting is a private
 * TaskPropertyDefinition field paired with a public property that reads and writes the value
 * through the TaskSerializerBase helpers (string, boolean, integer, enum, selection and
 * attachment). The settings cover the target file and format, the features to export, coordinate
 * transformation from and to a CRS, an export to a connected repository, distance and angular
 * units, and the files kept after export. Getters give defaults when the helper returns nothing:
 * false for flags, 0 for integers, Unknown for units, and an empty string for the file, format,
 * conversion and adapter strings. InitializeDefinition collects the definitions into one
 * TaskTypeDefinition with the type tag, a 16x16 icon and version 1.10.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Holds no data of its own beyond definition objects; every value lives in the base class
    /// storage and is reached by passing the matching definition to a Get/Set helper.
    /// </summary>
    public class ExportProcessTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// Type tag passed as the first argument of the TaskTypeDefinition built in
        /// InitializeDefinition, so this string identifies the task type that definition describes.
        /// </summary>
        public static string TaskTypeTag = "ExportProcessTask";

        /// <summary>
        /// Definition for the output file name, keyed FILE_NAME and typed as a plain string.
        /// </summary>
        private TaskPropertyDefinition m_Filename =
            new TaskPropertyDefinition("FILE_NAME", Resources.FileNames_PROPERTY_CAPTION,
                                       TaskPropertyType.String);
        public string FileName
        {
            // Null from the helper becomes an empty string, so callers can use FileName without a
            // null check even when the property was never set.
            get => GetStringProperty( m_Filename ) ?? string.Empty;
            set => SetStringProperty( m_Filename, value );
        }

        /// <summary>
        /// Two separate string definitions, CONVERSION_FILE and CONVERSION_FILES_LOCATION, back
        /// SelectedConversionFile and SelectedConversionFileLocation respectively.
        /// </summary>
        private TaskPropertyDefinition m_ConversionFile =
            new TaskPropertyDefinition("CONVERSION_FILE", Resources.Conversionfiles_PROPERTY_CAPTION, TaskPropertyType.String);
        private TaskPropertyDefinition m_ConversionFilesLocation =
            new TaskPropertyDefinition("CONVERSION_FILES_LOCATION", Resources.Conversionfiles_PROPERTY_CAPTION, TaskPropertyType.String);

        /// <summary>
        /// Reads the definition declared further down in the class; instance field initializers all
        /// run before any member can be called, so declaration order does not matter here.
        /// </summary>
        public bool CreateConvertedModelInToCrs
        {
            // Comparing with true maps a missing (null) value to false, so an unset flag reads as
            // off.
            get => GetBooleanProperty( m_CreateConvertedModelInToCrs ) == true;
            set => SetBooleanProperty( m_CreateConvertedModelInToCrs, value );
        }

        public string SelectedConversionFile
        {
            // Like FileName, both conversion getters replace null with an empty string.
            get => GetStringProperty( m_ConversionFile ) ?? string.Empty;
            set => SetStringProperty( m_ConversionFile, value );
        }
        public string SelectedConversionFileLocation
        {
            get => GetStringProperty( m_ConversionFilesLocation ) ?? string.Empty;
            set => SetStringProperty( m_ConversionFilesLocation, value );
        }

        /// <summary>
        /// Definition for the export format, stored as a free string with no list of allowed
        /// values.
        /// </summary>
        private TaskPropertyDefinition m_Format =
            new TaskPropertyDefinition("FORMAT", Resources.FileFormat_PROPERTY_CAPTION,
                                       TaskPropertyType.String);
        public string Format
        {
            // An unset format reads as an empty string rather than null.
            get => GetStringProperty( m_Format ) ?? string.Empty;
            set => SetStringProperty( m_Format, value );
        }

        /// <summary>
        /// Query-typed definition for the features to export; it is read and written as a
        /// QuadriSelection through GetSelection and SetSelection.
        /// </summary>
        private TaskPropertyDefinition m_SelectionQuery =
            new TaskPropertyDefinition("FEATURES_TO_EXPORT", Resources.ExportSelection_PROPERTY_CAPTION,
                                       TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// Second query definition, for the segmentation features, handled the same way as the
        /// export selection.
        /// </summary>
        private TaskPropertyDefinition m_SegmentationQuery =
            new TaskPropertyDefinition("SEGMENTATION_FEATURES", Resources.Segmentation_PROPERTY_CAPTION,
                                       TaskPropertyType.NormalInputQuery);

        public QuadriSelection SelectionQuery
        {
            // Passes the query definition to the base selection helpers, so the property converts
            // between the stored query and a QuadriSelection on each access.
            get => GetSelection( m_SelectionQuery );
            set => SetSelection( m_SelectionQuery, value );
        }

        public QuadriSelection SegmentationQuery
        {
            get => GetSelection( m_SegmentationQuery );
            set => SetSelection( m_SegmentationQuery, value );
        }

        /// <summary>
        /// Adapter options are kept as one string; the empty third argument sits where the other
        /// definitions pass a description resource.
        /// </summary>
        private TaskPropertyDefinition m_AdapterOptions =
            new TaskPropertyDefinition("ADAPTER_OPTIONS", Resources.AdapterOptions_PROPERTY_CAPTION, "",
                                       TaskPropertyType.String);

        /// <summary>
        /// Flag that marks whether a coordinate transformation applies; the From and To definitions
        /// below hold its source and target settings.
        /// </summary>
        private readonly TaskPropertyDefinition m_HasCoordinateTransformation =
            new TaskPropertyDefinition("HAS_COORDINATE_TRANSFORMATION",
                                       Resources.HasCoordinateTransformation_PROPERTY_CAPTION,
                                       Resources.HasCoordinateTransformation_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.Boolean);

        public bool HasCoordinateTransformation
        {
            // An unset flag reads as false, the same as the other boolean properties here.
            get => GetBooleanProperty( m_HasCoordinateTransformation ) == true;
            set => SetBooleanProperty( m_HasCoordinateTransformation, value );
        }

        /// <summary>
        /// Integer definition keyed FROM_HORIZONTAL; the property FromHorizontal reads it, although
        /// the field is named m_FromProjected.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromProjected =
            new TaskPropertyDefinition("FROM_HORIZONTAL", Resources.ExportFromHorizontal_PROPERTY_CAPTION,
                                       Resources.FromHorizontal_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        private readonly TaskPropertyDefinition m_FromVertical =
            new TaskPropertyDefinition("FROM_VERTICAL", Resources.ExportFromVertical_PROPERTY_CAPTION,
                                       Resources.FromVertical_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// From-side compound setting, stored as an integer like the horizontal and vertical ones.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromCompound =
            new TaskPropertyDefinition("FROM_COMPOUND", Resources.ModelCompound_PROPERTY_CAPTION,
                                       Resources.FromCompound_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// From-side CRS packages, library and CRS name are strings; their getters return whatever
        /// the helper gives, null included.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromCrsPackages =
            new TaskPropertyDefinition("FROM_CRS_PACKAGES", Resources.ModelCrsPackages_PROPERTY_CAPTION,
                                       Resources.FromCrsPackages_DESCRIPTION, TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_FromCrsLibrary =
            new TaskPropertyDefinition("FROM_CRS_LIBRARY", Resources.ModelCrsLibrary_PROPERTY_CAPTION,
                                       Resources.FromCrsLibrary_DESCRIPTION, TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_FromCrs =
            new TaskPropertyDefinition("FROM_CRS", Resources.ModelCrs_PROPERTY_CAPTION,
                                       Resources.FromCrs_Description, TaskPropertyType.String);

        /// <summary>
        /// Integer definition keyed TO_HORIZONTAL; exposed as ToHorizontal although the field is
        /// named m_ToProjected.
        /// </summary>
        private readonly TaskPropertyDefinition m_ToProjected =
            new TaskPropertyDefinition("TO_HORIZONTAL", Resources.ExportToHorizontal_PROPERTY_CAPTION,
                                       Resources.ToHorizontal_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        private readonly TaskPropertyDefinition m_ToVertical =
            new TaskPropertyDefinition("TO_VERTICAL", Resources.ExportToVertical_PROPERTY_CAPTION,
                                       Resources.ToVertical_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        private readonly TaskPropertyDefinition m_ToCompound =
            new TaskPropertyDefinition("TO_COMPOUND", Resources.ExportToCompound_PROPERTY_CAPTION,
                                       Resources.ToCompound_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// Target-side CRS packages, library and CRS name, also plain strings with no empty-string
        /// fallback in their getters.
        /// </summary>
        private readonly TaskPropertyDefinition m_CrsPackages =
            new TaskPropertyDefinition("CRS_PACKAGES", Resources.FileCrsPackages_PROPERTY_CAPTION,
                                       Resources.CrsPackages_DESCRIPTION, TaskPropertyType.String);
        private readonly TaskPropertyDefinition m_ToCrsLibrary =
            new TaskPropertyDefinition("TO_CRS_LIBRARY", Resources.ToCrsLibrary_PROPERTY_CAPTION,
                                       Resources.CrsLibrary_DESCRIPTION, TaskPropertyType.String);
        private readonly TaskPropertyDefinition m_ToCrs =
            new TaskPropertyDefinition("TO_CRS", Resources.FileCrs_PROPERTY_CAPTION,
                                       Resources.FileCrs_PROPERTY_CAPTION, TaskPropertyType.String);

        public int FromHorizontal
        {
            // A missing integer becomes 0, so an unset FromHorizontal and one set to 0 read the
            // same.
            get => GetIntegerProperty( m_FromProjected ) ?? 0;
            set => SetIntegerProperty( m_FromProjected, value );
        }
        public int FromVertical
        {
            get => GetIntegerProperty( m_FromVertical ) ?? 0;
            set => SetIntegerProperty( m_FromVertical, value );
        }
        public int ToHorizontal
        {
            get => GetIntegerProperty( m_ToProjected ) ?? 0;
            set => SetIntegerProperty( m_ToProjected, value );
        }
        public string CrsPackages
        {
            // Returns the raw helper result, so callers must handle null for CrsPackages and the
            // other CRS strings.
            get => GetStringProperty( m_CrsPackages );
            set => SetStringProperty( m_CrsPackages, value );
        }
        public string FromCrsPackages
        {
            get => GetStringProperty( m_FromCrsPackages );
            set => SetStringProperty( m_FromCrsPackages, value );
        }
        public int ToVertical
        {
            get => GetIntegerProperty( m_ToVertical ) ?? 0;
            set => SetIntegerProperty( m_ToVertical, value );
        }
        public int ToCompound
        {
            // As with the other integer settings, an unset ToCompound reads as 0.
            get => GetIntegerProperty( m_ToCompound ) ?? 0;
            set => SetIntegerProperty( m_ToCompound, value );
        }

        public int FromCompound
        {
            get => GetIntegerProperty( m_FromCompound ) ?? 0;
            set => SetIntegerProperty( m_FromCompound, value );
        }

        public string ToCrsLibrary
        {
            // CRS library and CRS name getters return whatever the helper gives, with no default
            // substituted.
            get => GetStringProperty( m_ToCrsLibrary );
            set => SetStringProperty( m_ToCrsLibrary, value );
        }
        public string FromCrsLibrary
        {
            get => GetStringProperty( m_FromCrsLibrary );
            set => SetStringProperty( m_FromCrsLibrary, value );
        }

        public string FromCrs
        {
            get => GetStringProperty( m_FromCrs );
            set => SetStringProperty( m_FromCrs, value );
        }

        public string ToCrs
        {
            get => GetStringProperty( m_ToCrs );
            set => SetStringProperty( m_ToCrs, value );
        }

        /// <summary>
        /// Integer id of a selected EDS task; unset reads as 0 through the property below.
        /// </summary>
        private readonly TaskPropertyDefinition m_SelectedEdsTaskId =
            new TaskPropertyDefinition("SELECTED_EDS_TASKID", Resources.SelectedEdsTaskId_PROPERTY_CAPTION,
                                       Resources.SelectedEdsTaskId_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        public int SelectedEdsTaskId
        {
            // Falls back to 0 when no id is stored.
            get => GetIntegerProperty( m_SelectedEdsTaskId ) ?? 0;
            set => SetIntegerProperty( m_SelectedEdsTaskId, value );
        }

        /// <summary>
        /// Flag choosing export to a connected target; the connection definitions that follow
        /// describe that target.
        /// </summary>
        private readonly TaskPropertyDefinition m_ExportToConnection =
            new TaskPropertyDefinition("EXPORT_TO_CONNECTION", Resources.ExportToConnection_PROPERTY_CAPTION,
                                       Resources.ExportToConnection_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// Connected project definition; the key string CONECTED_PROJECT is passed exactly as
        /// written, so any change to it changes the key the definition carries.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedProject =
            new TaskPropertyDefinition("CONECTED_PROJECT",
                                       Resources.ConnectedProject_PROPERTY_DESCRIPTION,
                                       Resources.ConnectedExportProject_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        /// <summary>
        /// Folder path, service provider and repository id of the connected target, each stored as
        /// a string.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedObjectPath =
            new TaskPropertyDefinition("CONNECTED_FOLDER_PATH",
                                       Resources.ConnectedFolderPath_PROPERTY_CAPTION,
                                       Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_ConnectedServiceProvider =
            new TaskPropertyDefinition("CONNECTED_SERVICE_PROVIDER",
                                       Resources.ConnectedServiceProvider_PROPERTY_CAPTION,
                                       Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private readonly TaskPropertyDefinition m_ConnectedRepositoryId =
            new TaskPropertyDefinition("CONNECTED_REPOSITORY_ID",
                                       Resources.ConnectedRepositoryId_PROPERTY_CAPTION,
                                       Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        /// <summary>
        /// String definition holding the selected id paths for a connected export; it alone among
        /// the connection settings passes two extra false arguments to the constructor.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedSelectionIdPaths =
            new TaskPropertyDefinition("ConnectedSelectedIdPaths",
                                       Resources.ConnectedIdPath_PROPERTY_CAPTION,
                                       Resources.ConnectedIdPath_PROPERTY_DESCRIPTION, TaskPropertyType.String,
                                       false, false);

        /// <summary>
        /// Flag for exporting as stakeout, read and written through DoExportAsStakeout.
        /// </summary>
        private readonly TaskPropertyDefinition m_ExportAsStakeout =
            new TaskPropertyDefinition("EXPORT_AS_STAKEOUT", Resources.ExportAsStakeout_PROPERTY_CAPTION,
                                       Resources.ExportAsStakeout_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        public string ConnectedProject
        {
            // Connection string getters return the helper result unchanged, so an unset value may
            // come back as null.
            get => GetStringProperty( m_ConnectedProject );
            set => SetStringProperty( m_ConnectedProject, value );
        }

        public string ConnectedObjectPath
        {
            get => GetStringProperty( m_ConnectedObjectPath );
            set => SetStringProperty( m_ConnectedObjectPath, value );
        }

        public string ConnectedSelectionIdPaths
        {
            get => GetStringProperty( m_ConnectedSelectionIdPaths );
            set => SetStringProperty( m_ConnectedSelectionIdPaths, value );
        }

        public string ConnectedServiceProvider
        {
            get => GetStringProperty( m_ConnectedServiceProvider );
            set => SetStringProperty( m_ConnectedServiceProvider, value );
        }

        public string ConnectedRepositoryId
        {
            get => GetStringProperty( m_ConnectedRepositoryId );
            set => SetStringProperty( m_ConnectedRepositoryId, value );
        }

        public string AdapterOptions
        {
            // Unlike the connection strings, adapter options default to an empty string when
            // unset.
            get => GetStringProperty( m_AdapterOptions ) ?? string.Empty;
            set => SetStringProperty( m_AdapterOptions, value );
        }

        public bool DoExportToConnection
        {
            // Both export flags read as false when never set.
            get => GetBooleanProperty( m_ExportToConnection ) == true;
            set => SetBooleanProperty( m_ExportToConnection, value );
        }
        public bool DoExportAsStakeout
        {
            get => GetBooleanProperty( m_ExportAsStakeout ) == true;
            set => SetBooleanProperty( m_ExportAsStakeout, value );
        }
        /// <summary>
        /// Flag for saving to the task; the attachment-list definition that follows holds the
        /// exported files.
        /// </summary>
        private readonly TaskPropertyDefinition m_SaveToTask =
            new TaskPropertyDefinition("SAVE_TO_TASK", Resources.SaveToTask_PROPERTY_CAPTION,
                                       Resources.SaveToTask_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        /// <summary>
        /// Attachment-list definition; its values are reached only through ExportedFiles and
        /// ApplyExportedFiles, not through a string property.
        /// </summary>
        private readonly TaskPropertyDefinition m_ExportedFiles =
            new TaskPropertyDefinition("STORED_EXPORT_FILE", Resources.StoredExportedFiles_PROPERTY_CAPTION,
                                       Resources.StoredExportedFiles_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList);

        public bool SaveToTask
        {
            // Unset reads as false, as for the other flags.
            get => GetBooleanProperty( m_SaveToTask ) == true;
            set => SetBooleanProperty( m_SaveToTask, value );
        }
        /// <summary>
        /// Caption and description are passed as literal strings here instead of resource lookups,
        /// followed by a trailing false argument.
        /// </summary>
        private readonly TaskPropertyDefinition m_CreateConvertedModelInToCrs = new TaskPropertyDefinition("CREATE_CONVERTED_MODEL_IN_TO_CRS",
                                                                                                           "Create converted model in to CRS",
                                                                                                           "Tell the export tool to not transform CRS",
                                                                                                           TaskPropertyType.Boolean, false);

        /// <summary>
        /// Static, so one enum definition is shared by all instances; it lists each DistanceType
        /// member with its localized caption, keyed by the member's integer value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SelectedDistanceUnit =
            new TaskPropertyDefinition("DISTANCE_UNIT", Resources.DistanceUnit_PROPERTY_CAPTION,
                                       Resources.DistanceUnit_PROPERTY_DESCRIPTION, new[]
                                       {
                                           new TaskPropertyEnumValue( (int)DistanceType.Unknown, Resources.DistanceType_Unknown ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Default, Resources.DistanceType_Default ),
                                           new TaskPropertyEnumValue( (int)DistanceType.CurrentDisplay, Resources.DistanceType_CurrentDisplay ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Meter, Resources.DistanceType_Meter ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Millimeter, Resources.DistanceType_Millimeter ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Centimeter, Resources.DistanceType_Centimeter ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Kilometer, Resources.DistanceType_Kilometer ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Foot, Resources.DistanceType_Foot ),
                                           new TaskPropertyEnumValue( (int)DistanceType.FootInch, Resources.DistanceType_FootInch ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Inch, Resources.DistanceType_Inch ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Mile, Resources.DistanceType_Mile ),
                                           new TaskPropertyEnumValue( (int)DistanceType.Yard, Resources.DistanceType_Yard )
                                       }, true );
        /// <summary>
        /// Static enum definition for angular units built the same way, one entry per AngularType
        /// member from Unknown to DegreeMinute.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SelectedAngularUnit =
            new TaskPropertyDefinition("ANGULAR_UNIT",
                                       Resources.AngularUnit_PROPERTY_CAPTION,
                                       Resources.AngularUnit_PROPERTY_DESCRIPTION, new[]
                                       {
                                           new TaskPropertyEnumValue( (int)AngularType.Unknown, Resources.AngularType_Unknown ),
                                           new TaskPropertyEnumValue( (int)AngularType.Default, Resources.AngularType_Default ),
                                           new TaskPropertyEnumValue( (int)AngularType.CurrentDisplay, Resources.AngularType_CurrentDisplay ),
                                           new TaskPropertyEnumValue( (int)AngularType.Radian, Resources.AngularType_Radian ),
                                           new TaskPropertyEnumValue( (int)AngularType.Degree, Resources.AngularType_Degree ),
                                           new TaskPropertyEnumValue( (int)AngularType.Grad, Resources.AngularType_Grad ),
                                           new TaskPropertyEnumValue( (int)AngularType.MilliGrad, Resources.AngularType_MilliGrad ),
                                           new TaskPropertyEnumValue( (int)AngularType.Mil, Resources.AngularType_Mil ),
                                           new TaskPropertyEnumValue( (int)AngularType.Minute, Resources.AngularType_Minute ),
                                           new TaskPropertyEnumValue( (int)AngularType.Second, Resources.AngularType_Second ),
                                           new TaskPropertyEnumValue( (int)AngularType.DegreeMinuteSecond, Resources.AngularType_DegreeMinuteSecond ),
                                           new TaskPropertyEnumValue( (int)AngularType.DegreeMinute, Resources.AngularType_DegreeMinute )
                                       }, true );

        public DistanceType SelectedDistanceUnit
        {
            get
            {
                // With no stored enum value the null-conditional yields null and the setting falls
                // back to the integer value of Unknown.
                int unitSetting = GetEnumProperty( m_SelectedDistanceUnit )?.Value ?? (int)DistanceType.Unknown;
                // Guards against stored integers that name no DistanceType member: such a value
                // returns Unknown instead of an undefined enum cast.
                return System.Enum.IsDefined( typeof(DistanceType), unitSetting ) ? (DistanceType)unitSetting : DistanceType.Unknown;
            }
            // The setter stores the enum's integer value without checking it against the listed
            // entries.
            set => SetEnumProperty( m_SelectedDistanceUnit, (int)value );
        }
        public AngularType SelectedAngularUnit
        {
            get
            {
                // Same fallback as the distance unit: a missing value, or an integer that is not a
                // defined AngularType, reads as Unknown.
                int unitSetting = GetEnumProperty( m_SelectedAngularUnit )?.Value ?? (int)AngularType.Unknown;
                return System.Enum.IsDefined( typeof(AngularType), unitSetting ) ? (AngularType)unitSetting : AngularType.Unknown;
            }
            // Stores the integer value of the given AngularType without validation.
            set => SetEnumProperty( m_SelectedAngularUnit, (int)value );
        }

        /// <summary>
        /// The full paths of the exported files.
        /// </summary>
        public string[] ExportedFiles
        {
            get
            {
                // Asks the base class for the full paths of the attachments stored under the
                // exported-files definition; this property has no setter.
                return GetFullPathOfAttachments( m_ExportedFiles );
            }
        }

        /// <summary>
        /// The only way to change the stored exported files here; passes the given full file names
        /// to the base attachment helper.
        /// </summary>
        public void ApplyExportedFiles(string[] fullFileNames)
        {
            ApplyAttachments( fullFileNames, m_ExportedFiles );
        }

        /// <summary>
        /// Version handed to the task type definition; System.Version compares Major and Minor as
        /// numbers, so 1.10 (minor 10) sorts after 1.9 (minor 9).
        /// </summary>
        private readonly Version m_CurrentVersion = new Version(1, 10);

        /// <summary>
        /// Builds the task type from the definition fields; C# runs instance field initializers
        /// before the base constructor, so the fields are set even if this override is called
        /// during base construction.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Collects the definitions that make up the task type; the list includes both enum
            // definitions and the attachment-list definition alongside the string, integer, flag
            // and query ones.
            IEnumerable<TaskPropertyDefinition> taskProperties = new[]
            {
                m_Filename,
                m_ConversionFile,
                m_Format,
                m_SelectionQuery,
                m_AdapterOptions,
                m_HasCoordinateTransformation,
                m_FromProjected,
                m_FromVertical,
                m_ToProjected,
                m_ToVertical,
                m_SelectedEdsTaskId,
                m_ExportToConnection,
                m_ConnectedProject,
                m_ConnectedObjectPath,
                m_ConnectedServiceProvider,
                m_ExportAsStakeout,
                m_SaveToTask,
                m_ExportedFiles,
                m_SegmentationQuery,
                m_ConnectedRepositoryId,
                m_SelectedDistanceUnit,
                m_SelectedAngularUnit,
                m_ToCompound,
                m_ToCrsLibrary,
                m_CrsPackages,
                m_ToCrs,
                m_FromCompound,
                m_FromCrsLibrary,
                m_FromCrsPackages,
                m_FromCrs,
                m_ConnectedSelectionIdPaths,
                m_ConversionFilesLocation,
            };

            // Renders the SVG resource to a 16x16 bitmap; the null-conditional call leaves bitmap
            // null if Create returns null, and that null is passed on as the icon.
            Image bitmap = BaseSvgImageHelper.Create()
                                             ?.ConvertSvgToBitmap_FromResource("OutputExportToFile_svg",
                                                                               ConfigurationResources
                                                                                   .OutputExportToFile_svg,
                                                                               16, 16);

            // Combines the tag, localized name and description, the bitmap, the raw SVG resource,
            // the property list and m_CurrentVersion into the definition returned to the base
            // class.
            return new TaskTypeDefinition(TaskTypeTag, Resources.ExportProcessTaskSerializer_NAME,
                                          Resources.ExportProcessTaskSerializer_DESCRIPTION, bitmap,
                                          ConfigurationResources.OutputExportToFile_svg, taskProperties, null, false,
                                          m_CurrentVersion);
        }
    }
}
