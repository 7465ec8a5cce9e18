/*
 * Downloads a .skp file from a URL into the temp folder and hands it to the application's .skp
 * import adapter. The file is read and previewed through the open-file options control. A
 * suggested file name is accepted only if it resolves to a path inside the temp folder. As a task
 * tool it also keeps a feature query for a reference point: Enter binds it to the current model,
 * InitializeOptions restores it from a saved task, and Confirm writes it back into the task
 * serializer.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;
using Cyvovo.Beldalio.Extensions.SketchUp.TaskSerializers;
using Cyvovo.Beldalio.ImExBeldalio;
using Cyvovo.Beldalio.Tools;
using Cyvovo.Novapoint.Tools;
using ImExBeldalioFormatAdapterBase = Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatAdapterBase;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools
{
    public class SketchUp3DWarehouseTool : TaskPerformerComprehensiveTool
    {
        private static readonly ILog m_Log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public SketchUp3DWarehouseTool()
            : base(new SketchUp3DWarehouseToolOptions())
        {
        }

        [ActionMethod("Select")]
        public void Select()
        {
        }

        [ActionMethod("Move")]
        public void Move()
        {
        }

        [ActionMethod("Rotate")]
        public void Rotate()
        {
        }

        /// <summary>
        /// Returns false when the name is rejected or when the download or import throws, logging
        /// the cause; otherwise it returns HandleImport's result. The WebClient is disposed by the
        /// using block.
        /// </summary>
        public async Task<bool> StartDownloadProcess(String url, String suggestedFilename)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    var filePath = GetPathInTempFolder(suggestedFilename);
                    if (filePath == null)
                    {
                        m_Log.Error("Invalid file name for 3D Warehouse download: " + suggestedFilename);
                        return false;
                    }

                    await client.DownloadFileTaskAsync(new Uri(url), filePath);
                    return HandleImport(filePath);
                }
            }
            catch (Exception e)
            {
                m_Log.Error("Failed to download file from 3D Warehouse", e);
                return false;
            }
        }

        /// <summary>
        /// Example: with temp folder C:\Temp the base is "C:\Temp\"; "model.skp" gives
        /// "C:\Temp\model.skp", while "..\model.skp" or a rooted path resolves outside the base and
        /// returns null. An empty temp folder setting falls back to the current directory.
        /// </summary>
        private static string GetPathInTempFolder(String fileName)
        {
            var tempFolder = BeldalioConfiguration.TempFolder;
            var baseFolder = System.IO.Path.GetFullPath(String.IsNullOrEmpty(tempFolder) ? "." : tempFolder)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, fileName));
            // The length check rejects names that resolve to the temp folder itself, such as an
            // empty name or ".".
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseFolder.Length)
            {
                return null;
            }
            return fullPath;
        }

        /// <summary>
        /// Looks up the import adapter by its file filter, opens the open-file options control
        /// bound to a new OpenFileTool with the active model as destination, and passes the file to
        /// it for reading and preview. It returns false on every path.
        /// </summary>
        public bool HandleImport(String filePath)
        {
            var filterString = "SketchUp (*.skp)|*.skp";
            var toolkit = new FileHandlingPolicies(ServiceManager.Instance).FileToolkit;

            var adapter = toolkit.AdapterManager.FindAdapterWithFilter(filterString) as ImExBeldalioFormatAdapterBase;

            // A null here covers both a missing adapter and one that is not of the expected base
            // type.
            if (adapter == null)
            {
                m_Log.Error("No import adapter found for SketchUp");
                return false;
            }

            var filePaths = new Collection<String>(new List<string> { filePath });

            var openModelTool = new OpenFileTool();
            var toolOptionsRibbonControl = new OpenFileToolOptionsRibbonControl();
            toolOptionsRibbonControl.Bind(new ToolAction(openModelTool));

            ((OpenFileToolOptions)toolOptionsRibbonControl.Tool.Options).DestinationModel =
                ApplicationBase.DataManager.ActiveModel as QuadriModel;

            toolOptionsRibbonControl.Show();

            toolOptionsRibbonControl.EvaluateReadAndPreviewFiles(filePaths, adapter);
            return false;
        }

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Transform; }
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new SketchUp3DWarehouseTaskSerializer();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            SketchUp3DWarehouseTaskSerializer sketchUp3dWarehouseLocation =
                taskSerializer as SketchUp3DWarehouseTaskSerializer;
            if (sketchUp3dWarehouseLocation != null)
            {
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
                    sketchUp3dWarehouseLocation.SketchUp3DWarehouseReferencePoint, m_FeatureQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
                Options.BeginUpdate();
                Options.CurrentModel = Helper.EnsureCurrentModel();

                Options.EndUpdate();
            }
        }

        FeatureQueryTool m_FeatureQueryTool;

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_FeatureQueryTool = new FeatureQueryTool("SketchUp3DWarehouseReferencePoint", false, TaskPropertyType.Input);
            subTools.Add(m_FeatureQueryTool);
        }

        private SketchUp3DWarehouseToolOptions Options
        {
            get { return (SketchUp3DWarehouseToolOptions)base.Options; }
        }

        protected override void Enter()
        {
            base.Enter();
            m_FeatureQueryTool.Options.CurrentModel = Helper.EnsureCurrentModel();
            Options.CurrentModel = Helper.EnsureCurrentModel();
        }

        /// <summary>
        /// Records the reference-point query in the task serializer after ensuring the task runs.
        /// </summary>
        protected override void Confirm()
        {
            Helper.EnsureTaskExecution(true);
            ((SketchUp3DWarehouseTaskSerializer)Helper.TaskSerializer).SketchUp3DWarehouseReferencePoint = m_FeatureQueryTool.Options.SelectionQuery;
        }

        protected override void Exit()
        {
            base.Exit();
        }
    }
}
