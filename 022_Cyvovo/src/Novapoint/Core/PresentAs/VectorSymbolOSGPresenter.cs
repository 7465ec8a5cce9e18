/*
 * Presenter registered under the class id "VectorSymbol" that holds the settings for placing a
 * symbol: block and layer handles, an offset and scale, a placement mode, and rotation and spacing
 * along a line. It also holds a colour flag and the export options. Both cleanup methods are
 * empty, so Dispose only suppresses finalization.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using static Cyvovo.Novapoint.Core.UI.VectorSymbolDrawingAttrs;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class VectorSymbolOSGPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public override string RenderHandlerClassId { get { return "VectorSymbol"; } }

        protected IntPtr m_blockTableRecord;

        protected double m_offsetX;
        protected double m_offsetY;
        protected double m_scale;

        protected int m_index;

        /// <summary>
        /// These fields set where symbols go: the placement mode, whether they turn to follow the
        /// line, the start offset and distance along it, a fixed rotation and whether a global
        /// colour replaces their own.
        /// </summary>
        protected PlacementObjectEnum m_placement;
        protected bool m_bRotateAlongLine;
        protected double m_startOffset;
        protected double m_distance;
        protected double m_rotate;
        protected bool m_buseGlobalColor;

        protected IntPtr m_layerPtr;

        protected PresentAsDwgOptions m_options;

        private void _Dispose()
        {
        }

        private void DisposeMethod()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.DisposeMethod();
            else
                this._Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Stops a finalizer from running once Dispose has been called.
            GC.SuppressFinalize(this);
        }
    }
}
