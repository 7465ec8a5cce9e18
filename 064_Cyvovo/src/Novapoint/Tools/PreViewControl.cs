using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Process-wide holder of one preview window per kind; the windows live in static fields, so
    /// every caller shares them.
    /// </summary>
    public class PreViewControl
    {
        private static PreViewControl m_instance;
        private static UiWindowBase m_filesWindow;
        private static UiWindowBase m_convertedWindow;
        private static UiWindowBase m_transformedWindow;
        private static UiWindowBase m_stakeoutWindow;
        private static UiWindowBase m_segmentationWindow;

        /// <summary>
        /// Private so getInstance is the only way to create it; construction clears all stored
        /// window references.
        /// </summary>
        private PreViewControl()
        {
            m_instance = this;
            m_filesWindow = null;
            m_convertedWindow = null;
            m_transformedWindow = null;
            m_stakeoutWindow = null;
            m_segmentationWindow = null;
        }

        public static PreViewControl getInstance()
        {
            // Lazy creation without locking, so it assumes calls come from the UI thread.
            return m_instance ?? (m_instance = new PreViewControl());
        }

        public void OpenWindowForFiles(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule)
        {
            // Files and source previews share m_filesWindow, so opening one closes the other.
            OpenWindow(model, queries, drawingRule, ref m_filesWindow, Resources.FilesText);
        }

        public void OpenWindowForSource(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule)
        {
            OpenWindow(model, queries, drawingRule, ref m_filesWindow, Resources.SourceModelPreview);
        }

        public void OpenWindowForTransformed(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule)
        {
            OpenWindow(model, queries, drawingRule, ref m_transformedWindow, Resources.PreviewTransformed);
            // Zoom runs straight after opening; a window that does not implement IZoom would throw
            // in ZoomExtentsWindow.
            ZoomExtentsWindow(m_transformedWindow);
        }

        public void OpenWindowForTransformed(QuadriModel model)
        {
            // Unlike the query overload, this keeps an existing transformed window and does not
            // rebuild it.
            if (!isExistingWindow(m_transformedWindow))
            {
                m_transformedWindow = OpenNewWindowForModel(model, "Cyvovo.Novapoint.Core.UI.OSG.Window2D", Resources.PreviewTransformed);
                ZoomExtentsWindow(m_transformedWindow);
            }
        }

        public void OpenWindowForConverted(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule)
        {
            OpenWindow(model, queries, drawingRule, ref m_convertedWindow, Resources.PreviewConverted);
        }

        public void OpenWindowForStakeOut(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule)
        {
            OpenWindow(model, queries, drawingRule, ref m_stakeoutWindow, Resources.PreviewStakeOut);
        }

        public void OpenWindowForSegmentation(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule)
        {
            OpenWindow(model, queries, drawingRule, ref m_segmentationWindow, Resources.PreviewSegmentation);
        }

        /// <summary>
        /// Any previous window in the slot is closed and disposed first, so each kind shows at most
        /// one preview and the ref slot always ends up holding the newest one.
        /// </summary>
        private void OpenWindow(QuadriModel model, IEnumerable<IQuery> queries, string drawingRule, ref UiWindowBase window, string windowText)
        {
            if (isExistingWindow(window))
            {
                window.Close();
                window.Dispose();
            }

            // if queries is null or empty use ObjectModel instance else run queries
            if (queries == null || !queries.Any())
            {
                // With no queries, the whole model is drawn using the drawing rule file.
                window = OpenNewWindowWithDrawingRule(model, "Cyvovo.Novapoint.Core.UI.OSG.Window2D", windowText, drawingRule);
            }
            else
            {
                // Each query is wrapped as its own display source, so results are drawn per query
                // rather than merged.
                var sourceQueries = new List<SourceDisplayDataPair>(queries.Select(q => new SourceDisplayDataPair(new QueryObjectSetPair(q))));
                window = OpenNewWindowWithMap("Cyvovo.Novapoint.Core.UI.OSG.Window2D", sourceQueries, windowText, drawingRule);
            }
        }

        /// <summary>
        ///  Opens a new window for the specified model. There will always be a new window for each call.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="windowType">Window type to display the model. E.g "Cyvovo.Novapoint.Core.UI.GIS.GISWindow"</param>
        /// <param name="text">Caption of the window.</param>
        /// <returns></returns>
        private UiWindowBase OpenNewWindowForModel(ObjectModel model, string windowType, string text)
        {
            // check something
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // find window def of passed model and type
            var wm = ApplicationBase.Instance.UI.WindowManager;
            var wdef = wm.FindWindowDefinitionByType(windowType);

            // Open new window. This will always create a new instance.
            return NovapointCreator.Instance.OpenNewWindow(wdef, model, text);
        }

        private UiWindowBase OpenNewWindowWithDrawingRule(ObjectModel model, string windowType, string text, string drawingRuleFile)
        {
            // check something
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // find window def of passed model and type
            var chosenModels = new List<IModel>();
            chosenModels.Add(model);

            var wm = ApplicationBase.Instance.UI.WindowManager;
            var wdef = wm.FindWindowDefinitionByType(windowType);

            // Open new window. This will always create a new instance.
            return NovapointCreator.Instance.OpenNewWindow(wdef, chosenModels, text, drawingRuleFile);
        }

        private UiWindowBase OpenNewWindowWithMap(string windowType, ICollection<SourceDisplayDataPair> sourceQueries, string text, string drawingRuleFile)
        {
            // find window def of passed model and type
            var wm = ApplicationBase.Instance.UI.WindowManager;
            var wdef = wm.FindWindowDefinitionByType(windowType);

            // Open new window. This will always create a new instance.
            return NovapointCreator.Instance.OpenNewWindow(wdef, sourceQueries, text, drawingRuleFile);
        }

        /// <summary>
        /// Open a new window for a model. A new window is only opened if a window does not already exist
        /// with the specified model.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="windowType">Window type to display the model. E.g "Cyvovo.Novapoint.Core.UI.GIS.GISWindow"</param>
        /// <param name="text">Caption of the window.</param>
        /// <param name="args"></param>
        /// <returns></returns>
        private UiWindowBase OpenWindowForModelNewOrBeside(QuadriModel model, string windowType, string text, FormOpenEventArgs args)
        {
            UiWindowBase win = null;

            // find window def of passed model and type
            var wm = ApplicationBase.Instance.UI.WindowManager;
            var wdef = wm.FindWindowDefinitionByType(windowType);
            // With no window definition for the type, this returns null and does not wait.
            if (wdef != null)
            {
                // find window of specified type
                win = args.BesideWindow != null ?
                    // Open window beside the current window
                    NovapointCreator.Instance.OpenNewWindowBeside(wdef, model, text, args) :
                    // Open new window. This will always create a new instance.
                    NovapointCreator.Instance.OpenNewWindow(wdef, model, text);

                // Need to wait for the window to render,
                // otherwise it will ZoomExtents too early
                Thread.Sleep(4000);
            }

            // The blocking sleep above holds up the calling thread for four seconds on every open.
            return win;
        }

        public void ZoomExtentsConvertedPreview()
        {
            // Does nothing when no converted window was opened or it cannot zoom.
            if (m_convertedWindow is IZoom zoom)
            {
                zoom.ZoomExtents();
            }
        }

        public void ZoomExtentsWindow(UiWindowBase previewWindow)
        {
            if (previewWindow == null)
            {
                return;
            }

            // A window that is not IZoom makes zoom null, and the call below throws.
            var zoom = previewWindow as IZoom;
            zoom.ZoomExtents();
        }

        public void ZoomExtentsActiveWindow()
        {
            if (Novapoint.Instance.UI.WindowManager.FindActiveWindow() is IZoom zoom)
            {
                zoom.ZoomExtents();
            }
        }

        /// <summary>
        /// A stored reference can outlive its window after the user closes it; membership in the
        /// window manager's list decides whether it is still open.
        /// </summary>
        private bool isExistingWindow(UiWindowBase window)
        {
            if (window == null)
            {
                return false;
            }

            return ApplicationBase.Instance.UI.WindowManager.Windows.Contains(window);
        }

        public void CloseStakeOutWindow()
        {
            // The field is cleared only when the window is still registered; a stale reference is
            // left in place but is harmless, since later checks skip it.
            if (isExistingWindow(m_stakeoutWindow))
            {
                m_stakeoutWindow.Close();
                m_stakeoutWindow.Dispose();
                m_stakeoutWindow = null;
            }
        }

        public void CloseSegmentationWindow()
        {
            if (isExistingWindow(m_segmentationWindow))
            {
                m_segmentationWindow.Close();
                m_segmentationWindow.Dispose();
                m_segmentationWindow = null;
            }
        }

        public void CloseConvertedWindow()
        {
            if (isExistingWindow(m_convertedWindow))
            {
                m_convertedWindow.Close();
                m_convertedWindow.Dispose();
                m_convertedWindow = null;
            }
        }
    }
}
