using Novapoint.Core.IO.ObjectCodeIndex;
using Novapoint.Core.QuadriModel;
using Novapoint.Core.UI.CommonRender;
using Novapoint.Core.UI.RenderPlugin;
using Novapoint.Core.UI.Utils;
using System;
using Cyvovo.Core;
using Cyvovo.Core.IO.ConfigFileForMap;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.AlignmentOSGRender;
using Cyvovo.Core.UI.ProfileModel;
using Cyvovo.Core.UI.UIUtilities;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.IO.WMF;
using Cyvovo.Novapoint.Core.QuadriModel.Drawing;
using Cyvovo.Novapoint.Core.QuadriModel.Object;
using Cyvovo.Novapoint.Core.RenderSystem.OSGCommonRender;
using Cyvovo.Novapoint.Core.RenderSystem.RSPlugins.OSGDefaultRender;
using Cyvovo.Novapoint.Core.UI.TinDrawingAttributes;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Exports objects drawn by the "TIN" render handler to a drawing.
    /// </summary>
    class TinOSGPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public override string RenderHandlerClassId { get { return "TIN"; } }        

        /// <summary>
        /// Native layer handles for arrows and labels. These are raw pointers that the garbage
        /// collector neither tracks nor releases.
        /// </summary>
        protected IntPtr m_arrowLayer;
        protected IntPtr m_labelLayer;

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

        /// <summary>
        /// Finalization is suppressed once Dispose(true) has run.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
