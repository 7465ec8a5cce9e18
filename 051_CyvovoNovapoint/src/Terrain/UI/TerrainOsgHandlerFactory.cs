using System;
using log4net;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Terrain.UI
{
  /// <summary>
  /// The class is a render handler factory for TerrainOsgHandler. 
  /// </summary>
  public class TerrainOsgHandlerFactory : IRenderHandlerFactory, IDisposable
  {
    #region Main methods
    public TerrainOsgHandlerFactory()
    {
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Creates an instance for the render handler for the terrain.
    /// </summary>
    /// <returns>Returns an instance for the render handler for a terrain.</returns>
    public virtual IRenderHandler CreateRenderHandler()
    {
      // Each call builds a new handler; handlers are never shared between callers.
      return new TerrainOsgHandler();
    }
    #endregion

    #region Public virtual properties
    /// <summary>
    /// Gets the type of the render handler.
    /// </summary>
    public virtual string RenderHandlerType
    {
      get
      {
        // Must stay different from the overlay factory's "TerrainOverlayed" so the two factories
        // can be told apart.
        return ("Terrain");
      }
    }


    /// <summary>
    /// Gets the description of the render handler.
    /// </summary>
    public virtual string RenderHandlerDescription
    {
      get
      {
        return ("Point Cloud render handler Factory");
      }
    }

    /// <summary>
    /// Gets the default drawing attributes for the render handler.
    /// </summary>
    public virtual DrawingAttributes DefaultDrawingAttributes
    {
      get
      {
        // Created on first access, then the same instance is returned to every caller until
        // Dispose clears it.
        if (m_DrawingAttribute == null)
          m_DrawingAttribute = new TerrainDrawingAttrs();
        return (m_DrawingAttribute);
      }
    }

    TerrainDrawingAttrs m_DrawingAttribute;

    #endregion

    #region Dispose pattern
    /// <summary>
    /// Disposes the object.
    /// </summary>
    /// <param name="disposing">Pass true to dispose managed resources.</param>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        //dispose managed resources
        if (m_DrawingAttribute != null)
        {
          (m_DrawingAttribute as IDisposable)?.Dispose();
        }
        // Cleared so that a later read creates a new instance instead of returning a disposed one.
        m_DrawingAttribute = null;
      }
    }

    /// <summary>
    /// Disposes the object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
