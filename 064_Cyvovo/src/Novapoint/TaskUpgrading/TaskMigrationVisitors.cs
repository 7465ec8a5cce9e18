/*
 * Walks a tree of task definitions and hands each task to a set of visitors, together with a
 * serializer that matches its task type tag and is initialized from an execution. One visitor uses
 * this to record, per task type ID, the predecessor tasks that still exist in the model and their
 * joined names. A separate helper applies a task template and keeps the conversion file paths,
 * reference line condition, phase and generic properties it reads. If selecting the template
 * fails, those values roll back to what they were before the call. It can also find a template's
 * result conversion file by reading the template and task XML files directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.TaskUpgrading;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    /// <summary>
    /// Visitor that builds two maps keyed by TaskTypeID: the resolved predecessor tasks and their
    /// joined names. Road, railway, water/sewer and collection tasks get a corrected list,
    /// alignment tasks keep their own predecessors, and presentation tasks add nothing.
    /// </summary>
    class BuildPredecessorTasksMappingVisitor : TaskVisitor
    {
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds only predecessors that were found in the model's task index, so the list can be
        /// shorter than the IDs it was built from, or empty.
        /// </summary>
        Dictionary<int, List<QuadriTaskDefinition>> _correctedPredecessors = new Dictionary<int, List<QuadriTaskDefinition>>();
        /// <summary>
        /// Shares its keys with _correctedPredecessors; both are filled together, so they always
        /// contain the same TaskTypeIDs.
        /// </summary>
        Dictionary<int, string> _correctedPredecessorsName = new Dictionary<int, string>();

        public Dictionary<int, List<QuadriTaskDefinition>> CorrectedPredecessors
        {
            get { return _correctedPredecessors; }
        }

        public Dictionary<int, string> CorrectedPredecessorsName
        {
            get { return _correctedPredecessorsName; }
        }

        /// <summary>
        /// Resolves each expected ID through the model's task index and drops IDs with no match,
        /// which removes stale selections. For example, IDs {4, 7} where task 7 no longer exists
        /// give a list holding only task 4, and the name string is built from that list.
        /// Dictionary.Add throws ArgumentException if this TaskTypeID was already recorded, so each
        /// task type may reach this method only once per visitor.
        /// </summary>
        void KeepCorrectPredecessorToMapping(QuadriTaskDefinition taskDefinition, ICollection<int> expectPredecessorTaskIds)
        {
            // Don't need to validate 
            List<QuadriTaskDefinition> correctPredecessors = new List<QuadriTaskDefinition>();

            foreach (int predecessorTaskId in expectPredecessorTaskIds)
            {
                // A null result means the ID no longer matches a task in this model.
                QuadriTaskDefinition predcessor = taskDefinition.Model.TaskTree.TaskIndex.FindTaskDefinition(predecessorTaskId);
                if (predcessor != null)
                {
                    correctPredecessors.Add(predcessor);
                }

            }

            string sLastApdatedPredecessors = PredecessorTaskHelper.BuildPredecessorNames(correctPredecessors);

            _correctedPredecessors.Add(taskDefinition.TaskTypeID, correctPredecessors);
            _correctedPredecessorsName.Add(taskDefinition.TaskTypeID, sLastApdatedPredecessors);

        }

        /// <summary>
        /// Collection tasks use only the IDs already chosen in the serializer's Selection; no
        /// candidate tasks are added.
        /// </summary>
        public override void visit(CollectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            ChoosenIdSet choosenIds = taskSerializer.Selection.ChoosenTaskDefinitionIds;
            KeepCorrectPredecessorToMapping(taskDefinition, choosenIds);
        }

        /// <summary>
        /// Water/sewer candidates are the live AlignmentDesign subtasks of the task itself. A task
        /// that is not a QuadriCompositeTaskDefinition gets no candidates, so only its chosen IDs
        /// are used.
        /// </summary>
        public override void visit(WaterSewerTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {

            List<QuadriTaskDefinition> possiblePredecessors = new List<QuadriTaskDefinition>();
            QuadriCompositeTaskDefinition compositeTask = taskDefinition as QuadriCompositeTaskDefinition;

            // First, find all possibles predecessors
            if (compositeTask != null)
            {
                foreach (QuadriTaskDefinition subTaskDefinition in compositeTask.SubTaskTypes.OfType<QuadriTaskDefinition>())
                {
                    if (subTaskDefinition.TaskTypeTag == "AlignmentDesign" && subTaskDefinition.IsAlive)
                    {
                        possiblePredecessors.Add(subTaskDefinition);
                    }
                }
            }

            // Remove obsolete Predecessor
            ChoosenIdSet choosenIds = taskSerializer.CalculationBasisSelection.ChoosenTaskDefinitionIds;

            // The candidates go into this separate ChoosenIdSet built from the chosen IDs, not
            // into the serializer's own set.
            ChoosenIdSet expectChoosenIds = new ChoosenIdSet(choosenIds);

            // add possible Predecessor
            foreach (QuadriTaskDefinition possibleTask in possiblePredecessors)
            {
                expectChoosenIds.Add(possibleTask.TaskTypeID);
            }


            // The expected IDs are the chosen calculation-basis IDs plus the candidates, filtered
            // by existence. For example, chosen {3} plus a live alignment subtask 5 gives {3, 5};
            // if task 3 was deleted, only task 5 is kept.
            KeepCorrectPredecessorToMapping(taskDefinition, expectChoosenIds);

        }

        public override void visit(RailwayTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {

            // Railway candidates come from TaskMigrationHelper.FindAlignmentTask rather than from
            // scanning subtasks; after that the steps match the water/sewer case.
            List<QuadriTaskDefinition> possiblePredecessors = TaskMigrationHelper.FindAlignmentTask(taskDefinition);

            // Remove obsolete Predecessor
            ChoosenIdSet choosenIds = taskSerializer.CalculationBasisSelection.ChoosenTaskDefinitionIds;

            ChoosenIdSet expectChoosenIds = new ChoosenIdSet(choosenIds);

            // add possible Predecessor
            foreach (QuadriTaskDefinition possibleTask in possiblePredecessors)
            {
                expectChoosenIds.Add(possibleTask.TaskTypeID);
            }


            KeepCorrectPredecessorToMapping(taskDefinition, expectChoosenIds);
        }

        /// <summary>
        /// Same steps as the railway case, with candidates from
        /// TaskMigrationHelper.FindAlignmentTask merged into the chosen calculation-basis IDs.
        /// </summary>
        public override void visit(RoadTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            List<QuadriTaskDefinition> possiblePredecessors = TaskMigrationHelper.FindAlignmentTask(taskDefinition);

            // Remove obsolete Predecessor
            ChoosenIdSet choosenIds = taskSerializer.CalculationBasisSelection.ChoosenTaskDefinitionIds;

            ChoosenIdSet expectChoosenIds = new ChoosenIdSet(choosenIds);

            // add possible Predecessor
            foreach (QuadriTaskDefinition possibleTask in possiblePredecessors)
            {
                expectChoosenIds.Add(possibleTask.TaskTypeID);
            }


            KeepCorrectPredecessorToMapping(taskDefinition, expectChoosenIds);
        }

        /// <summary>
        /// Alignment tasks keep their current Predecessors as they are; they are not checked
        /// against the task index.
        /// </summary>
        public override void visit(AlignmentTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {

            // This guard stops a repeated alignment task type from making Add throw; the first
            // entry recorded wins.
            if (!_correctedPredecessors.ContainsKey(taskDefinition.TaskTypeID))
            {
                List<QuadriTaskDefinition> converPredecessor = new List<QuadriTaskDefinition>();

                // The name stays empty when the task has no predecessors or Predecessors is null;
                // the list is then empty, never null.
                string predecessorNames = "";
                if (taskDefinition.Predecessors != null && taskDefinition.Predecessors.Count > 0)
                {
                    converPredecessor.AddRange(taskDefinition.Predecessors);
                    predecessorNames = PredecessorTaskHelper.BuildPredecessorNames(converPredecessor);
                }


                _correctedPredecessors.Add(taskDefinition.TaskTypeID, converPredecessor);
                _correctedPredecessorsName.Add(taskDefinition.TaskTypeID, predecessorNames);

            }

        }

        /// <summary>
        /// Cross-section presentation tasks add no entry to either map.
        /// </summary>
        public override void visit(CrossSectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
        }

        public override void visit(LongSectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
        }

        /// <summary>
        /// Formats name, TaskTypeID, GUID, tag and version state on one line; the output matches
        /// TaskMigrationDebugUtil.GetTaskDebugMessage.
        /// </summary>
        string GetTaskDebugMessage(QuadriTaskDefinition task)
        {
            return String.Format("{0}({1} | {2}) {3} : VersionState = {4}",
                task.Name, task.TaskTypeID, task.GUID, task.TaskTypeTag, task.GetTaskVersionState());
        }
        
    }

    class TaskMigrationDebugUtil
    {
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns level tab characters, for example "\t\t\t" for 3; zero or a negative level gives
        /// an empty string.
        /// </summary>
        static string GetTab(int level)
        {
            string sTab = "";
            for(int i = 0; i < level; i++)
            {
                sTab += "\t";
            }

            return sTab;
        }

        public static string GetTaskDebugMessage(QuadriTaskDefinition task)
        {
            return String.Format("{0}({1} | {2}) {3} : VersionState = {4}",
                task.Name, task.TaskTypeID, task.GUID, task.TaskTypeTag, task.GetTaskVersionState());
        }
    }

    /// <summary>
    /// Has one overload per serializer type. TaskScanner picks the overload from the static type of
    /// the serializer it creates, so a new task type needs a new overload here and in every
    /// visitor.
    /// </summary>
    abstract class TaskVisitor
    {
        public abstract void visit(RoadTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
        public abstract void visit(RailwayTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
        public abstract void visit(WaterSewerTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
        public abstract void visit(CollectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
        public abstract void visit(AlignmentTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
        public abstract void visit(CrossSectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
        public abstract void visit(LongSectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition);
    }

    /// <summary>
    /// Recursively walks task folders and runs every registered visitor on each task definition it
    /// reaches, stepping an optional progress item as it goes.
    /// </summary>
    class TaskScanner
    {
        IProgressItem _progressItem;
        /// <summary>
        /// True reads each task's LastExecution; false creates a new execution for every task that
        /// is not read-only.
        /// </summary>
        bool _useLastExecution = true;
        /// <summary>
        /// Visitors run in the order they were added, each on the same serializer instance for a
        /// given task.
        /// </summary>
        List<TaskVisitor> _visitors = new List<TaskVisitor>();

        /// <summary>
        /// Without a progress item, PerformProgress does nothing.
        /// </summary>
        public TaskScanner(bool useLastExecution = true)
        {
            _progressItem = null;
            _useLastExecution = useLastExecution;
        }
        
        public TaskScanner(IProgressItem progressItem, bool useLastExecution = true)
        {
            _progressItem = progressItem;
            _useLastExecution = useLastExecution;
        }

        public void AddVisitor(TaskVisitor visitor)
        {
            _visitors.Add(visitor);
        }

        /// <summary>
        /// Scans each task definition in the folder, recursing into nested folders, then takes one
        /// extra progress step for the folder. For example, a folder holding two plain tasks gives
        /// three steps: one per task and one for the folder.
        /// </summary>
        public void Scan(ITaskFolder taskFolder)
        {
            taskFolder.ForEachTaskDefinition(task => {                
            
                Scan(task);

            });
            
            PerformProgress();
        }
        
        /// <summary>
        /// Visitors run before recursion, so a task that is also a folder is visited before its
        /// children.
        /// </summary>
        public void Scan(QuadriTaskDefinition taskDefinition)
        {
            AcceptVisitor(taskDefinition, _visitors);

            PerformProgress();

            if(taskDefinition is ITaskFolder)
            {
                Scan(taskDefinition as ITaskFolder);
            }

        }

        /// <summary>
        /// Progress is optional; a null item turns this into a no-op.
        /// </summary>
        void PerformProgress()
        {
            if (_progressItem != null)
            {
                _progressItem.PerformStep();
            }
        }

        /// <summary>
        /// Chooses the execution, creates the serializer that matches the task type tag,
        /// initializes it from that execution, and passes it to every visitor.
        /// </summary>
        void AcceptVisitor(QuadriTaskDefinition taskDefinition, ICollection<TaskVisitor> visitors)
        {
            // Local time formatted as "yyyy-MM-dd HH:mm:ss"; it is only used when a new execution
            // is created.
            string strLastExecutionTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


            QuadriTaskExecution exec;
            // Read-only tasks always use LastExecution, even when the scanner was told to create
            // new executions, so no execution is created on them.
            if (_useLastExecution || taskDefinition.ReadOnly)
            {
                exec = taskDefinition.LastExecution;
            }
            else
            {
                // Otherwise (TaskMigrationUtil), we create a new one
                exec = taskDefinition.CreateNewExecution(strLastExecutionTime);
            }

            // A tag that matches no case calls no visitor. In new-execution mode, though, the
            // execution has already been created above by then.
            switch (taskDefinition.TaskTypeTag)
            {

                case "RoadDesign":
                    {
                        // One execution generally hold only values for one quadri file
                        RoadTaskSerializer taskSerializer = new RoadTaskSerializer();
                        // Each case initializes its serializer from the chosen execution before
                        // any visitor reads from it.
                        taskSerializer.Initialize(exec);
                       
                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }
                       
                        break;
                    }


                case "RailwayDesign":
                    {
                        RailwayTaskSerializer taskSerializer = new RailwayTaskSerializer();
                        taskSerializer.Initialize(exec);

                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }
                        break;
                    }

                case "WaterSewerDesign":
                    {
                        WaterSewerTaskSerializer taskSerializer = new WaterSewerTaskSerializer();
                        taskSerializer.Initialize(exec);

                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }

                        break;
                    }

                case "Collection":
                    {
                        CollectionTaskSerializer taskSerializer = new CollectionTaskSerializer();
                        taskSerializer.Initialize(exec);

                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }
                        break;
                    }

                case "AlignmentDesign":
                    {
                        AlignmentTaskSerializer taskSerializer = new AlignmentTaskSerializer();
                        taskSerializer.Initialize(exec);

                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }
                        break;
                    }


                case "CROSS_SECTION_PRESENTATION":
                    {
                        CrossSectionTaskSerializer taskSerializer = new CrossSectionTaskSerializer();
                        taskSerializer.Initialize(exec);

                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }
                        break;
                    }

                case "LONG_SECTION_PRESENTATION":
                    {
                        LongSectionTaskSerializer taskSerializer = new LongSectionTaskSerializer();
                        taskSerializer.Initialize(exec);

                        foreach (var visitor in visitors)
                        {
                            visitor.visit(taskSerializer, taskDefinition);
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Applies a default, installed-default or given template through TaskTemplateHelper and keeps
    /// the values read from the template serializer. Each Apply method backs the values up first
    /// and restores them if the helper reports that selection failed.
    /// </summary>
    public class AlignmentBasedTaskUpgradeFromTemplateUtil : TaskUpgradeFromTemplateUtil
    {
        static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Backup copy for m_ReferenceLineFeatureCondition; it is only meaningful between
        /// BackupExistingValues and RollbackExistingValues.
        /// </summary>
        ICondition m_ExistingReferenceLineFeatureCondition;
        ICondition m_ReferenceLineFeatureCondition;

        /// <summary>
        /// The m_Existing* fields hold the values saved by the last backup. Each Apply call
        /// overwrites them, so only one level of rollback is possible.
        /// </summary>
        string m_ExistingFileToGetInput;
        string m_ExistingFileToMakeResult;
        string m_ExistingPhase;
        string m_ExistingGenericProperties;

        /// <summary>
        /// Current values, filled only by ReadFromTemplate; they stay null until that runs.
        /// </summary>
        string m_ConversionFileToGetInput;
        string m_ConversionFileToMakeResult;

        string m_Phase;
        string m_GenericProperties;

        readonly Cyvovo.Novapoint.Tasks.TaskTemplateHelper m_TaskTemplateHelper;


        /// <summary>
        /// Both arguments are required. The as-casts give null when the serializer does not
        /// implement IConversionFileSerializer or derive from AlignmentBasedTaskSerializerBase, and
        /// ReadFromTemplate then dereferences both without checking.
        /// </summary>
        public AlignmentBasedTaskUpgradeFromTemplateUtil(TaskSerializerBase templateTaskSerializer, QuadriModel model)
        {
            if (templateTaskSerializer == null)
            {
                throw new ArgumentNullException("templateTaskSerializer");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            TemplateTaskSerializer = templateTaskSerializer;

            ConversionFileSerializer = templateTaskSerializer as IConversionFileSerializer;

            AlignmentBasedTemplateTaskSerializer = templateTaskSerializer as AlignmentBasedTaskSerializerBase;

            

            // The creator receives this instance. ReadFromTemplate is an explicit interface
            // member, so it can only be reached through a TaskUpgradeFromTemplateUtil reference
            // such as that one.
            UpgradeFromTemplateTaskCreator taskCreator = new UpgradeFromTemplateTaskCreator(model, templateTaskSerializer, this);

            // What we need for code, we not need for GUI
            m_TaskTemplateHelper = new Cyvovo.Novapoint.Tasks.TaskTemplateHelper(taskCreator, delegate(Template template)
            {
                // never run gui here
                return false;
            });
            
        }
        
        public TemplateManager TemplateManager
        {
            get { return m_TaskTemplateHelper.TemplateManager; }
        }

        public TaskSerializerBase TemplateTaskSerializer { get; }
        IConversionFileSerializer ConversionFileSerializer { get; }

        public AlignmentBasedTaskSerializerBase AlignmentBasedTemplateTaskSerializer { get; }

        public string ConversionFileToGetInput        
        {
            get { return m_ConversionFileToGetInput; }
        }

        public string ConversionFileToMakeResult
        {
            get { return m_ConversionFileToMakeResult; }
        }

        public ICondition ReferenceLineFeatureCondition
        {
            get { return m_ReferenceLineFeatureCondition; }
        }

        public string Phase
        {
            get { return m_Phase; }
        }

        public string GenericPerperties
        {
            get { return m_GenericProperties; }
        }

        /// <summary>
        /// Compares the two templates with the == operator for Template.
        /// </summary>
        public bool IsDefaultTemplateMatchWithInstalledTemplate()
        {
            return m_TaskTemplateHelper.DefaultTemplate == m_TaskTemplateHelper.InstalledDefaultTemplate;
        }

        /// <summary>
        /// Read Convert file from default template at TaskTemplate/Default folder
        /// Get file name directly because function ApplyFromTemplate cannot find 
        /// the template that isn't loaded yet.
        /// </summary>
        /// <returns></returns>
        public string GetConversionFileFromDefaultTemplate()
        {
            return GetConversionFileFromTemplate(m_TaskTemplateHelper.DefaultTemplate);
        }

        public string GetConversionFileFromInstalledTemplate()
        {
            return GetConversionFileFromTemplate(m_TaskTemplateHelper.InstalledDefaultTemplate);
        }

        /// <summary>
        /// Finds the result conversion file in two steps. First, the template XML's
        /// TaskInfoContainer Task/File node names a task file relative to the template folder.
        /// Second, that task file's ConversionFileToMakeResult attachmentLink is returned, prefixed
        /// with the template folder. For example, a template in folder F naming "task.xml" whose
        /// link is "conv.txt" gives "F\conv.txt". Any missing file or node, or any exception, gives
        /// an empty string.
        /// </summary>
        string GetConversionFileFromTemplate(Template template)
        {
            // A null template throws here, outside the try block, so it is not turned into an
            // empty string.
            string sourceTemplateFilePath = template.SourceFile;

            if (String.IsNullOrEmpty(sourceTemplateFilePath) || !File.Exists(sourceTemplateFilePath))
            {
                return String.Empty;
            }

            // The trailing backslash lets the relative names from the XML be joined by plain
            // string concatenation.
            string strTemplateFolder = Path.GetDirectoryName(sourceTemplateFilePath) + "\\";

            try
            {
                // load template file, get filename of task
                XmlDocument docTemplateFile = new XmlDocument();
                docTemplateFile.Load(sourceTemplateFilePath);
                XmlNode hostNode = docTemplateFile.SelectSingleNode("/Template/Containers/Container[@ClassID='Cyvovo.Novapoint.Core.TaskInfoContainer, Novapoint.Core.QuadriModel']/Task/File");

                // invalid task template
                if (hostNode == null)
                {
                    return String.Empty;
                }

                // get task file
                string sHostFilePath = strTemplateFolder + hostNode.InnerText;

                if (!File.Exists(sHostFilePath))
                {
                    return String.Empty;
                }

                

                XmlDocument docTaskFile = new XmlDocument();
                docTaskFile.Load(sHostFilePath);
                XmlNode node = docTaskFile.SelectSingleNode("/Na_ComposedTaskType/Na_SingleTaskType/Na_AttachmentProperty[@name='ConversionFileToMakeResult']/@attachmentLink");

                // The link is resolved against the template folder, not the folder of the task
                // file, even when the task file's name points into a subfolder.
                return node != null ? strTemplateFolder + node.Value : String.Empty;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
        

        // Select Default Template and get data from it
        public bool ApplyFromDefaultTemplate()
        {
            BackupExistingValues();

            // Create new task from tenplate by set following structs:

            // hostTaskDefinition.TemplateSize(ex Mass Haul) 
            // AlignmentBasedTemplateTaskSerializer.Phase
            // AlignmentBasedTemplateTaskSerializer.GenericProperties
            // AlignmentBasedTemplateTaskSerializer.ReferenceLineCondition

            // Select Default Template for all type of task
            // -> false : for mass haul
            // -> true : for all other kind of task
            if (m_TaskTemplateHelper.SelectDefaultTemplate())
            {
                return true;
            }

            RollbackExistingValues();
            m_Log.Warn("ApplyFromDefaultTemplate for " + TemplateTaskSerializer.Definition.Name + " task unsuccessful. Values reverted.");
            return false;

        }

        // Select Default Template and get data from it
        public bool ApplyFromInstalledDefaultTemplate()
        {
            BackupExistingValues();

            // Create new task from tenplate by set following structs:

            // hostTaskDefinition.TemplateSize(ex Mass Haul) 
            // AlignmentBasedTemplateTaskSerializer.Phase
            // AlignmentBasedTemplateTaskSerializer.GenericProperties
            // AlignmentBasedTemplateTaskSerializer.ReferenceLineCondition

            // Select Default Template for all type of task
            // -> false : for mass haul
            // -> true : for all other kind of task
            if (m_TaskTemplateHelper.SelectInstalledDefaultTemplate())
            {
                return true;
            }

            RollbackExistingValues();
            m_Log.Warn("ApplyFromDefaultTemplate for " + TemplateTaskSerializer.Definition.Name + " task unsuccessful. Values reverted.");
            return false;

        }

        // Select one task template and get data from it
        public bool ApplyFromTemplate(Template taskTemplate)
        {
            // The null check comes before the backup, so a null template leaves both the current
            // and backed-up values untouched.
            if (taskTemplate == null)
            {
                throw new ArgumentNullException("taskTemplate");
            }

            BackupExistingValues();

            // Create new task from tenplate by set following structs:

            // hostTaskDefinition.TemplateSize(ex Mass Haul) 
            // AlignmentBasedTemplateTaskSerializer.Phase
            // AlignmentBasedTemplateTaskSerializer.GenericProperties
            // AlignmentBasedTemplateTaskSerializer.ReferenceLineCondition
            if (m_TaskTemplateHelper.SelectTemplate(taskTemplate))
            {
                return true;
            }

            // rollback
            RollbackExistingValues();
            m_Log.Warn("ApplyFromTemplate for " + TemplateTaskSerializer.Definition.Name + " task unsuccessful. Values reverted.");
            return false;
        }

        /// <summary>
        /// Saves all five template-derived values so a failed selection can restore them in the
        /// same set.
        /// </summary>
        protected void BackupExistingValues()
        {
            m_ExistingFileToGetInput                = m_ConversionFileToGetInput;
            m_ExistingFileToMakeResult              = m_ConversionFileToMakeResult;
            m_ExistingReferenceLineFeatureCondition = m_ReferenceLineFeatureCondition;
            m_ExistingPhase                         = m_Phase;
            m_ExistingGenericProperties             = m_GenericProperties;
        }

        /// <summary>
        /// Restores exactly the five values saved by BackupExistingValues; calling it without a
        /// prior backup sets them from whatever the backup fields hold.
        /// </summary>
        protected void RollbackExistingValues()
        {
            m_ConversionFileToGetInput      = m_ExistingFileToGetInput;
            m_ConversionFileToMakeResult    = m_ExistingFileToMakeResult;
            m_ReferenceLineFeatureCondition = m_ExistingReferenceLineFeatureCondition;
            m_Phase                         = m_ExistingPhase;
            m_GenericProperties             = m_ExistingGenericProperties;
        }


        /// <summary>
        /// Copies conversion files, reference line condition, phase and generic properties from the
        /// template serializer into the fields, then logs both conversion file names at Info level.
        /// </summary>
        void TaskUpgradeFromTemplateUtil.ReadFromTemplate()
        {
            m_ConversionFileToGetInput = ConversionFileSerializer.ConversionFileToGetInput;
            m_ConversionFileToMakeResult = ConversionFileSerializer.ConversionFileToMakeResult;
            m_ReferenceLineFeatureCondition = AlignmentBasedTemplateTaskSerializer.ReferenceLineCondition;
            m_Phase = AlignmentBasedTemplateTaskSerializer.Phase;
            m_GenericProperties = AlignmentBasedTemplateTaskSerializer.GenericProperties;

            m_Log.Info("Conversion Files read from template [FileToMakeResult:'" + m_ConversionFileToMakeResult + "', FileToGetInput:'" + m_ConversionFileToGetInput +"']");
        }        
    }

    /// <summary>
    /// Holder for results. The lists are created once and cannot be replaced, so callers fill them
    /// in place; LineFeature is null until set.
    /// </summary>
    class ResultObjects
    {
        public List<QuadriFeatureItem> FeatureResult { get; } = new List<QuadriFeatureItem>();
        public List<QuadriNetElementItem> NetElementResult { get; } = new List<QuadriNetElementItem>();

        public QuadriFeatureItem LineFeature { get; set; }
    }
}
