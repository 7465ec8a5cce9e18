/*
 * Supplies the Pdf3D renderer for line objects under the type key "Line". Each CreateRenderHandler
 * call returns a fresh Pdf3DLineRenderHandler, while one LineDrawingAttrs built in the constructor
 * is the shared default for all callers. Disposing the factory disposes those defaults.
 */
using log4net;
using System;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.CommonTools;
using Cyvovo.Beldalio.Core.Configuration.CommonMetaData;
using Cyvovo.Beldalio.Core.PresentationTools;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Core.UI.UserControls;
using Cyvovo.Beldalio.QuadriModel.Objects;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D
{
  public class Pdf3DLineRenderHandlerFactory : IRenderHandlerFactory, IDisposable
  {
    protected LineDrawingAttrs m_defAttr;

    public Pdf3DLineRenderHandlerFactory()
    {
      this.m_defAttr = new LineDrawingAttrs();
    }

    /// <summary>
    /// The factory keeps no reference to the handler it returns, so each caller owns its handler's
    /// lifetime.
    /// </summary>
    public virtual IRenderHandler CreateRenderHandler()
    {
      return (IRenderHandler) new Pdf3DLineRenderHandler();
    }

    public virtual string RenderHandlerType
    {
      get
      {
        return "Line";
      }
    }

    public virtual string RenderHandlerDescription
    {
      get
      {
        return "Default Line Render Handler for Pdf3D";
      }
    }

    public virtual DrawingAttributes DefaultDrawingAttributes
    {
      get
      {
        // Returns the same instance on every read, so a change one caller makes is seen by every
        // later reader, even after Dispose.
        return (DrawingAttributes) this.m_defAttr;
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool A_0)
    {
      if (A_0)
      {
        this.DisposeManaged();
      }
      else
      {
        this.DisposeDefaultAttributes();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    private void DisposeDefaultAttributes()
    {
      // The as-cast gives null both when the field is null and when LineDrawingAttrs lacks
      // IDisposable, so either case skips disposal without throwing.
      IDisposable defAttr = (object) this.m_defAttr as IDisposable;
      if (defAttr == null)
        return;
      defAttr.Dispose();
    }

    private void DisposeManaged()
    {
      this.DisposeDefaultAttributes();
    }
  }
}
