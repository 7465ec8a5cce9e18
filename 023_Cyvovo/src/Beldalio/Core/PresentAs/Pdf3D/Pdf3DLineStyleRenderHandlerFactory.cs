/*
 * Registers the Pdf3D renderer for line-style objects under the key "LineStyle". Callers get a new
 * Pdf3DLineStyleRenderHandler from each CreateRenderHandler call, but all of them share one
 * LineStyleDrawingAttrs made at construction. Dispose releases that shared object.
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
  public class Pdf3DLineStyleRenderHandlerFactory : IRenderHandlerFactory, IDisposable
  {
    protected LineStyleDrawingAttrs m_defAttr;

    public Pdf3DLineStyleRenderHandlerFactory()
    {
      this.m_defAttr = new LineStyleDrawingAttrs();
    }

    public virtual IRenderHandler CreateRenderHandler()
    {
      return (IRenderHandler) new Pdf3DLineStyleRenderHandler();
    }

    public virtual string RenderHandlerType
    {
      get
      {
        return "LineStyle";
      }
    }

    public virtual string RenderHandlerDescription
    {
      get
      {
        return "Default LineStyle Render Handler for Pdf3D";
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
      // Both branches end in DisposeDefaultAttributes, so a disposing call and a non-disposing
      // call from a subclass do the same cleanup.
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
      // Unlike the null-tolerant as-casts in the other Pdf3D factories, the cast below is direct.
      // It assumes LineStyleDrawingAttrs implements IDisposable. The null check only covers a
      // field a subclass has cleared.
      LineStyleDrawingAttrs defAttr = this.m_defAttr;
      if ((object) defAttr == null)
        return;
      ((IDisposable) defAttr).Dispose();
    }

    private void DisposeManaged()
    {
      this.DisposeDefaultAttributes();
    }
  }
}
