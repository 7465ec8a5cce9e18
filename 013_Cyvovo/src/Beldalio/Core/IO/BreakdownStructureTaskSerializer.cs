/*
 * Defines a breakdown-structure task type and typed access to its stored values. The static
 * SetupDefinition builds the type definition, and both the constructor (through the base call) and
 * the InitializeDefinition override use it, so either path yields the same tag, icon, property
 * list and version 1.11. The instance properties read and write task values through base helpers,
 * keyed by the static property definitions declared at the end of the class.
 */
using System;
using System.Linq;

using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
  public class BreakdownStructureTaskSerializer : PresentationTaskSerializerBase
  {
    /// <summary>
    /// Values are stored as their integer positions (None = 0 through Task = 5), so reordering or
    /// inserting members changes what existing stored numbers mean.
    /// </summary>
    public enum BreakdownTypes { None, Spatial, Object, Classification, Network, Task };

    public const string TAG = "BREAKDOWN_STRUCTURE";

    public BreakdownStructureTaskSerializer() : base(SetupDefinition())
    {
    }

    /// <summary>
    /// Initialized the definition for this task type.
    /// </summary>
    /// <returns>The task type definition.</returns>
    protected override TaskTypeDefinition InitializeDefinition()
    {
      return SetupDefinition();
    }

    protected static TaskTypeDefinition SetupDefinition()
    {
      // The enum values of m_BreakdownType, declared near the end of the class, are what users can
      // choose from for this property.
      var properties = new TaskPropertyDefinition[] {
        m_BreakdownType
      };

      // Renders the SVG resource to a 16×16 bitmap; the same SVG resource is also passed to the
      // definition.
      var iconBitmap = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ViewExplorer_svg", ConfigurationResources.ViewExplorer_svg, 16, 16);
      TaskTypeDefinition taskDefinition = new TaskTypeDefinition(TAG,
          Resources.BreakdownStructureTaskType_Name,
          Resources.BreakdownStructureTaskType_Description,
          iconBitmap,
          ConfigurationResources.ViewExplorer_svg,
          properties,
          null, // childPermissionRules
          false, // allowQuit
          m_CurrentVersion
          );
      return taskDefinition;
    }

    /// <summary>
    /// Sets or Gets the selected task.
    /// </summary>
    public int SelectedTaskID
    {
      // FirstOrDefault on the related IDs yields 0 when there is no relation, which matches the
      // setter's use of 0 as "no task".
      get => GetTaskRelationsProperty(m_SelectedTaskDef).FirstOrDefault();
      set
      {
        // A value of 0 clears the relation instead of storing a relation to task 0.
        if (value == 0)
        {
          RemoveProperty(m_SelectedTaskDef);
        }
        else
        {
          SetTaskRelationsProperty(m_SelectedTaskDef, new int[] { value });
        }
      }
    }

    /// <summary>
    /// Sets or Gets the breakdown type.
    /// </summary>
    public BreakdownTypes BreakdownType
    {
      get
      {
        int? breakdownType = GetEnumProperty(m_BreakdownType)?.Value;
        // A task with no stored value reads as 0, that is None.
        int value = breakdownType ?? 0;          // default - This property was added in 9.7

        // A stored number outside the enum, for example 7, falls back to None rather than becoming
        // an undefined enum value.
        return Enum.IsDefined(typeof(BreakdownTypes), value) ? (BreakdownTypes)value : BreakdownTypes.None;
      }
      set => SetEnumProperty(m_BreakdownType, (int)value);
    }

    /// <summary>
    /// Gives the base class version 1.10, one step below the current definition version 1.11.
    /// </summary>
    protected override Version GetLastPreDrawingRuleAsAttachmentVersion()
    {
      return m_LastPreDrawingRuleAsAttachmentVersion;
    }

    public override DrawingRuleType DrawingRuleType => DrawingRuleType.TaskTree;

    /// <summary>
    /// A strong task-relation property, read and written only through SelectedTaskID.
    /// </summary>
    protected static TaskPropertyDefinition m_SelectedTaskDef = new TaskPropertyDefinition(
        "BREAKDOWN_TASK",
        Resources.BreakdownStructureTask_PropertyCaption,
        Resources.BreakdownStructureTask_PropertyDescription,
        TaskPropertyType.TaskRelationStrong);

    /// <summary>
    /// Each choice pairs the enum's integer with its name, so the stored number and the
    /// BreakdownType cast in the getter stay in step.
    /// </summary>
    protected static TaskPropertyDefinition m_BreakdownType = new TaskPropertyDefinition(
        "BREAKDOWN_TYPE",
        Resources.Breakdown_PropertyCaption,
        Resources.Breakdown_PropertyDescription,
        new[]
        {
          new TaskPropertyEnumValue((int)BreakdownTypes.None, BreakdownTypes.None.ToString()),
          new TaskPropertyEnumValue((int)BreakdownTypes.Spatial, BreakdownTypes.Spatial.ToString()),
          new TaskPropertyEnumValue((int)BreakdownTypes.Object, BreakdownTypes.Object.ToString()),
          new TaskPropertyEnumValue((int)BreakdownTypes.Classification, BreakdownTypes.Classification.ToString()),
          new TaskPropertyEnumValue((int)BreakdownTypes.Network, BreakdownTypes.Network.ToString()),
          new TaskPropertyEnumValue((int)BreakdownTypes.Task, BreakdownTypes.Task.ToString()),
        },
        false);

    protected static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 10);
    protected static readonly Version m_CurrentVersion = new Version(1, 11);
  }

}
