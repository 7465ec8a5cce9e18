/*
 * Text symbol presenter that reports "TextSymbol" as its render handler class id. It holds a text
 * style handle, an index, a height and text symbol drawing attributes. Disposal calls
 * Dispose(true) and then suppresses finalization.
 */
using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class DefaultOSGTextSymbolPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        protected IntPtr m_textStyleId;

        protected int m_index;

        /// <summary>
        /// Per-instance and protected, not static.
        /// </summary>
        protected log4net.ILog m_log;

        protected double m_height;

        protected TextSymbolDrawingAttrs m_drawingAttribute;

        public override string RenderHandlerClassId
        {
            get { return "TextSymbol"; }
        }        

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // The virtual overload lets a subclass add cleanup before finalization is suppressed.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
