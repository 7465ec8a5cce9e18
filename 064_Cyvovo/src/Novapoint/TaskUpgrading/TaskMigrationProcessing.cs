/*
 * Upgrades tasks whose version state is Requires_Version_Upgrade, mostly by launching a separate
 * executable chosen by the task's type tag and passing it the task GUID as Base64. UpgradeTask
 * first calls UpgradeDependTasks. That method upgrades the linked alignment tasks, re-points the
 * cross-section and long-section presentation tasks that use the alignment feature, and then runs
 * UpgradeTask on each predecessor. For road and railway tasks, UpgradeDesignTask builds a
 * serializer seeded from the first alignment task and a default template before the process
 * starts. After a process exit that counts as success, the task is refreshed and the helper raises
 * its version. Separate entry points re-run shape feature creation for a corridor task and decide
 * from the default template's conversion file whether the installed template should be used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Diagnostics;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Beldalio.TaskUpgrading;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    /// <summary>
    /// Stateless helpers; callers pass the task definition or model on every call.
    /// </summary>
    public static class TaskMigrationProcessing
    {
        private static ILog Log { get; } = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Sent as the -mode value in both the road and the railway argument strings.
        /// </summary>
        private static readonly int AuthorityLevel__DesignModel_General_VersionUpgrade = 9901 ;
        /// <summary>
        /// Returned by UpgradeTask on every failure path before the process runs, and also treated
        /// as a failed upgrade when the process itself exits with it.
        /// </summary>
        public static readonly int Corridor_Upgrading_CWinAppReturn_Failure = -1;
        /// <summary>
        /// A second process exit code that UpgradeTask and UpgradeDependTasks treat as a failed
        /// upgrade.
        /// </summary>
        public static readonly int WS_ERROR_MINUS_308 = -308;

        /// <summary>
        /// Builds a new set holding only the definitions that still require a version upgrade; an
        /// empty input gives an empty set.
        /// </summary>
        private static HashSet<QuadriTaskDefinition> GetUpgradeRequiredTasks(HashSet<QuadriTaskDefinition> taskDefinitions) 
        {
            var requiredTaskDef = new HashSet<QuadriTaskDefinition>();

            foreach (var tDef in taskDefinitions)
                if (tDef.GetTaskVersionState() == TaskVersionState.Requires_Version_Upgrade)
                    requiredTaskDef.Add(tDef);

            return requiredTaskDef;
        }

        /// <summary>
        /// Stops at the first task that does not require an upgrade, or that is read-only when
        /// read-only tasks are not allowed. An empty set returns true.
        /// </summary>
        private static bool CanUpgradeAllTasks(HashSet<QuadriTaskDefinition> taskDefinitions, bool allowReadOnlyTask)
        {
            foreach(var taskDef in taskDefinitions)
            {
                if (taskDef.GetTaskVersionState() != TaskVersionState.Requires_Version_Upgrade)
                    return false;
                if (taskDef.ReadOnly && !allowReadOnlyTask)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for null, for tasks that need no upgrade, and for read-only tasks unless
        /// allowed. Tasks tagged AlignmentDesign pass without an executable check. Any other tag
        /// must be road, railway or water/sewer, and the upgrader executable for it must exist on
        /// disk.
        /// </summary>
        public static bool CanUpgradeTask(QuadriTaskDefinition taskDefinition, bool allowReadOnlyTask = false)
        {
            if (taskDefinition == null)
                return false;
            if (taskDefinition.GetTaskVersionState() != TaskVersionState.Requires_Version_Upgrade)
                return false;
            if (taskDefinition.ReadOnly && !allowReadOnlyTask)
                return false;
            if (taskDefinition.TaskTypeTag != ("AlignmentDesign"))
            {
                var exePath = "";
                var taskGuIdString = "";
                if (!GetTaskUpgradingExecutionParameters(ref exePath, ref taskGuIdString, taskDefinition))
                    return false;
                if (!File.Exists(exePath))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the upgrader process exit code, or the failure sentinel when the process never
        /// ran or a precondition failed. Callers decide success by comparing the result against
        /// both sentinels.
        /// </summary>
        public static int UpgradeTask(
            QuadriTaskDefinition taskDefinition,
            bool useInstalledTemplate = false,
            bool updateDependTasks = true,
            bool showProgress = true,
            string taskProgressMsg = "")
        {
           if (taskDefinition.GetTaskVersionState() != TaskVersionState.Requires_Version_Upgrade)
                return Corridor_Upgrading_CWinAppReturn_Failure;
            
            // Dependencies are upgraded before this task. The flag is passed down, so predecessors
            // of predecessors are visited recursively.
            if(updateDependTasks)
            {
                if(!UpgradeDependTasks(taskDefinition, useInstalledTemplate, updateDependTasks, showProgress, taskProgressMsg))
                {
                    Log.Debug("Failed UpgradeDependTasks of " + taskDefinition.Name);
                    return Corridor_Upgrading_CWinAppReturn_Failure;
                }
            }    

            string exename = "";
            string taskGuIdString = "";

            // Keeps the failure sentinel unless a process actually runs and exits.
            var exitCode = Corridor_Upgrading_CWinAppReturn_Failure;
            bool taskUpgradingResult = false;
            try
            {
                Process taskUpgradingProcess;

                // Unknown type tags end here; the finally block still reports the task as not
                // upgraded.
                if (!GetTaskUpgradingExecutionParameters(ref exename, ref taskGuIdString, taskDefinition))
                {
                    Log.Debug("Failed GetTaskUpgradingExecutionParameters of " + taskDefinition.Name);
                    return Corridor_Upgrading_CWinAppReturn_Failure;
                }

                TaskSerializerBase templateTask = null;
                int processExitCode = 0;

                // An empty executable path skips the process, so taskUpgradingResult stays false
                // and the failure sentinel is returned.
                if (!string.IsNullOrEmpty(exename))
                {               
                    // Builds the road or railway serializer before launch; for water/sewer tasks
                    // it returns null.
                    templateTask = UpgradeDesignTask(taskDefinition, useInstalledTemplate);
                    taskUpgradingProcess = new Process();
                    taskUpgradingProcess.StartInfo.FileName = exename;
                    taskUpgradingProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(exename);
                    // The argument string already starts with a space, for example " 2 -t <base64
                    // guid> -mode 9901" for a road task.
                    taskUpgradingProcess.StartInfo.Arguments = taskGuIdString;
                    taskUpgradingProcess.StartInfo.CreateNoWindow = true;
                    // With shell execute off, the executable starts directly with no window; the
                    // working directory is the executable's own folder.
                    taskUpgradingProcess.StartInfo.UseShellExecute = false;
                    taskUpgradingProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    var exetuableFileName = Path.GetFileName(exename); 

                    Log.DebugFormat("Start {0} Task:{1}({2}) ", exetuableFileName, taskDefinition.Name, taskDefinition.TaskTypeID);           
                    // With progress shown, the blocking start and wait run inside the progress
                    // callback. The callback's boolean becomes taskUpgradingResult, and the exit
                    // code it captures is read after StartProgress returns.
                    if (showProgress)
                    {
                        taskUpgradingResult = ApplicationBase.Instance.ProgressManager.StartProgress(
                        ProgressFlags.NoTimeEstimation,
                        (progressItem) =>
                        {
                            taskUpgradingProcess.Start();
                            taskUpgradingProcess.WaitForExit();
                            processExitCode = taskUpgradingProcess.ExitCode;
                            // Any exit code other than the two sentinels counts as success, so 0
                            // or 1 give true and -308 gives false.
                            return processExitCode != Corridor_Upgrading_CWinAppReturn_Failure && processExitCode != WS_ERROR_MINUS_308;
                        });
                        exitCode = processExitCode;
                    }
                    else
                    {
                        taskUpgradingProcess.Start();
                        taskUpgradingProcess.WaitForExit();
                        processExitCode = taskUpgradingProcess.ExitCode;
                        taskUpgradingResult = processExitCode != Corridor_Upgrading_CWinAppReturn_Failure && processExitCode != WS_ERROR_MINUS_308;
                        exitCode = processExitCode;
                    }

                    Log.DebugFormat("End {0} ExitCode:{1} Task:{2}({3})",
                      exetuableFileName, processExitCode, taskDefinition.Name, taskDefinition.TaskTypeID);
                }

                // Refresh reloads the definition so that changes written by the external process
                // are seen before the helper raises the task version.
                if (taskUpgradingResult)
                {
                    taskDefinition.Refresh();
                    templateTask = TaskMigrationHelper.UpgradeTaskVersion(taskDefinition);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged at debug level and not rethrown. The method returns
                // whatever exitCode held when the exception occurred, which is the failure
                // sentinel if the process had not finished.
                Log.DebugFormat("Exception at upgrading task name:{0} id:{1}", taskDefinition.Name, taskDefinition.TaskTypeID);
                Log.Debug(ex.Message);
                Log.Debug(ex.InnerException);
                Log.Debug(ex.StackTrace);
            }
            finally
            {
                // Runs for the early return inside the try as well, so a status notice is sent
                // once the try is entered, whatever the outcome.
                TaskMigrationHelper.NotifyUpgradeTaskStatus(taskDefinition, taskUpgradingResult, taskProgressMsg);
            }
            return exitCode;
        }

        /// <summary>
        /// Re-runs shape feature creation for a corridor task through a command strategy loaded by
        /// name. Returns true only when the command's result is a DesignShapeFeaturesCommandResult
        /// with ErrorCode 0. The user log receives a warning or an info line built from resource
        /// formats prefixed with taskProgressMsg.
        /// </summary>
        public static bool UpgradeTaskResult(
            QuadriTaskDefinition corridorTask,
            string taskProgressMsg = "")
        {
            // User-facing logger; the warnings and info below go here, while exception details go
            // to the static debug logger.
            var log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            if(corridorTask == null)
            {
                Log.Debug("Failed UpgradeTaskResult with null task");
                return false;             
            }

            var command = new DesignShapeFeaturesCommand();
            if (command == null)
            {
                Log.Debug("Failed UpgradeTaskResult with missing command");
                return false;
            }

            // The assembly-qualified name resolves the strategy type at runtime from another
            // assembly, so this project needs no compile-time reference to it.
            var commandInvokerType = Type.GetType(
                    "Cyvovo.Novapoint.Service.Quadri.DesignShapeInSectionFeaturesMultiGeometryCommandStrategy, Novapoint.Service.Quadri");
            // The as-cast yields null when the created object is not a
            // ServerCommandInvokerStrategy, which the next check handles.
            var commandInvoker = Activator.CreateInstance(commandInvokerType) as ServerCommandInvokerStrategy;
            if (commandInvoker == null)
            {
                Log.Debug("Failed to instance the DesignShapeInSectionFeaturesMultiGeometryCommandStrategy");
                return false;
            } 

            try
            {
                command.Mode = 1;
                // The task is identified to the command by GUID; command.Result is read after
                // execution.
                command.TaskGUID = corridorTask.GUID;                  
                commandInvoker.ExecuteCommand(command);
            }
            catch (Exception ex)
            {
                // Execution continues to the result check after an exception, so the outcome is
                // decided by command.Result in both cases.
                log.WarnFormat(taskProgressMsg + Properties.Resources.UpgradeTaskResultFail, corridorTask.Name);
                Log.Debug(ex.Message);
                Log.Debug(ex.InnerException);
                Log.Debug(ex.StackTrace);
            }
    
            var result = command.Result as DesignShapeFeaturesCommandResult;
            // A missing result and a non-zero error code are both treated as failure.
            if(result == null ||  result.ErrorCode != 0)
            {
                log.WarnFormat(taskProgressMsg + Properties.Resources.UpgradeTaskResultFail, corridorTask.Name);
                Log.Error($"Task:{corridorTask.Name} id:{corridorTask.TaskTypeID}, ShapeCreator does not has a result.");
                return false;

            }
            log.InfoFormat(taskProgressMsg + Properties.Resources.UpgradeTaskResultComplete, corridorTask.Name);
            return true;          
        }

        /// <summary>
        /// Returns a road or railway serializer initialized from the task's execution; any other
        /// tag gives null. When an alignment task is found, a second serializer receives the
        /// default or installed template. Its conversion files, phase and reference-line condition
        /// are then copied into the returned serializer, together with the first alignment task's
        /// GUID, id and last-modified time.
        /// </summary>
        private static TaskSerializerBase UpgradeDesignTask(QuadriTaskDefinition designTaskDefinition, bool useInstalledTemplate = false)
        {
            if(designTaskDefinition == null)
                return null;

            // Alignment tasks linked to the design task; only the first one is used below.
            List<QuadriTaskDefinition> alignmentTask = TaskMigrationHelper.FindAlignmentTask(designTaskDefinition);

            QuadriModel model = designTaskDefinition.Model;
               
            TaskSerializerBase upgradingTask = null;
            TaskSerializerBase templateTask = null;

            if (designTaskDefinition.TaskTypeTag == "RoadDesign")
            {
                upgradingTask = new RoadTaskSerializer();
                // A separate serializer receives the template, so the values read from it can be
                // copied selectively into upgradingTask.
                templateTask =  new RoadTaskSerializer();
            }
            else if (designTaskDefinition.TaskTypeTag == "RailwayDesign")
            {
                upgradingTask = new RailwayTaskSerializer();
                templateTask = new RailwayTaskSerializer();
            }  
            

            if (upgradingTask != null)
            {
                var execution = TaskMigrationHelper.GetTaskExcution(designTaskDefinition);
                
                upgradingTask.Initialize(execution);

            
                if (alignmentTask != null && alignmentTask.Count > 0)
                {
                    var definition = alignmentTask[0];
                    var designTask = upgradingTask as RoadTaskSerializerBase;
        
                    designTask.ReferenceAlignmentTaskId = definition.TaskTypeID;

                    if (designTask != null)
                    {
                        AlignmentBasedTaskUpgradeFromTemplateUtil upgradeTemplateUtil =
                            new AlignmentBasedTaskUpgradeFromTemplateUtil(templateTask, model);
                        bool isTemplateApply = false;
                        // useInstalledTemplate chooses between the default template and the
                        // installed default template.
                        if (!useInstalledTemplate)
                        {
                            isTemplateApply = upgradeTemplateUtil.ApplyFromDefaultTemplate();
                        }
                        else
                        {
                            isTemplateApply = upgradeTemplateUtil.ApplyFromInstalledDefaultTemplate();
                        }

                        string conversionFileToGetInput = upgradeTemplateUtil.ConversionFileToGetInput;
                        string conversionFileToMakeResult = upgradeTemplateUtil.ConversionFileToMakeResult;
                        ICondition featureCondition = upgradeTemplateUtil.ReferenceLineFeatureCondition;
                        string phase = upgradeTemplateUtil.Phase;

                        Guid referenceAlignmentTaskGuid = definition.GUID;
                        int referenceAlignmentTaskId = definition.TaskTypeID;
                        // The alignment's last-modified time is wrapped in QuadriDateTime before
                        // it is stored on the design serializer.
                        QuadriDateTime referenceAlignmentLastModified = new QuadriDateTime(definition.LastModified);
                       
                        designTask.ApplyConversionFileToGetInput(conversionFileToGetInput);
                        designTask.ApplyConversionFileToMakeResult(conversionFileToMakeResult);
                        designTask.Phase = phase;                      
                        designTask.ReferenceAlignmentTaskGuid = referenceAlignmentTaskGuid;
                        designTask.ReferenceAlignmentLastModified = referenceAlignmentLastModified;
                        designTask.ReferenceAlignmentTaskId = referenceAlignmentTaskId;                       
                        designTask.ReferenceLineCondition = featureCondition;
                    }
                }
             
            }
            return upgradingTask;
        }

        /// <summary>
        /// Persists the model through its autosave.
        /// </summary>
        public static void UpdateGDTasksFile(QuadriModel model)
        {
            model.Autosave();
        }
        
        /// <summary>
        /// Maps the type tag to an upgrader executable path and an argument string. The GUID is
        /// sent as Base64 of its 16 bytes. Unknown tags leave both ref arguments unchanged and
        /// return false; a recognized tag returns true even if the path is empty.
        /// </summary>
        private static bool GetTaskUpgradingExecutionParameters(ref string exePath, ref string param, QuadriTaskDefinition taskDefinition)
        {
            var succeeded = false;
            string 	taskGuIdString =	Convert.ToBase64String(taskDefinition.GUID.ToByteArray());

            if (taskDefinition.TaskTypeTag == "RoadDesign")
            {
                exePath = TaskMigrationHelper.GetUpgradingRoadExecution();
                param = GetUpgradingRoadParamerters(taskGuIdString);
                succeeded = true;
            }
            else if (taskDefinition.TaskTypeTag == "RailwayDesign")
            {
                exePath = TaskMigrationHelper.GetUpgradingRailwayExecution();
                param = GetUpgradingRailwayParamerters(taskGuIdString);
                succeeded = true;
            }
            else if (taskDefinition.TaskTypeTag == "WaterSewerDesign")
            {
                exePath = TaskMigrationHelper.GetUpgradingWaterSewerExecution();
                param = GetUpgradingWaterSewerParamerters(taskGuIdString);
                succeeded = true;
            }
            return succeeded;
        }

        private static bool UpgradeDependTasks(
            QuadriTaskDefinition taskDefinition,
            bool useInstalledTemplate = false,
            bool updateDependTasks = true,
            bool showProgress = true,
            string taskProgressMsg = "")
        {
            // Nothing to do when no predecessor needs an upgrade; this counts as success.
            if (!taskDefinition.AnyPredecessorRequiresUpgrade())
                return true;

            // With no linked alignment task the dependencies cannot be upgraded, and UpgradeTask
            // then returns the failure sentinel.
            var designTask = TaskMigrationHelper.FindAlignmentTask(taskDefinition);
            if (designTask == null || designTask.Count == 0)
                return false;

            // Created once and never cleared. Each iteration therefore checks and passes on the
            // presentation tasks gathered for this alignment and all earlier ones.
            var relationpresentationTask = new List<QuadriTaskDefinition>();

            //get Relation presentation tasks
            foreach (var t in designTask)
            {
                TaskMigrationProcessing.GetRelationPresentationTasks(t.Model.TaskRoot, t, relationpresentationTask);

                // To determine if the Relation Presentation Tasks are ReadOnly Tasks.
                string strTasks = "";
                foreach (var tProp in relationpresentationTask)
                {
                    if (!tProp.ReadOnly)
                        continue;
                    string spaceStr = strTasks.Length > 0 ? " " : "";
                    strTasks += spaceStr + tProp.Name;
                }

                // Any read-only presentation task skips the upgrade of this alignment. The names
                // are logged joined by single spaces, so read-only tasks A and B give "A B".
                if (strTasks.Length > 0)
                {
                    Log.Debug(
                        Cyvovo.Novapoint.Core.ConfigurationResources.UpgradeTaskUI_Note_RelationPresentationTasks_ReadOnly +
                        strTasks);
                    continue;
                }

                if (t.GetTaskVersionState() == TaskVersionState.Requires_Version_Upgrade)
                {
                    // A failed alignment upgrade is only logged and does not change this method's
                    // result.
                    if (!UpgradeAlignmentTask(t, taskDefinition, relationpresentationTask))
                        Log.Debug("Failed UpgradeAlignmentTask: " + t.Name);
                }
            }   

            var result = true;

            // Every predecessor is attempted even after one fails. The result turns false if any
            // returns either sentinel.
            foreach (var predecessor in taskDefinition.Predecessors)
            {
                int subTaskResult = UpgradeTask(predecessor, useInstalledTemplate, updateDependTasks, showProgress, taskProgressMsg);
                var bUpgradingSuccess = subTaskResult != Corridor_Upgrading_CWinAppReturn_Failure &&
                            subTaskResult != WS_ERROR_MINUS_308;
                if (!bUpgradingSuccess)
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// Succeeds only when the alignment migration reports Upgraded. Only then are the given
        /// presentation tasks re-pointed to the new alignment features.
        /// </summary>
        public static bool UpgradeAlignmentTask(
           QuadriTaskDefinition alignmentTask,
           QuadriTaskDefinition designTask,
           List<QuadriTaskDefinition> relationPresentationTasks = null,
           string taskProgressMsg = "")
        {
            AlignmentTaskMigrationResult result = AlignmentTaskMigrationProcessing.UpgradeTask(alignmentTask, designTask, taskProgressMsg, true);
            var success = AlignmentTaskMigrationResult.Upgraded == result;
            if (success && relationPresentationTasks != null)
            {
                UpdateNewAlignmentToRelationPresentationTasks(alignmentTask, relationPresentationTasks);
            }
            return success;
        }
        /// <summary>
        /// Same as the overload above, but the alignment migration is driven by a template name
        /// instead of a design task.
        /// </summary>
        public static bool UpgradeAlignmentTask(
            QuadriTaskDefinition alignmentTask,
            string templateName,
            List<QuadriTaskDefinition> relationPresentationTasks = null,
            string taskProgressMsg = "")
        {
            AlignmentTaskMigrationResult result = AlignmentTaskMigrationProcessing.UpgradeTask(alignmentTask, templateName, taskProgressMsg);
            var success = AlignmentTaskMigrationResult.Upgraded == result;
            if (success && relationPresentationTasks != null)
            {
                UpdateNewAlignmentToRelationPresentationTasks(alignmentTask, relationPresentationTasks);
            }
            return success;
        }

        /// <summary>
        /// Uses only the first result feature of the alignment task. It scans the task folder with
        /// a visitor that groups presentation tasks by feature id, then appends the group for that
        /// id to the caller's list. An alignment with no result features adds nothing.
        /// </summary>
        private static void GetRelationPresentationTasks(ITaskFolder taskFolder, QuadriTaskDefinition alignmentTask, List<QuadriTaskDefinition> relationPresentationTasks)
        {
            if (alignmentTask == null) return;
            var resultFeatures = GetResultFeature(alignmentTask);
            if (0 >= resultFeatures.Count) return;
            var aligmentFeature = resultFeatures.GetItem(0) as QuadriFeatureItem;
            var visitor = new BuildRelationPresentationTaskVisitor(aligmentFeature.FeatureId);
            var scanner = new TaskScanner(true);
            scanner.AddVisitor(visitor);
            scanner.Scan(taskFolder);
            if (visitor.RelationPresentationTasks.ContainsKey(aligmentFeature.FeatureId))
            {
                relationPresentationTasks.AddRange(visitor.RelationPresentationTasks[aligmentFeature.FeatureId]);
            }
        }
        
        /// <summary>
        /// Looks up every result feature of the alignment in a prebuilt map from feature id to
        /// presentation tasks. Ids missing from the map are skipped. For features 5 and 7 where
        /// only 7 is mapped, the tasks for 7 are returned. A null task gives an empty list.
        /// </summary>
        public static List<QuadriTaskDefinition> GetRelationPresentationTasks(QuadriTaskDefinition alignmentTask, Dictionary<int, List<QuadriTaskDefinition>> allRelationPresentationTaskList)
        {
            var relationPresentationTaskList = new List<QuadriTaskDefinition>();

            if (alignmentTask == null) return relationPresentationTaskList;

            var resultFeatures = GetResultFeature(alignmentTask);
            for (int i = 0; i < resultFeatures.Count; ++i)
            {
                var aligmentFeature = resultFeatures.GetItem(i) as QuadriFeatureItem;
                if (aligmentFeature != null && allRelationPresentationTaskList.ContainsKey(aligmentFeature.FeatureId))
                {
                    relationPresentationTaskList.AddRange(allRelationPresentationTaskList[aligmentFeature.FeatureId]);
                }
            }
        
            return relationPresentationTaskList;
        }

        private static void UpdateNewAlignmentToRelationPresentationTasks(QuadriTaskDefinition alignmentTask, List<QuadriTaskDefinition> relationPresentationTasks)
        {
            var resultFeatures=GetResultFeature(alignmentTask);
            // When the new alignment has no result features, the presentation tasks are left
            // unchanged and the case is only logged.
            if (resultFeatures != null && resultFeatures.Count > 0)
            {
                foreach (var rTask in relationPresentationTasks)
                {
                    UpdateNewAlignmentToRelationPresentationTask(rTask, resultFeatures as QuadriFeatureSet);
                }
             }
            else
            {
                Log.Debug("Can't get alignment feature from new alignment task");
            }
        }

        /// <summary>
        /// Only cross-section and long-section presentation tasks are handled; other tags are
        /// ignored. A sketched baseline is kept, and only a baseline taken from a selected feature
        /// is replaced by a query for the new alignment features.
        /// </summary>
        private static void UpdateNewAlignmentToRelationPresentationTask(QuadriTaskDefinition task, QuadriFeatureSet alignmentFeatures)
        {
            if (task.TaskTypeTag == "CROSS_SECTION_PRESENTATION")
            {
                var taskSerializer = new CrossSectionTaskSerializer();
                taskSerializer.Initialize(task.LastExecution);
                if (!taskSerializer.SketchedBaseLine)
                {
                    taskSerializer.BaselineForSelectedFeature =
                        QuadriFeatureQuery.CreateInstanceQuery(alignmentFeatures);
                }
            }
            else if (task.TaskTypeTag == "LONG_SECTION_PRESENTATION")
            {
                var taskSerializer = new LongSectionTaskSerializer();
                taskSerializer.Initialize(task.LastExecution);
                if (!taskSerializer.SketchedBaseLine)
                {
                    taskSerializer.BaselineForSelectedFeature =
                        QuadriFeatureQuery.CreateInstanceQuery(alignmentFeatures);
                }
            }
        }

        /// <summary>
        /// Builds a selection of all features and all locations restricted to the task's type id.
        /// The settings are made between BeginUpdate and EndUpdate, and the selection is run
        /// against the task's model.
        /// </summary>
        private static IObjectSet GetResultFeature(QuadriTaskDefinition alignmentTask)
        {
            var baseQuery = new QuadriSelection(alignmentTask.Model.ModelId);
            baseQuery.BeginUpdate();
            baseQuery.IsNetElementQuery = false;
            baseQuery.FeatureQuery.SelectAll = true;
            baseQuery.FeatureQuery.SelectAllLocations = true;
            baseQuery.ChoosenTaskDefinitionIds.Add(alignmentTask.TaskTypeID);
            baseQuery.EndUpdate();
            return alignmentTask.Model.RunQuery(baseQuery);
        }

        /// <summary>
        /// Produces " &lt;id&gt; -t &lt;base64 guid&gt; -mode &lt;level&gt;" with the road id 2;
        /// the railway form below differs only in its id.
        /// </summary>
        private static string GetUpgradingRoadParamerters(string base64TaskGUID)
        {
            int RoadDesignTaskId = 2;
            return string.Format(" {0} -t {1} -mode {2}", RoadDesignTaskId, base64TaskGUID, AuthorityLevel__DesignModel_General_VersionUpgrade);
        }

        private static string GetUpgradingRailwayParamerters(string base64TaskGUID)
        {
            int RailwayDesignTaskId = 4;
            return string.Format(" {0} -t {1} -mode {2}", RailwayDesignTaskId, base64TaskGUID, AuthorityLevel__DesignModel_General_VersionUpgrade);
        }

        /// <summary>
        /// Water/sewer upgrades take a switch followed by the Base64 GUID instead of the -t and
        /// -mode form.
        /// </summary>
        private static string GetUpgradingWaterSewerParamerters(string base64TaskGUID)
        {
            return " " + "/UPGRADE_WS_TASK" + " " + base64TaskGUID;
        }

        /// <summary>
        /// Leaves isUseInstalledTemplate false when the default template matches the installed one.
        /// Otherwise it checks the default template's conversion file in a progress dialog without
        /// a cancel button, and the result of that check, returned by StartProgress, decides the
        /// flag.
        /// </summary>
        public static void VerifyAndSelectDesignTaskTemplate(RoadTaskSerializerBase designTaskSerializer, QuadriModel model, out bool isUseInstalledTemplate)
        {
            isUseInstalledTemplate = false;
            AlignmentBasedTaskUpgradeFromTemplateUtil upgradeTemplateUtil = new AlignmentBasedTaskUpgradeFromTemplateUtil(designTaskSerializer, model);
            if (!upgradeTemplateUtil.IsDefaultTemplateMatchWithInstalledTemplate())
            {
                isUseInstalledTemplate = ApplicationBase.Instance.ProgressManager.StartProgress(
                    ProgressFlags.DisableCancelButton | ProgressFlags.NoTimeEstimation,
                    (progressItem) =>
                    {
                        return IsConversionFileMissing(upgradeTemplateUtil.GetConversionFileFromDefaultTemplate(), progressItem);
                    });
            }
        }

        /// <summary>
        /// Returns true, meaning missing or unusable, for an empty path, a file that does not
        /// exist, zero or several Feature2FeatureTable elements, or any exception while loading. It
        /// returns false only when an F2FTableEntry has exactly one SourceFeatureTypeId whose text
        /// is "13".
        /// </summary>
        private static bool IsConversionFileMissing(string conversionFile, IProgressItem progressItem)
        {
            if (string.IsNullOrEmpty(conversionFile) || !File.Exists(conversionFile))
                return true;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(conversionFile);
                var taTc = doc.GetElementsByTagName("Feature2FeatureTable");
                if (taTc.Count > 1)
                    return true;
                // On an empty node list the indexer returns null, so a file without the table ends
                // at the next check.
                XmlElement element = taTc[0] as XmlElement;
                if (element == null)
                    return true;
                var f2f = element.GetElementsByTagName("F2FTableEntry");
                // Progress is sized by the entry count and stepped before each entry is inspected,
                // so an early return leaves the bar partly filled.
                progressItem.StartProcess(f2f.Count);
                foreach (XmlElement tag in f2f)
                {
                    progressItem.PerformStep();
                    var sourceFeatureTypeId = tag.GetElementsByTagName("SourceFeatureTypeId");
                    if (sourceFeatureTypeId.Count == 1)
                    {
                        XmlNode xmlNode = sourceFeatureTypeId[0];
                        if (xmlNode.InnerText == "13")
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return true;
            }
        }
    }
}
