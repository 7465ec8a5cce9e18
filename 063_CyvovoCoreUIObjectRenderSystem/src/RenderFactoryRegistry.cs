/*
 * Maps render handler type names to the plugin and per-target factories that create handlers for
 * them. Entries are built lazily on lookup from the plugins in RenderPlugins, and the list's order
 * decides which plugin wins. A type is bound to the first plugin that lists it among its supported
 * types. Factories are cached per concrete render target type, taken from the first plugin that
 * applies to the target and offers that type. Failed lookups are not cached, so they are searched
 * again on the next call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  public class RenderFactoryRegistry
  {

    /// <summary>
    /// Plugin is used for default drawing attributes. The factories can come from other plugins
    /// that apply to a given target.
    /// </summary>
    internal class RegistryEntry
    {
      public Dictionary<Type, IRenderHandlerFactory> RenderHandlerFactories;
      public IRenderPlugin Plugin;
    };

    public RenderFactoryRegistry() { }

    /// <summary>
    /// Returns null when no plugin supports the type or no factory exists for this target's type.
    /// </summary>
    public virtual IRenderHandler CreateRenderHandler(string handlerType, IRenderTarget target)
    {
      IRenderHandlerFactory factory = GetRenderHandlerFactory(handlerType, target);
      if (factory == null)
      {
        return null;
      }

      return factory.CreateRenderHandler();
    }

    /// <summary>
    /// Uses only the plugin bound to the type; it does not need a target.
    /// </summary>
    public virtual DrawingAttributes CreateDrawingAttributes(string handlerType)
    {
      EnsurePluginInitializedFor(handlerType);

      if (!m_Registry.ContainsKey(handlerType))
      {
        return null;
      }

      return m_Registry[handlerType].Plugin.CreateDefaultDrawingAttributesForType(handlerType);
    }

    private IRenderHandlerFactory GetRenderHandlerFactory(string handlerType, IRenderTarget target)
    {
      if (handlerType == null)
      {
        m_Log.Error("RenderHandler type is NULL!");
        return null;
      }

      EnsurePluginInitializedFor(handlerType, target);

      if (!m_Registry.ContainsKey(handlerType))
      {
        return null;
      }

      // target must be non-null, since its runtime type is the cache key.
      Type targetType = target.GetType();

      if (!m_Registry[handlerType].RenderHandlerFactories.ContainsKey(targetType))
      {
        return null;
      }

      RegistryEntry registryEntry = m_Registry[handlerType];
      if (!registryEntry.RenderHandlerFactories.ContainsKey(targetType))
      {
        return null;
      }

      return registryEntry.RenderHandlerFactories[targetType];
    }

    /// <summary>
    /// Returns the live list, so plugins added or removed by callers change later lookups.
    /// </summary>
    public List<IRenderPlugin> RenderPlugins
    {
      get { return m_RenderPlugins; }
    }

    /// <summary>
    /// A copy of the types resolved so far, not of every type the plugins support.
    /// </summary>
    public List<string> RenderHandlerTypes
    {
      get
      {
        return new List<string>(m_Registry.Keys);
      }
    }

    private void EnsurePluginInitializedFor(string handlerType)
    {
      if (!m_Registry.ContainsKey(handlerType))
      {
        // The first plugin whose supported list contains the type wins, and later plugins are
        // never consulted for it.
        foreach (var plugin in m_RenderPlugins)
        {
          if (plugin.GetSupportedDrawingAttributesTypes().Contains(handlerType))
          {
            RegistryEntry registryEntry = new RegistryEntry();
            registryEntry.Plugin = plugin;
            m_Registry[handlerType] = registryEntry;
            return;
          }
        }
      }
    }

    private void EnsurePluginInitializedFor(string handlerType, IRenderTarget target)
    {
      if (handlerType == null)
      {
        m_Log.Error("RenderHandler type is NULL!");
        return;
      }

      EnsurePluginInitializedFor(handlerType);

      if (!m_Registry.ContainsKey(handlerType))
      {
        return;
      }

      Type targetType = target.GetType();
      RegistryEntry registryEntry = m_Registry[handlerType];

      // Entries created by the single-argument overload have no factory dictionary yet, so it is
      // created here on first use with a target.
      if (registryEntry.RenderHandlerFactories == null)
      {
        registryEntry.RenderHandlerFactories = new Dictionary<Type, IRenderHandlerFactory>();
      }

      if (!registryEntry.RenderHandlerFactories.ContainsKey(targetType))
      {
        // Searches all plugins rather than only the entry's plugin. It stops at the first one that
        // applies to the target and returns a non-null factory.
        foreach (var plugin in m_RenderPlugins)
        {          
          if (plugin.AppliesTo(target))
          {
            IRenderHandlerFactory factory = plugin.GetRenderHandlerFactoryForType(handlerType);
            if (factory != null)
            {
              registryEntry.RenderHandlerFactories[targetType] = factory;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Clears both the cached entries and the plugin list, so the registry resolves nothing until
    /// plugins are added again.
    /// </summary>
    public void Dispose()
    {
      m_Registry.Clear();
      m_RenderPlugins.Clear();
    }

    private readonly List<IRenderPlugin> m_RenderPlugins = new List<IRenderPlugin>();
    private readonly Dictionary<string, RegistryEntry> m_Registry = new Dictionary<string, RegistryEntry>();

    private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
