/*
 * Proposes WMTS source tasks. The user edits WmtsToolOptions (URL, layer, style, format, CRS) and
 * a feature selection in a FeatureQueryTool sub-tool, and can open 2D or 3D preview windows.
 * Confirm writes these values into a WmtsTaskSerializer and gets the task's model from a
 * WmtsModelManager, which the constructor also shares with the registered result provider. Option
 * changes are pushed into the model through UpdateWmtsModel, and selection changes replace its
 * target query. Enter hooks the sub-tool's Changed event. Exit unhooks it, closes the previews,
 * restores the initial URL and query on cancel, and removes the model when there is no task
 * definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using log4net;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class WmtsTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Stops Options_Changed from running UpdateWmtsModel again if a change notification raised
        /// during that update calls back in; for example, reading Capabilities can rewrite the URL
        /// and notify.
        /// </summary>
        private bool m_OptionsChanging;
        /// <summary>
        /// Set by Confirm and cleared by Enter; Exit reads it to tell a cancel from a confirm.
        /// </summary>
        private bool m_Confirmed;

        private FeatureQueryTool m_FeatureQueryTool;
        /// <summary>
        /// Set, like m_InitialState, only when options are loaded from an existing task, and
        /// cleared in Exit; only the URL is kept in m_InitialState.
        /// </summary>
        private IQuery m_InitialQuery;

        private WmtsToolOptions m_InitialState;
        private readonly List<UiWindowBase> m_2DPreviewWindows = new List<UiWindowBase>();
        private readonly List<UiWindowBase> m_3DPreviewWindows = new List<UiWindowBase>();
        /// <summary>
        /// One manager per tool instance, shared with m_TaskResultProvider.
        /// </summary>
        private readonly WmtsModelManager m_WmtsModelManager = new WmtsModelManager(ApplicationBase.DataManager);

        private readonly WmtsTaskResultProvider m_TaskResultProvider;

        public WmtsTool()
            :   base(new WmtsToolOptions())
        {
            m_TaskResultProvider = new WmtsTaskResultProvider(m_WmtsModelManager);
            var registry = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) as TaskPerformerRegistry;
            if (registry != null)
            {
                registry.Register(m_TaskResultProvider);
            }
        }

        public override TaskPerformerVerb Verb
        {
            get
            {
                return TaskPerformerVerb.Propose;
            }
        }

        private new WmtsToolOptions Options
        {
            get
            {
                return base.Options as WmtsToolOptions;
            }
        }

        public bool CanPreview2D()
        {
            return CanConfirm();
        }

        public bool CanPreview3D()
        {
            // A 3D preview also needs at least one selected feature whenever the sub-tool's
            // options exist.
            if (Options != null && m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null)
            {
                if (m_FeatureQueryTool.Options.FeatureCount == 0)
                    return false;
            }
            return CanConfirm();
        }

        [ActionMethod("PreviewWmts2D", "Preview Wmts Source", "CanPreview2D")]
        public void PreviewWmts2D()
        {
            // The model is created on first preview; if GetModel returns null, no window opens.
            if (Options.WmtsModel == null)
            {
                InitWmtsModel();
            }

            if (Options.WmtsModel != null)
            {
                UpdateWmtsModel();
                var window = OpenWmtsModelIn2D();
                // Tracked so that Exit can close the window.
                if (window != null)
                    m_2DPreviewWindows.Add(window);
            }
        }

        [ActionMethod("PreviewWmts3D", "Preview Wmts Source", "CanPreview3D")]
        public void PreviewWmts3D()
        {
            if (Options.WmtsModel == null)
            {
                InitWmtsModel();
            }

            if (Options.WmtsModel != null)
            {
                UpdateWmtsModel();
                var window = OpenWmtsModelIn3D();
                if (window != null)
                    m_3DPreviewWindows.Add(window);
            }
        }

        protected override bool CanConfirm()
        {
            if (!base.CanConfirm())
                return false;

            if (Options != null)
            {
                // URL, layer, format, style and CRS are all required, and so is a valid file cache
                // path.
                if (string.IsNullOrEmpty(Options.WmtsUrl) || string.IsNullOrEmpty(Options.Layer) || string.IsNullOrEmpty(Options.Format) ||
                    string.IsNullOrEmpty(Options.Style) || string.IsNullOrEmpty(Options.CRS))
                {
                    return false;
                }

                if (FileCacheManager.Instance.isValidCachePath() == false)
                    return false;

                return true;
            }

            return false;
        }

        protected override void Confirm()
        {
            // The serializer is filled before GetModel binds the model to the current task
            // definition. If a model is already bound to that task, it is reused and then brought
            // up to date by UpdateWmtsModel.
            Helper.EnsureTaskExecution(true);
            var serializer = (WmtsTaskSerializer)Helper.TaskSerializer;
            serializer.WmtsUrl = Options.WmtsUrl;
            serializer.Layer = Options.Layer;
            serializer.Style = Options.Style;
            serializer.Format = Options.Format;
            serializer.Crs = Options.CRS;
            serializer.TargetFeatures = m_FeatureQueryTool.Options.SelectionQuery;

            Options.WmtsModel = m_WmtsModelManager.GetModel(Options, Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
            UpdateWmtsModel();
            m_Confirmed = true;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new WmtsTaskSerializer();
        }

        protected override void Enter()
        {
            base.Enter();
            m_Confirmed = false;
            m_FeatureQueryTool.Options.CurrentModel = Helper.EnsureCurrentModel();
            Options.CurrentModel = Helper.EnsureCurrentModel();
            m_FeatureQueryTool.Options.Changed += FeatureQueryToolOptions_Changed;
        }

        protected override void Exit()
        {
            // Restore original model if cancellation
            if (!m_Confirmed && m_InitialState != null && Options.WmtsModel != null && !string.IsNullOrEmpty(Options.WmtsUrl) && !string.IsNullOrEmpty(Options.Style))
            {
                // Reading Capabilities loads and caches them if needed; this can replace WmtsUrl
                // with the client's base URI or show an error box.
                var test = Options.Capabilities;
                Options.WmtsModel.RemoveLayer(0);
                Options.WmtsModel.AddLayer(new Uri(m_InitialState.WmtsUrl));
                Options.WmtsModel.SelectedLayer = Options.Layer;
                Options.WmtsModel.SelectedStyle = Options.Style;
                Options.WmtsModel.SelectedFormat = Options.Format;
                Options.WmtsModel.SelectedCRS = Options.CRS;
                Options.WmtsModel.TargetQuery = m_InitialQuery;
                Options.WmtsModel.UpdateModel();
            }

            m_InitialState = null;
            m_InitialQuery = null;

            if (m_2DPreviewWindows.Any())
            {
                foreach (var window in m_2DPreviewWindows)
                {
                    window.Close();
                }
                m_2DPreviewWindows.Clear();
            }

            if (m_3DPreviewWindows.Any())
            {
                foreach (var window in m_3DPreviewWindows)
                {
                    window.Close();
                }
                m_3DPreviewWindows.Clear();
            }

            // Remove temp model in Wmts model manager
            if (Helper.CurrentTaskDefinition == null && Options.WmtsModel != null)
            {
                m_WmtsModelManager.RemoveModel(Options.WmtsModel);
            }

            if (m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null)
            {
                if (m_FeatureQueryTool.Options != null)
                {
                    m_FeatureQueryTool.Options.Changed -= FeatureQueryToolOptions_Changed;
                }
            }

            // The base exit runs last, after every preview and handler tied to this tool is gone.
            base.Exit();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var wmtsTaskSerializer = taskSerializer as WmtsTaskSerializer;
            if (wmtsTaskSerializer != null)
            {
                // The selection is applied first, so a model created by InitWmtsModel below gets
                // the task's target features.
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(wmtsTaskSerializer.TargetFeatures, m_FeatureQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
                Options.BeginUpdate();
                // WmtsUrl must be set before Layer and Style, because setting the URL clears both
                // of them.
                Options.WmtsUrl = wmtsTaskSerializer.WmtsUrl;
                Options.Layer = wmtsTaskSerializer.Layer;
                Options.Style = wmtsTaskSerializer.Style;
                Options.Format = wmtsTaskSerializer.Format;
                Options.CRS = wmtsTaskSerializer.Crs;
                Options.CurrentModel = Helper.EnsureCurrentModel();
                InitWmtsModel();
                Options.EndUpdate();

                m_InitialState = new WmtsToolOptions
                {
                    WmtsUrl = Options.WmtsUrl
                };

                // Cloned so that Exit can restore the query even after the selection has been
                // edited.
                m_InitialQuery = wmtsTaskSerializer.TargetFeatures.Clone();
            }
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // Enter, Confirm and InitWmtsModel rely on this sub-tool existing.
            m_FeatureQueryTool = new FeatureQueryTool("TargetFeatures", false, TaskPropertyType.OutputUI);
            subTools.Add(m_FeatureQueryTool);
        }

        private void InitWmtsModel()
        {
            Options.WmtsModel = m_WmtsModelManager.GetModel(Options,
                    Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
        }

        /// <summary>
        /// Opens one 2D and one 3D window showing every model of the current model set, if such
        /// window types are defined.
        /// </summary>
        private void OpenAllModelInAllWindows()
        {
            UiWindowDefinition window2dDefinition = null;
            UiWindowDefinition window3dDefinition = null;

            foreach (var windowDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDef.WindowType == typeof(Window2D))
                {
                    window2dDefinition = windowDef;
                }
                if (windowDef.WindowType == typeof(Window3D))
                {
                    window3dDefinition = windowDef;
                }

                if (window2dDefinition != null && window3dDefinition != null)
                {
                    break;
                }
            }

            if (window2dDefinition != null)
            {
                NovapointCreator.Instance.OpenNewWindow(window2dDefinition, (ICollection<IModel>)ApplicationBase.DataManager.CurrentModelSet.Models);
            }

            if (window3dDefinition != null)
            {
                NovapointCreator.Instance.OpenNewWindow(window3dDefinition, (ICollection<IModel>)ApplicationBase.DataManager.CurrentModelSet.Models);
            }
        }

        private UiWindowBase OpenWmtsModelIn2D()
        {
            UiWindowDefinition window2dDefinition = null;
            foreach (var windowDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDef.WindowType == typeof(Window2D))
                {
                    window2dDefinition = windowDef;
                }

                if (window2dDefinition != null)
                {
                    break;
                }
            }
            // The preview shows the WMTS model together with the active model.
            var models = new List<IModel>() { Options.WmtsModel, ApplicationBase.DataManager.ActiveModel };

            var taskName = Helper.CurrentTaskDefinition != null ? Helper.CurrentTaskDefinition.Name : Helper.TaskName;
            // Returns null when no 2D window type is registered, and the caller then tracks
            // nothing.
            return window2dDefinition != null ? NovapointCreator.Instance.OpenNewWindow(window2dDefinition, models, string.Format(Resources.Preview2DWindow, taskName)) : null;
        }

        private UiWindowBase OpenWmtsModelIn3D()
        {
            UiWindowDefinition window3dDefinition = null;
            foreach (var windowDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDef.WindowType == typeof(Window3D))
                {
                    window3dDefinition = windowDef;
                }

                if (window3dDefinition != null)
                {
                    break;
                }
            }
            var models = new List<IModel>() { Options.WmtsModel, ApplicationBase.DataManager.ActiveModel };

            var taskName = Helper.CurrentTaskDefinition != null ? Helper.CurrentTaskDefinition.Name : Helper.TaskName;
            return window3dDefinition != null ? NovapointCreator.Instance.OpenNewWindow(window3dDefinition, models, string.Format(Resources.Preview3DWindow, taskName)) : null;
        }

        private void UpdateWmtsModel()
        {
            // Nothing is done unless the model is missing or its layer URL, layer, style or format
            // differs from the options; a CRS change alone does not count.
            if (Options.IsModelDirty)
            {
                if (Options.WmtsModel != null && !string.IsNullOrWhiteSpace(Options.CRS) && !string.IsNullOrWhiteSpace(Options.Format) && !string.IsNullOrWhiteSpace(Options.Layer) && !string.IsNullOrWhiteSpace(Options.WmtsUrl))
                {
                    // Layer 0 is removed first; if the URL then fails validation, the model is
                    // left without a layer.
                    Options.WmtsModel.RemoveLayer(0);

                    Uri validURI = null;
                    if (WmtsModelManager.TryCreateValidUriFromString(Options.WmtsUrl, out validURI))
                    {
                        Options.WmtsModel.AddLayer(new Uri(Options.WmtsUrl));
                    }

                    // Ensure Model creation on Capibilities 
                    var Test = Options.Capabilities;
                    Options.WmtsModel.SelectedLayer = Options.Layer;
                    Options.WmtsModel.SelectedStyle = Options.Style;
                    Options.WmtsModel.SelectedFormat = Options.Format;
                    Options.WmtsModel.SelectedCRS = Options.CRS;
                    // Needs CurrentModel to be set, which Enter and InitializeOptions do.
                    Options.WmtsModel.CrsData = Options.CurrentModel.Project.CRS;
                    Options.WmtsModel.UpdateModel();
                }
            }
        }

        private void UpdateWmtsModelTargetQuery()
        {
            if (Options.WmtsModel != null)
            {
                // A fresh clone is taken on every change to the sub-tool's options.
                Options.WmtsModel.TargetQuery = m_FeatureQueryTool.Options.SelectionQuery.Clone();
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            if (m_OptionsChanging)
            {
                return;
            }

            m_OptionsChanging = true;
            UpdateWmtsModel();
            m_OptionsChanging = false;
        }

        private void FeatureQueryToolOptions_Changed(object sender, EventArgs e)
        {
            UpdateWmtsModelTargetQuery();
        }
    }
}
