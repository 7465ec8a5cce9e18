using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
  /// <summary>
  /// This task display as a table previously committed calculations and reports held by QMT.Reporting module
  /// </summary>
  public class TablePresentationTaskSerializer : TaskSerializerBase
  {
    /// <summary>
    /// The tag of this task type.
    /// </summary>
    public const string TAG = "TABLE_PRESENTATION";

    /// <summary>
    /// The definition is rebuilt on every call; the icon conversion runs each time.
    /// </summary>
    public TablePresentationTaskSerializer() : base(SetupDefinition())
    {
    }

    protected override TaskTypeDefinition InitializeDefinition()
    {
      return SetupDefinition();
    }

    protected static TaskTypeDefinition SetupDefinition()
    {
      // The order of this array sets the order in which properties are listed in the definition.
      var properties = new TaskPropertyDefinition[] {
        m_SourceSelectionPropDef,
        m_ReportingRuleFilePropDef,
        m_ReportingHtmlStylePropDef,
        m_ReportingBackupResultPropDef,
        m_ShowComparisonDataPropDef,
        m_SaveMilestoneOnFinishPropDef,
        m_SelectedComparisonMilestoneNamePropDef,
      };
      var version = new System.Version(1, 0);

      var iconBitmap = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("PresentTable_svg", ConfigurationResources.PresentTable_svg, 16, 16);
      TaskTypeDefinition taskDefinition = new TaskTypeDefinition(TAG,
          Resources.TablePresentationTaskType_Name,
          Resources.TablePresentationTaskType_Description,
          iconBitmap,
          ConfigurationResources.PresentTable_svg,
          properties,
          null, // childPermissionRules
          false, // allowQuit
          version
          );
      return taskDefinition;
    }

    /// <summary>
    /// Returns the name of the .rep file used for forming the table as attachment file.
    /// </summary>
    public string ReportingRuleFile { get { return GetFullPathOfAttachment(m_ReportingRuleFilePropDef); } }

    /// <summary>
    /// Applies the specified properties to this TablePresentationTaskSerializer.
    /// </summary>
    /// <param name="fullFileName">The full file name of the .rep file used for forming the table. This property is NOT deep copied when SaveAs() is user. This property can be specified over the UI if the Attachments directory checkbox is checked.</param>
    public void ApplyReportingRuleFile(string fullFileName)
    {
      // Applying copies the file as an attachment; SetAbsoluteReportingRuleFile below stores the
      // given path as it is.
      ApplyAttachment(fullFileName, m_ReportingRuleFilePropDef);
    }

    /// <summary>
    /// Sets an absolute .rep filename.
    /// </summary>
    /// <param name="fullFileName">The full file name of the .rep file used for forming the table.</param>
    public void SetAbsoluteReportingRuleFile(string fullFileName)
    {
      SetAttachmentProperty(m_ReportingRuleFilePropDef, fullFileName);
    }

    /// <summary>
    /// The last flag keeps this user-supplied .rep file from being deep copied when the task is
    /// copied.
    /// </summary>
    protected static TaskPropertyDefinition m_ReportingRuleFilePropDef = new TaskPropertyDefinition(
        "ReportingRuleFile",
        Resources.ReportingRuleFile_PropertyCaption,
        Resources.ReportingRuleFile_PropertyDescription,
        TaskPropertyType.Attachment, false, true // this file added by the user. don't allow deep copy
        );

    /// <summary>
    /// Gets or sets the selection.
    /// </summary>
    public QuadriSelection SourceSelection
    {
      get { return GetSelection(m_SourceSelectionPropDef); }
      set { SetSelection(m_SourceSelectionPropDef, value); }
    }

    protected static TaskPropertyDefinition m_SourceSelectionPropDef = new TaskPropertyDefinition(
        "SELECTION",
        Resources.Selection_PropertyCaption,
        Resources.Selection_PropertyDescription,
        TaskPropertyType.NormalInputQuery, true, true);

    /// <summary>
    /// Returns the name of the file used for styling the table in browser.
    /// </summary>
    public string ReportingHtmlStyleFile { get { return GetFullPathOfAttachment(m_ReportingHtmlStylePropDef); } }

    /// <summary>
    /// Applies the specified properties to this TablePresentationTaskSerializer.
    /// </summary>
    /// <param name="fullFileName">The full file name of the .css file used for styling the table.</param>
    /// <remarks>This property is NOT deep copied when SaveAs() is used. This property can be specified over the UI if the Attachments directory checkbox is checked.</remarks>
    public void ApplyReportingHtmlStyleFile(string fullFileName)
    {
      ApplyAttachment(fullFileName, m_ReportingHtmlStylePropDef);
    }

    /// <summary>
    /// Sets an absolute filename for html style sheet file (.css).
    /// </summary>
    /// <param name="fullFileName">The full file name of the .css file used for styling the table.</param>
    public void SetAbsoluteReportingHtmlStyleFile(string fullFileName)
    {
      SetAttachmentProperty(m_ReportingHtmlStylePropDef, fullFileName);
    }

    /// <summary>
    /// Like the rule file, this user-supplied .css file is excluded from deep copy by the last
    /// flag.
    /// </summary>
    protected static TaskPropertyDefinition m_ReportingHtmlStylePropDef = new TaskPropertyDefinition(
        "ReportingHtmlStyle",
        Resources.ReportingHtmlStyle_PropertyCaption,
        Resources.ReportingHtmlStyle_PropertyDescription,
        TaskPropertyType.Attachment, false, true // this file added by the user. don't allow deep copy
        );

    /// <summary>
    /// Returns the Backup Filename.
    /// </summary>
    public string ReportingBackupResultFile { get { return GetFullPathOfAttachment(m_ReportingBackupResultPropDef); } }

    /// <summary>
    /// Applies the default backup file name. (created by TablePresentationTaskPerformerAdapter.InitializePropertiesAtFirstExecution).
    /// </summary>
    /// <param name="fullFileName">The full file name of the .bak file used for create the table result.</param>
    /// <remarks>This property can't be seen from the User interface.</remarks>
    public void ApplyReportingBackupResultFile(string fullFileName)
    {
      // The backup result file is normally filled in at first execution rather than by the user.
      ApplyAttachment(fullFileName, m_ReportingBackupResultPropDef);
    }

    /// <summary>
    /// Sets an absolute Backup Filename.
    /// </summary>
    /// <param name="fullFileName">The full file name of the .bak file used for create the table result.</param>
    public void SetAbsoluteReportingBackupResultFile(string fullFileName)
    {
      SetAttachmentProperty(m_ReportingBackupResultPropDef, fullFileName);
    }

    /// <summary>
    /// Both flags are false: unlike the user files above, this attachment is not marked as excluded
    /// from deep copy.
    /// </summary>
    protected static TaskPropertyDefinition m_ReportingBackupResultPropDef = new TaskPropertyDefinition(
        "ReportingBackupResultFile",
        Resources.ReportingBackupResultFile_PropertyCaption,
        Resources.ReportingBackupResultFile_PropertyDescription,
        TaskPropertyType.Attachment, false, false
        );

    /// <summary>
    /// Gets or sets whether the current processed table result will use stored version in model as comparison source or no.
    /// </summary>
    public bool IsShowComparisonData
    {
      get
      {
        bool? isComparison = GetBooleanProperty(m_ShowComparisonDataPropDef);
        // A property that was never set reads as false.
        return isComparison.HasValue && isComparison.Value;
      }
      set { SetBooleanProperty(m_ShowComparisonDataPropDef, value); }
    }

    protected static TaskPropertyDefinition m_ShowComparisonDataPropDef = new TaskPropertyDefinition(
        "ShowComparisonData",
        Resources.ReportingShowComparisonData_PropertyCaption,
        Resources.ReportingShowComparisonData_PropertyDescription,
        TaskPropertyType.Boolean, false, false);

    /// <summary>
    /// Gets or sets whether the current processed table result will be saved as a new model milestone after execution.
    /// </summary>
    public bool IsSaveMilestoneOnFinish
    {
      get
      {
        bool? saveMilestone = GetBooleanProperty(m_SaveMilestoneOnFinishPropDef);
        // An unset property reads as false, so no milestone is saved unless it is set explicitly.
        return saveMilestone.HasValue && saveMilestone.Value;
      }
      set { SetBooleanProperty(m_SaveMilestoneOnFinishPropDef, value); }
    }

    protected static TaskPropertyDefinition m_SaveMilestoneOnFinishPropDef = new TaskPropertyDefinition(
        "SaveMilestoneOnFinish",
        Resources.ReportingSaveMilestoneOnFinish_PropertyCaption,
        Resources.ReportingSaveMilestoneOnFinish_PropertyDescription,
        TaskPropertyType.Boolean, false, false);

    /// <summary>
    /// Null when no comparison milestone has been chosen.
    /// </summary>
    public string SelectedComparisonMilestoneName
    {
      get { return GetStringProperty(m_SelectedComparisonMilestoneNamePropDef); }
      set { SetStringProperty(m_SelectedComparisonMilestoneNamePropDef, value); }
    }

    /// <summary>
    /// The stored key is "SelectComparisonMilestoneName" without the "ed"; renaming it would stop
    /// existing tasks from reading their saved value.
    /// </summary>
    protected static TaskPropertyDefinition m_SelectedComparisonMilestoneNamePropDef = new TaskPropertyDefinition(
        "SelectComparisonMilestoneName",
        Resources.ReportingSelectedMilestoneName_PropertyCaption,
        Resources.ReportingSelectedMilestoneName_PropertyDescription,
        TaskPropertyType.String, false, false);
  }
}
