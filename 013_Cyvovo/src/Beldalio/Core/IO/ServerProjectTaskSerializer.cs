/*
 * Defines a server-project task type with a selection property and a string property. Unlike the
 * static definitions in the other serializers, both property definitions are created per instance
 * inside InitializeDefinition and kept in instance fields. Selection and FeatureShapeRequest reach
 * the stored values through those fields, so they depend on InitializeDefinition having run first.
 */
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
  /// <summary>
  /// Used as a wracpper for server projects
  /// </summary>
  public class ServerProjectTaskSerializer : TaskSerializerBase
  {
    /// <summary>
    /// The tag for this task type.
    /// </summary>
    public const string TAG = "ServerProject";

    /// <summary>
    /// Assigned only in InitializeDefinition; it stays null until then.
    /// </summary>
    private TaskPropertyDefinition m_SelectionPropertyDefinition;
    private TaskPropertyDefinition m_FeatureShapeRequestDefinition;


    protected override TaskTypeDefinition InitializeDefinition()
    {
      // The key "SELECTION" identifies the stored selection query.
      m_SelectionPropertyDefinition = new TaskPropertyDefinition("SELECTION", Resources.SELECTION_PROPERTY_CAPTION, Resources.SELECTION_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

      // Keeping the property definition here for backwards compatibility reasons
      m_FeatureShapeRequestDefinition = new TaskPropertyDefinition("FEATURESHAPEREQUEST", "Feature shape request", "Feature shape request", TaskPropertyType.String);


      var iconBitmap = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ExplorerTaskProcess_svg", ConfigurationResources.ExplorerTaskProcess_svg, 16, 16);
      // Uses the shorter constructor form, which passes no child rules, quit flag or version.
      TaskTypeDefinition taskDefinition = new TaskTypeDefinition(TAG,
          "Server project",
          "Server project",
          iconBitmap,
          ConfigurationResources.ExplorerTaskProcess_svg,
          new TaskPropertyDefinition[] { m_SelectionPropertyDefinition, m_FeatureShapeRequestDefinition }
      );
      return taskDefinition;
    }

    public QuadriSelection Selection
    {
      get
      {
        return GetSelection(m_SelectionPropertyDefinition);
      }
      set
      {
        SetSelection(m_SelectionPropertyDefinition, value);
      }
    }

    public string FeatureShapeRequest
    {
      get
      {
        return GetStringProperty(m_FeatureShapeRequestDefinition);
      }
      set
      {
        SetStringProperty(m_FeatureShapeRequestDefinition, value);
      }
    }
  }
}
