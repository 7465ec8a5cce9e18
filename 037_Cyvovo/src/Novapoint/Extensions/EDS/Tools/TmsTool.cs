using System;
using System.Linq;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Core.UI.ExternalModels;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    /// <summary>
    /// Task tool that fetches tile-service imagery as a terrain overlay for the selected features,
    /// with 2D and 3D previews and a rollback of unconfirmed edits on exit.
    /// </summary>
    public class TmsTool : TaskPerformerComprehensiveTool
    {
        private List<UiWindowBase> m_2DPreviewWindows = new List<UiWindowBase>();
        private List<UiWindowBase> m_3DPreviewWindows = new List<UiWindowBase>();

        private bool m_Confirmed;
        private FeatureQueryTool m_FeatureQueryTool;

        private IQuery m_InitialQuery;
        private TmsToolOptions m_InitialState;

        private readonly TmsModelManager m_TmsModelManager = new TmsModelManager(ApplicationBase.DataManager);
        private readonly TmsTaskResultProvider m_TaskResultProvider;

        public TmsTool()
            : base(new TmsToolOptions())
        {
            m_TaskResultProvider = new TmsTaskResultProvider(m_TmsModelManager);

            // The result provider is registered when the tool is constructed, so saved TMS tasks
            // can be rebuilt even if the tool is never entered; without a registry, registration
            // is skipped.
            TaskPerformerRegistry performerRegistry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
            if (performerRegistry != null)
            {
                performerRegistry.Register(m_TaskResultProvider);
            }
        }

        public override TaskPerformerVerb Verb { get { return TaskPerformerVerb.Collect; } }

        private TmsToolOptions Options { get { return (TmsToolOptions)base.Options; } }

        #region Preview Tms Source

        [ActionMethod("PreviewTms2D", "Preview Tms Source", "CanPreview2D")]
        public void PreviewTms2D()
        {
            // A preview may be requested before any model exists, so the model is created on
            // demand.
            if (Options.TmsModel == null)
            {
                InitTmsModel();
            }

            if (Options.TmsModel != null)
            {
                // Pushes the current URL and map index into the model before a window shows it.
                UpdateTmsModel();

                UiWindowBase window = OpenTmsModelIn2D();
                // Preview windows are tracked so that Exit can close them.
                if (window != null) m_2DPreviewWindows.Add(window);
            }
        }

        [ActionMethod("PreviewTms3D", "Preview Tms Source", "CanPreview3D")]
        public void PreviewTms3D()
        {
            if (Options.TmsModel == null)
            {
                InitTmsModel();
            }

            if (Options.TmsModel != null)
            {
                UpdateTmsModel();

                UiWindowBase window = OpenTmsModelIn3D();
                if (window != null) m_3DPreviewWindows.Add(window);
            }
        }

        public bool CanPreview2D()
        {
            if (Options != null)
            {
                // A TmsMap below zero means no map is selected.
                if (String.IsNullOrEmpty(Options.TmsUrl) || Options.TmsMap < 0)
                    return false;

                Uri tmsUri;
                if (!Uri.TryCreate(Options.TmsUrl, UriKind.Absolute, out tmsUri))
                    return false;

                return true;
            }
            return false;
        }

        public bool CanPreview3D()
        {
            if (Options != null && m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null)
            {
                // A 3D preview also needs at least one target feature; a 2D preview does not.
                if (String.IsNullOrEmpty(Options.TmsUrl) || Options.TmsMap < 0 || m_FeatureQueryTool.Options.FeatureCount == 0)
                    return false;

                Uri tmsUri;
                if (!Uri.TryCreate(Options.TmsUrl, UriKind.Absolute, out tmsUri))
                    return false;

                return true;
            }
            return false;
        }

        #endregion Preview Tms Source

        #region Methods

        protected override bool CanConfirm()
        {
            // Tasks opened read-only can never be confirmed.
            if (TaskBeingPerformed != null && TaskBeingPerformed.ReadOnly)
                return false;

            if (Options != null)
            {
                // Confirming needs a URL and a chosen map; -1 is the unselected value.
                if (String.IsNullOrEmpty(Options.TmsUrl) || Options.TmsMap == -1)
                    return false;

                // Check that a valid tile cache path is set
                if (!FileCacheManager.Instance.isValidCachePath())
                    return false;

                return true;
            }
            return false;
        }

        protected override void Confirm()
        {
            // The execution must exist before the serializer is filled, because the settings are
            // written into it.
            base.Helper.CreateNewTaskExecution();

            TmsTaskSerializer taskSerializer = (TmsTaskSerializer)base.Helper.TaskSerializer;
            taskSerializer.TmsUrl = Options.TmsUrl;
            taskSerializer.TmsMap = Options.TmsMap;
            taskSerializer.TargetFeatures = m_FeatureQueryTool.Options.SelectionQuery;
            taskSerializer.EasyAccessProject = Options.EasyAccessProject;
            taskSerializer.EasyAccessMap = Options.EasyAccessMap;
            
            // The model is fetched again against the current task definition, which may have been
            // created by this confirmation.
            Options.TmsModel = m_TmsModelManager.GetModel(Options, base.Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
            UpdateTmsModel();

            // Marks the changes as accepted so that Exit keeps them instead of restoring the
            // initial state.
            m_Confirmed = true;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new TmsTaskSerializer();
        }

        protected override void Enter()
        {
            base.Enter();

            m_Confirmed = false;

            // Both option sets must point at the same current model before feature selection
            // starts.
            m_FeatureQueryTool.Options.CurrentModel = base.Helper.EnsureCurrentModel();
            Options.CurrentModel = base.Helper.EnsureCurrentModel();

            // Unsubscribed in Exit; each Enter adds exactly one handler.
            m_FeatureQueryTool.Options.Changed += this.FeatureQueryToolOptions_Changed;
        }

        protected override void Exit()
        {
            // Restore to initial state if not confirmed
            if (!m_Confirmed && m_InitialState != null && Options.TmsModel != null)
            {
                Options.TmsModel.RemoveLayer(0);
                if (m_InitialState.TmsUrl != null)
                {
                    Options.TmsModel.AddLayer(new Uri(m_InitialState.TmsUrl));
                }
                Options.TmsModel.SelectedLayer = m_InitialState.TmsMap;
                Options.TmsModel.TargetQuery = m_InitialQuery;
                Options.TmsModel.UpdateModel();
            }
            m_InitialState = null;
            m_InitialQuery = null;

            // Close preview windows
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

            // Remove TMS Map if the Task was cancelled
            if (base.Helper.CurrentTaskDefinition == null && Options.TmsModel != null)
            {
                m_TmsModelManager.RemoveModel(Options.TmsModel);
            }


            if (m_FeatureQueryTool != null && m_FeatureQueryTool.Options != null && m_FeatureQueryTool.Options != null)
            {
                m_FeatureQueryTool.Options.Changed -= this.FeatureQueryToolOptions_Changed;
            }

            // Base Exit runs last, after the tool's own cleanup has used Helper state.
            base.Exit();
        }

        /// <summary>
        /// Loads saved settings and records them as the initial state that Exit restores when the
        /// task is not confirmed.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            TmsTaskSerializer tmsSerializer = (TmsTaskSerializer)taskSerializer;
            if (tmsSerializer != null)
            {
                // Load TargetFeatures
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
                    tmsSerializer.TargetFeatures,
                    m_FeatureQueryTool.Options,
                    base.Helper.EnsureCurrentModel(),
                    base.Helper.CurrentTaskDefinition);

                // Load TmsOptions
                Options.BeginUpdate();

                Options.TmsUrl = tmsSerializer.TmsUrl;
                Options.TmsMap = tmsSerializer.TmsMap;
                Options.CurrentModel = base.Helper.EnsureCurrentModel();
                Options.EasyAccessMap = tmsSerializer.EasyAccessMap;
                Options.EasyAccessProject = tmsSerializer.EasyAccessProject;

                // The model is created inside the update batch, after all settings are assigned.
                this.InitTmsModel();

                Options.EndUpdate();

                m_InitialState = new TmsToolOptions
                {
                    TmsMap = Options.TmsMap,
                    TmsUrl = Options.TmsUrl,
                    EasyAccessProject = Options.EasyAccessProject,
                    EasyAccessMap = Options.EasyAccessMap
                };

                if (tmsSerializer.TargetFeatures != null && tmsSerializer.TargetFeatures != null)
                {
                    // The query is cloned so that later edits to the selection do not alter the
                    // snapshot used for the restore.
                    m_InitialQuery = tmsSerializer.TargetFeatures.Clone();
                }
            }
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_FeatureQueryTool = new FeatureQueryTool("TargetFeatures");
            subTools.Add(m_FeatureQueryTool);
        }

        private void InitTmsModel()
        {
            // May return an existing model for the task; the manager decides whether it is reused
            // or created.
            Options.TmsModel = m_TmsModelManager.GetModel(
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

        private UiWindowBase OpenTmsModelIn2D()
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

            // The preview shows the imagery model together with the active model.
            List<IModel> models = new List<IModel> { (IModel)Options.TmsModel, ApplicationBase.DataManager.ActiveModel };
            // A new, unsaved task has no definition yet, so the helper's task name is used for the
            // window title.
            string taskName = base.Helper.CurrentTaskDefinition != null ?
                base.Helper.CurrentTaskDefinition.Name : base.Helper.TaskName;

            if (window2DDefinition != null)
            {
                return NovapointCreator.Instance.OpenNewWindow(window2DDefinition, models, String.Format(Resources.Preview2DWindow, taskName));
            }

            return null;
        }

        private UiWindowBase OpenTmsModelIn3D()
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

            List<IModel> models = new List<IModel> { (IModel)Options.TmsModel, ApplicationBase.DataManager.ActiveModel };
            string taskName = base.Helper.CurrentTaskDefinition != null ?
                base.Helper.CurrentTaskDefinition.Name : base.Helper.TaskName;

            if (window3DDefinition != null)
            {
                return NovapointCreator.Instance.OpenNewWindow(window3DDefinition, models, String.Format(Resources.Preview3DWindow, taskName));
            }

            return null;
        }

        private void UpdateTmsModel()
        {
            if (Options.TmsModel == null)
            {
                InitTmsModel();
            }

            bool hasChange = false;

            Uri tmsUri = null;
            // An invalid or empty URL leaves the layers untouched.
            if (!String.IsNullOrWhiteSpace(Options.TmsUrl) && Uri.TryCreate(Options.TmsUrl, UriKind.Absolute, out tmsUri))
            {
                // Only one tile layer is kept: index 0 is replaced on each update.
                Options.TmsModel.RemoveLayer(0);
                Options.TmsModel.AddLayer(tmsUri);
                // The tiles use the project coordinate system; there is no separate CRS option.
                Options.TmsModel.CrsData = Options.CurrentModel.Project.CRS;
                hasChange = true;
            }

            // With no map selected (-1), the model is not refreshed even when the URL has just
            // changed.
            if (Options.TmsMap != -1)
            {
                Options.TmsModel.SelectedLayer = Options.TmsMap;
                hasChange = true;
            }
            else
            {
                hasChange = false;
            }

            if (hasChange)
            {
                Options.TmsModel.UpdateModel();
            }
        }

        private void UpdateTmsModelTargetQuery()
        {
            if (Options.TmsModel != null)
            {
                // A clone is assigned, so later selection edits reach the model only through this
                // handler.
                Options.TmsModel.TargetQuery = m_FeatureQueryTool.Options.SelectionQuery.Clone();
            }
        }

        #endregion Methods

        #region Event Handlers

        protected override void Options_Changed(object sender, EventArgs e)
        {
            // update TMS Model
            UpdateTmsModel();
        }

        private void FeatureQueryToolOptions_Changed(object sender, EventArgs e)
        {
            UpdateTmsModelTargetQuery();
        }

        #endregion Event Handlers
    }
}
