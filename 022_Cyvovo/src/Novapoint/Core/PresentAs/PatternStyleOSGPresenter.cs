/*
 * Holds the settings for drawing a hatch pattern under the class id "PatternStyle": a pattern
 * name, a transparency byte, an index, a hatch pattern type, a scale and an unmanaged pattern
 * pointer. Both branches of Dispose(bool) end in _Dispose, so explicit disposal and the
 * non-disposing path run the same cleanup.
 */
using log4net;
using Novapoint.Core.IO.ObjectCodeIndex;
using Novapoint.Core.QuadriModel;
using Novapoint.Core.UI.RenderPlugin;
using Novapoint.Core.UI.StyleOSGRenderPlugin;
using Novapoint.Core.UI.UIUtilities;
using Novapoint.Core.UI.Utils;
using System;
using Cyvovo.Core;
using Cyvovo.Core.IO.ConfigFileForMap;
using Cyvovo.Core.IO.ObjectCodeIndex;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.IO.WMF;
using Cyvovo.Novapoint.Core.QuadriModel.Drawing;
using Cyvovo.Novapoint.Core.QuadriModel.Object;
using Cyvovo.Novapoint.Core.RenderSystem.OSGCommonRender;
using Cyvovo.Novapoint.Core.RenderSystem.RSPlugins.OSGDefaultRender;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    partial class PatternStyleOSGPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        /// <summary>
        /// Returns the fixed key that identifies this presenter.
        /// </summary>
        public override string RenderHandlerClassId { get { return "PatternStyle"; } }

        protected string m_patternName;
        protected byte m_transparentValue;

        protected int m_index;

        protected OdDbHatch.HatchPatternType m_type;
        protected double m_scale;

        unsafe protected ss* m_hatchPattern;

        #region IDisposable Members

        private void DisposeMethod()
        {
            this._Dispose();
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
            // Stops a finalizer from running cleanup again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// One logger shared by every instance of the class.
        /// </summary>
        public static ILog m_log = LogManager.GetLogger(typeof(PatternStyleOSGPresenter));
    }
}
