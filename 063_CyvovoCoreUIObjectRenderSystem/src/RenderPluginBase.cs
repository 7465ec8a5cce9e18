/*
 * Supplies the factory lookups of a render plugin, leaving target matching, default attributes and
 * factory creation to subclasses. Each lookup first calls ensureFactoriesInitialized, which fills
 * m_Factories. The registry uses the supported-type list to bind a type to a plugin and the
 * per-type lookup to fetch the factory.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Plugins;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  /// <summary>
  /// Base implementation for <see cref="IRenderPlugin"/>.
  /// </summary>
  public abstract class RenderPluginBase : IRenderPlugin
  {
    protected List<IRenderHandlerFactory> m_Factories;

    public abstract bool AppliesTo(IRenderTarget target);
    public abstract DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType);

    /// <summary>
    /// Called before every lookup, so an implementation should fill m_Factories once and return
    /// early afterwards.
    /// </summary>
    protected abstract void ensureFactoriesInitialized();

    public virtual IRenderHandlerFactory GetRenderHandlerFactoryForType(string renderHandlerType)
    {
      ensureFactoriesInitialized();

      // Returns the first factory whose RenderHandlerType equals the name, or null if none does.
      // Unlike the method below, this relies on m_Factories being non-null after initialization.
      return m_Factories.FirstOrDefault(f => renderHandlerType == f.RenderHandlerType);
    }

    /// <summary>
    /// Returns one entry per factory in list order, so two factories with the same type add a
    /// duplicate name. A null factory list gives an empty result.
    /// </summary>
    public virtual List<string> GetSupportedDrawingAttributesTypes()
    {
      var supportedDrawingAttributeTypes = new List<string>();

      ensureFactoriesInitialized();

      if (m_Factories == null)
      {
        return supportedDrawingAttributeTypes;
      }

      foreach (var factory in m_Factories)
      {
        supportedDrawingAttributeTypes.Add(factory.RenderHandlerType);
      }

      return supportedDrawingAttributeTypes;
    }

    public object Owner { get; set; }
    public bool Enabled { get; set; }
    public string Name { get; set; }
  }
}
