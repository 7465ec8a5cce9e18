using System;
using System.Xml;

namespace Cyvovo.Novapoint.Core.IO
{

  /// <summary>
  /// A base class for Task serializer with background image support
  /// </summary>
  public abstract class BackgroudImageTaskSerializerBase : PresentationTaskSerializerBase
  {
    #region private members
    /// <summary>
    /// This definition is static, so one instance is shared by every subclass and added to each
    /// subclass's definition.
    /// </summary>
    protected static TaskPropertyDefinition m_BackgroundImageXmlPropDef = new TaskPropertyDefinition
      (
      "Input.BackgroundImageXml.GraphicalWindow",
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.BackgroundImage_PropertyCaption,
      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.BackgroundImage_PropertyDescription,
      TaskPropertyType.String);

    /// <summary>
    /// The cache fields are protected so subclasses can fill them; the setter below clears them
    /// whenever the xml changes.
    /// </summary>
    protected XmlElement m_BackgroundImageXmlCache;

    protected string m_BackgroundImageXmlCacheFrom;
    #endregion private members

    #region protected methods
    /// <summary>
    /// For sub classes to pass their TaskTypeDefinition to all the task properties for background image is added.
    /// </summary>
    protected BackgroudImageTaskSerializerBase(TaskTypeDefinition definition)
      : base(SetupDefinition(definition))
    {
    }

    /// <summary>
    /// Initalizes task definition
    /// </summary>
    sealed protected override TaskTypeDefinition InitializeDefinition()
    {
      // This is sealed and always throws, because the definition arrives through the constructor
      // instead; a subclass cannot override it to build another one.
      throw new InvalidOperationException("InitializeDefinition should never be called on DesignTaskSerializerBase");
    }

    /// <summary>
    /// Sets up definitions.
    /// </summary>
    private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
    {
      // The null check has to run inside this static helper, because it is called in the base
      // constructor argument before any constructor body runs.
      if (definition == null)
        throw new ArgumentNullException("definition");

      // Background image xml
      definition.AddProperty(m_BackgroundImageXmlPropDef);
      // The same definition object is returned with the background image property added to it.
      return definition;
    }
    #endregion protected methods

    /// <summary>
    /// Get or sets xml containing image name and transforms to map from grid coordinates
    /// to bitmap coordinates. 
    /// </summary>
    public string BackgroundImageXml
    {
      // The getter reads the stored string directly and does not use the cache.
      get { return GetStringProperty(m_BackgroundImageXmlPropDef); }
      set
      {
        // Both cache fields are cleared before the new value is stored, so cached xml parsed from
        // the old string cannot outlive the change.
        m_BackgroundImageXmlCache = null;
        m_BackgroundImageXmlCacheFrom = null;
        SetStringProperty(m_BackgroundImageXmlPropDef, value);
      }
    }
  }
}
