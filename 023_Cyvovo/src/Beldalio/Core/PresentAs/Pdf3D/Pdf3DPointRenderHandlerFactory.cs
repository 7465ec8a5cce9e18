/*
 * Provides the Pdf3D point renderer under the key "Point". Every CreateRenderHandler call gives a
 * new Pdf3DPointRenderHandler, and DefaultDrawingAttributes hands out one PointDrawingAttrs
 * created in the constructor. Dispose passes through DisposeManaged to dispose those attributes.
 */
using log4net;
using System;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.CommonTools;
using Cyvovo.Beldalio.Core.PresentationTools;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Core.UI.UserControls;
using Cyvovo.Beldalio.QuadriModel.Objects;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D
{
  public class Pdf3DPointRenderHandlerFactory : IRenderHandlerFactory, IDisposable
  {
    /// <summary>
    /// Protected so subclasses can replace the defaults. Whatever object is stored here when
    /// Dispose runs is the one disposed.
    /// </summary>
    protected PointDrawingAttrs m_defAttr;

    public Pdf3DPointRenderHandlerFactory()
    {
      this.m_defAttr = new PointDrawingAttrs();
    }

    public virtual IRenderHandler CreateRenderHandler()
    {
      return (IRenderHandler) new Pdf3DPointRenderHandler();
    }

    public virtual string RenderHandlerType
    {
      get
      {
        return "Point";
      }
    }

    public virtual string RenderHandlerDescription
    {
      get
      {
        return "Default Point Render Handler for Pdf3D";
      }
    }

    public virtual DrawingAttributes DefaultDrawingAttributes
    {
      get
      {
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
      IDisposable defAttr = (object) this.m_defAttr as IDisposable;
      if (defAttr == null)
        return;
      // m_defAttr is not set to null afterwards, so a second Dispose call reaches the attributes'
      // Dispose again.
      defAttr.Dispose();
    }

    private void DisposeManaged()
    {
      this.DisposeDefaultAttributes();
    }
  }
}
