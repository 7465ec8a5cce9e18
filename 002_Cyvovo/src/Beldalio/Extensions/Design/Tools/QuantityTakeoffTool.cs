/*
 * Runs a quantity takeoff: a feature query sub-tool picks the features to measure, and on confirm
 * those features, optionally with the first result feature of an alignment task and a segmentation
 * step, go with the definition file to QuantityServiceWrapper.BuildQuantityReport. Options are
 * read from and written back to a QuantityTakeoffTaskSerializer, so a stored task restores its
 * selection, alignment task, definition file and chainage segmentation settings. Enter hands the
 * current model to both the tool's options and the query sub-tool, so queries run against that
 * model. Each toolbar action is declared through an ActionMethod attribute that names a matching
 * Can... method gating it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using log4net;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.IO;
using BeldalioCreator = Cyvovo.Novapoint.Core.NovapointCreator;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    public class QuantityTakeoffTool : AttachedProjectFileToolBase
    {
        /// <summary>
        /// Query sub-tool whose options hold the feature selection; its current query is run both
        /// when checking whether the tool can confirm and when building the report.
        /// </summary>
        private readonly FeatureQueryTool m_FeatureQueryTool = new FeatureQueryTool("CalcBasis");

        #region Members

        protected UiWindowBase m_wb;

        /// <summary>
        /// Wraps the tool's Helper; QueryCancel defers to it once the base class has allowed
        /// cancelling.
        /// </summary>
        private readonly ToolTransactionHelper m_ToolTransactionHelper;

        /// <summary>
        /// Static loggers shared by all instances and filled lazily by the Log and UserLog
        /// properties at the end of the class.
        /// </summary>
        private static ILog m_Log;
        private static IUserLog m_UserLog;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes a fresh options object to the base class, which is what the Options property
        /// later casts back to QuantityTakeoffToolOptions.
        /// </summary>
        public QuantityTakeoffTool()
            : base(new QuantityTakeoffToolOptions())
        {
            m_ToolTransactionHelper = new ToolTransactionHelper(Helper);

            m_FeatureQueryTool.Options.Changed += FeatureQueryOptions_Changed;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Registering the query tool as a sub-tool lets the base class include it in the tool's
        /// lifecycle alongside this tool.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            subTools.Add(m_FeatureQueryTool);
        }

        #endregion

        #region Properties

        public QuantityTakeoffToolOptions Options
        {
            get
            {
                return (QuantityTakeoffToolOptions)base.Options;
            }
        }
         
        #endregion Properties

        #region implementation of work

        #region Overrides

        protected override void Enter()
        {
            base.Enter();

            // The same model object goes to both option sets so the selection query and the
            // takeoff options refer to one model.
            QuadriModel currentModel = Helper.EnsureCurrentModel();
            Options.CurrentModel = currentModel;
            m_FeatureQueryTool.Options.CurrentModel = currentModel;
        }

        protected override void Exit()
        {
            base.Exit();
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new QuantityTakeoffTaskSerializer();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            base.InitializeOptions(taskSerializer);

            // The cast assumes CreateTaskSerializer supplied the serializer, since it returns a
            // QuantityTakeoffTaskSerializer.
            var qtis = ((QuantityTakeoffTaskSerializer)taskSerializer);

            // Batches the option changes below into one update; the finally block makes sure
            // EndUpdate runs even if applying the stored query throws.
            Options.BeginUpdate();
            try
            {
                // Rebuilds the query tool's selection from the stored task selection against the
                // current model and task definition.
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(qtis.QuantityTakeoffTaskSelection, m_FeatureQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);

                Options.AlignmentTaskId = qtis.AlignmentTaskId;

                Options.DefinitionFile = qtis.MainProjectFile;

                Options.SegmentationDoUse = qtis.DoUseSegmantation;
                Options.StartChainage = qtis.StartChainage;
                Options.EndChainage = qtis.EndChainage;
                Options.FullLength = qtis.SegmentationFullLength;
                Options.SegmentationStep = qtis.SegmentationStep;
               
            }
            finally
            {
                Options.EndUpdate();
            }
        }

        /// <summary>
        /// Mirrors InitializeOptions in the opposite direction, copying option values into the
        /// serializer so a later load restores them.
        /// </summary>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            var qtis = ((QuantityTakeoffTaskSerializer)serializer);

            base.StoreOptions(serializer);

            // The live selection is taken from the query sub-tool first, so the value written to
            // the serializer at the end of the method is the current one rather than an earlier
            // copy.
            Options.QuantityTakeoffTaskSelection = m_FeatureQueryTool.Options.SelectionQuery;
            qtis.AlignmentTaskId = Options.AlignmentTaskId;
            qtis.ApplyMainProjectFile(Options.DefinitionFile);


            qtis.AlignmentTaskId = Options.AlignmentTaskId;

            qtis.DoUseSegmantation = Options.SegmentationDoUse;
            qtis.StartChainage = Options.StartChainage;
            qtis.EndChainage = Options.EndChainage;
            qtis.SegmentationFullLength = Options.FullLength;
            qtis.SegmentationStep = Options.SegmentationStep;
            qtis.QuantityTakeoffTaskSelection = Options.QuantityTakeoffTaskSelection;
        }
        #endregion

        private void DummyInitiateTool()
        {
            var value = new FeatureTypeItem(111, "Feature1");
            var feat = new QTFeature(false, value, null, 15, "Summation_3DLength", "", 0);
            this.Options.AddFeature(feat);

            value = new FeatureTypeItem(112, "Feature2");
            feat = new QTFeature(true, value, null, 10, "Summation_3DVolume", "+", 10);
            this.Options.AddFeature(feat);

            var value2 = new FeatureTypeItem(113, "Feature20");
            feat = new QTFeature(true, value2, value, 2, "Summation_3DVolume", "/", 0.5);
            this.Options.AddFeature(feat);
        }

        private void FeatureQueryOptions_Changed(object sender, EventArgs e)
        {
        }
        #region confirmations


        /// <summary>
        /// The report result decides doConfirm, overwriting whatever base.Confirm set, so a failed
        /// report build leaves the tool unconfirmed.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            if (Validate())
            {
                base.Confirm(ref doConfirm);
                // The current query is run again here rather than reusing the run from CanConfirm,
                // so the report uses the selection as it stands at confirm time.
                QuadriFeatureSet resultFeatures = m_FeatureQueryTool.Options.RunCurrentQuery(true);

                var calculationInfo = new QuantityReportInfo
                {
                    InterestingFeatures = resultFeatures
                };

                // With segmentation on, the alignment task is located anywhere in the model's task
                // tree and its last execution result supplies the alignment; if none is found,
                // AlignmentFeature stays unset but the step is still passed.
                if (Options.SegmentationDoUse)
                {
                    QuadriModel model = Helper.EnsureCurrentModel();
                    QuadriTaskDefinition task = FindTask(model.TaskRoot, Options.AlignmentTaskId);
                    QuadriFeatureSet alignmentFeatures = GetResult(task);
                    // Only the first feature of the alignment result is used, even when the task
                    // produced several.
                    if (alignmentFeatures != null && alignmentFeatures.Count > 0)
                        calculationInfo.AlignmentFeature = alignmentFeatures.GetItem(0);

                    calculationInfo.SegmentationStep = Options.SegmentationStep;
                }

                var interestingFeaturesCalculationInfo = new List<QuantityReportInfo> { calculationInfo };

                // A single report info goes in a list because the service accepts several; the
                // empty string and null are passed as its second and fourth arguments.
                doConfirm = QuantityServiceWrapper.BuildQuantityReport(Options.DefinitionFile, "", interestingFeaturesCalculationInfo, null);

            }
            else
            {
                doConfirm = false;
            }
        }
        /// <summary>
        /// Depth-first search of the task tree: items are checked in folder order and a matching
        /// task returns before any later sibling or sub-folder is visited; null when nothing
        /// matches.
        /// </summary>
        private QuadriTaskDefinition FindTask(ITaskFolder taskFolder, int taskId)
        {
            QuadriTaskDefinition retval = null;
            foreach (ITaskType item in taskFolder.SubTaskTypes)
            {
                var taskDefinition = item as QuadriTaskDefinition;
                if (taskDefinition != null)
                {
                    // An id matches with either sign, so asking for 7 finds a task whose
                    // TaskTypeID is 7 or -7.
                    if(taskDefinition.TaskTypeID == taskId || taskDefinition.TaskTypeID == -taskId)
                        return taskDefinition;
                }

                // An item that is both a task definition and a folder, yet does not match, is
                // still searched as a folder.
                var subFolder = item as ITaskFolder;
                if (subFolder != null)
                {
                    retval = FindTask(subFolder, taskId);
                    if (retval != null)
                        return retval;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns null when the task is missing, has not been executed, has no model or result
        /// query, or the in-memory result is not a QuadriFeatureSet.
        /// </summary>
        private static QuadriFeatureSet GetResult(QuadriTaskDefinition task)
        {
            if(task == null)
                return null;
            
            QuadriTaskExecution execution = task.LastExecution;
            if (execution != null && execution.Model != null)
            {
                QuadriFeatureQuery query = execution.ResultQuery;
                if (query != null)
                {
                    // The result query is pointed at the execution's own model before running it,
                    // so it reads from the model that produced it.
                    query.ModelId = execution.Model.ModelId;
                    IObjectSet result = execution.Model.RunQueryInMemory(query);
                    if (result != null)
                        return result as QuadriFeatureSet;
                }
            }
            return null;
        }

        private bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Confirming needs both a non-empty query result and a definition file; with no query tool
        /// the result is false.
        /// </summary>
        protected override bool CanConfirm()
        {
            // do not allow execution if there is no definition file set!
            bool Boo = false;

            if (m_FeatureQueryTool != null)
            {
                QuadriFeatureSet result = m_FeatureQueryTool.Options.RunCurrentQuery(true);
                Boo = result.Count > 0;
            }

            // The comparison is against the empty string only, so the definition file must be set
            // to something other than "".
            Boo = Boo && (Options.DefinitionFile != "");

            return Boo;
        }

        /// <summary>
        /// The base class may veto cancelling first; only then is the transaction helper asked,
        /// reporting through the user log.
        /// </summary>
        protected override bool QueryCancel()
        {
            if (!base.QueryCancel())
                return false;

            return m_ToolTransactionHelper.QueryCancel(UserLog);
        }
        #endregion

        #region commands

        /// <summary>
        /// Each action method is tied by AllowedToRunMethodName to a Can... method returning
        /// whether it may run; all of them here return true.
        /// </summary>
        [ActionMethod(DefaultText = "EditQdfAction", AllowedToRunMethodName = "CanStartEditQdfAction")]
        public void EditQdfAction()
        {
            var opt = this.Options;
                
            MessageBox.Show("QDF Editor");
        }

        public bool CanStartEditQdfAction()
        {
            return true;
        }

        [ActionMethod(DefaultText = "SetupQdfAction", AllowedToRunMethodName = "CanStartSetupQdfAction")]
        public void SetupQdfAction()
        {
            var opt = this.Options;

            QuantityTakeoffSettingsEditor rs = new QuantityTakeoffSettingsEditor(opt);
            DialogResult result = rs.ShowDialog();
        }

        public bool CanStartSetupQdfAction()
        {
            return true;
        }

        [ActionMethod(DefaultText = "OutputPdfAction", AllowedToRunMethodName = "CanStartOutputPdfAction")]
        public void OutputPdfAction()
        {
            var opt = this.Options;

            MessageBox.Show("Save as PDF");
        }

        public bool CanStartOutputPdfAction()
        {
            return true;
        }

        [ActionMethod(DefaultText = "OutputExcelAction", AllowedToRunMethodName = "CanStartOutputExcelAction")]
        public void OutputExcelAction()
        {
            var opt = this.Options;

            MessageBox.Show("Save as Excel");
        }

        public bool CanStartOutputExcelAction()
        {
            return true;
        }


        [ActionMethod(DefaultText = "Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                m_Log.DebugFormat("Failed to open preview window: " + ex.Message);
            }
        }

        public bool CanPreview()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// True only for a non-null window still registered with the application's window manager.
        /// </summary>
        protected bool isExistingWindow(UiWindowBase window)
        {
            if (window == null)
                return false;

            return ApplicationBase.Instance.UI.WindowManager.Windows.Contains(window);
        }

        /// <summary>
        /// Opens a new window for a query.
        /// </summary>
        private UiWindowBase OpenNewWindowForQuery(IQuery query, string windowType, string text)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            // The window type string selects the window definition, which the creator then opens
            // with the query and caption text.
            UiWindowManager wmgr = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition windef = wmgr.FindWindowDefinitionByType(windowType);
            return BeldalioCreator.Instance.OpenNewWindow(windef, query, text);
        }

        /// <summary>
        /// Builds a user log entry; note the constructor takes the error code before the message.
        /// </summary>
        public static UserLogItem UserCodeMessage(string message, int errorCode)
        {
            var userLogItem = new UserLogItem(errorCode, message);
            return userLogItem;
        }

        #endregion

        #region Helper methods, properties, fields, constants

        /// <summary>
        /// MethodInfo.GetCurrentMethod().DeclaringType inside these getters resolves to this class,
        /// so both loggers are named after it; each is created on first access and then reused.
        /// </summary>
        private static ILog Log { get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); } }
        private static IUserLog UserLog { get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType)); } }
        #endregion
    }
}
