using System;
using System.Linq;
using System.Collections.Generic;

using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Core.Model;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    /// <summary>
    /// Task tool that fetches web map service layers as a terrain overlay for the selected
    /// features, with previews and a rollback of unconfirmed edits on exit.
    /// </summary>
    public class WmsTool : TaskPerformerComprehensiveTool
    {
        private List<UiWindowBase> m_2DPreviewWindows = new List<UiWindowBase>();
        private List<UiWindowBase> m_3DPreviewWindows = new List<UiWindowBase>();


        private bool m_Confirmed;
        private FeatureQueryTool m_FeatureQueryTool;

        private IQuery m_InitialQuery;
        private WmsToolOptions m_InitialState;

        private readonly WmsModelManager m_WmsModelManager = new WmsModelManager(ApplicationBase.DataManager);
        private readonly WmsTaskResultProvider m_TaskResultProvider;

        public WmsTool()
            : base(new WmsToolOptions())
        {
            m_TaskResultProvider = new WmsTaskResultProvider(m_WmsModelManager);
            
            // The result provider is registered at construction, so saved WMS tasks can be rebuilt
            // without entering the tool.
            TaskPerformerRegistry performerRegistry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
            if (performerRegistry != null)
            {
                performerRegistry.Register(m_TaskResultProvider);
            }
       }

        public override TaskPerformerVerb Verb { get { return TaskPerformerVerb.Collect; } }

        private WmsToolOptions Options { get { return (WmsToolOptions)base.Options; } }

        #region Preview WMs

        [ActionMethod("PreviewWms2D", "Preview WMs Source", "CanPreview2D")]
        public void PreviewWms2D()
        {
            // A model is created on demand, because a preview can come before any confirmation.
            if (Options.WmsModel == null)
            {
                this.InitWmsModel();
            }

            if (Options.WmsModel != null)
            {
                this.UpdateWmsModel();

                UiWindowBase window = this.OpenWmsModelIn2D();
                // Windows are tracked so that Exit can close them.
                if (window != null) m_2DPreviewWindows.Add(window);
            }
        }

        [ActionMethod("PreviewWms3D", "Preview WMs Source", "CanPreview3D")]
        public void PreviewWms3D()
        {
            if (Options.WmsModel == null)
            {
                this.InitWmsModel();
            }

            if (Options.WmsModel != null)
            {
                this.UpdateWmsModel();

                UiWindowBase window = this.OpenWmsModelIn3D();
                if (window != null) m_3DPreviewWindows.Add(window);
            }
        }


        public bool CanPreview2D()
        {
            if ((Options != null) && (m_FeatureQueryTool != null) && (m_FeatureQueryTool.Options != null))
            {
                // Ensure the WMS URL is set
                if (String.IsNullOrEmpty(Options.WmsUrl) || (Options.WmsLayers.Count == 0))
                    return false;

                Uri wmsUri;
                if (!Uri.TryCreate(Options.WmsUrl, UriKind.Absolute, out wmsUri))
                    return false;

                return true;
            }
            return false;
        }

        public bool CanPreview3D()
        {
            if ((Options != null) && (m_FeatureQueryTool != null) && (m_FeatureQueryTool.Options != null))
            {
                // Ensure the WMS URL is set
                if (String.IsNullOrEmpty(Options.WmsUrl) || (Options.WmsLayers.Count == 0) || (m_FeatureQueryTool.Options.FeatureCount == 0))
                    return false;

                Uri wmsUri;
                if (!Uri.TryCreate(Options.WmsUrl, UriKind.Absolute, out wmsUri))
                    return false;

                return true;
            }
            return false;
        }

        #endregion Preview Wms Source

        #region Methods

        protected override bool CanConfirm()
        {
            // Read-only tasks cannot be confirmed.
            if (TaskBeingPerformed != null && TaskBeingPerformed.ReadOnly)
                return false;

            if (Options != null)
            {
                // Requires a URL, a CRS and a nonzero area distance, plus either an area center or
                // at least one layer.
                if (String.IsNullOrEmpty(Options.WmsUrl) || (Options.Crs == null) || Math3DUtilities.AreEqual(Options.AreaDistanceInMeters, 0) ||
                    ((Options.AreaCenter == null) && ((Options.WmsLayers == null) || (Options.WmsLayers.Count == 0))))
                    return false;

                return true;
            }
            return false;
        }

        protected override void Confirm()
        {
            // The execution must exist before the serializer receives the settings.
            base.Helper.CreateNewTaskExecution();

            WmsTaskSerializer taskSerializer = (WmsTaskSerializer)base.Helper.TaskSerializer;
            taskSerializer.WmsUrl = Options.WmsUrl;
            taskSerializer.WmsLayers = Options.WmsLayers;
            taskSerializer.Crs = Options.Crs;
            taskSerializer.TargetFeatures = m_FeatureQueryTool.Options.SelectionQuery;
            taskSerializer.EasyAccessProject = Options.EasyAccessProject;
            taskSerializer.EasyAccessMap = Options.EasyAccessMap;

            // Fetched against the current definition, which this confirmation may have created.
            Options.WmsModel = m_WmsModelManager.GetModel(Options, base.Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
            this.UpdateWmsModel();

            // Tells Exit to keep the changes instead of rolling back.
            m_Confirmed = true;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new WmsTaskSerializer();
        }

        protected override void Enter()
        {
            base.Enter();

            m_Confirmed = false;

            // Both option sets share the current model before selection begins.
            m_FeatureQueryTool.Options.CurrentModel = base.Helper.EnsureCurrentModel();
            Options.CurrentModel = base.Helper.EnsureCurrentModel();

            // Removed in Exit, so there is one subscription per Enter.
            m_FeatureQueryTool.Options.Changed += this.FeatureQueryToolOptions_Changed;
        }

        protected override void Exit()
        {
            // Restore to initial state if not confirmed
            if (!m_Confirmed && m_InitialState != null && Options.WmsModel != null)
            {
                // All layers are cleared first so that no preview layer remains alongside the
                // restored ones.
                Options.WmsModel.RemoveAllLayers();
                if (m_InitialState.WmsUrl != null)
                {
                    foreach (var wmsLayer in m_InitialState.WmsLayers)
                    {
                        Options.WmsModel.AddLayer(new Uri(m_InitialState.WmsUrl), wmsLayer);
                    }
                }
                Options.WmsModel.TargetQuery = m_InitialQuery;
                Options.WmsModel.UpdateModel();
            }

            //Close Preview windows
            if (m_2DPreviewWindows.Any())
            {
                foreach (UiWindowBase window in m_2DPreviewWindows)
                {
                    window.Close();
                }
                m_2DPreviewWindows.Clear();
            }
            if (m_3DPreviewWindows.Any())
            {
                foreach (UiWindowBase window in m_3DPreviewWindows)
                {
                    window.Close();
                }
                m_3DPreviewWindows.Clear();
            }

            // Cleanup
            m_InitialState = null;
            m_InitialQuery = null;

            if (m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null && m_FeatureQueryTool.Options != null)
            {
                m_FeatureQueryTool.Options.Changed -= this.FeatureQueryToolOptions_Changed;
            }

            // Remove if the Task was cancelled
            if (base.Helper.CurrentTaskDefinition == null)
            {
                m_WmsModelManager.RemoveModel(Options.WmsModel);
            }

            // Base Exit runs after the tool's cleanup has used Helper state.
            base.Exit();
        }

        /// <summary>
        /// Loads saved settings and snapshots them for the restore in Exit.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            WmsTaskSerializer wmsSerializer = (WmsTaskSerializer)taskSerializer;
            if (wmsSerializer != null)
            {
                // Load TargetFeatures
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
                    wmsSerializer.TargetFeatures,
                    m_FeatureQueryTool.Options,
                    base.Helper.EnsureCurrentModel(),
                    base.Helper.CurrentTaskDefinition);

                // Load WMSOptions
                Options.BeginUpdate();

                Options.WmsUrl = wmsSerializer.WmsUrl;
                Options.WmsLayers = wmsSerializer.WmsLayers;
                Options.Crs = wmsSerializer.Crs;
                Options.CurrentModel = base.Helper.EnsureCurrentModel();
                Options.EasyAccessMap = wmsSerializer.EasyAccessMap;
                Options.EasyAccessProject = wmsSerializer.EasyAccessProject;

                this.InitWmsModel();

                Options.EndUpdate();

                // WmsLayers is stored by reference, not copied; the snapshot therefore shares the
                // list held by Options.
                m_InitialState = new WmsToolOptions
                {
                    WmsLayers = Options.WmsLayers,
                    WmsUrl = Options.WmsUrl,
                    EasyAccessProject = Options.EasyAccessProject,
                    EasyAccessMap = Options.EasyAccessMap
                };

                if ((wmsSerializer.TargetFeatures != null) && (wmsSerializer.TargetFeatures != null))
                {
                    // Cloned so that later selection edits leave the snapshot untouched.
                    m_InitialQuery = wmsSerializer.TargetFeatures.Clone();
                }
            }
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_FeatureQueryTool = new FeatureQueryTool("TargetFeatures");
            subTools.Add(m_FeatureQueryTool);
        }

        private void InitWmsModel()
        {
            Options.WmsModel = m_WmsModelManager.GetModel(
                Options,
                base.Helper.CurrentTaskDefinition,
                m_FeatureQueryTool.Options.SelectionQuery);
        }


        private void OpenAllModelInAllWindows()
        {
            UiWindowDefinition window2DDefinition = null, window3DDefinition = null;

            foreach (UiWindowDefinition winDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (winDef.WindowType == typeof(Window2D))
                {
                    window2DDefinition = winDef;
                }

                if (winDef.WindowType == typeof(Window3D))
                {
                    window3DDefinition = winDef;
                }

                if (window2DDefinition != null && window3DDefinition != null)
                    break;
            }

            if (window2DDefinition != null)
            {
                NovapointCreator.Instance.OpenNewWindow(window2DDefinition, ApplicationBase.DataManager.CurrentModelSet.Models);
            }

            if (window3DDefinition != null)
            {
                NovapointCreator.Instance.OpenNewWindow(window3DDefinition, ApplicationBase.DataManager.CurrentModelSet.Models);
            }
        }

        private UiWindowBase OpenWmsModelIn2D()
        {
            UiWindowDefinition window2DDefinition = null;
            foreach (UiWindowDefinition winDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (winDef.WindowType == typeof(Window2D))
                {
                    window2DDefinition = winDef;
                }

                if (window2DDefinition != null)
                    break;
            }

            // The preview combines the WMS model with the active model.
            List<IModel> models = new List<IModel> { (IModel)Options.WmsModel, ApplicationBase.DataManager.ActiveModel };

            // An unsaved task has no definition, so the helper's name titles the window.
            string taskName = base.Helper.CurrentTaskDefinition != null ?
                                base.Helper.CurrentTaskDefinition.Name : base.Helper.TaskName;

            if (window2DDefinition != null)
            {
                return NovapointCreator.Instance.OpenNewWindow(window2DDefinition, models, String.Format(Resources.Preview2DWindow, taskName));
            }

            return null;
        }

        private UiWindowBase OpenWmsModelIn3D()
        {
            UiWindowDefinition window3DDefinition = null;
            foreach (UiWindowDefinition winDef in ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (winDef.WindowType == typeof(Window3D))
                {
                    window3DDefinition = winDef;
                }

                if (window3DDefinition != null)
                    break;
            }

            List<IModel> models = new List<IModel> { (IModel)Options.WmsModel, ApplicationBase.DataManager.ActiveModel };

            string taskName = base.Helper.CurrentTaskDefinition != null ?
                                base.Helper.CurrentTaskDefinition.Name : base.Helper.TaskName;

            if (window3DDefinition != null)
            {
                return NovapointCreator.Instance.OpenNewWindow(window3DDefinition, models, String.Format(Resources.Preview3DWindow, taskName));
            }

            return null;
        }

        private void UpdateWmsModel()
        {
            if (Options.WmsModel == null)
            {
                this.InitWmsModel();
            }

            bool hasChange = false;

            Uri wmsUri = null;
            // An empty or invalid URL leaves the existing layers as they are.
            if (!String.IsNullOrWhiteSpace(Options.WmsUrl) && Uri.TryCreate(Options.WmsUrl, UriKind.Absolute, out wmsUri))
            {
                // Clearing first prevents layers from accumulating across repeated updates.
                Options.WmsModel.RemoveAllLayers();

                // Add every layer
                foreach (var layer in Options.WmsLayers)
                {
                    Options.WmsModel.AddLayer(wmsUri, layer);
                }

                // An explicit CRS wins; otherwise the project coordinate system is used.
                Options.WmsModel.CrsData = Options.Crs ?? Options.CurrentModel.Project.CRS;
                hasChange = true;
            }

            // The model refreshes only when layers exist; zero layers suppress the refresh even
            // after a URL change.
            if (Options.WmsLayers.Count != 0)
            {
                hasChange = true;
            }
            else
            {
                hasChange = false;
            }

            if (hasChange)
            {
                Options.WmsModel.UpdateModel();
            }
        }

        private void UpdateWmsModelTargetQuery()
        {
            if (Options.WmsModel != null)
            {
                // Update target query on the target feature change
                Options.WmsModel.TargetQuery = m_FeatureQueryTool.Options.SelectionQuery.Clone();
            }
        }
        #endregion Methods

        #region Event Handlers

        /// <summary>
        /// Every option change rebuilds the layers, except inside BeginUpdate and EndUpdate.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            // update WMS Model
            this.UpdateWmsModel();
        }

        private void FeatureQueryToolOptions_Changed(object sender, EventArgs e)
        {
            UpdateWmsModelTargetQuery();
        }

        #endregion Event Handlers
    }
}
