/*
 * Runs an orthophoto task as an interactive tool. The user picks target features through a feature
 * query sub-tool and lists image folders, and the tool builds a preview model through
 * OrthophotoModelManager from the image files in the first folder that exists. InitializeOptions
 * loads a saved task into the options and remembers its target query. Enter hooks the feature
 * query change handler, the preview actions open 2D and 3D windows on the model, and Confirm
 * writes the options back into the task serializer. Exit closes the previews, restores the
 * remembered target query when nothing was confirmed, drops unconfirmed paths and unhooks the
 * handler.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Core.UI.OSG;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;

using Polygon2D = Cyvovo.Core.Math.Polygon2D;

using Point2D = Cyvovo.Core.Math.Point2D;
using BoundingBox2D = Cyvovo.Core.Math.BoundingBox2D;

using Point3D = Cyvovo.Core.Math.Point3D;
using BoundingBox3D = Cyvovo.Core.Math.BoundingBox3D;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class OrthophotoTool : TaskPerformerComprehensiveTool
    {
        public override TaskPerformerVerb Verb => TaskPerformerVerb.Run;

        private OrthophotoToolOptions Options => (OrthophotoToolOptions)base.Options;

        protected override void Confirm()
        {
            Helper.EnsureTaskExecution(true);
            var taskSerializer = (OrthophotoTaskSerializer)Helper.TaskSerializer;

            if (Options.OrthophotoModel == null)
                InitOrthophotoModel();

            // Clearing AddedPaths here makes the paths added in this session permanent, because
            // CancelNewPaths in Exit then has nothing to remove.
            Options.AddedPaths.Clear();

            // The serializer receives its own list, so later edits to Options.Paths do not change
            // what was saved.
            taskSerializer.OrthophotoPaths = Options.Paths != null
                ? Options.Paths.ToList()
                : new System.Collections.Generic.List<string>();

            taskSerializer.CachePath = Options.CachePath;
            taskSerializer.OrthophotoModelGuid = Options.OrthophotoModelGuid;

            taskSerializer.TargetFeatures = m_FeatureQueryTool.Options.SelectionQuery;

            // Fetches the model again using the options, task definition and selection just
            // stored, then refills its layers.
            Options.OrthophotoModel =
                m_OrthophotoModelManager.GetModel(Options, Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);

            UpdateOrthophotoModel();

            // Tells Exit to keep the model's current target query instead of restoring
            // m_InitialQuery.
            m_Confirmed = true;
        }
        
        private bool m_Confirmed;

        /// <summary>
        /// Invoked by the framework when the tool enters the interactive editing mode.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // Reset on every entry, so a confirm from an earlier session does not carry over.
            m_Confirmed = false;

            m_FeatureQueryTool.Options.CurrentModel = Helper.EnsureCurrentModel();
            // Paired with the unsubscribe in Exit, so each Enter/Exit cycle leaves no extra
            // handler behind.
            m_FeatureQueryTool.Options.Changed += FeatureQueryToolOptions_Changed;
        }
        /// <summary>
        /// Invoked by the framework when the tool exits the interactive editing mode.
        /// </summary>
        protected override void Exit()
        {
            // Leaving without confirming puts the model's target query back to the one loaded by
            // InitializeOptions and rebuilds the model. That query is null when the saved task had
            // no target features.
            if (!m_Confirmed && Options.OrthophotoModel != null)
            {
                Options.OrthophotoModel.TargetQuery = m_InitialQuery;
                Options.OrthophotoModel.UpdateModel();
            }
            m_InitialQuery = null;

            if (m_2DPreviewWindows.Any())
            {
                // Closes every window opened by PreviewOrthophoto2D, then forgets them.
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

            // remove orthophoto model if there is no current task definition
            if (Helper.CurrentTaskDefinition == null && Options.OrthophotoModel != null)
                m_OrthophotoModelManager.RemoveModel(Options.OrthophotoModel);

            // Removes paths added since the last confirm. After Confirm the list is empty, so
            // nothing is removed.
            CancelNewPaths();

            if (m_FeatureQueryTool?.Options != null)
            if (m_FeatureQueryTool.Options != null)
                m_FeatureQueryTool.Options.Changed -= FeatureQueryToolOptions_Changed;
            
            base.Exit();
        }
        /// <summary>
        /// List.Remove deletes only the first match, so a path that appears twice in Paths keeps
        /// one copy.
        /// </summary>
        private void CancelNewPaths()
        {
            foreach (string path in Options.AddedPaths)
            {
                if (Options.Paths.Contains(path))
                    Options.Paths.Remove(path);
            }
            Options.AddedPaths.Clear();
        }

        public bool CanRefreshCache()
        {
            if (Options == null)
                return false;
            // The cache refresh action is offered only once a model exists.
            return Options.OrthophotoModel != null;
        }
        [ActionMethod("RefreshCacheOrthophoto", "Refresh Orthohphoto Cache", "CanRefreshCache")]
        public void RefreshCache()
        {
            if (Options == null)
                return;
            var options = Options;
            if (options == null)
                return;

            if (options.OrthophotoModel == null)
                return;

            // The disk cache is refreshed only on Yes; No leaves it untouched.
            if (MessageBox.Show(
                    Properties.Resources.OrthophotoToolRefreshDataMessage,
                    Properties.Resources.OrthophotoToolRefreshDataTitle,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                options.OrthophotoModel.RefreshCacheDiskData();
            }
        }

        public bool CanPreview2D()
        {
            // 2D preview is allowed under exactly the same conditions as confirming.
            return CanConfirm();
        }

        [ActionMethod("PreviewOrthophoto2D", "Preview the Orthophoto in 2D", "CanPreview2D")]
        public void PreviewOrthophoto2D()
        {
            if (Options.OrthophotoModel == null)
                InitOrthophotoModel();
            if (Options.OrthophotoModel != null)
            {
                UpdateOrthophotoModel();

                Cyvovo.Core.UI.Forms.UiWindowBase window = OpenOrthophotoModelIn2D();
                if (window != null)
                {
                    m_2DPreviewWindows.Add(window);
                }
            }
        }
        
        public bool CanPreview3D()
        {
            // A 3D preview also needs at least one selected feature whenever the feature query
            // options exist.
            if (m_FeatureQueryTool.Options != null && m_FeatureQueryTool.Options.FeatureCount == 0)
                return false;
            return CanConfirm();
        }

        [ActionMethod("PreviewOrthophoto3D", "Preview the Orthophoto in 3D", "CanPreview3D")]
        public void PreviewOrthophoto3D()
        {
            if (Options.OrthophotoModel == null)
                InitOrthophotoModel();
            if (Options.OrthophotoModel != null)
            {
                UpdateOrthophotoModel();

                var window = OpenOrthophotoModelIn3D();
                if (window != null)
                {
                    m_3DPreviewWindows.Add(window);
                }
            }
        }
        
        protected override bool CanConfirm()
        {
            if (!base.CanConfirm())
                return false;
            if (Options != null)
            {
                // Confirming needs at least one image path and a cache path that the shared
                // FileCacheManager accepts.
                if(!Options.Paths.Any())
                    return false;
                if (!FileCacheManager.Instance.isValidCachePath())
                    return false;
                
                return true;
            }
            return false;
        }
        private Cyvovo.Core.UI.Forms.UiWindowBase OpenOrthophotoModelIn2D()
        {
            Cyvovo.Core.UI.UiWindowDefinition window2DDefinition = null;
            // Takes the first registered window definition whose type is Window2D and stops
            // searching there.
            foreach (Cyvovo.Core.UI.UiWindowDefinition openWindow in Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (openWindow.WindowType == typeof(Window2D))
                    window2DDefinition = openWindow;
                if (window2DDefinition != null)
                    break;
            }

            // The preview window shows the orthophoto model together with the application's active
            // model.
            List<IModel> modelList = new List<IModel> { Options.OrthophotoModel, Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel };

            // The title uses the task definition's name, or the helper's task name when there is
            // no current definition.
            var title = Helper.CurrentTaskDefinition != null ? Helper.CurrentTaskDefinition.Name : Helper.TaskName;

            if (window2DDefinition != null)
                return NovapointCreator.Instance.OpenNewWindow(window2DDefinition, modelList,
                    string.Format(Properties.Resources.Preview2DWindow, title));
            // Null when no Window2D definition is registered, so the caller tracks no window.
            return null;
        }
        private Cyvovo.Core.UI.Forms.UiWindowBase OpenOrthophotoModelIn3D()
        {
            Cyvovo.Core.UI.UiWindowDefinition window3DDefinition = null;
            // Same search as the 2D case, but for the first Window3D definition.
            foreach (Cyvovo.Core.UI.UiWindowDefinition openWindow in Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.WindowDefinitions)
            {
                if (openWindow.WindowType == typeof(Window3D))
                    window3DDefinition = openWindow;
                if (window3DDefinition != null)
                    break;
            }

            List<IModel> modelList = new List<IModel> { Options.OrthophotoModel, Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel };

            var title = Helper.CurrentTaskDefinition != null ? Helper.CurrentTaskDefinition.Name : Helper.TaskName;

            if (window3DDefinition != null)
                return NovapointCreator.Instance.OpenNewWindow(window3DDefinition, modelList,
                    string.Format(Properties.Resources.Preview3DWindow, title));
            return null;
        }
        private List<Cyvovo.Core.UI.Forms.UiWindowBase> m_2DPreviewWindows = new List<Cyvovo.Core.UI.Forms.UiWindowBase>();
        private List<Cyvovo.Core.UI.Forms.UiWindowBase> m_3DPreviewWindows = new List<Cyvovo.Core.UI.Forms.UiWindowBase>();

        private void UpdateOrthophotoModel()
        {
            if (Options.OrthophotoModel != null)
            {
                // Only the first listed folder that exists is scanned. For example, with paths
                // ["D:\missing", "E:\ortho"], only E:\ortho is read.
                string orthoPath = FindFirstAccessiblePath(Options.Paths);

                if (!string.IsNullOrEmpty(orthoPath))
                {
                    try
                    {
                        // Lists only the top level of the folder, without subfolders.
                        var majFiles = Directory.GetFiles(orthoPath);

                        foreach (var file in majFiles)
                        {
                            // ToLower makes the extension test case-insensitive, so "a.TIF" is
                            // added as a layer while "notes.txt" and files with no extension are
                            // skipped.
                            var extension = Path.GetExtension(file).ToLower();
                            if (!string.IsNullOrWhiteSpace(extension))
                            {
                                if (extension.Equals(".tiff") || (extension.Equals(".tif") || extension.Equals(".ecw") || extension.Equals(".jpg") || extension.Equals(".png")))
                                    Options.OrthophotoModel.AddLayer(new Uri(file));
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        // An error while listing or adding layers is only written to the console;
                        // the model is still updated below.
                        Console.WriteLine(e);
                    }
                }
                // Runs even when no folder exists or listing failed, so the model is rebuilt with
                // whatever layers it already has.
                Options.OrthophotoModel.UpdateModel();
            }
        }

        private string FindFirstAccessiblePath(IEnumerable<string> paths)
        {
            // Gives null when the list is empty or none of the folders exist. A null list makes
            // FirstOrDefault throw ArgumentNullException.
            return paths.FirstOrDefault(PathIsAccessible);
        }

        private bool PathIsAccessible(string path)
        {
            return Directory.Exists(path);
        }

        private void UpdateOrthophotoModelTargetQuery()
        {
            if (Options.OrthophotoModel != null)
            {
                // The model gets a clone of the selection query instead of the sub-tool's own
                // object.
                Options.OrthophotoModel.TargetQuery = m_FeatureQueryTool.Options.SelectionQuery.Clone();
            }
        }

        protected override void SetupSubTools(System.Collections.Generic.IList<Cyvovo.Core.Tools.ToolBase> subTools)
        {
            // Every other member reads m_FeatureQueryTool.Options, so they depend on this sub-tool
            // having been created here.
            m_FeatureQueryTool = new FeatureQueryTool("TargetFeatures", false);
            subTools.Add(m_FeatureQueryTool);
        }
        /// <summary>
        /// Gets the orthophoto model from the model manager
        /// </summary>
        private void InitOrthophotoModel()
        {
            Options.OrthophotoModel = m_OrthophotoModelManager.GetModel(Options, Helper.CurrentTaskDefinition, m_FeatureQueryTool.Options.SelectionQuery);
        }

        protected override Cyvovo.Novapoint.Core.TaskSerializerBase CreateTaskSerializer()
        {
            return new OrthophotoTaskSerializer();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var orthophotoTaskSerializer = (OrthophotoTaskSerializer)taskSerializer;
            // A null serializer skips all initialization, while a serializer of another type
            // throws InvalidCastException at the cast above.
            if (orthophotoTaskSerializer != null)
            {
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
                    orthophotoTaskSerializer.TargetFeatures,
                    m_FeatureQueryTool.Options,
                    Helper.EnsureCurrentModel(),
                    Helper.CurrentTaskDefinition);
                // The option changes are made between BeginUpdate and EndUpdate.
                Options.BeginUpdate();
                Options.OrthophotoModelGuid = orthophotoTaskSerializer.OrthophotoModelGuid;
                Options.CachePath = orthophotoTaskSerializer.CachePath;
                // The options get their own copy of the saved paths, or an empty list when none
                // were saved.
                Options.Paths = orthophotoTaskSerializer.OrthophotoPaths == null
                    ? new System.Collections.Generic.List<string>()
                    : new System.Collections.Generic.List<string>(
                        orthophotoTaskSerializer.OrthophotoPaths);
                // The model is fetched from the values just assigned, before EndUpdate.
                InitOrthophotoModel();

                Options.EndUpdate();

                // Kept as a clone so Exit can put it back when the tool is left without
                // confirming.
                if (orthophotoTaskSerializer.TargetFeatures != null)
                    m_InitialQuery = orthophotoTaskSerializer.TargetFeatures.Clone();
            }
        }

        private void FeatureQueryToolOptions_Changed(object sender, EventArgs e)
        {
            UpdateOrthophotoModelTargetQuery();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            // Any option change refills the model's layers from the current paths.
            UpdateOrthophotoModel();
        }

        /// <summary>
        /// One manager per tool, shared with the result provider built in the constructor so both
        /// resolve models the same way.
        /// </summary>
        private readonly OrthophotoModelManager m_OrthophotoModelManager = new OrthophotoModelManager(Cyvovo.Core.Application.ApplicationBase.DataManager);

        private FeatureQueryTool m_FeatureQueryTool;

        private IQuery m_InitialQuery;
        private readonly OrthophotoTaskResultProvider m_TaskResultProvider;

        /// <summary>
        /// Constructs a <see cref="OrthophotoTool"/>.
        /// </summary>
        public OrthophotoTool()
            : base(new OrthophotoToolOptions())
        {
            m_TaskResultProvider = new OrthophotoTaskResultProvider(m_OrthophotoModelManager);

            var taskPerformerRegistry = (TaskPerformerRegistry)Cyvovo.Core.ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
            // Without the registry service the provider is not registered, and the tool still
            // works.
            if (taskPerformerRegistry != null)
            {
                taskPerformerRegistry.Register(m_TaskResultProvider);
            }
        }
    }
}
