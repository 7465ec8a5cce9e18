/*
 * Presenter that reports "ColorStripe" as its render handler class id. It exposes a virtual Render
 * that takes an object item, a block table record pointer, a layer pointer and DWG options.
 * Disposal uses the usual pattern: Dispose(true), then SuppressFinalize.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class ColorStripeOSGPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        /// <summary>
        /// Static, so one logger is shared by every instance of this presenter.
        /// </summary>
        public static log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(ColorStripeOSGPresenter));

        public override string RenderHandlerClassId
        {
            get
            {
                return "ColorStripe";
            }
        }

        public virtual void Render(Cyvovo.Core.Model.IObjectItem obj, IntPtr bloctableRecord, IntPtr layerPtr, PresentAsDwgOptions options)
        {
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            // Keeps a finalizer in any derived type from running again after an explicit Dispose.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
