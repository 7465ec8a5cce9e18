using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using log4net;
using SmartPropertyGrid;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem.Properties;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  using Resources = Cyvovo.Core.UI.ObjectRenderSystem.Properties.Resources;
  /// <summary>
  /// RenderHandlerProxy is the implementation of <see cref="IRenderHandler"/>.
  /// This class simply acts as a proxy/wrapper for another IRenderHandler instance. 
  /// The IRenderHandler instance that are actually used are determined by an instance of a
  /// <see cref="IRenderHandlerFactory"/> loaded from the RenderPlugin through the <see cref="RenderFactoryRegistry"/>.
  /// 
  /// Furter the RenderHandlerProxy has some more fixed properties.
  /// 
  /// The un-wrapped IRenderHandler are further determined by: 
  /// - the preferred IRenderTarget that the IRenderPlugin provides IRenderHandler for
  /// - the type of IRenderHandler that we want
  /// 
  /// The Enabled, DrawOrder, DrawingAttributes and DrawingRuleNode values of the proxy are forwarded to the
  /// unwrapped <see cref="IRenderHandler"/> implementation, and thereby override its own settings.
  /// 
  /// The Plugin holding the unwrapped IRenderHandler are registrated to the RenderManager on initialization 
  /// due to that the RenderManagerSectionHandler loads RenderManager plugins from the config file, and stores
  /// the to RenderManager.RenderPluginTypes.
  /// 
  /// </summary>
  public class RenderHandlerProxy : IRenderHandler, ICloneable
  {
    /// <summary>
    /// Get or set enabled status of drawing handler
    /// </summary>
    public bool Enabled
    {
      get
      {
        return m_Enabled;
      }
      set
      {
        m_Enabled = value;
        ensureActiveRenderHandler();
      }
    }

    /// <summary>
    /// Get or set target to render object state for
    /// </summary>
    public System.Collections.ObjectModel.Collection<Target> Targets
    {
      get
      {
        return m_Targets;
      }
      set
      {
        m_Targets = value;
      }
    }

    /// <summary>
    /// Signal class to begin rendering
    /// </summary>
    /// <param name="renderTarget">Render target to render object to</param>
    public void BeginRendering(IRenderTarget renderTarget)
    {
      // Selects the wrapped handler for this target for the whole session. If none is found, later
      // Render and CanRender calls do nothing and return false until the next BeginRendering.
      m_ActiveRenderHandler = this.RenderHandler(renderTarget);
      if (m_ActiveRenderHandler == null)
      {
        m_Log.WarnFormat("Couldn't find RenderHandlers of type \"{0}\" for \"{1}\"!", this.Type, renderTarget.GetType());
        return;
      }

      m_ActiveRenderHandler.BeginRendering(renderTarget);
    }

    /// <summary>
    /// Signal class to end render session
    /// </summary>
    public void EndRendering()
    {
      if (m_ActiveRenderHandler == null)
      {
        return;
      }

      m_ActiveRenderHandler.EndRendering();
    }

    /// <summary>
    /// Render object item using provided arguments
    /// </summary>
    /// <param name="objectItem">Object item to render</param>
    /// <param name="args">Arguments specifying to render item</param>
    public void Render(IObjectItem objectItem, RenderArgs args)
    {
      if (m_ActiveRenderHandler == null)
      {
        return;
      }

      // Ensure active render handler is up to date
      ensureActiveRenderHandler();

      // Render proxied handler
      m_ActiveRenderHandler.Render(objectItem, args);
    }

    /// <summary>
    /// Determines whether an object state may be rendered
    /// </summary>
    /// <param name="objectItem">Item which to check if possible to render object state for</param>
    /// <returns>true if the active render handler may render object state for item</returns>
    public bool CanRender(IObjectItem objectItem)
    {
      if (m_ActiveRenderHandler == null)
      {
        return false;
      }

      return m_ActiveRenderHandler.CanRender(objectItem);
    }

    /// <summary>
    /// Get the displayble name of render handler
    /// </summary>
    public string Name
    {
      get
      {
        if (this.Type != null)
        {
          // Falls back to the raw type string when no resource is found for it.
          if (Resources.ResourceManager.GetString(this.Type) == null) return this.Type;
          return Resources.ResourceManager.GetString(this.Type);
        }

        return "unknown";
      }
    }

    /// <summary>
    /// Get the displayble description of render handler
    /// </summary>
    public string Description
    {
      get
      {
        // Returns null when no "<Type>_Desc" resource exists.
        return Resources.ResourceManager.GetString(this.Type + "_Desc");
      }
    }

    /// <summary>
    /// Get or set draw order of render system
    /// </summary>
    public int DrawOrder
    {
      get
      {
        return m_DrawOrder;
      }
      set
      {
        m_DrawOrder = value;
        ensureActiveRenderHandler();
      }
    }

    /// <summary>
    /// Get or set type of render handler
    /// </summary>
    public string Type
    {
      get;
      set;
    }

    /// <summary>
    /// Get or set drawing attributes of render handler
    /// </summary>
    public DrawingAttributes DrawingAttributes
    {
      get;
      set;
    }

    /// <summary>
    /// Get or set reference to registered <see cref="IRenderHandlerFactory"/> types
    /// </summary>
    public RenderFactoryRegistry RenderHandlerFactoriesRegistry
    {
      private get
      {
        return m_FactoryRegistry;
      }
      set
      {
        m_FactoryRegistry = value;
      }
    }

    /// <summary>
    /// Get or set collection of all objects to draw.
    /// </summary>
    public System.Collections.Generic.ICollection<IObjectItem> AllDrawnObjects { get; set; }

    /// <summary>
    /// Get or set the node in the DrawingRules model that this render handler implements
    /// </summary>
    public DrawingRuleTreeNode DrawingRuleNode
    {
      get
      {
        return m_DrawingRuleNode;
      }
      set
      {
        m_DrawingRuleNode = value;
      }
    }

    /// <summary>
    /// Return wrapped IRenderHandler for target
    /// </summary>
    /// <param name="target">Target to retrieve IRenderHandler for</param>
    /// <returns>IRenderHandler capable of rendering object state for target if available</returns>
    public IRenderHandler RenderHandler(IRenderTarget target)
    {
      // Lazy init targets dictionary

      if (m_RenderHandlersByRenderTarget == null)
      {
        m_RenderHandlersByRenderTarget = new Dictionary<IRenderTarget, IRenderHandler>();
      }

      // Lazy init wrapped handler

      if (!(m_RenderHandlersByRenderTarget.ContainsKey(target)))
      {
        IRenderHandler newRenderHandler = this.RenderHandlerFactoriesRegistry.CreateRenderHandler(this.Type, target);
        if (newRenderHandler == null)
        {
          return null;
        }

        m_RenderHandlersByRenderTarget[target] = newRenderHandler;
      }

      IRenderHandler renderHandler = m_RenderHandlersByRenderTarget[target];

      // Ensure Enabled and DrawOrder properties are always in-sync with wrapped handler

      renderHandler.Enabled = this.Enabled;
      renderHandler.DrawingAttributes = this.DrawingAttributes;
      renderHandler.DrawingRuleNode = this.DrawingRuleNode;
      renderHandler.DrawOrder = this.DrawOrder;

      return renderHandler;
    }

    /// <summary>
    /// Get object string representation
    /// </summary>
    /// <returns>String</returns>
    public override string ToString()
    {
      return "Proxy of " + this.Type;
    }

    /// <summary>
    /// Clean up
    /// </summary>
    public void Dispose()
    {
      m_ActiveRenderHandler = null;
      m_FactoryRegistry = null;

      if (m_RenderHandlersByRenderTarget != null)
      {
        foreach (IRenderHandler renderHandler in m_RenderHandlersByRenderTarget.Values)
        {
          renderHandler.Dispose();
        }
      }

      m_RenderHandlersByRenderTarget = null;
    }

    /// <summary>
    /// Copies the proxy settings, including AllDrawnObjects, onto the active handler. This does
    /// nothing when no session has found a handler.
    /// </summary>
    private void ensureActiveRenderHandler()
    {
      if (m_ActiveRenderHandler != null)
      {
        m_ActiveRenderHandler.Enabled = this.Enabled;
        m_ActiveRenderHandler.DrawOrder = this.DrawOrder;
        m_ActiveRenderHandler.DrawingAttributes = this.DrawingAttributes;
        m_ActiveRenderHandler.AllDrawnObjects = this.AllDrawnObjects;
        m_ActiveRenderHandler.DrawingRuleNode = this.DrawingRuleNode;
      }
    }

    /// <summary>
    /// Clone this object
    /// </summary>
    /// <returns>Shallow clone of this object</returns>
    public object Clone()
    {
      // The clone gets its own dictionary but shares the wrapped handlers in it, so disposing
      // either proxy disposes handlers the other still holds. Type, DrawingRuleNode and
      // AllDrawnObjects are not copied.
      return new RenderHandlerProxy()
      {
        m_Enabled = this.m_Enabled,
        m_Targets = new System.Collections.ObjectModel.Collection<RenderHandlerProxy.Target>(this.m_Targets),
        m_DrawOrder = this.m_DrawOrder,
        m_RenderHandlersByRenderTarget = m_RenderHandlersByRenderTarget == null ? null : new System.Collections.Generic.Dictionary<IRenderTarget, IRenderHandler>(m_RenderHandlersByRenderTarget),
        m_FactoryRegistry = this.m_FactoryRegistry,
        DrawingAttributes = this.DrawingAttributes
      };
    }

    /// <summary>
    /// Available targets for handler implementation
    /// </summary>
    public enum Target
    {
      PlanWindow = 0,
      Window3D = 1,
      LongSectionWindow = 2,
      CrossSectionWindow = 3
    };

    private System.Collections.ObjectModel.Collection<RenderHandlerProxy.Target> m_Targets = new System.Collections.ObjectModel.Collection<RenderHandlerProxy.Target>();

    bool m_Enabled;
    IRenderHandler m_ActiveRenderHandler;
    int m_DrawOrder = 0;
    Dictionary<IRenderTarget, IRenderHandler> m_RenderHandlersByRenderTarget;
    private DrawingRuleTreeNode m_DrawingRuleNode = null;

    private RenderFactoryRegistry m_FactoryRegistry;

    private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
