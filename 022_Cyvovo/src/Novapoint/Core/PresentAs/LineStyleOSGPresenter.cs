/*
 * Line style presenter that reports "LineStyle" as its render handler class id. It holds an index,
 * a scale, a line weight, a native line type handle, a start offset and a distance. Disposal calls
 * Dispose(true) and then suppresses finalization.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class LineStyleOSGPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        protected int m_index;

        protected double m_scale;

        protected OdDb.LineWeight m_lineweight;

        /// <summary>
        /// Native handle to a line type, kept as an IntPtr.
        /// </summary>
        protected IntPtr m_lineTypeId;

        protected double m_startOffset;

        protected double m_distance;

        public override string RenderHandlerClassId
        {
            get { return "LineStyle"; }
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
