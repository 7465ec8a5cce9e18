/*
 * Surface presenter that reports "Surface" as its render handler class id. It keeps a transparency
 * value and two flags, one for filling and one for drawing edges. Disposal calls the virtual
 * overload with true and then suppresses finalization.
 */
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.PresentAs;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class DefaultOSGSurfacePresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        /// <summary>
        /// Stored as a byte, so the transparency value is limited to 0 through 255.
        /// </summary>
        protected byte m_transparentValue;

        protected bool m_isFilled;

        protected bool m_isDrawEdge;

        public override string RenderHandlerClassId
        {
            get { return "Surface"; }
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
