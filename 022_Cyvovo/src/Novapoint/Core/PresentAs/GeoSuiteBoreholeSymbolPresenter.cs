/*
 * Presenter that reports "BoreholeSymbol" as its render handler class id. It exposes a virtual
 * Render that takes a feature item, a layer pointer and DWG options, and uses the usual
 * Dispose(true) then SuppressFinalize pattern.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class GeoSuiteBoreholeSymbolPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public override string RenderHandlerClassId
        {
            get
            {
                return "BoreholeSymbol";
            }
        }

        /// <summary>
        /// Unlike the ColorStripe presenter's Render, this overload takes a QuadriFeatureItem and
        /// no block table record pointer.
        /// </summary>
        public virtual void Render(QuadriFeatureItem featureItem, IntPtr layerPtr, PresentAsDwgOptions options)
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
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
