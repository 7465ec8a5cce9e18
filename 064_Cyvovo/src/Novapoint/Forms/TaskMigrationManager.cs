/*
 * Scans the model's task tree for design tasks and alignment tasks whose version state is Old,
 * groups them into migration items for display, and then upgrades the chosen items inside one
 * batch of recorded model changes. GenerateMigrationData must run first. It fills the
 * corrected-predecessor and presentation-task maps from two visitor scans. It then builds task
 * items by walking corrected predecessors recursively, which also records which alignments feed
 * which corridor tasks, and turns the remaining alignments into separate alignment items.
 * UpgradeTasks and UpgradeAlignmentTasks then work on items flagged RequireUpgrade, set each
 * item's status and note, and call UpdateGDTasksFile afterwards. The installed-template flags for
 * road and railway design are set once, in the constructor.
 */
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.TaskUpgrading;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Service.Server;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Beldalio.TaskUpgrading;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Task Migration Manager (TMM)
    /// </summary>
    /// <remarks>
    /// Manages alignments and project manage items of the active model
    /// that require migration/upgrading.
    /// </remarks>
    internal class TaskMigrationManager
    {
        /// <summary>
        /// Set once by VerifyDesignTaskTemplate. During upgrades, RoadDesign corridors use this
        /// flag and RailwayDesign corridors use the next one; every other task type upgrades with
        /// false.
        /// </summary>
        private bool _isUseRoadInstalledTemplate = false;
        private bool _isUseRailwayInstalledTemplate = false;
        /// <summary>
        /// When true, CollectNoSuccessorAlignmentTasks looks only at the task set passed to
        /// GenerateMigrationData instead of the whole task tree.
        /// </summary>
        private bool _isConsiderOnlyInputTask = false;

        /// <summary>
        /// Alignment items offered to the user; a successful alignment upgrade removes its item
        /// from this list.
        /// </summary>
        private List<ITaskMigrationItem> _alignmentMigrationItemsPresentationList = new List<ITaskMigrationItem>();
        /// <summary>
        /// Holds top-level task items only; sub-items built for WaterSewerDesign folders stay out
        /// of it but are still kept in the item map below.
        /// </summary>
        private List<ITaskMigrationItem> _taskMigrationItemsToPresentation = new List<ITaskMigrationItem>();

        /// <summary>
        /// Every task item built so far, keyed by task type ID, so a task reached again through
        /// another successor reuses its item instead of getting a second one.
        /// </summary>
        private Dictionary<int, TaskMigrationItem> _taskMigrationItemMapping = new Dictionary<int, TaskMigrationItem>();
        /// <summary>
        /// Alignment items already created, keyed by task type ID; both alignment-collecting steps
        /// check it, so one alignment never gets two items.
        /// </summary>
        private Dictionary<int, ITaskMigrationItem> _presentAlignmentMigrationItems;

        /// <summary>
        /// Filled during the dependency walk: each Old alignment with the corridor tasks that
        /// depend on it.
        /// </summary>
        private TaskRelationManager _alignmentRelationTasks = new TaskRelationManager();

        /// <summary>
        /// Null until GenerateMigrationData runs BuildRelationPresentationTask.
        /// </summary>
        private Dictionary<int, List<QuadriTaskDefinition>> _relationPresentationTasks;
        /// <summary>
        /// Null until CorrectPredecessorTask runs; GetPredecessors reads it without a null check,
        /// so GenerateMigrationData must have run before any predecessor lookup.
        /// </summary>
        private Dictionary<int, List<QuadriTaskDefinition>> _correctedPredecessors;
        /// <summary>
        /// Corrected predecessor name per task type ID, handed to each TaskMigrationItem; a task
        /// with no entry gets an empty name.
        /// </summary>
        private Dictionary<int, string> _correctedPredecessorsName;

        private QuadriModel _model;

        /// <summary>
        /// Logger named after this class, used only by DebugMessage.
        /// </summary>
        private static log4net.ILog Log { get; } = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Running the template check here means both installed-template flags are settled before
        /// any upgrade reads them.
        /// </summary>
        public TaskMigrationManager(QuadriModel model)
        {
            _presentAlignmentMigrationItems = new Dictionary<int, ITaskMigrationItem>();

            _model = model;
            _isConsiderOnlyInputTask = false;

            VerifyDesignTaskTemplate();
        }

        public ICollection<ITaskMigrationItem> TaskMigrationItemsPresentationList
        {
            get { return _taskMigrationItemsToPresentation; }
        }

        public ICollection<ITaskMigrationItem> AlignmentMigrationItemsPresentationList
        {
            get { return _alignmentMigrationItemsPresentationList; }
        }

        /// <summary>
        /// Builds all migration items under one cancelable progress run. The four steps must keep
        /// this order: the first two fill the predecessor and presentation maps that the third
        /// reads, and the third fills the alignment references and top-level items that the fourth
        /// reads. The lists and maps are not cleared here, so items from an earlier call stay in
        /// them.
        /// </summary>
        public void GenerateMigrationData(HashSet<QuadriTaskDefinition> taskDefinitions, bool considerOnlyInputTask = false, bool nonAlignment = false)
        {
            _isConsiderOnlyInputTask = considerOnlyInputTask;

            ApplicationBase.Instance.ProgressManager.StartProgress(Cyvovo.Core.UI.Progress.ProgressFlags.Cancelable, progressItem =>
            {
                CorrectPredecessorTask(progressItem);

                BuildRelationPresentationTask(progressItem);

                BuildTaskMigrationItems(taskDefinitions, progressItem, nonAlignment);

                BuildAlignmentMigrationItems(progressItem, nonAlignment);

                return true;
            });
        }

        /// <summary>
        /// Upgrades every top-level task item still flagged RequireUpgrade; items not flagged are
        /// left untouched.
        /// </summary>
        public void UpgradeTasks()
        {
            var requireUpdateTasks = GetRequireUpdateTasks(_taskMigrationItemsToPresentation);
            UpgradeTasks(requireUpdateTasks);
        }

        /// <summary>
        /// Gets the require update tasks.
        /// </summary>
        /// <returns>List of require migrating task items.</returns>
        private List<ITaskMigrationItem> GetRequireUpdateTasks(List<ITaskMigrationItem> migrationItems)
        {
            var requireUpdateTasks = new List<ITaskMigrationItem>();
            foreach (var item in migrationItems)
            {
                // Each picked item is marked Waiting before any upgrade starts; an empty input
                // gives an empty list.
                if (item.RequireUpgrade)
                {
                    item.UpdateStatus = UpdateStatus.Waiting;
                    requireUpdateTasks.Add(item);
                }
            }

            return requireUpdateTasks;
        }
        
        /// <summary>
        /// For each item, the alignment is upgraded first when it is also Old, and the corridor
        /// upgrade runs only if that step succeeded.
        /// </summary>
        private void UpgradeTasks(List<ITaskMigrationItem> requireUpdateTasks)
        {
            string upgradeAlignment = ConfigurationResources.UpgradeTaskUI_Progress_UpgradeAlignment;
            string upgradeCorridor = ConfigurationResources.UpgradeTaskUI_Progress_UpgradeCorridor;
            string upgradeDone = ConfigurationResources.UpgradeTaskUI_Progress_Done;
            string upgradeFailed = ConfigurationResources.UpgradeTaskUI_Progress_Failed;

            var requireUpdateTaskResults = new List<ITaskMigrationItem>();

            ApplicationBase.Instance.ProgressManager.StartProgress(Cyvovo.Core.UI.Progress.ProgressFlags.Cancelable, progressItem =>
            {
                // One progress step per item, taken at the end of each pass whether the item
                // succeeded or failed.
                progressItem.StartProcess(requireUpdateTasks.Count);

                // The record-changes and update brackets open outside-in and close inside-out
                // through the nested finally blocks, so both close even if an upgrade throws.
                _model.BeginRecordChanges();

                try
                {
                    _model.BeginUpdate();

                    try
                    {
                        int total = requireUpdateTasks.Count;
                        int counter = 0;

                        // The cast expects every element to be a TaskMigrationItem; any other
                        // ITaskMigrationItem type throws InvalidCastException here.
                        foreach (TaskMigrationItem migrationItem in requireUpdateTasks)
                        {
                            migrationItem.UpdateStatus = UpdateStatus.InProgress;

                            // For example, counter 2 with total 10 gives the prefix "[3/10] ".
                            string index = string.Format("[{0}/{1}] ", (counter + 1), total);

                            bool successfulAlignmentUpgradeFlag = true; // Upgrade Corridor/TS should be cancel when Corridor Alignment is upgrade fail.
                            int upgradeTaskResult = 0;
                            // Stays false unless the corridor upgrade runs and succeeds, so a
                            // skipped corridor step counts as a failure.
                            bool successfulCorridorUpgradeFlag = false;

                            if (migrationItem.CorridorTaskDefinition.GetTaskVersionState() == TaskVersionState.Old)
                            {
                                // If the item has no alignment data, or its alignment is no longer
                                // Old, the alignment flag stays true and the corridor is upgraded
                                // directly.
                                if (migrationItem.HasAlignmentData && migrationItem.AlignmentData.TaskDefinition.GetTaskVersionState() == TaskVersionState.Old)
                                {
                                    progressItem.SetMessage(index + upgradeAlignment + " " + migrationItem.AlignmentData.TaskDefinition.Name);
                                    successfulAlignmentUpgradeFlag = TaskMigrationProcessing.UpgradeAlignmentTask(migrationItem.AlignmentData.TaskDefinition, migrationItem.CorridorTaskDefinition, migrationItem.RelationPresentationTasks, index);
                                    if (successfulAlignmentUpgradeFlag)
                                    {
                                        // Aligns the upgraded alignment's predecessors with its
                                        // corrected predecessor list.
                                        ICollection<QuadriTaskDefinition> expectPredecessors = GetPredecessors(migrationItem.AlignmentData.TaskDefinition);
                                        VerifiesAndUpdatePredecessor(migrationItem.AlignmentData.TaskDefinition, expectPredecessors);
                                    }
                                    progressItem.SetMessage(index + upgradeAlignment + " " + migrationItem.AlignmentData.TaskDefinition.Name + " " + (successfulAlignmentUpgradeFlag ? upgradeDone : upgradeFailed));
                                }

                                if (successfulAlignmentUpgradeFlag)
                                {
                                    progressItem.SetMessage(index + upgradeCorridor + " " + migrationItem.CorridorTaskDefinition.Name);
                                    // RoadDesign takes the road template flag, RailwayDesign takes
                                    // the railway flag, and any other tag upgrades without the
                                    // installed template.
                                    bool useInstalledTemplate = migrationItem.CorridorTaskDefinition.TaskTypeTag == "RoadDesign" ? _isUseRoadInstalledTemplate :
                                                                migrationItem.CorridorTaskDefinition.TaskTypeTag == "RailwayDesign" ? _isUseRailwayInstalledTemplate :
                                                                false;
                                    upgradeTaskResult = TaskMigrationProcessing.UpgradeTask(migrationItem.CorridorTaskDefinition, useInstalledTemplate, false, false, index);
                                    // Any result other than these two failure codes counts as
                                    // success.
                                    successfulCorridorUpgradeFlag = upgradeTaskResult != TaskMigrationProcessing.Corridor_Upgrading_CWinAppReturn_Failure &&
                                                                    upgradeTaskResult != TaskMigrationProcessing.WS_ERROR_MINUS_308;
                                    if (successfulCorridorUpgradeFlag)
                                    {
                                        requireUpdateTaskResults.Add(migrationItem);
                                        // Runs only after a successful corridor upgrade; a failed
                                        // corridor keeps its predecessors as they were.
                                        ICollection<QuadriTaskDefinition> expectPredecessors = GetPredecessors(migrationItem.CorridorTaskDefinition);
                                        VerifiesAndUpdatePredecessor(migrationItem.CorridorTaskDefinition, expectPredecessors);
                                    }
                                    progressItem.SetMessage(index + upgradeCorridor + " " + migrationItem.CorridorTaskDefinition.Name + " " + (successfulCorridorUpgradeFlag ? upgradeDone : upgradeFailed));
                                }

                                // The item stays flagged for a later retry if either step failed.
                                // When the alignment fails, the corridor is never tried, so its
                                // false flag also gives Failed.
                                migrationItem.RequireUpgrade = !successfulCorridorUpgradeFlag || !successfulAlignmentUpgradeFlag;
                                migrationItem.UpdateStatus = successfulCorridorUpgradeFlag & successfulAlignmentUpgradeFlag ? UpdateStatus.Updated : UpdateStatus.Failed;

                                // Only this failure code sets a note; the other failure code
                                // leaves Note as it was.
                                if (upgradeTaskResult == TaskMigrationProcessing.WS_ERROR_MINUS_308)
                                {
                                    migrationItem.Note = ConfigurationResources.UpgradeWSFail_TooOldVersion;
                                }
                            }
                            else
                            {
                                // A corridor that is no longer Old needs no work and is counted as
                                // updated; its alignment is not looked at.
                                migrationItem.RequireUpgrade = false;
                                migrationItem.UpdateStatus = UpdateStatus.Updated;
                            }

                            counter++;
                            progressItem.PerformStep();
                        }
                    }
                    finally
                    {
                        _model.EndUpdate();
                    }
                }
                finally
                {
                    _model.EndRecordChanges();
                }

                return true;
            });

            // Runs once after the whole batch, not per item.
            TaskMigrationProcessing.UpdateGDTasksFile(_model);
        }

        /// <summary>
        /// Writes the expected predecessors only when PredecessorTaskHelper.VerifiesPredecessor
        /// returns false, so tasks that already match are not touched.
        /// </summary>
        private void VerifiesAndUpdatePredecessor(QuadriTaskDefinition taskDefinition, ICollection<QuadriTaskDefinition> expectPredecessors)
        {
            var verify = PredecessorTaskHelper.VerifiesPredecessor(taskDefinition, expectPredecessors);
            if (!verify)
            {
                PredecessorTaskHelper.UpdatePredecessor(taskDefinition, expectPredecessors);
            }
        }

        /// <summary>
        /// Upgrades one alignment item through the non-alignment template with the given feature
        /// type ID. Unlike UpgradeAlignmentTasks, it opens no record-changes or update bracket and
        /// does not call UpdateGDTasksFile.
        /// </summary>
        public bool UpgradeNonAlignmentTasks(AlignmentMigrationItem alignmentMigration, int nonReferenceFeatureTypeId)
        {
            string templateName = NonAlignmentConverter.TemplateName;
            var nonAlignTaskTemplateInfo = NonAlignmentConverter.GetNonAlignmentTaskTemplateInfo();
            string filePath = nonAlignTaskTemplateInfo?.First().File.FullName;
            var upgradeResult = AlignmentTaskMigrationProcessing.UpgradeTask(alignmentMigration.TaskDefinition, templateName, nonReferenceFeatureTypeId, "", false, true);
            // Only the Upgraded result counts as success; every other result marks the item Failed
            // and keeps it in the presentation list.
            var successfulFlag = AlignmentTaskMigrationResult.Upgraded == upgradeResult;
            if (successfulFlag)
            {
                _alignmentMigrationItemsPresentationList.Remove(alignmentMigration);
            }

            alignmentMigration.RequireUpgrade = !successfulFlag;
            alignmentMigration.UpdateStatus = successfulFlag ? UpdateStatus.Updated : UpdateStatus.Failed;
            // Stores the message for the exact result, which the plain Updated or Failed status
            // does not carry.
            alignmentMigration.UpdateStatusDetailed = AlignmentTaskMigrationProcessing.GetStatusMessage(upgradeResult);

            return successfulFlag;
        }

        /// <summary>
        /// Picks alignment items still flagged RequireUpgrade, marking them Waiting, and upgrades
        /// them in one batch.
        /// </summary>
        public void UpgradeAlignmentTasks()
        {
            var migrationItems = GetRequireUpdateTasks(_alignmentMigrationItemsPresentationList);

            UpgradeAlignmentTasks(migrationItems);
        }

        /// <summary>
        /// Every element must be an AlignmentMigrationItem, or the cast in the loop throws.
        /// Successful items are removed from the presentation list during the loop, so the list
        /// passed in must not be that list itself; the parameterless overload passes a separate
        /// list built by GetRequireUpdateTasks.
        /// </summary>
        public void UpgradeAlignmentTasks(List<ITaskMigrationItem> requireUpdateTasks)
        {
            _model.BeginRecordChanges();

            try
            {
                _model.BeginUpdate();

                try
                {
                    foreach (AlignmentMigrationItem alignmentMigration in requireUpdateTasks)
                    {
                        UpgradeAlignmentTask(alignmentMigration);
                    }
                }
                finally
                {
                    _model.EndUpdate();
                }
            }
            finally
            {
                _model.EndRecordChanges();
            }

            // Called even when the list is empty or every item failed.
            TaskMigrationProcessing.UpdateGDTasksFile(_model);
        }

        /// <summary>
        /// Returns true when the alignment was upgraded or was already not Old; only an actual
        /// upgrade removes the item from the presentation list.
        /// </summary>
        public bool UpgradeAlignmentTask(AlignmentMigrationItem alignmentMigration)
        {
            // Read-only alignments are marked Failed but have RequireUpgrade cleared, so later
            // batch calls skip them instead of retrying.
            if (alignmentMigration.IsReadOnly)
            {
                alignmentMigration.RequireUpgrade = false;
                alignmentMigration.UpdateStatus = UpdateStatus.Failed;
                return false;
            }

            alignmentMigration.UpdateStatus = UpdateStatus.InProgress;
            
            bool successfulFlag = true;
            if (alignmentMigration.TaskDefinition.GetTaskVersionState() == TaskVersionState.Old)
            {
                // Passes no relation presentation tasks and an empty progress prefix, unlike the
                // corridor path in UpgradeTasks, which supplies both.
                successfulFlag = TaskMigrationProcessing.UpgradeAlignmentTask(alignmentMigration.TaskDefinition, alignmentMigration.Type, null, "");
                if (successfulFlag)
                {
                    _alignmentMigrationItemsPresentationList.Remove(alignmentMigration);
                }
            }

            alignmentMigration.RequireUpgrade = !successfulFlag;
            alignmentMigration.UpdateStatus = successfulFlag ? UpdateStatus.Updated : UpdateStatus.Failed;

            return successfulFlag;
        }

        /// <summary>
        /// Each input definition that passes the upgrade filter and is Old gets a top-level item,
        /// which in turn pulls in items for its Old predecessors.
        /// </summary>
        private void BuildTaskMigrationItems(HashSet<QuadriTaskDefinition> taskDefinitions, IProgressItem progressItem, bool nonAlignment)
        {
            progressItem.SetMessage(ConfigurationResources.UpgradeTaskUI_Progress_BuildTaskMigrationItems);
            progressItem.StartSubprocess(90);
            progressItem.StartProcess(taskDefinitions.Count);

            foreach (var taskDefinition in taskDefinitions)
            {
                // Stepped before the filter, so skipped definitions still advance the bar and the
                // count set above is reached.
                progressItem.PerformStep();

                if (!TaskMigrationProcessing.CanUpgradeTask(taskDefinition, true) && !IsSpacialTaskUpgradeAtParent(taskDefinition))
                {
                    continue;
                }

                // Alignments also reach this call, but BuildTaskMigrationItem returns null for
                // them; they are collected afterwards as alignment items.
                if (taskDefinition.GetTaskVersionState() == TaskVersionState.Old)
                {
                    BuildTaskMigrationItem(taskDefinition, false, nonAlignment);
                }
            }

            // Runs before BuildAlignmentMigrationItems, so alignments registered here are skipped
            // there through the shared alignment map.
            CollectNoSuccessorAlignmentTasks(taskDefinitions, nonAlignment);

            progressItem.EndSubprocess();
        }

        /// <summary>
        /// Creates alignment items for upgradeable AlignmentDesign tasks that appear in no task's
        /// corrected predecessor list, that is, alignments that no task depends on.
        /// </summary>
        private void CollectNoSuccessorAlignmentTasks(HashSet<QuadriTaskDefinition> taskDefinitions, bool nonAlignment)
        {
            List<QuadriTaskDefinition> allTaskDefinitions = null;

            if (_isConsiderOnlyInputTask)
            {
                allTaskDefinitions = taskDefinitions.ToList();
            }
            else
            {
                allTaskDefinitions = _model.TaskTree.GetAllTaskDefinitions();
            }

            // Flattens every corrected predecessor list; an alignment found in the result has at
            // least one successor.
            List<QuadriTaskDefinition> correctedAllPredecessors = new List<QuadriTaskDefinition>();
            foreach (var item in _correctedPredecessors)
            {
                correctedAllPredecessors.AddRange(item.Value);
            }

            //// Define the alignment task that has no successor tasks.
            foreach (QuadriTaskDefinition taskDefinition in allTaskDefinitions)
            {
                if (taskDefinition.TaskTypeTag == "AlignmentDesign")
                {
                    // All three conditions must hold; the map check stops an alignment that
                    // already has an item from being added a second time.
                    if (!correctedAllPredecessors.Contains(taskDefinition) &&
                        !_presentAlignmentMigrationItems.ContainsKey(taskDefinition.TaskTypeID) &&
                        TaskMigrationProcessing.CanUpgradeTask(taskDefinition, true))
                    {
                        var alignmentMigration = new AlignmentMigrationItem(taskDefinition, nonAlignment);
                        _alignmentMigrationItemsPresentationList.Add(alignmentMigration);
                        _presentAlignmentMigrationItems.Add(taskDefinition.TaskTypeID, alignmentMigration);
                    }
                }
            }
        }

        private bool IsSpacialTaskUpgradeAtParent(QuadriTaskDefinition taskDefinition)
        {
            return false;
        }

        /// <summary>
        /// Builds, or returns the cached, item for one non-alignment task. With isSubItem true the
        /// item is cached but not added to the top-level list.
        /// </summary>
        private TaskMigrationItem BuildTaskMigrationItem(QuadriTaskDefinition taskDefinition, bool isSubItem = false, bool nonAlignment = false)
        {
            // On a cache hit the existing item is returned unchanged, even if this call's
            // isSubItem or nonAlignment values differ.
            if (_taskMigrationItemMapping.ContainsKey(taskDefinition.TaskTypeID))
            {
                return _taskMigrationItemMapping[taskDefinition.TaskTypeID];
            }

            // Alignments never get a task item here; callers that pass one receive null.
            if (taskDefinition.TaskTypeTag == "AlignmentDesign")
            {
                return null;
            }

            // A task with no entry gets an empty corrected-predecessor name.
            var correctedPredecessorsName = _correctedPredecessorsName.ContainsKey(taskDefinition.TaskTypeID) ? _correctedPredecessorsName[taskDefinition.TaskTypeID] : "";
            var taskMigrationItem = new TaskMigrationItem(taskDefinition, correctedPredecessorsName, nonAlignment);
            // Must run before the presentation lookup in the else branch below, because this call
            // fills DependAlignmentTasks.
            FillDependencyAndRelation(taskMigrationItem, taskDefinition, nonAlignment);

            // Gets relation presentation tasks
            if (taskDefinition.TaskTypeTag == "WaterSewerDesign")
            {
                // Children of the folder become sub-items, and presentation tasks come from the
                // alignments inside the folder rather than from predecessors.
                BuildSubTaskMigrationItems(taskMigrationItem, taskDefinition as ITaskFolder, nonAlignment);
                var presentationTasks = GetRelationPresentationTasks(taskDefinition as ITaskFolder);
                taskMigrationItem.AddRelationPresentationTasks(presentationTasks);
            }
            else
            {
                var presentationTasks = GetRelationPresentationTasks(taskMigrationItem.DependAlignmentTasks);
                taskMigrationItem.AddRelationPresentationTasks(presentationTasks);
            }

            if (!isSubItem)
            {
                _taskMigrationItemsToPresentation.Add(taskMigrationItem);
            }

            // The item is cached only after the dependency walk above, so the recursive calls made
            // during that walk do not yet find it in the cache.
            _taskMigrationItemMapping.Add(taskMigrationItem.TaskID, taskMigrationItem);

            return taskMigrationItem;
        }

        /// <summary>
        /// Returns true when any corrected predecessor is Old, or when that predecessor's own
        /// AnyPredecessorRequiresUpgrade member returns true. That deeper check calls the
        /// definition's member, not this method. A task with no predecessors gives false.
        /// </summary>
        private bool AnyPredecessorRequiresUpgrade(QuadriTaskDefinition taskDefinition)
        {
            ICollection<QuadriTaskDefinition> predecessors = GetPredecessors(taskDefinition);

            foreach (var predecessor in predecessors)
            {
                // Check predecessor.
                var taskVersionState = predecessor.GetTaskVersionState();
                if (taskVersionState == TaskVersionState.Old)
                {
                    return true;
                }

                // Recursive check recursive predecessors.
                if (predecessor.AnyPredecessorRequiresUpgrade())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the stored list itself, so callers must not change it; a task with no entry gets
        /// a new empty list.
        /// </summary>
        private ICollection<QuadriTaskDefinition> GetPredecessors(QuadriTaskDefinition taskDefinition)
        {
            if (_correctedPredecessors.ContainsKey(taskDefinition.TaskTypeID))
            {
                return _correctedPredecessors[taskDefinition.TaskTypeID];
            }

            return new List<QuadriTaskDefinition>();
        }

        /// <summary>
        /// Links an item to the Old predecessors it depends on. For example, a corridor with an Old
        /// alignment A and an Old non-alignment predecessor P gets A as a depend alignment, an
        /// A-to-corridor reference, and a new top-level item for P. P's item lists the corridor as
        /// a relation, and the corridor lists P's item as a dependency.
        /// </summary>
        private void FillDependencyAndRelation(TaskMigrationItem taskMigrationItem, QuadriTaskDefinition taskDefinition, bool nonAlignment)
        {
            // A task has predecessor(s) requiring upgrade that it depends on or it is a designated predecessor.
            if (AnyPredecessorRequiresUpgrade(taskDefinition))
            {
                ICollection<QuadriTaskDefinition> predecessors = GetPredecessors(taskDefinition);

                foreach (QuadriTaskDefinition predecessor in predecessors)
                {
                    // Null entries in a corrected list are skipped.
                    if (predecessor == null)
                    {
                        continue;
                    }

                    QuadriTaskDefinition presentTaskDefinition = null;

                    switch (predecessor.TaskTypeTag)
                    {
                        case "AlignmentDesign":
                            if (predecessor.GetTaskVersionState() != TaskVersionState.Old)
                            {
                                break;
                            }

                            if (taskMigrationItem.IsCenterLineAlignment(predecessor))
                            {
                                break;
                            }

                            taskMigrationItem.AddDependAlignmentTask(predecessor);

                            // BuildAlignmentMigrationItems later reads this reference table to
                            // create alignment items.
                            _alignmentRelationTasks.AddReference(predecessor, taskMigrationItem.CorridorTaskDefinition);
                            break;

                        case "Collection":
                            // A collection gets no item of its own; its predecessors are checked
                            // and linked to the same item.
                            FillDependencyAndRelation(taskMigrationItem, predecessor, nonAlignment);
                            break;

                        case "TrenchDesign":
                            if (predecessor.GetTaskVersionState() != TaskVersionState.Old)
                            {
                                break;
                            }

                            // For an Old trench predecessor, the item goes to the current task's
                            // parent folder, not to the trench, and only if that parent is itself
                            // an Old task definition.
                            var parentTask = taskDefinition.ParentFolder as QuadriTaskDefinition;
                            if (parentTask == null || parentTask.GetTaskVersionState() != TaskVersionState.Old)
                            {
                                break;
                            }

                            presentTaskDefinition = parentTask;
                            break;

                        default:
                            if (predecessor.GetTaskVersionState() == TaskVersionState.Old)
                            {
                                presentTaskDefinition = predecessor;
                            }
                            break;
                    }

                    if (presentTaskDefinition != null)
                    {
                        // isSubItem is false, so a newly built item for this predecessor also
                        // joins the top-level list.
                        var taskItem = BuildTaskMigrationItem(presentTaskDefinition, false, nonAlignment);
                        taskItem.AddRelationTaskItem(taskMigrationItem);
                        taskMigrationItem.AddDependencyTaskItem(taskItem);
                    }
                }
            }
        }

        /// <summary>
        /// Collects presentation tasks for alignment entries only, looked up in the map filled by
        /// BuildRelationPresentationTask; results for several alignments are concatenated without
        /// removing duplicates.
        /// </summary>
        private List<QuadriTaskDefinition> GetRelationPresentationTasks(ICollection<QuadriTaskDefinition> dependAlignmentTasks)
        {
            var relationPresentationTasks = new List<QuadriTaskDefinition>();
            foreach (var dependAlignmentTask in dependAlignmentTasks)
            {
                if ("AlignmentDesign" == dependAlignmentTask.TaskTypeTag)
                {
                    List<QuadriTaskDefinition> presentationTasks = TaskMigrationProcessing.GetRelationPresentationTasks(dependAlignmentTask, _relationPresentationTasks);
                    relationPresentationTasks.AddRange(presentationTasks);
                }
            }

            return relationPresentationTasks;
        }

        private List<QuadriTaskDefinition> GetRelationPresentationTasks(ITaskFolder taskCollection)
        {
            var relationPresentationTasks = new List<QuadriTaskDefinition>();
            // Same alignment-only lookup as the overload above, applied to each definition the
            // folder yields.
            taskCollection.ForEachTaskDefinition(delegate(QuadriTaskDefinition task)
            {
                if ("AlignmentDesign" == task.TaskTypeTag)
                {
                    List<QuadriTaskDefinition> presentationTasks = TaskMigrationProcessing.GetRelationPresentationTasks(task, _relationPresentationTasks);
                    relationPresentationTasks.AddRange(presentationTasks);
                }
            });

            return relationPresentationTasks;
        }

        /// <summary>
        /// Each definition in the folder gets an item built with isSubItem true, so it stays in the
        /// cache but out of the top-level list.
        /// </summary>
        private List<QuadriTaskDefinition> BuildSubTaskMigrationItems(TaskMigrationItem taskMigrationItem, ITaskFolder taskCollection, bool nonAlignment)
        {
            var presentTaskDefinitions = new List<QuadriTaskDefinition>();
            if (taskCollection != null)
            {
                taskCollection.ForEachTaskDefinition(delegate (QuadriTaskDefinition task)
                {
                    TaskMigrationItem subTaskMigrationItem = BuildTaskMigrationItem(task, true, nonAlignment);
                    taskMigrationItem.SubTasks.Add(subTaskMigrationItem);
                });
            }

            return presentTaskDefinitions;
        }

        private void BuildAlignmentMigrationItems(IProgressItem progressItem, bool nonAlignment)
        {
            // Alignments already carried as AlignmentData of a top-level item are dropped from the
            // reference table first, so they are not offered again as separate alignment items.
            foreach (TaskMigrationItem item in _taskMigrationItemsToPresentation)
            {
                if (item.HasAlignmentData)
                {
                    QuadriTaskDefinition alignment = item.AlignmentData.TaskDefinition;
                    _alignmentRelationTasks.RemoveReference(alignment);
                }
            }

            progressItem.SetMessage(ConfigurationResources.UpgradeTaskUI_Progress_BuildAlignmentMigrationItems);
            progressItem.StartSubprocess(100);
            progressItem.StartProcess(_alignmentRelationTasks.AlignmentReferenceTasks.Count);

            // Same flattening as in CollectNoSuccessorAlignmentTasks; the Count check only skips
            // empty lists.
            List<QuadriTaskDefinition> correctedAllPredecessors = new List<QuadriTaskDefinition>();
            foreach (var item in _correctedPredecessors)
            {
                if (item.Value.Count > 0)
                {
                    correctedAllPredecessors.AddRange(item.Value);
                }
            }

            foreach (var alignment in _alignmentRelationTasks.AlignmentReferenceTasks)
            {
                progressItem.PerformStep();
                // Leaves out alignments that are some task's corrected predecessor or that already
                // have an item.
                if (!correctedAllPredecessors.Contains(alignment) && 
                    !_presentAlignmentMigrationItems.ContainsKey(alignment.TaskTypeID))
                {
                    TaskRelationItem taskRelation = _alignmentRelationTasks.GetRelationTasks(alignment);
                    var alignmentMigration = new AlignmentMigrationItem(alignment, nonAlignment);

                    // A null relation entry leaves the item without relation tasks.
                    if (taskRelation != null)
                    {
                        alignmentMigration.AddRelationTasks(taskRelation.TaskRelations);
                    }

                    var presentTasks = GetRelationPresentationTasks(new List<QuadriTaskDefinition>() { alignment });
                    alignmentMigration.AddRelationPresentationTasks(presentTasks);

                    // Copies the new item's RequireUpgrade flag onto its dependency and relation
                    // items.
                    alignmentMigration.SetRequireUpgradeToDependencyAndRelationItems(alignmentMigration.RequireUpgrade);

                    _alignmentMigrationItemsPresentationList.Add(alignmentMigration);
                    _presentAlignmentMigrationItems.Add(alignment.TaskTypeID, alignmentMigration);
                }
            }

            progressItem.EndSubprocess();
        }

        /// <summary>
        /// One full scan of the task tree fills the map that both GetRelationPresentationTasks
        /// overloads read.
        /// </summary>
        private void BuildRelationPresentationTask(IProgressItem progressItem)
        {
            progressItem.SetMessage(ConfigurationResources.UpgradeTaskUI_Progress_BuildRelationPresentationTask);
            progressItem.StartSubprocess(60);
            progressItem.StartProcess(_model.TaskRoot.CountDefinitions());

            var buildPredecessorVisitor = new BuildRelationPresentationTaskVisitor();
            var scanner = new TaskScanner(progressItem, true);
            scanner.AddVisitor(buildPredecessorVisitor);

            scanner.Scan(_model.TaskRoot);

            _relationPresentationTasks = buildPredecessorVisitor.RelationPresentationTasks;
            progressItem.EndSubprocess();
        }

        /// <summary>
        /// One full scan fills the corrected predecessor lists and names. The later build steps and
        /// the predecessor checks during upgrades all read these two maps.
        /// </summary>
        private void CorrectPredecessorTask(IProgressItem progressItem)
        {
            progressItem.SetMessage(ConfigurationResources.UpgradeTaskUI_Progress_CorrectPredecessorTask);
            progressItem.StartSubprocess(30);
            progressItem.StartProcess(_model.TaskRoot.CountDefinitions());

            var visitor = new BuildPredecessorTasksMappingVisitor();
            var scanner = new TaskScanner(progressItem, true);
            scanner.AddVisitor(visitor);

            scanner.Scan(_model.TaskRoot);

            _correctedPredecessors = visitor.CorrectedPredecessors;
            _correctedPredecessorsName = visitor.CorrectedPredecessorsName;
            progressItem.EndSubprocess();
        }

        /// <summary>
        /// Each call sets its out flag from the model and the serializer for its design type.
        /// </summary>
        private void VerifyDesignTaskTemplate()
        {
            TaskMigrationProcessing.VerifyAndSelectDesignTaskTemplate(new RoadTaskSerializer(), _model, out _isUseRoadInstalledTemplate);
            TaskMigrationProcessing.VerifyAndSelectDesignTaskTemplate(new RailwayTaskSerializer(), _model, out _isUseRailwayInstalledTemplate);
        }

        /// <summary>
        /// Writes the message at debug level through the class logger.
        /// </summary>
        private void DebugMessage(string message)
        {
            Log.Debug(message);
        }
    }
}
