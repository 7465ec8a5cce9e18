/*
 * Edits and saves the options of a water-sewer design task and manages its child trench and
 * alignment tasks. Two extra feature query sub-tools hold the trench calculation basis and the
 * trench illustration objects. SetupSubTools registers them and hooks Changed handlers that
 * refresh the Basis and Trench prioritization options, and Enter points them at the current model.
 * InitializeOptions loads a WaterSewerTaskSerializer into Options and the query tools, and Confirm
 * writes them back through StoreOptions only when the main project file exists. The reset actions
 * ask for confirmation, then push the chosen selections and prioritization settings into each
 * targeted child task through a serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Beldalio.Extensions.Design.Tools.UI;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Beldalio.Extensions.Design;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class WaterSewerTool : AttachedProjectAndConversionFileToolBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private static readonly IUserLog m_UserLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Query whose SelectionQuery is the trench calculation basis. It is loaded and stored
        /// through the serializer's TrenchCalculationBasisSelection and copied into trench children
        /// on reset, and its Changed event drives the Trench prioritization input.
        /// </summary>
        readonly FeatureQueryTool m_TrenchCalcBasisQueryTool = new FeatureQueryTool("TrenchCalcBasis", false, TaskPropertyType.Make);
        /// <summary>
        /// Query for trench illustration objects, persisted as TrenchIllustrationObjectSelection
        /// and copied into trench children on reset.
        /// </summary>
        readonly FeatureQueryTool m_TrenchIllustrationObjectsQueryTool = new FeatureQueryTool("TrenchIllustrationObjects");

        public WaterSewerTool() : base(new WaterSewerToolOptions(), true)
        { }

        public WaterSewerToolOptions Options
        {
            // The cast holds because the constructor hands a WaterSewerToolOptions to the base.
            get { return (WaterSewerToolOptions)base.Options; }
        }

        public bool CanSelectSettings()
        {
            return true;
        }

        [ActionMethod("Settings", AllowedToRunMethodName = "CanSelectSettings")]
        public void SelectSettings()
        {

            SettingsMainFormWS win = new SettingsMainFormWS(Options,Helper.EnsureCurrentModel());
            win.ShowDialog(); 
            
        }

        [ActionMethod(DefaultText = "Reset Children", AllowedToRunMethodName = "CanResetChildren")]
        public bool ResetTrenchInput()
        {
            // Trench children take their selections from this tool's own trench query tools, so
            // prioritization is copied from Options.Trench.
            QuadriTaskDefinition[] children = GetSelectedChildren("TrenchDesign");
            return this.ResetSubTasks(CopyFromCalculationBaseId.Trench, m_TrenchCalcBasisQueryTool.Options.SelectionQuery, m_TrenchIllustrationObjectsQueryTool.Options.SelectionQuery, children,
                new TrenchTaskSerializer());
        }

        [ActionMethod(DefaultText = "Reset Children", AllowedToRunMethodName = "CanResetChildren")]
        public bool ResetAlignmentInput()
        {
            // Alignment children take the calculation basis handler's selections and copy
            // prioritization from Options.Basis instead.
            QuadriTaskDefinition[] children = GetSelectedChildren("AlignmentDesign");
            return this.ResetSubTasks(CopyFromCalculationBaseId.Basis, CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery,
                CalculationBasisHandler.IllustrationObjectsQueryTool.Options.SelectionQuery, children,
                new AlignmentTaskSerializer());
        }

       [ActionMethod(DefaultText = " ", AllowedToRunMethodName = "CanXlsExportAction")]
        public void XlsExportAction()
       {           
       }

       public bool CanXlsExportAction() 
       { 
           return true; 
       }

        [ActionMethod(DefaultText = " ", AllowedToRunMethodName = "CanQuantityReportAction")]
        public void QuantityReportAction()
        {
            // Passes the current task's GUID as text, its name and the current model to the report
            // generation.
            string taskGuid = Helper.CurrentTaskDefinition.GUID.ToString();
            string taskNameOfWs = Helper.CurrentTaskDefinition.Name;
            QuadriModel dgnFileOfTask = Helper.GetCurrentModel();
            WaterSewerCmd.GenerateWsQuantityReport(taskGuid, taskNameOfWs, dgnFileOfTask); 
        }

        /// <summary>
        /// Enabled only while the tool is active, the water-sewer executable is found and the
        /// current task is a task folder. Past those checks both remaining branches return
        /// IsActive, so a read-only folder does not disable it.
        /// </summary>
        public bool CanQuantityReportAction()
        {
            if (!IsActive)
                return false;

            if (!WaterSewerCmd.IsWaterSewerExeExist())
            return false;

            var taskDef = Helper.CurrentTaskDefinition as ITaskFolder;
            if (taskDef == null)
                return false;
            if (taskDef.ReadOnly && taskDef.SubTaskTypeCount > 0)
                return IsActive;
            return IsActive;
        }


        /// <summary>
        /// Shows the reset confirmation with both parts preselected, then, if confirmed, rewrites
        /// every task in taskList through the one shared serializer and returns the dialog result.
        /// The serializer must also implement ICalculationBasisSerializer, because selections are
        /// written through that interface while prioritization goes through IPrioritationBasisTask.
        /// The flags are read from args after the dialog returns, so the dialog's final values
        /// decide which parts are reset; a declined dialog changes no task.
        /// </summary>
        private bool ResetSubTasks(CopyFromCalculationBaseId copyFromId, QuadriSelection calcBasisSelection, QuadriSelection illustrationObjectSelection,
            QuadriTaskDefinition[] taskList, TaskSerializerBase taskSerializer)
        {
            if (calcBasisSelection == null)
                throw new ArgumentNullException("calcBasisSelection");
            if (illustrationObjectSelection == null)
                throw new ArgumentNullException("illustrationObjectSelection");
            if (taskSerializer == null)
                throw new ArgumentNullException("taskSerializer");
            ICalculationBasisSerializer calcSerializer = taskSerializer as ICalculationBasisSerializer;
            if (calcSerializer == null)
                throw new ArgumentException("Not of type ICalculationBasisSerializer", "taskSerializer");

            ConfirmResetWSChildrenDialog.ExecuteArgs args = new ConfirmResetWSChildrenDialog.ExecuteArgs()
            {
                ResetCalcBasis = true,
                ResetIllustrationObjects = true,
                TaskList = taskList
            };

            bool res = ConfirmResetWSChildrenDialog.Execute(ApplicationBase.Instance.MainForm, args);

            if (res)
            {
                foreach (QuadriTaskDefinition task in taskList)
                {
                    // Writes go to the latest execution when one exists, otherwise to the task
                    // definition itself.
                    QuadriTaskExecution lastExecution = task.LastExecution;
                    if (lastExecution != null)
                        taskSerializer.Initialize(lastExecution);
                    else
                        taskSerializer.Initialize(task);
                    if (args.ResetCalcBasis)
                    {
                        // Within a calc basis reset, the feature-list priority flag is written
                        // first, then the selection, then the user-defined overlap order.
                        StoreRepriotizeFeatureListTaskBasis(taskSerializer, copyFromId);
                        calcSerializer.CalculationBasisSelection = calcBasisSelection;
                        StoreRepriotizeUserDefinedOrderForOverlappingTaskBasis(taskSerializer, copyFromId);
                    }
                    if (args.ResetIllustrationObjects)
                    {
                        calcSerializer.IllustrationObjectSelection = illustrationObjectSelection;
                    }
                    // Uninitialize runs before the next task because the same serializer instance
                    // is initialized again for each one.
                    taskSerializer.Uninitialize();
                }
            }
            return res;
        }

        /// <summary>
        /// Copies the RepriotizeFeatureListTask flag from Options.Trench or Options.Basis according
        /// to copyFromId. A serializer that is not an IPrioritationBasisTask is left untouched, as
        /// is any other copyFromId value.
        /// </summary>
        private void StoreRepriotizeFeatureListTaskBasis(TaskSerializerBase taskSerializer, CopyFromCalculationBaseId copyFromId)
        {
            // we get the select object palette proirity control data from the trench settings store it wherever the trench task is defined
            if (copyFromId == CopyFromCalculationBaseId.Trench)
            {
                IPrioritationBasisTask calcSerializer = taskSerializer as IPrioritationBasisTask;
                if (calcSerializer != null)
                {
                    calcSerializer.RepriotizeFeatureListTaskBasis = Options.Trench.RepriotizeFeatureListTask;
                }
            }
            // if copyFrom is referring to the basis Task get the SOPC info from the Task basis and store it
            else if (CopyFromCalculationBaseId.Basis == copyFromId)
            {
                IPrioritationBasisTask calcSerializer = taskSerializer as IPrioritationBasisTask;
                if (calcSerializer != null)
                {
                    calcSerializer.RepriotizeFeatureListTaskBasis = Options.Basis.RepriotizeFeatureListTask;
                }
            }
        }

        /// <summary>
        /// Same branching as StoreRepriotizeFeatureListTaskBasis, but for the user-defined order of
        /// overlapping tasks, converted by GetTaskOrder as in StoreOptions.
        /// </summary>
        private void StoreRepriotizeUserDefinedOrderForOverlappingTaskBasis(TaskSerializerBase taskSerializer, CopyFromCalculationBaseId copyFromId)
        {
            PriorityControlHelper helper = new PriorityControlHelper();
            if (copyFromId == CopyFromCalculationBaseId.Trench)
            {
                IPrioritationBasisTask calcSerializer = taskSerializer as IPrioritationBasisTask;
                if (calcSerializer != null)
                {
                    calcSerializer.UserDefinedOrderForOverlappingTaskBasis = helper.GetTaskOrder(Options.Trench.UserDefinedOrderForOverlappingTask);
                }
            }
            else if (CopyFromCalculationBaseId.Basis == copyFromId)
            {
                IPrioritationBasisTask calcSerializer = taskSerializer as IPrioritationBasisTask;
                if (calcSerializer != null)
                {
                    calcSerializer.UserDefinedOrderForOverlappingTaskBasis = helper.GetTaskOrder(Options.Basis.UserDefinedOrderForOverlappingTask);
                }
            }
        }

        /// <summary>
        /// Returns the current folder's sub-tasks with the given type tag, narrowed to those also
        /// in the current selection when the selection holds any task of that tag. Example:
        /// children A, B, C with B and D selected give B; D alone selected gives an empty array,
        /// not all children. Throws InvalidOperationException when the current task is not a
        /// folder.
        /// </summary>
        private QuadriTaskDefinition[] GetSelectedChildren(string taskTypeTag)
        {
            ITaskFolder selectedTask = Helper.CurrentTaskDefinition as ITaskFolder;
            if (selectedTask == null)
                throw new InvalidOperationException("No WS-task active");
            QuadriTaskDefinition[] selected = Cyvovo.Core.Selection.SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriTaskDefinition>().Where(
                                t => t.TaskTypeTag == taskTypeTag).ToArray();
            QuadriTaskDefinition[] children = selectedTask.SubTaskTypes.OfType<QuadriTaskDefinition>().Where(
                                t => t.TaskTypeTag == taskTypeTag).ToArray();

            return selected.Length == 0 ? children : children.Intersect(selected).ToArray();
        }

        /// <summary>
        /// Reset is offered only for an active tool on a writable task folder with at least one
        /// sub-task.
        /// </summary>
        public bool CanResetChildren()
        {
            if (!IsActive)
                return false;

            var taskDef = Helper.CurrentTaskDefinition as ITaskFolder;
            if (taskDef == null)
                return false;
            return !taskDef.ReadOnly && taskDef.SubTaskTypeCount > 0;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new WaterSewerTaskSerializer();
        }

        protected override bool IsCalculationBasisProcessBased()
        {
            return true;
        }

        /// <summary>
        /// Both trench query tools work against the model that is current when the tool is entered,
        /// after base.Enter has run.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            QuadriModel model = Helper.EnsureCurrentModel();
            m_TrenchCalcBasisQueryTool.Options.CurrentModel = model;
            m_TrenchIllustrationObjectsQueryTool.Options.CurrentModel = model;
        }

        /// <summary>
        /// Loads the serializer into Options and the trench query tools; the cast throws
        /// InvalidCastException for any other serializer type. The two feature-list flags are set
        /// before BeginUpdate, and everything else is set between BeginUpdate and EndUpdate.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            WaterSewerTaskSerializer serializer = (WaterSewerTaskSerializer)taskSerializer;
            PriorityControlHelper helper = new PriorityControlHelper();
            Options.Basis.RepriotizeFeatureListTask = serializer.RepriotizeFeatureListTaskBasis;

            Options.Trench.RepriotizeFeatureListTask = serializer.RepriotizeFeatureListTaskTrench;

            WaterSewerToolOptions toolOptions = Options;

            toolOptions.BeginUpdate();

            base.InitializeOptions(taskSerializer);

            toolOptions.TrenchTaskIds = serializer.ConnectedTrenchTaskDefinitionIds;
            // Applies the stored trench selections to the query tool options in the context of the
            // current model and task.
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.TrenchCalculationBasisSelection, m_TrenchCalcBasisQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.TrenchIllustrationObjectSelection, m_TrenchIllustrationObjectsQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);

            Options.Phase = serializer.Phase;
            Options.Medium = serializer.Medium;
            Options.MediumText = serializer.MediumText;

            Options.GenericAttributeOption.Deserialize(serializer.GenericProperties);

            // Prioritization is built from the selection queries as they stand after loading. For
            // Trench, that is the selection applied above, paired with the stored flag and
            // user-defined order.
            helper.InitializePrioritation(CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery,
                serializer.RepriotizeFeatureListTaskBasis, serializer.UserDefinedOrderForOverlappingTaskBasis,
                string.Empty, Options.Basis, Helper.EnsureCurrentModel());            
            helper.InitializePrioritation(m_TrenchCalcBasisQueryTool.Options.SelectionQuery,
                serializer.RepriotizeFeatureListTaskTrench, serializer.UserDefinedOrderForOverlappingTaskTrench,
                string.Empty, Options.Trench, Helper.EnsureCurrentModel());
            toolOptions.EndUpdate();
        }

        /// <summary>
        /// Runs base.StoreOptions first, then writes the water-sewer fields; the cast requires a
        /// WaterSewerTaskSerializer.
        /// </summary>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            base.StoreOptions(serializer);
            WaterSewerTaskSerializer serializer2 = (WaterSewerTaskSerializer)serializer;

            // Without ExistingWsProjectInfo, the trench task ids in Options are stored unchanged.
            // With it, trench tasks are made under the current task folder, or under the current
            // task's parent folder when the task is not a folder, from the serializer's conversion
            // files and selections as left by base.StoreOptions.
            serializer2.ConnectedTrenchTaskDefinitionIds = Options.ExistingWsProjectInfo == null ? Options.TrenchTaskIds : WaterSewerCmd.MakeTrenchTasks(
                Options.ExistingWsProjectInfo,
                Helper.CurrentTaskDefinition as ITaskFolder ?? Helper.CurrentTaskDefinition.ParentFolder,
                serializer2.ConversionFileToMakeResult,
                serializer2.ConversionFileToGetInput,
                serializer2.CalculationBasisSelection,
                serializer2.IllustrationObjectSelection);

            serializer2.TrenchCalculationBasisSelection = m_TrenchCalcBasisQueryTool.Options.SelectionQuery;
            serializer2.TrenchIllustrationObjectSelection = m_TrenchIllustrationObjectsQueryTool.Options.SelectionQuery;

            serializer2.RepriotizeFeatureListTaskBasis = Options.Basis.RepriotizeFeatureListTask;
            serializer2.RepriotizeFeatureListTaskTrench = Options.Trench.RepriotizeFeatureListTask;

            serializer2.Medium = Options.Medium;
            serializer2.MediumText = Options.MediumText;
            serializer2.Phase = Options.Phase;

            serializer2.GenericProperties = Options.GenericAttributeOption.Serialize();

            PriorityControlHelper helper = new PriorityControlHelper();
            // Overlap orders are stored in the form GetTaskOrder produces, the same form the reset
            // path writes.
            serializer2.UserDefinedOrderForOverlappingTaskBasis = helper.GetTaskOrder(Options.Basis.UserDefinedOrderForOverlappingTask);
            serializer2.UserDefinedOrderForOverlappingTaskTrench = helper.GetTaskOrder(Options.Trench.UserDefinedOrderForOverlappingTask);

        }

        /// <summary>
        /// Subscribes OnCalcBasicChanged to the options of the first sub-tool whose ToolID is
        /// CalcBasis; when none matches, no handler is attached.
        /// </summary>
        private void SetEventUponCalcBasis(IList<ToolBase> subTools)
        {
            foreach (var tool in subTools)
            {
                if (tool.ToolID == "CalcBasis")
                {
                    tool.Options.Changed += OnCalcBasicChanged;
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps the Trench prioritization input in step with the trench calculation basis query;
        /// senders that are not FeatureQueryToolOptions are ignored.
        /// </summary>
        void OnCalcTrenchChanged(object sender, EventArgs e)
        {
            FeatureQueryToolOptions calcBasis = sender as FeatureQueryToolOptions;
            if (calcBasis != null)
            {
                PriorityControlHelper helper = new PriorityControlHelper();
                helper.SetPrioritationInput(calcBasis.SelectionQuery, Options.Trench, Helper.EnsureCurrentModel());
            }
        }

        /// <summary>
        /// Same as OnCalcTrenchChanged, but for the CalcBasis query and Options.Basis.
        /// </summary>
        void OnCalcBasicChanged(object sender, EventArgs e)
        {
            FeatureQueryToolOptions calcBasis = sender as FeatureQueryToolOptions;
            if (calcBasis != null)
            {
                PriorityControlHelper helper = new PriorityControlHelper();
                helper.SetPrioritationInput(calcBasis.SelectionQuery, Options.Basis, Helper.EnsureCurrentModel());
            }
        }

        /// <summary>
        /// The AutoCAD-based task check must pass before the base rules are consulted.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (!this.CanConfirmAutocadBasedTask())
                return false;

            return base.CanConfirm();
        }

        /// <summary>
        /// A missing main project file logs a user warning and refuses confirmation without
        /// touching the task. Otherwise the task is made sure to exist before options are stored
        /// into the helper's serializer.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            if (!File.Exists(Options.MainProjectFileName))
            {
                m_UserLog.WarnFormat("Main project file not found ('{0}')", Options.MainProjectFileName);
                doConfirm = false;
            }
            else
            {
                doConfirm = true;
                EnsureTask();
                StoreOptions(Helper.TaskSerializer as DesignTaskSerializerBase);                
            }
        }

        /// <summary>
        /// Base sub-tools come first, so the CalcBasis search below runs over the list the base
        /// filled plus the two trench tools appended here.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            base.SetupSubTools(subTools);
            subTools.Add(m_TrenchCalcBasisQueryTool);
            subTools.Add(m_TrenchIllustrationObjectsQueryTool);
            SetEventUponCalcBasis(subTools);

            m_TrenchCalcBasisQueryTool.Options.Changed += OnCalcTrenchChanged;
        }

        /// <summary>
        /// After the base handler, a cancelled or read-only run exits with a debug message.
        /// Otherwise the run is cancelled when CheckAutoCadBasedTaskDefinitionVersion returns true.
        /// </summary>
        protected override void OnBeforePerformTask(BeforeTaskPerformArgs args)
        {
            base.OnBeforePerformTask(args);
            if (args.Cancel || args.UseReadOnlyMode)
            {
                m_Log.Debug(string.Format("Exit OnBeforePerformTask. [{0}/{1}]", args.Cancel, args.UseReadOnlyMode));
                return;
            }
            if (CheckAutoCadBasedTaskDefinitionVersion(args.TaskBeeingPerformed))
                args.Cancel = true;
        }
    }
}
