using System;

namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// A class for handling all settings it the Tin setup
  /// </summary>
  public class TinProperties : PropertiesBase
  {
    /// <summary>
    /// Constructor used when setup the class for further use
    /// </summary>
    public TinProperties(TaskSerializerBase serializer)
      : base(serializer)
    {
      // Each sub-settings object is built with the same serializer, so all three read and write
      // the same task's property store.
      m_SurfaceDetailSettings = new SurfaceDetailProperties(serializer);
      m_PerformanceSettings = new PerformanceProperties(serializer);
      m_RemoveTriangleSettings = new RemoveTriangleProperties(serializer);
    }

    /// <summary>
    /// Add the properities to the TaskTypeDefinition
    /// </summary>
    /// <param name="taskTypeDefinition">the definition</param>
    /// <exception cref="ArgumentNullException">Throws if argument taskTypeDefinition is null</exception>
    internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
    {
      // The null check runs before any sub-setup, so an invalid argument never leaves the
      // definition partly filled.
      if (taskTypeDefinition == null)
        throw new ArgumentNullException("taskTypeDefinition");

      // The three groups add their own properties to the one definition; their keys must not
      // clash, since they share a single store.
      SurfaceDetailProperties.SetupPropertyDefinitions(taskTypeDefinition);
      PerformanceProperties.SetupPropertyDefinitions(taskTypeDefinition);
      RemoveTriangleProperties.SetupPropertyDefinitions(taskTypeDefinition);
    }

    /// <summary>
    /// Gets the performance settings for the tin.
    /// </summary>
    /// <value>The performance settings.</value>
    public PerformanceProperties PerformanceSettings
    {
      get { return m_PerformanceSettings; }
    }

    /// <summary>
    /// Gets the remove triangle settings for the tin.
    /// </summary>
    /// <value>The remove triangle settings.</value>
    public RemoveTriangleProperties RemoveTriangleSettings
    {
      get { return m_RemoveTriangleSettings; }
    }

    /// <summary>
    /// Gets the surface detail settings for the tin.
    /// </summary>
    /// <value>The surface detail settings.</value>
    public SurfaceDetailProperties SurfaceDetailSettings
    {
      get { return m_SurfaceDetailSettings; }
    }

    #region private members
    /// <summary>
    /// The fields are readonly and set once in the constructor, so each getter always returns the
    /// same instance for the life of this object.
    /// </summary>
    private readonly PerformanceProperties m_PerformanceSettings;
    private readonly RemoveTriangleProperties m_RemoveTriangleSettings;
    private readonly SurfaceDetailProperties m_SurfaceDetailSettings;
    #endregion private members
  }
}
