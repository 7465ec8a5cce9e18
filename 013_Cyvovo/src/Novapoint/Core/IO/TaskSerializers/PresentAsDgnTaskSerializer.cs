/*
 * Describes a task type that presents a view task as a DGN file, with extra settings for exporting
 * to a connection, and exposes the task's stored settings as typed properties.
 * InitializeDefinition creates one property definition per setting and stores each in a field. It
 * returns a TaskTypeDefinition with the tag, the localized name and description, a 16x16 icon from
 * an SVG resource and all eight definitions. Each public property reads or writes through the
 * base-class property store, keyed by its definition, so InitializeDefinition must have run before
 * any property is used. The connection settings are a Boolean switch plus plain strings.
 */
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
  public class PresentAsDgnTaskSerializer : TaskSerializerBase
  {
    public const string TAG = "PRESENT_AS_DGN_TOOL";

    private const string VIEW_TASK_ID = "VIEW_TASK_ID";
    private const string OUTPUT_DGN_FILE = "OUTPUT_DGN_FILE";

    private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDgnTaskSerializer_NAME;

    private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDgnTaskSerializer_DESC;

    private TaskPropertyDefinition m_viewTaskIdDef;
    private TaskPropertyDefinition m_outputDgnFileDef;
    private TaskPropertyDefinition m_ExportToConnection;
    private TaskPropertyDefinition m_ConnectedServiceProvider;
    private TaskPropertyDefinition m_ConnectedProject;
    private TaskPropertyDefinition m_ConnectedObjectPath;
    private TaskPropertyDefinition m_ConnectedObjectIdPath;
    private TaskPropertyDefinition m_ConnectedRepositoryId;

    protected override TaskTypeDefinition InitializeDefinition()
    {
      // Strong task relation to the view task; ViewTaskID stores at most one id in it.
      m_viewTaskIdDef =
        new TaskPropertyDefinition(
          VIEW_TASK_ID,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDgnTaskSerializer_ViewTaskID_CAP,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDgnTaskSerializer_ViewTaskID_DES,
          TaskPropertyType.TaskRelationStrong);

      // String property holding the output DGN file path, passed through unchanged by
      // OutputDgnFile.
      m_outputDgnFileDef =
        new TaskPropertyDefinition(
          OUTPUT_DGN_FILE,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDgnTaskSerializer_OUTPUT_DGN_FILE_CAP,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDgnTaskSerializer_OUTPUT_DGN_FILE_DES,
          TaskPropertyType.String);

      // The first argument is the key the value is stored under; the caption and description that
      // follow are localized resource strings.
      m_ExportToConnection =
      new TaskPropertyDefinition("EXPORT_TO_CONNECTION",
      Cyvovo.Novapoint.Core.IO.Properties.Resources.ExportToConnection_PROPERTY_CAPTION,
      Cyvovo.Novapoint.Core.IO.Properties.Resources.ExportToConnection_PROPERTY_DESCRIPTION,
      TaskPropertyType.Boolean);

      m_ConnectedServiceProvider =
        new TaskPropertyDefinition("CONNECTED_SERVICE_PROVIDER",
        Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedServiceProvider_PROPERTY_CAPTION,
        Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION,
        TaskPropertyType.String);

      m_ConnectedProject =
         new TaskPropertyDefinition("CONECTED_PROJECT",
                                    Properties.Resources.ConnectedProject_PROPERTY_DESCRIPTION, 
                                    Properties.Resources.ConnectedExportProject_PROPERTY_DESCRIPTION,
                                     TaskPropertyType.String);

      m_ConnectedObjectPath =
         new TaskPropertyDefinition("CONNECTED_FOLDER_PATH" ,Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedFolderPath_PROPERTY_CAPTION, Properties.Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION, TaskPropertyType.String);

      m_ConnectedObjectIdPath =
         new TaskPropertyDefinition("CONNECTED_FOLDER_ID_PATH", Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedFolderPath_PROPERTY_CAPTION, Properties.Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION, TaskPropertyType.String);

      m_ConnectedRepositoryId =
        new TaskPropertyDefinition("CONNECTED_REPOSITORY_ID",
                                   Properties.Resources.ConnectedRepositoryId_PROPERTY_CAPTION, 
                                   Properties.Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION, 
                                   TaskPropertyType.String);

      // Renders the SVG resource to a 16x16 bitmap for the icon, and the raw SVG is also handed to
      // the definition.
      var image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(nameof(ConfigurationResources.OutputExportToFile_svg), ConfigurationResources.OutputExportToFile_svg, 16, 16);
      // The array lists every setting the task type exposes, each entry being one of the fields
      // assigned above.
      return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, image, ConfigurationResources.OutputExportToFile_svg, new TaskPropertyDefinition[] { m_viewTaskIdDef, m_outputDgnFileDef, m_ExportToConnection, m_ConnectedServiceProvider, m_ConnectedProject, m_ConnectedObjectPath, m_ConnectedRepositoryId, m_ConnectedObjectIdPath });
    }

    #region Public properties

    public int ViewTaskID
    {
      get
      {
        System.Collections.ObjectModel.ReadOnlyCollection<int> taskIDs = GetTaskRelationsProperty(m_viewTaskIdDef);
        // Only the first related id is returned, and 0 stands for no relation.
        if (taskIDs.Count > 0)
          return taskIDs[0];
        else return 0;
      }
      set
      {
        // Zero removes the relation entirely; any other value replaces it with a one-element list,
        // so setting 7 stores [7] and the getter then yields 7.
        if (value == 0)
          RemoveProperty(m_viewTaskIdDef);
        else
          SetTaskRelationsProperty(m_viewTaskIdDef, new int[] { value });
      }
    }

    public string OutputDgnFile
    {
      get
      {
        return GetStringProperty(m_outputDgnFileDef);
      }
      set
      {
        SetStringProperty(m_outputDgnFileDef, value);
      }
    }

    public bool DoExportToConnection
    {
      get
      {
        // An unset flag reads as null and maps to false, so the connection export counts as off
        // unless it was explicitly set to true.
        bool? dExport = GetBooleanProperty(m_ExportToConnection);
        return (dExport.HasValue) && dExport.Value;
      }
      set { SetBooleanProperty(m_ExportToConnection, value); }
    }

    public string ConnectedServiceProvider
    {
      get
      {
        // The stored string is returned as is, with no default applied here.
        return GetStringProperty(m_ConnectedServiceProvider);
      }
      set
      {
        SetStringProperty(m_ConnectedServiceProvider, value);
      }
    }

    public string ConnectedRepositoryId
    {
      get
      {
        // Repository id, stored under its own key and read back without conversion.
        return GetStringProperty(m_ConnectedRepositoryId);
      }
      set
      {
        SetStringProperty(m_ConnectedRepositoryId, value);
      }
    }


    public string ConnectedProject
    {
      get
      {
        return GetStringProperty(m_ConnectedProject);
      }
      set
      {
        SetStringProperty(m_ConnectedProject, value);
      }
    }

    public string ConnectedObjectPath
    {
      get
      {
        // Folder path and folder id path are stored under different keys, so each must be set on
        // its own.
        return GetStringProperty(m_ConnectedObjectPath);
      }
      set
      {
        SetStringProperty(m_ConnectedObjectPath, value);
      }
    }

    public string ConnectedObjectIdPath
    {
      get
      {
        // Returns the id path stored under its own key, independent of ConnectedObjectPath.
        return GetStringProperty(m_ConnectedObjectIdPath);
      }
      set
      {
        SetStringProperty(m_ConnectedObjectIdPath, value);
      }
    }

    #endregion Properties


  }

}
