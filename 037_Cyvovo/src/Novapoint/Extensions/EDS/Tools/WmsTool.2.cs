/*
 * Interactive tool where the user sets a WMS source (URL, layers, CRS) and a target feature
 * selection, previews the result in 2D and 3D windows, and on confirmation writes the settings
 * into a WmsTaskSerializer. The constructor registers a WmsTaskResultProvider, built on the same
 * WmsModelManager, with the TaskPerformerRegistry when that service exists. While the tool is
 * active, every options change is pushed into the WmsModel by UpdateWmsModel, and feature query
 * changes replace the model's target query. InitializeOptions loads the serializer's values and
 * takes a snapshot of them. Exit writes that snapshot back onto the model when the tool was not
 * confirmed, closes the preview windows, removes the model when there is no current task
 * definition, and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.Terrain.WMS;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class WmsTool : TaskPerformerComprehensiveTool
    {
        #region Fields
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Windows opened by the preview actions; Exit closes them all and empties both lists.
        /// </summary>
        private readonly List<UiWindowBase> m_2DPreviewWindows = new List<UiWindowBase>();
        private readonly List<UiWindowBase> m_3DPreviewWindows = new List<UiWindowBase>();

        /// <summary>
        /// Set by Confirm and cleared by Enter; Exit reverts the model only while this is false.
        /// </summary>
        private bool m_Confirmed;
        /// <summary>
        /// Last cause passed to ReportDisabledCause; null means the confirm button is enabled.
        /// </summary>
        private string m_DisabledCause;

        private FeatureQueryTool m_FeatureQueryTool;

        /// <summary>
        /// Snapshot of the serializer's query and settings taken in InitializeOptions, used to
        /// revert in Exit and cleared there.
        /// </summary>
        private IQuery m_InitialQuery;
        private WmsToolOptions m_InitialState;
        /// <summary>
        /// Shared with m_TaskResultProvider, so both work with the same set of WMS models.
        /// </summary>
        private readonly WmsModelManager m_WmsModelManager = new WmsModelManager(ApplicationBase.DataManager);
        private readonly WmsTaskResultProvider m_TaskResultProvider;
        #endregion

        #region Constructor
        /// <summary>
        /// If no TaskPerformerRegistry service is found, the result provider is built but not
        /// registered.
        /// </summary>
        public WmsTool() : base(new WmsToolOptions())
        {
            m_TaskResultProvider = new WmsTaskResultProvider(m_WmsModelManager);

            var taskPerformerRegistry = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) as TaskPerformerRegistry;
            if (taskPerformerRegistry != null)
            {
                taskPerformerRegistry.Register(m_TaskResultProvider);
            }
        }

        #endregion

        #region IToolInstance Members

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Create; }
        }

        #endregion


        #region Options

        private WmsToolOptions Options
        {
            get { return (WmsToolOptions)base.Options; }
        }

        #endregion

        #region Actions

        public bool CanPreview2D()
        {
            return CanConfirm();
        }

        /// <summary>
        /// Preview in 3D is refused when the feature query currently selects zero features;
        /// otherwise it follows the same checks as Confirm.
        /// </summary>
        public bool CanPreview3D()
        {
            if (Options != null && this.m_FeatureQueryTool != null && this.m_FeatureQueryTool.Options != null && m_FeatureQueryTool.Options.FeatureCount == 0)
            {
                return false;
            }

            return CanConfirm();
        }

        [ActionMethod("PreviewWms2D", "Preview Wms Source", "CanPreview2D")]
        public void PreviewWms2D()
        {
            // Creates the model on first preview, because the tool can be used before any model
            // exists for it.
            if (Options.WmsModel == null)
            {
                InitWmsModel();
            }

            if (Options.WmsModel != null)
            {
                // Applies the current URL, layers and CRS to the model before the window shows it.
                UpdateWmsModel();

                var previewWindow = OpenWmsModelIn2D();

                if (previewWindow != null)
                {
                    m_2DPreviewWindows.Add(previewWindow);
                }
            }
        }

        [ActionMethod("PreviewWms3D", "Preview Wms Source", "CanPreview3D")]
        public void PreviewWms3D()
        {
            if (Options.WmsModel == null)
            {
                InitWmsModel();
            }

            if (Options.WmsModel != null)
            {
                UpdateWmsModel();

                var previewWindow = OpenWmsModelIn3D();

                if (previewWindow != null)
                {
                    m_3DPreviewWindows.Add(previewWindow);
                }
            }
        }

        /// <summary>
        /// Logs only when the cause changes, so calling this twice with "No WMS URL" writes a
        /// single debug line.
        /// </summary>
        private void ReportDisabledCause(string cause)
        {
            if (cause != m_DisabledCause)
            {
                m_DisabledCause = cause;

                m_Log.Debug(m_DisabledCause == null ? "Confirm button enabled" : "Confirm button disabled because of " + m_DisabledCause);
            }
        }

        /// <summary>
        /// The checks run in order and the first one that fails sets the reported cause; for
        /// example, with both URL and layers empty the cause is "No WMS URL".
        /// </summary>
        protected override bool CanConfirm()
        {
            if (!base.CanConfirm())
            {
                ReportDisabledCause("Base check");
                return false;
            }

            if (Options != null)
            {
                if (string.IsNullOrEmpty(Options.WmsUrl))
                {
                    ReportDisabledCause("No WMS URL");
                    return false;
                }
                if (string.IsNullOrEmpty(Options.WmsLayers))
                {
                    ReportDisabledCause("No WMS Layers");
                    return false;
                }
                if (string.IsNullOrEmpty(Options.Crs))
                {
                    ReportDisabledCause("No CRS set");
                    return false;
                }
                if (!FileCacheManager.Instance.isValidCachePath())
                {
                    ReportDisabledCause("Invalid cache path");
                    return false;
                }
                ReportDisabledCause(null);

                return true;
            }
            ReportDisabledCause("No Options");
            return false;
        }

        /// <summary>
        /// The serializer is cast to WmsTaskSerializer directly, so a serializer of any other type
        /// throws InvalidCastException. Reading Options.CrsSet can trigger a capabilities download;
        /// a null set is stored as an empty list.
        /// </summary>
        protected override void Confirm()
        {
            Helper.EnsureTaskExecution(true);

            var wmsTaskSerializer = (WmsTaskSerializer)Helper.TaskSerializer;

            wmsTaskSerializer.WmsUrl = Options.WmsUrl;
            wmsTaskSerializer.WmsLayers = Options.WmsLayers;
            wmsTaskSerializer.Crs = Options.Crs;
            wmsTaskSerializer.TargetFeatures = m_FeatureQueryTool.Options.SelectionQuery;
            wmsTaskSerializer.CrsSet = Options.CrsSet == null ? new List<string>() : Options.CrsSet.ToList();

            // Fetches the model again for the current task definition and query, then applies the
            // options to it before marking the tool confirmed.
            Options.WmsModel = m_WmsModelManager.GetModel(Options, Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
            UpdateWmsModel();

            m_Confirmed = true;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new WmsTaskSerializer();
        }

        /// <summary>
        /// Both the feature query options and the tool options get the current model, and the
        /// change handler is attached here and detached in Exit.
        /// </summary>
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
            // The model is reverted only when the snapshot exists and the current CRS is
            // non-empty; layer 0 is replaced with the snapshot URL, and the CRS, layers and query
            // are reset to their snapshot values.
            if (!m_Confirmed && m_InitialState != null && Options.WmsModel != null && !string.IsNullOrEmpty(Options.Crs))
            {
                Options.WmsModel.SelectedCRS = m_InitialState.Crs;
                Options.WmsModel.RemoveLayer(0);
                Options.WmsModel.AddLayer(new Uri(m_InitialState.WmsUrl));
                Options.WmsModel.SelectedLayer = m_InitialState.WmsLayers;
                Options.WmsModel.TargetQuery = m_InitialQuery;
                Options.WmsModel.UpdateModel();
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

            // With no current task definition the model is removed from the manager; otherwise it
            // is left in place.
            if (Helper.CurrentTaskDefinition == null && Options.WmsModel != null)
            {
                m_WmsModelManager.RemoveModel(Options.WmsModel);
            }

            if (m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null && m_FeatureQueryTool.Options != null)
            {
                m_FeatureQueryTool.Options.Changed -= FeatureQueryToolOptions_Changed;
            }
            base.Exit();
        }

        /// <summary>
        /// The cast uses (), so a serializer of another type throws instead of reaching the null
        /// check.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            WmsTaskSerializer wmsTaskSerializer = (WmsTaskSerializer)taskSerializer;

            if (wmsTaskSerializer != null)
            {
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(wmsTaskSerializer.TargetFeatures, m_FeatureQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);

                // InitWmsModel runs inside the update bracket, so the model is requested with the
                // URL, layers and CRS just loaded.
                Options.BeginUpdate();
                Options.WmsUrl = wmsTaskSerializer.WmsUrl;
                Options.WmsLayers = wmsTaskSerializer.WmsLayers;
                Options.Crs = wmsTaskSerializer.Crs;
                Options.CurrentModel = Helper.EnsureCurrentModel();
                InitWmsModel();
                Options.EndUpdate();
                // Setting WmsUrl in this initializer runs that setter, so the snapshot instance
                // fetches capabilities through its own cache.
                m_InitialState = new WmsToolOptions {Crs = Options.Crs, WmsLayers = Options.WmsLayers, WmsUrl = Options.WmsUrl};
                m_InitialQuery = wmsTaskSerializer.TargetFeatures.Clone();
            }
        }

        /// <summary>
        /// Every member that dereferences m_FeatureQueryTool relies on this having created it.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_FeatureQueryTool = new FeatureQueryTool("TargetFeatures", false, TaskPropertyType.FeatureQuery);
            subTools.Add(m_FeatureQueryTool);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The manager picks the model from the options, the current task definition and the
        /// current selection query.
        /// </summary>
        private void InitWmsModel()
        {
            Options.WmsModel = m_WmsModelManager.GetModel(Options, Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
        }

        /// <summary>
        /// The scan stops once a 2D and a 3D definition have both been seen; a window is opened for
        /// each one found, showing every model of the current model set.
        /// </summary>
        void OpenAllModelInAllWindows()
        {
            UiWindowDefinition window2DDef = null;
            UiWindowDefinition window3DDef = null;
            foreach (UiWindowDefinition windowDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDef.WindowType == typeof(Window2D))
                    window2DDef = windowDef;
                if (windowDef.WindowType == typeof(Window3D))
                    window3DDef = windowDef;

                if (window2DDef != null && window3DDef != null)
                    break;
            }

            if (window2DDef != null)
            {
                NovapointCreator.Instance.OpenNewWindow(window2DDef, ApplicationBase.DataManager.CurrentModelSet.Models);
            }

            if (window3DDef != null)
            {
                NovapointCreator.Instance.OpenNewWindow(window3DDef, ApplicationBase.DataManager.CurrentModelSet.Models);
            }
        }

        /// <summary>
        /// Opens a window from the first Window2D definition found, showing the WMS model and the
        /// active model, titled with the task definition's name or else Helper.TaskName; returns
        /// null when no such definition exists.
        /// </summary>
        UiWindowBase OpenWmsModelIn2D()
        {
            UiWindowDefinition window2DDef = null;
            foreach (UiWindowDefinition windowDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDef.WindowType == typeof(Window2D))
                    window2DDef = windowDef;

                if (window2DDef != null)
                    break;
            }

            var models = new List<IModel> { Options.WmsModel, ApplicationBase.DataManager.ActiveModel };
            var taskName = Helper.CurrentTaskDefinition != null ? (Helper.CurrentTaskDefinition as QuadriTaskType).Name : Helper.TaskName;

            if (window2DDef != null)
            {
                return NovapointCreator.Instance.OpenNewWindow(window2DDef, models, string.Format(Resources.Preview2DWindow, taskName));
            }

            return null;
        }

        /// <summary>
        /// Same as OpenWmsModelIn2D, using the first Window3D definition and the 3D title.
        /// </summary>
        UiWindowBase OpenWmsModelIn3D()
        {
            UiWindowDefinition window3DDef = null;
            foreach (UiWindowDefinition windowDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (windowDef.WindowType == typeof(Window3D))
                    window3DDef = windowDef;

                if (window3DDef != null)
                    break;
            }

            var models = new List<IModel> { Options.WmsModel, ApplicationBase.DataManager.ActiveModel };
            var taskName = Helper.CurrentTaskDefinition != null ? (Helper.CurrentTaskDefinition as QuadriTaskType).Name : Helper.TaskName;

            if (window3DDef != null)
            {
                return NovapointCreator.Instance.OpenNewWindow(window3DDef, models, string.Format(Resources.Preview3DWindow, taskName));
            }

            return null;
        }

        /// <summary>
        /// Does nothing unless the model exists and CRS, layers and URL are all non-blank. Layer 0
        /// is always removed, but a new one is added only when the URL passes
        /// TryCreateValidUriFromString, so an invalid URL leaves the model without that layer.
        /// CurrentModel must be set, because its Project.CRS is read.
        /// </summary>
        private void UpdateWmsModel()
        {
            if (Options.WmsModel != null && !string.IsNullOrWhiteSpace(Options.Crs) && !string.IsNullOrWhiteSpace(Options.WmsLayers) && !string.IsNullOrWhiteSpace(Options.WmsUrl))
            {
                Options.WmsModel.RemoveLayer(0);
                Uri validUri;
                if (WmsModelManager.TryCreateValidUriFromString(Options.WmsUrl, out validUri))
                {
                    Options.WmsModel.AddLayer(new Uri(Options.WmsUrl));
                }
                Options.WmsModel.SelectedLayer = Options.WmsLayers;
                Options.WmsModel.SelectedCRS = Options.Crs;
                Options.WmsModel.CrsData = Options.CurrentModel.Project.CRS;
                Options.WmsModel.UpdateModel();
            }
        }

        private void UpdateWmsModelTargetQuery()
        {
            if (Options.WmsModel != null)
            {
                // Hands the model a Clone of the selection query instead of the query object that
                // the feature query tool edits.
                Options.WmsModel.TargetQuery = m_FeatureQueryTool.Options.SelectionQuery.Clone();
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Every change to the tool options reapplies them to the WMS model.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            UpdateWmsModel();
        }

        private void FeatureQueryToolOptions_Changed(object sender, EventArgs e)
        {
            UpdateWmsModelTargetQuery();
        }
        #endregion
    }
}
