/*
 * Exposes the Pdf3D surface renderer under the key "Surface". Each CreateRenderHandler call
 * creates a separate Pdf3DSurfaceRenderHandler, while one SurfaceDrawingAttrs from the constructor
 * serves as the default for every reader. Disposing the factory disposes that default object.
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
  public class Pdf3DSurfaceRenderHandlerFactory : IRenderHandlerFactory, IDisposable
  {
    protected SurfaceDrawingAttrs m_defAttr;

    public Pdf3DSurfaceRenderHandlerFactory()
    {
      this.m_defAttr = new SurfaceDrawingAttrs();
    }

    public virtual IRenderHandler CreateRenderHandler()
    {
      return (IRenderHandler) new Pdf3DSurfaceRenderHandler();
    }

    public virtual string RenderHandlerType
    {
      get
      {
        // This string, not the class name, is the key returned for surfaces. Changing it alters
        // how the factory is identified by its users.
        return "Surface";
      }
    }

    public virtual string RenderHandlerDescription
    {
      get
      {
        return "Default Surface Render Handler for Pdf3D";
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
      // Stops the runtime from running a finalizer a subclass might add, since the managed cleanup
      // has already happened.
      GC.SuppressFinalize((object) this);
    }

    private void DisposeDefaultAttributes()
    {
      IDisposable obj = (object) this.m_defAttr as IDisposable;
      if (obj == null)
        return;
      obj.Dispose();
    }

    private void DisposeManaged()
    {
      this.DisposeDefaultAttributes();
    }
  }
}
