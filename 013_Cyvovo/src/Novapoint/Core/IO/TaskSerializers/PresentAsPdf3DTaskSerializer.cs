/*
 * Describes a task type that presents a view task as a 3D PDF file and exposes its stored settings
 * as typed properties. These cover the output file, the background colour, an input selection, a
 * user-selected area and the connection export settings. InitializeDefinition creates the instance
 * property definitions, keeps them in fields, and returns a TaskTypeDefinition with the tag,
 * localized name and description, a 16x16 icon from an SVG resource and ten definitions. Each
 * property reads or writes through the base-class store keyed by its definition, so
 * InitializeDefinition must run first. The coordinate system is held in a static field rather than
 * the store, and SelectedArea's setter uses it, so CRS should be set before SelectedArea.
 */
using System.Drawing;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
  public class PresentAsPdf3DTaskSerializer : TaskSerializerBase
  {
    public const string TAG = "PRESENT_AS_PDF3D_TOOL";

    private const string VIEW_TASK_ID = "VIEW_TASK_ID";
    private const string OUTPUT_PDF3D_FILE = "OUTPUT_PDF3D_FILE";
    private const string BACKCOLOR = "BACKCOLOR";
    private const string SELECTION = "SELECTION";

    private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_NAME;

    private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_DESC;

    /// <summary>
    /// A static definition created once for the type rather than in InitializeDefinition; it holds
    /// a 2D line string and backs SelectedArea.
    /// </summary>
    protected static readonly TaskPropertyDefinition UserSelectedArea =
      new TaskPropertyDefinition(
        "USERSELECTEDAREA",
        Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_CAPTION,
        Cyvovo.Novapoint.Core.IO.Properties.Resources.GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_DESCRIPTION,
        TaskPropertyType.LineString2D);

    /// <summary>
    /// Static, so a value set through CRS on any instance is what every instance's GetCRS returns;
    /// it is not kept among the task's stored properties.
    /// </summary>
    protected static CoordinateSystemID m_crs;

    private TaskPropertyDefinition m_viewTaskIdDef;
    private TaskPropertyDefinition m_outputPdf3DFileDef;
    private TaskPropertyDefinition m_backColorDef;
    private TaskPropertyDefinition m_selection;
    private TaskPropertyDefinition m_ExportToConnection;
    private TaskPropertyDefinition m_ConnectedServiceProvider;
    private TaskPropertyDefinition m_ConnectedProject;
    private TaskPropertyDefinition m_ConnectedObjectPath;
    private TaskPropertyDefinition m_ConnectedObjectIdPath;
    private TaskPropertyDefinition m_ConnectedRepositoryId;

    protected override TaskTypeDefinition InitializeDefinition()
    {
      // Strong task relation to the view task that ViewTaskID reads and writes as a single id.
      m_viewTaskIdDef =
        new TaskPropertyDefinition(
          VIEW_TASK_ID,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_ViewTaskID_CAP,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_ViewTaskID_DES,
          TaskPropertyType.TaskRelationStrong);

      m_outputPdf3DFileDef =
        new TaskPropertyDefinition(
          OUTPUT_PDF3D_FILE,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_OUTPUT_PDF3D_FILE_CAP,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_OUTPUT_PDF3D_FILE_DES,
          TaskPropertyType.String);

      // Integer property holding the background colour packed as an ARGB value.
      m_backColorDef =
        new TaskPropertyDefinition(
          BACKCOLOR,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_BackColor_CAP,
          Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsPdf3DTaskSerializer_BackColor_DES,
          TaskPropertyType.Integer);


      // Input-query property backing Selection, converted by the base class's selection helpers.
      m_selection =
           new TaskPropertyDefinition(
             SELECTION,
             Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
             Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_POLYGON_OVERLAY_PROPERTY_DESCRIPTION,
             TaskPropertyType.NormalInputQuery);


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
         new TaskPropertyDefinition("CONNECTED_FOLDER_PATH", Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedFolderPath_PROPERTY_CAPTION, Properties.Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION, TaskPropertyType.String);

      m_ConnectedObjectIdPath =
         new TaskPropertyDefinition("CONNECTED_FOLDER_ID_PATH", Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedFolderPath_PROPERTY_CAPTION, Properties.Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION, TaskPropertyType.String);

      m_ConnectedRepositoryId =
        new TaskPropertyDefinition("CONNECTED_REPOSITORY_ID",
                                   Properties.Resources.ConnectedRepositoryId_PROPERTY_CAPTION,
                                   Properties.Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION,
                                   TaskPropertyType.String);

      // Renders the SVG resource to a 16x16 bitmap icon; the raw SVG is passed to the definition
      // as well.
      var image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(nameof(ConfigurationResources.OutputExportToFile_svg), ConfigurationResources.OutputExportToFile_svg, 16, 16);

      // Every instance definition assigned above appears in this array, which lists the settings
      // the task type exposes.
      return new TaskTypeDefinition(
      TAG,
      NAME,
       DESCRIPTION,
       image,
       ConfigurationResources.OutputExportToFile_svg,
      new TaskPropertyDefinition[]
      {
        m_viewTaskIdDef,
        m_outputPdf3DFileDef,
        m_backColorDef,
        m_selection,
        m_ExportToConnection,
        m_ConnectedServiceProvider,
        m_ConnectedProject,
        m_ConnectedObjectPath,
        m_ConnectedRepositoryId,
        m_ConnectedObjectIdPath
      });
    }



    #region Public properties

    /// <summary>
    /// Delegates to SetCRS and GetCRS, which only touch the static field.
    /// </summary>
    public CoordinateSystemID CRS
    {
      get
      {
        return GetCRS();
      }
      set
      {
        SetCRS(value);
      }
    }

    private void SetCRS(CoordinateSystemID crs)
    {
      m_crs = crs;
    }

    private CoordinateSystemID GetCRS()
    {
      return m_crs;
    }

    public int ViewTaskID
    {
      get
      {
        System.Collections.ObjectModel.ReadOnlyCollection<int> taskIDs = GetTaskRelationsProperty(m_viewTaskIdDef);
        // Only the first related id counts, and 0 means there is no relation.
        if (taskIDs.Count > 0)
          return taskIDs[0];
        else return 0;
      }
      set
      {
        // Zero removes the relation; any other value replaces it with a one-element list, so
        // setting 5 stores [5] and the getter returns 5.
        if (value == 0)
          RemoveProperty(m_viewTaskIdDef);
        else
          SetTaskRelationsProperty(m_viewTaskIdDef, new int[] { value });
      }
    }

    public string OutputPdf3DFile
    {
      get
      {
        return GetStringProperty(m_outputPdf3DFileDef);
      }
      set
      {
        SetStringProperty(m_outputPdf3DFileDef, value);
      }
    }

    public Color BackColor
    {
      get
      {
        // An unset colour reads as null and falls back to black.
        int? backColor = GetIntegerProperty(m_backColorDef);

        if (backColor.HasValue)
          return Color.FromArgb(backColor.Value);

        return Color.Black;
      }
      set
      {
        // Stored as the 32-bit int from ToArgb; for example, opaque red (A 255, R 255, G 0, B 0)
        // is 0xFFFF0000, which is -65536 as a signed int.
        SetIntegerProperty(m_backColorDef, value.ToArgb());
      }
    }

    public QuadriSelection Selection
    {
      get
      {
        // The base class converts between the stored input query and a QuadriSelection.
        return GetSelection(m_selection);
      }
      set
      {
        SetSelection(m_selection, value);
      }
    }

    public LineString2D SelectedArea
    {
      get
      {
        // Reads the line string without a CRS argument, while the setter passes the current CRS.
        return GetLineStringProperty(UserSelectedArea);
      }
      set
      {
        // Passes whatever CRS is in the static field at call time, so CRS should be assigned
        // first; if it was never set, its default value is passed.
        SetLineStringProperty(UserSelectedArea, value, GetCRS());
      }
    }

    public bool DoExportToConnection
    {
      get
      {
        // An unset flag reads as null and maps to false, so export to the connection is off unless
        // explicitly set to true.
        bool? dExport = GetBooleanProperty(m_ExportToConnection);
        return (dExport.HasValue) && dExport.Value;
      }
      set { SetBooleanProperty(m_ExportToConnection, value); }
    }

    public string ConnectedServiceProvider
    {
      get
      {
        // Returns the stored provider string unchanged, with no default applied here.
        return GetStringProperty(m_ConnectedServiceProvider);
      }
      set
      {
        SetStringProperty(m_ConnectedServiceProvider, value);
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
        // Folder path and folder id path use separate keys, so setting one leaves the other as it
        // was.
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
        return GetStringProperty(m_ConnectedObjectIdPath);
      }
      set
      {
        SetStringProperty(m_ConnectedObjectIdPath, value);
      }
    }

    public string ConnectedRepositoryId
    {
      get
      {
        // Repository id is stored and returned as a plain string under its own key.
        return GetStringProperty(m_ConnectedRepositoryId);
      }
      set
      {
        SetStringProperty(m_ConnectedRepositoryId, value);
      }
    }
    #endregion Properties


  }

}
