using System;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.NetworkTools;

namespace Cyvovo.Novapoint.Extensions.RoadNetworkEditor
{
    /// <summary>
    /// The road network editor's network edit tool (the segment editor knows it by this name): it edits the road
    /// network of the active model, its new links drawn by the ref link types of the configuration's
    /// <see cref="RefLinkTypesFolderTag"/> folders (*.Template.xml), its edits dated today unless the model's
    /// project gives another date.
    /// </summary>
    public class NetworkEditTool : NetworkEditToolBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The folder of the ref link type templates under a configuration folder.</summary>
        public const string RefLinkTypesFolderTag = "RefLinkTypes";

        public NetworkEditTool()
            : base(new NetworkSettingOptions())
        {
            SetupSelectionCondition();
            ApplicationBase.DataManager.ActiveModelChanged += (sender, e) => TakeActiveModel();
            TakeActiveModel();
        }

        /// <summary>
        /// The tool is started from the ribbon as a tool of its own (its base makes it as a sub tool): it is known by
        /// its full name, as the other tools are.
        /// </summary>
        public override string ToolID
        {
            get { return GetType().FullName; }
        }

        protected override string UndoActionClassId
        {
            get { return ToolID + ":" + nameof(Undo); }
        }

        /// <summary>
        /// The sub tools are brought up to date only while there is a model to edit.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            if (Options.CurrentModel != null)
                base.Options_Changed(sender, e);
        }

        protected override void Enter()
        {
            SetupSelectionCondition();
            base.Enter();
            foreach (InteractionTool tool in Tools.OfType<InteractionTool>())
                tool.InteractionController.FinishedDelegate = SubToolFinished;
            ApplicationBase.Instance.ToolManager.ActiveToolChanged += ToolManager_ActiveToolChanged;
        }

        protected override void Exit()
        {
            ApplicationBase.Instance.ToolManager.ActiveToolChanged -= ToolManager_ActiveToolChanged;
            base.Exit();
        }

        /// <summary>
        /// A sub tool whose machine has reached its end (its edit made or given up) is left.
        /// </summary>
        private void SubToolFinished(InteractionController controller)
        {
            ToolManager toolManager = ApplicationBase.Instance.ToolManager;
            if (IsActive && toolManager.ActiveTool is InteractionTool tool && tool.InteractionController == controller)
                toolManager.CancelActiveTool();
        }

        /// <summary>
        /// However a sub tool was left (its machine ended, Escape cancelled it), the network context menu takes the
        /// mouse again.
        /// </summary>
        private void ToolManager_ActiveToolChanged(object sender, EventArgs e)
        {
            if (IsActive && ApplicationBase.Instance.ToolManager.ActiveTool == this && ApplicationBase.Instance.InteractionManager.ActiveController == null)
                ActiveDefaultFSM();
        }

        /// <summary>
        /// Takes the active model as the one edited, with the ref link types of the configuration; without one the
        /// tool cannot be started.
        /// </summary>
        private void TakeActiveModel()
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (IsActive || model == Options.CurrentModel)
                return;

            Options.BeginUpdate();
            Options.NetworkSettings.CurrentModel = model;
            if (model != null && !Options.NetworkSettings.CurrentDate.HasValue)
                Options.NetworkSettings.CurrentDate = new QuadriDateTime(DateTime.Today);
            Options.RefLinkTemplateFiles = new[] { NovapointConfiguration.CurrentConfigFolder, NovapointConfiguration.DefaultConfigFolder }
                .Distinct(StringComparer.OrdinalIgnoreCase).Select(folder => Path.Combine(folder, RefLinkTypesFolderTag)).Where(Directory.Exists)
                .SelectMany(folder => Directory.GetFiles(folder, "*.Template.xml")).ToArray();
            Options.EnableButtons = model != null;
            Options.EndUpdate();
            m_Log.DebugFormat("Network editing on {0}, {1} ref link types", model, Options.RefLinkTemplateFiles.Length);
        }
    }
}
