/*
 * Presenter that reports "Isolines" as its render handler class id. It keeps a native height color
 * mapping pointer and a line weight, and disposal calls the virtual overload with true before
 * suppressing finalization.
 */
using Novapoint.Core.UI.OSGSectionWindows.OSGOrientationRenderer;
using System;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI.ColorMap;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class IsolinesOSGHandlerPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        /// <summary>
        /// Raw pointer to a native HeightColorMapping, so it can only be used in unsafe code.
        /// </summary>
        protected unsafe HeightColorMapping* m_colorMapping;

        protected OdDb.LineWeight m_lineweight;

        public override string RenderHandlerClassId
        {
            get { return "Isolines"; }
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
