/*
 * Describes the TrimTinSurface task, which has one input: a query for the TIN surfaces used in
 * trimming, exposed as a QuadriSelection.
 */
namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Task Serializer for the trim tin surface task
  /// </summary>
  public class TrimTinSurfaceTaskSerializer : TaskSerializerBase
  {
    /// <summary>
    /// This tag is private here, so other code cannot refer to this task's tag through the class.
    /// </summary>
    private const string TAG = "TrimTinSurface";

    /// <summary>
    /// These are static, so the resource strings are read once per type, not once per instance.
    /// </summary>
    private static readonly string NAME = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TrimTinSurfaceTaskSerializer_NAME;
    private static readonly string DESCRIPTION = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TrimTinSurfaceTaskSerializer_DESCRIPTION;

    private const string TIN_SURFACE_FEATURES_PROPERTY = "TIN_SURFACE_FEATURES";

    /// <summary>
    /// Built by a field initializer, so the definition exists before any base constructor runs and
    /// InitializeDefinition only wraps it. Each instance gets its own definition object.
    /// </summary>
    private readonly TaskPropertyDefinition m_TinSurfaceFeaturesProperty = new TaskPropertyDefinition(
      TIN_SURFACE_FEATURES_PROPERTY,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TIN_SURFACE_FEATURES_PROPERTY_CAPTION,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TIN_SURFACE_FEATURES_PROPERTY_DESCRIPTION,
      TaskPropertyType.NormalInputQuery);

    #region protected/internal methods
    /// <summary>
    /// Initalizes task definition
    /// </summary>
    protected override TaskTypeDefinition InitializeDefinition()
    {
      return new TaskTypeDefinition(TAG, NAME,
                                    DESCRIPTION,
                                    new[] { m_TinSurfaceFeaturesProperty });
    }
    #endregion protected/internal methods

    /// <summary>
    /// The TIN surfaces that would be used to trim the TIN surface 
    /// </summary>
    public QuadriSelection TinSurfaceSelection
    {
      get { return GetSelection(m_TinSurfaceFeaturesProperty); }
      set { SetSelection(m_TinSurfaceFeaturesProperty, value); }
    }
  }
}
