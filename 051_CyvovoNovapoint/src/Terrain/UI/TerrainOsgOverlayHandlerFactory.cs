using System;
using log4net;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Terrain.UI
{
  /// <summary>
  /// The class is a render handler factory for TerrainOsgOverlayHandler. 
  /// </summary>
  public class TerrainOsgOverlayHandlerFactory : IRenderHandlerFactory, IDisposable
  {
    #region Main methods
    public TerrainOsgOverlayHandlerFactory()
    {
      // The attributes are created lazily in DefaultDrawingAttributes, not here.
      m_defaultDrawingAttribute = null;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Creates an instance of the render handler for the terrain.
    /// </summary>
    /// <returns>Returns an instance of the render handler for the terrain.</returns>
    public virtual IRenderHandler CreateRenderHandler()
    {
      // Each call builds a new overlay handler; handlers are never shared between callers.
      return new TerrainOsgOverlayHandler();
    }
    #endregion

    #region Public virtual properties
    /// <summary>
    /// Gets the type of the overlayed render handler.
    /// </summary>
    public virtual string RenderHandlerType
    {
      get
      {
        // Must stay different from the plain factory's "Terrain" so the normal and overlaid
        // drawing paths can be told apart.
        return ("TerrainOverlayed");
      }
    }


    /// <summary>
    /// Gets the description of the overlayed render handler.
    /// </summary>
    public virtual string RenderHandlerDescription
    {
      get
      {
        return ("Terrain OSG Overlay Render Handler Factory");
      }
    }

    /// <summary>
    /// Gets the default drawing attributes for the overlayed render handler.
    /// </summary>
    public virtual DrawingAttributes DefaultDrawingAttributes
    {
      get
      {
        // Created on first access, then the same instance is returned to every caller until
        // Dispose clears it.
        if (m_defaultDrawingAttribute == null)
          m_defaultDrawingAttribute = new TerrainDrawingAttrs();
        return (m_defaultDrawingAttribute);
      }
    }

    TerrainDrawingAttrs m_defaultDrawingAttribute;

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
        if (m_defaultDrawingAttribute != null)
        {
          (m_defaultDrawingAttribute as IDisposable)?.Dispose();
        }
        // Cleared so that a later read creates a new instance instead of returning a disposed one.
        m_defaultDrawingAttribute = null;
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
