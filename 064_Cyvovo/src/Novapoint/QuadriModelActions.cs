using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UnitConfiguration;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Forms.ObjectSizeWindow;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using NovapointSupportFlags = Cyvovo.Beldalio.Forms.BeldalioSupportFlags;
using SelectGeodeticParametersForm = Cyvovo.Novapoint.Tools.CrsSettingForm;
using TaskLock = Cyvovo.Beldalio.Core.TaskLock;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Provides the available actions on a <see cref="QuadriModel"/> object.
    /// </summary>
    public static class QuadriModelActions
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Sets specified model as active.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns></returns>
        [ActionMethod("Set Active", "Set the model as active", "CanSetActive")]
        public static bool SetActiveModel(ObjectModel target)
        {
            var current = Novapoint.EnsureCurrentBinder()
                                        .ActiveModel;
            var log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
            try
            {
                // NOTE we must try to aquire TaskLocks for *currently* active model if any
                if (current != null)
                {
                    TaskLock[] currentLocks;
                    // TryLock reports the conflicting locks through currentLocks when it fails.
                    // Each is shown by its task definition if the tree still holds one, otherwise
                    // by its raw Guid, so a lock on a removed task still lists something.
                    if (!current.TaskLocks.TryLock(out currentLocks))
                    {
                        var errMsg = string.Format(Resources.TrySetTaskLockText,
                            Environment.NewLine,
                            string.Join(Environment.NewLine, currentLocks.Select(item => (object)current.TaskTree.TaskIndex.FindTaskDefinition(item.Guid) ?? item.Guid)));
                        m_Log.Error(errMsg);
                        log.Fatal(errMsg);
                        return false;
                    }

                    m_Log.InfoFormat("Set active model set task lock @ {0}", DateTime.Now);
                }

                // The new model is set while the old model's task locks are held. The finally
                // block releases them whether or not the assignment throws, and also after a
                // failed TryLock.
                Novapoint.EnsureCurrentBinder().ActiveModel = target as QuadriModel;
            }
            finally
            {
                // This runs on every exit path, including the early return after a failed TryLock.
                // It is skipped only when no model was active before.
                current?.TaskLocks.Unlock();
            }

            return true;
        }

        /// <summary>
        /// Determines whether model can be set as active.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="verb"></param>
        /// <returns>
        /// 	<c>true</c> if [is active] [the specified target]; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanSetActive(object target, TaskPerformerVerb verb)
        {
            var binder = Novapoint.CurrentBinder;
            if (binder == null)
            {
                return false;
            }

            var active = binder.ActiveModel;

            // Activating the model that is already active is refused. A target that is not a
            // QuadriModel becomes null here, so it never matches a non-null active model.
            if (active != null && (object)(target as QuadriModel) == active)
            {
                return false;
            }

            // The model cannot be switched while a comprehensive tool is running.
            if (Novapoint.Instance.ToolManager.ActiveComprehensiveTool != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Selects the geodetic parameters for specified model.
        /// </summary>
        /// <param name="target">The QuadriModel to change coordinate system.</param>
        /// <returns>True if transaction was completed successfully (OK button), false if cancelled or we are missing required infomation.</returns>
        [ActionMethod("Coordinate Reference System")]
        public static bool SelectGeodeticParameters(ObjectModel target)
        {
            using (var dialog = new SelectGeodeticParametersForm(target as QuadriModel))
            {
                return dialog.RunDialog();
            }
        }

        /// <summary>
        /// Searches the model for a specific Id
        /// </summary>
        /// <param name="target">The target.</param>
        [ActionMethod("SearchForId", "Search the model for a specific Id", "CanSearchForId")]
        public static void SearchForId(object target)
        {
            SimpleSearchDialog searchDialog = SimpleSearchDialog.Instance;
            // The model is set before the visibility check. An already open dialog is re-targeted
            // to this model instead of opening a second one.
            searchDialog.Model = target as QuadriModel;
            if (searchDialog.Visible)
            {
                return;
            }

            searchDialog.FindObjectDelegate = searchDialog_FindObject;
            searchDialog.Show(ApplicationBase.Instance.MainForm);
            // The dialog is moved after Show, so it opens at the mouse pointer and not at its
            // default place.
            searchDialog.Location = Control.MousePosition;
        }

        /// <summary>
        /// Determines whether this instance can search for an Id.
        /// </summary>
        /// <param name="target">The target.</param>
        public static bool CanSearchForId(object target)
        {
            return (target as QuadriModel) == ApplicationBase.DataManager.ActiveModel;
        }

        /// <summary>
        /// Callback for the searchDialog to find an object
        /// </summary>
        /// <param name="searchTerm">String that contains the Id</param>
        public static IObjectBase searchDialog_FindObject(string searchTerm)
        {
            // The dialog's own model takes precedence. The active model is only a fallback, for
            // example when the callback runs after the dialog's model was cleared.
            QuadriModel qm = SimpleSearchDialog.Instance.Model as QuadriModel ?? ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (qm == null)
            {
                return null;
            }

            // Ids are integers only. Text that does not parse as an int returns null instead of
            // throwing.
            if (!int.TryParse(searchTerm, out int featureId))
            {
                return null;
            }

            QuadriProject project = qm.Project;

            // The lookup order is features, then net elements, then task types. If a feature and a
            // net element share the same number, the feature wins.
            QuadriFeatureSet featureSet = project.GetCompleteFeatureSet();
            IObjectBase item = featureSet.GetItemFromID(featureId);

            if (item == null)
            {
                QuadriNetElementSet netSet = project.GetCompleteNetElementSet();
                item = netSet.GetItemFromID(featureId);
            }

            if (item == null)
            {
                QuadriTaskType taskType = qm.TaskTree.TaskIndex.FindTaskType(featureId);
                // A deleted task type is treated as not found.
                if (taskType != null && !taskType.IsDeleted)
                {
                    item = taskType;
                }
            }

            return item;
        }

        /// <summary>
        /// Deletes all features and net elements which are not result features 
        /// and net elements not owned by a task owned by the given QuadriModel
        /// </summary>
        /// <param name="target">The QuadriModel.</param>
        /// <exception cref="System.ArgumentException">No QuadriModel specified</exception>
        /// 
        [ActionMethod("Delete non-result features and net elements", AllowedToRunMethodName = "CanDeleteAllNonResultObjects")]
        public static void DeleteAllNonResultObjects(object target)
        {
            QuadriModel qm = target as QuadriModel;

            if (qm == null)
            {
                throw new ArgumentException("No QuadriModel specified", "target");
            }

            // Result objects are those reached by the last execution of a live task with its own
            // result. Everything else in the project counts as a candidate for deletion.
            HashSet<int> idsOfResultFeatures = GetIdsOfAllResultFeatures(qm);
            HashSet<QuadriFeatureItem> features = new HashSet<QuadriFeatureItem>();
            HashSet<QuadriFeatureItem> readOnlyFeatures = new HashSet<QuadriFeatureItem>();
            var completeFeatureSet = qm.Project.GetCompleteFeatureSet();
            var readOnlyFeatureCount = 0;
            for (int i = 0; i < completeFeatureSet.Count; i++)
            {
                var feature = completeFeatureSet.GetItem(i);
                if (!idsOfResultFeatures.Contains(feature.FeatureId))
                {
                    // Objects that cannot be deleted are only counted and logged. They never enter
                    // the delete set, but they are reported to the user in the confirmation text.
                    if (!feature.CanBeDeleted())
                    {
                        readOnlyFeatures.Add(feature);
                        readOnlyFeatureCount++;
                    }
                    else
                    {
                        features.Add(feature);
                    }
                }
            }

            var idsOfResultNetElements = GetIdsOfAllResultNetElements(qm);
            var nonResultRefLinks = new HashSet<QuadriNetElementItem>();
            HashSet<QuadriNetElementItem> readOnlyRefLinks = new HashSet<QuadriNetElementItem>();
            var completeNetElementSet = qm.Project.GetCompleteNetElementSet();
            var readOnlyRefLinksCount = 0;
            for (int i = 0; i < completeNetElementSet.Count; i++)
            {
                var netElement = completeNetElementSet.GetItem(i);
                if (!idsOfResultNetElements.Contains(netElement.NetElementId))
                {
                    if (!netElement.CanBeDeleted())
                    {
                        readOnlyRefLinks.Add(netElement);
                        readOnlyRefLinksCount++;
                    }
                    else
                    {
                        nonResultRefLinks.Add(netElement);
                    }
                }
            }

            if (readOnlyFeatureCount > 0)
            {
                m_Log.Info("The following non-result read-only / incomplete features were found: " + Environment.NewLine +
                    string.Join(Environment.NewLine, readOnlyFeatures.Select(f => string.Format("{0} [TypeId:{1} FeatureId:{2}]", f, f.FeatureTypeId, f.FeatureId))));
            }

            if (readOnlyRefLinksCount > 0)
            {
                m_Log.Info("The following non-result read-only /  incomplete net elements were found: " + Environment.NewLine +
                    string.Join(Environment.NewLine, readOnlyRefLinks.Select(ne => string.Format("{0} [NetElementId:{1}]", ne, ne.NetElementId))));
            }

            // Example: 3 deletable features, 2 deletable net elements and 4 read-only objects give
            // 5 to delete. The "a few" prompt is used, followed by a note about the 4 read-only
            // objects.
            var nrOfObjectsToBeDeletet = features.Count + nonResultRefLinks.Count;
            var readOnlyObjects = readOnlyFeatureCount + readOnlyRefLinksCount;
            if (nrOfObjectsToBeDeletet == 0)
            {
                var msg = readOnlyObjects == 0
                    ? Resources.QuadriModelActions_DeleteAllNonResultFeatures_No_non_result_features_found
                    : Resources.QuadriModelActions_DeleteAllNonResultFeatures_No_writable_non_result_features_found_ + Environment.NewLine +
                              string.Format(Resources.QuadriModelActions_DeleteAllNonResultFeatures_read_only_info, readOnlyObjects);
                VnMessageBox.Show(Novapoint.Instance.MainForm, msg, Resources.QuadriModelActions_DeleteAllNonResultFeatures_Caption, MessageBoxButtons.OK);
                return;
            }

            object objectToAdd = null;
            // With exactly one object to delete, it is named in the singular prompt. In every
            // other case objectToAdd stays null and is not used.
            if (1 == features.Count && nonResultRefLinks.Count == 0)
            {
                objectToAdd = features.Single();
            }
            else if (features.Count == 0 && 1 == nonResultRefLinks.Count)
            {
                objectToAdd = nonResultRefLinks.Single();
            }

            var userMsg1 = nrOfObjectsToBeDeletet == 1
                ? string.Format(Resources.QuadriModelActions_DeleteAllNonResultFeatures_ConfirmSingular, Environment.NewLine, objectToAdd)
                : string.Format(nrOfObjectsToBeDeletet <= 5 ? Resources.QuadriModelActions_DeleteAllNonResultFeatures_Confirm_a_few : Resources.QuadriModelActions_DeleteAllNonResultFeatures_Confirm_multiple, Environment.NewLine,
                    nrOfObjectsToBeDeletet,
                    string.Join(Environment.NewLine, string.Join(Environment.NewLine, features), string.Join(Environment.NewLine, nonResultRefLinks)));
            if (readOnlyObjects > 0)
            {
                userMsg1 += $"{Environment.NewLine}{Environment.NewLine}{string.Format(Resources.QuadriModelActions_DeleteAllNonResultFeatures_read_only_info, readOnlyObjects)}";
            }

            if (VnMessageBox.Show(Novapoint.Instance.MainForm, userMsg1, Resources.QuadriModelActions_DeleteAllNonResultFeatures_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // BeginUpdate and EndUpdate wrap all deletions as one update. The finally block
                // closes the update even if a delete throws halfway.
                qm.BeginUpdate();

                try
                {
                    foreach (var quadriFeature in features)
                    {
                        // An earlier delete in this loop can remove a feature as a side effect.
                        // Features that are no longer alive are skipped and logged instead of
                        // being deleted twice.
                        if (quadriFeature.IsAlive)
                        {
                            quadriFeature.Delete();
                        }
                        else
                        {
                            m_Log.Warn($"Feature with id {quadriFeature.FeatureId} is not alive. Deletion skipped.");
                        }
                    }

                    foreach (var netElement in nonResultRefLinks)
                    {
                        // Net elements that are not ref links are left in place, even though they
                        // were counted and listed in the confirmation message.
                        if (netElement is QuadriRefLink refLink)
                        {
                            //NOTE: Delete only ref links otherwise we might delete a shared net node
                            refLink.Delete();
                        }
                    }
                }
                finally
                {
                    qm.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Determines whether it is possible to delete all non result objects
        /// </summary>
        /// <param name="target">The QuadriModel.</param>
        /// <returns><c>True</c> if possible. <c>False</c> otherwise</returns>
        public static bool CanDeleteAllNonResultObjects(object target)
        {
            // Deletion is allowed only on the active model, with no comprehensive tool running and
            // the application not in read-only mode.
            return target is QuadriModel && target == ApplicationBase.DataManager.ActiveModel &&
                       Novapoint.Instance.ToolManager.ActiveComprehensiveTool == null && !QuadriModel.ReadOnly;
        }

        /// <summary>
        /// Create a task from non-result objects. Features or netelements that are not
        /// in the query for any task. If the model has no tasks, then no group task
        /// is created. If number of non-result objects found is zero, then no group task is created.
        /// </summary>
        /// <param name="target">The Quadri model - target of the action</param>
        [ActionMethod("Make group task of non-result features and net elements", AllowedToRunMethodName = "CanMakeGroupTaskOfNonResultObjects")]
        public static void MakeGroupTaskOfNonResultObjects(object target)
        {
            QuadriModel qm = target as QuadriModel;
            if (qm == null)
            {
                throw new ArgumentException("No QuadriModel specified", "target");
            }

            // The model is locked down the operation to ensure no other users while
            // changes are made.
            qm.BeginUpdate();

            int nrOfNonResultObjects = 0;
            int readOnlyCount = 0;
            QuadriTaskDefinition td;
            try
            {
                // The overload creates the task inside the update bracket. td stays null when no
                // objects are found, so it is used only after the zero check below.
                MakeGroupTaskOfNonResultObjects(qm, Resources.NonResultTaskName, out nrOfNonResultObjects, out readOnlyCount, out td);
            }
            finally
            {
                qm.EndUpdate();
            }

            if (nrOfNonResultObjects == 0)
            {
                VnMessageBox.Show(Novapoint.Instance.MainForm, "No non-result objects found", Resources.NonResultTaskFunctionCaption, MessageBoxButtons.OK);
                return;
            }

            // The new task is selected so that its objects are highlighted for the user.
            SelectManager.Instance.ItemChosen(td, ItemCombinationMethod.MakeNewSelection);
            
            VnMessageBox.Show(Novapoint.Instance.MainForm, string.Format("Group task '{0}' created containing {1} objects of which {2} are read-only.", td, nrOfNonResultObjects, readOnlyCount), Resources.NonResultTaskFunctionCaption, MessageBoxButtons.OK);
        }

        public static void MakeGroupTaskOfNonResultObjectsSilent(object target)
        {
            QuadriModel qm = target as QuadriModel;
            if (qm == null)
            {
                throw new ArgumentException("No QuadriModel specified", "target");
            }

            // The model is locked down the operation to ensure no other users while
            // changes are made.
            qm.BeginUpdate();

            int nrOfNonResultObjects;
            QuadriTaskDefinition td;
            try
            {
                int readOnlyCount;
                MakeGroupTaskOfNonResultObjects(qm, Resources.NonResultTaskName, out nrOfNonResultObjects, out readOnlyCount, out td);
            }
            finally
            {
                qm.EndUpdate();
            }

            if (nrOfNonResultObjects == 0)
            {
                m_Log.Info("No non-result objects found");
                return;
            }

            // The success message goes to the user log at error level, which presumably makes it
            // show up in the user log view.
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType)
                .ErrorFormat(Resources.GroupTaskCreated, td.Name, nrOfNonResultObjects);
        }

        /// <summary>
        /// Creates a task of all non-result objects (found be same algorithm as MakaGroupTaskOfNonResultObjects method) and asks the user if these objects should be deleted
        /// </summary>
        /// <param name="target"></param>
        /// <exception cref="ArgumentException"></exception>
        public static void MakeGroupTaskOfNonResultObjectsAndAskUserToDelete(object target)
        {
            QuadriModel qm = target as QuadriModel;
            if (qm == null)
            {
                throw new ArgumentException("No QuadriModel specified", "target");
            }

            int readOnlyCount = 0;

            qm.BeginUpdate();
            try
            {
                var idsOfResultFeatures = GetIdsOfAllResultFeatures(qm);
                // Both collectors add to the same readOnlyCount. Read-only features are included
                // here, because excludeReadOnlyFeatures is false.
                var nonResultFeatures = GetAllNonResultFeatureIds(qm, idsOfResultFeatures, false, ref readOnlyCount);
                var idsOfResultNetElements = GetIdsOfAllResultNetElements(qm);
                var nonResultRefLinks = GetAllNonResultRefLinks(qm, idsOfResultNetElements, ref readOnlyCount);

                if (nonResultFeatures.Count == 0 && nonResultRefLinks.Count == 0)
                {
                    // The return still passes through the finally block. There EndUpdate runs and
                    // the selection is cleared.
                    return; //NOTE: Silent, no messages to user. Used for task export pre-processing on server
                }

                QuadriTaskDefinition tdOfNonResultObjects;
                MakeGroupTask(qm, out tdOfNonResultObjects, nonResultFeatures, nonResultRefLinks, Resources.NonResultTaskName);
                var totalNrOfNonResultObjects = nonResultFeatures.Count + nonResultRefLinks.Count;

                if (totalNrOfNonResultObjects != 0)
                {
                    SelectManager.Instance.ItemChosen(tdOfNonResultObjects, ItemCombinationMethod.MakeNewSelection);

                    DialogResult result =
                        VnMessageBox.Show(Novapoint.Instance.MainForm,
                                       string.Format(Resources.ThereWasFound + " {0} " + Resources.nonConnectedObjectsEnd + " " + Resources.TheseObjectsAreAddedToTheFollowingTaskSemiKolumn + " '{1}'. " + Resources.WouldYouLikeToDeleteTheseObjectsQuestion, totalNrOfNonResultObjects, tdOfNonResultObjects),
                                       Resources.NonResultTaskFunctionCaption,
                                       MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {
                        var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

                        // A set is built from the non-result features so it can be checked for
                        // read-only members once. The deletions below still check each feature on
                        // its own.
                        QuadriFeatureSet nonResultNonReadOnlyFeatureSet = GetAllNonResultFeatures(qm, nonResultFeatures);

                        if (nonResultNonReadOnlyFeatureSet.ContainsAnyReadOnlyFeature(true))
                        {
                            userLog.ErrorFormat(Resources.ContainsReadOnlyFeatures);
                        }

                        var deletedCount = 0;
                        if (tdOfNonResultObjects.HasResult) //NOTE: Should always be true at this point
                        {
                            foreach (QuadriFeatureItem feature in nonResultFeatures)
                            {
                                if (feature.CanBeDeleted())
                                {
                                    feature.Delete();
                                    deletedCount++;
                                }
                                else
                                {
                                    m_Log.WarnFormat(Resources.UnableToDeleteReadOnlyFeature, feature.FeatureId, feature.Name);
                                }
                            }
                        }
                        if (tdOfNonResultObjects.HasNetElementResult) //NOTE: Could be a situation where the task had result
                        {
                            foreach (QuadriNetElementItem netElement in nonResultRefLinks)
                            {
                                if (netElement.CanBeDeleted())
                                {
                                    //NOTE: We are careful to only delete the ref link, otherwise we will be deleting shared net nodes
                                    netElement.Model.Project.DeleteNetElementById(netElement.NetElementId);
                                    deletedCount++;
                                }
                                else
                                {
                                    // An element that is not alive has already gone, for example
                                    // through an earlier deletion, so it is skipped without a
                                    // warning.
                                    if (netElement.IsAlive)
                                    {
                                        m_Log.WarnFormat(Resources.UnableToDeleteNetElement, netElement.NetElementId);
                                    }
                                }
                            }
                        }

                        // Example: 10 features and 4 ref links with 12 deleted leave 2. The task
                        // is kept because it still holds those 2 objects.
                        totalNrOfNonResultObjects = nonResultFeatures.Count + nonResultRefLinks.Count - deletedCount;
                        if (totalNrOfNonResultObjects == 0)
                        {
                            tdOfNonResultObjects.Delete(); //NOTE: We have deleted all objects, no need for the task anymore
                        }
                    }
                }
            }
            finally
            {
                qm.EndUpdate();
                // The selection is cleared on every exit. The group task selected above would
                // otherwise stay selected after the update.
                SelectManager.Instance.ClearCurrentSelection();
            }
        }

        static QuadriFeatureSet GetAllNonResultFeatures(QuadriModel qm, HashSet<QuadriFeatureItem> nonResultFeatures)
        {
            // The set starts empty and is filled only with the given features, whatever the name
            // suggests.
            var completeFeatureSet = qm.Project.GetEmptyFeatureSet();
            foreach (var nonResultFeature in nonResultFeatures)
            {
                completeFeatureSet.AddItem(nonResultFeature);
            }
            return completeFeatureSet;
        }

        /// <summary>
        /// Determines if it is possible to make a group task of non-result objects
        /// </summary>
        /// <param name="target">The target - expect to be a QuadriModel</param>
        /// <returns><c>True</c> if it is possible, <c>False</c> otherwise</returns>
        public static bool CanMakeGroupTaskOfNonResultObjects(object target)
        {
            // The support flag must be set, and no comprehensive tool may be running. Unlike
            // deletion, this does not require the active model.
            return Novapoint.Instance.SupportFlags.HasFlag(NovapointSupportFlags.CAN_MAKE_GROUP_TASK_OF_NON_RESULT_OBJECTS) && target is QuadriModel && Novapoint.Instance.ToolManager.ActiveComprehensiveTool == null;
        }

        public static void MakeGroupTaskOfNonResultObjects(QuadriModel qm, string nonResultTaskName, out int nonResultObjectsCount, out int readOnlyCount, out QuadriTaskDefinition td, bool excludeReadOnlyFeatures = false, List<int> featureIDsToInclude = null, List<int> netElementIDsToInclude = null)
        {
            if (qm == null)
            {
                throw new ArgumentException("No QuadriModel specified", "qm");
            }

            nonResultObjectsCount = 0;
            readOnlyCount = 0;
            td = null;
            HashSet<int> idsOfResultFeatures = GetIdsOfAllResultFeatures(qm);
            // readOnlyCount is reset to 0 above, and both collectors add to it.
            HashSet<QuadriFeatureItem> nonResultFeatureIds = GetAllNonResultFeatureIds(qm, idsOfResultFeatures, excludeReadOnlyFeatures, ref readOnlyCount);

            HashSet<int> idsOfResultRefLinks = GetIdsOfAllResultNetElements(qm);
            HashSet<QuadriNetElementItem> nonResultRefLinks = GetAllNonResultRefLinks(qm, idsOfResultRefLinks, ref readOnlyCount);

            // If there are no non-result objects then do not make a task.
            if (nonResultFeatureIds.Count == 0 && nonResultRefLinks.Count == 0)
            {
                return;
            }

            var leaderLineList = new HashSet<QuadriFeatureItem>();
            // If a manhole is modified then make sure that the leader lines are included.
            if (idsOfResultFeatures.Count > 0 || nonResultFeatureIds.Count > 0)
            {
                foreach (var refLink in nonResultRefLinks)
                {
                    if (refLink is QuadriRefLink l)
                    {
                        var features = l.GetAllFeatures();
                        for (int j = 0; j < features.Count; j++)
                        {
                            var feat = features.GetItem(j);
                            if (feat.FeatureType.Category == QuadriFeatureTypeCategory.LeaderLine)
                            {
                                leaderLineList.Add(feat);
                            }
                        }
                    }
                }
            }

            var nonResultRefLinksExt = new HashSet<QuadriNetElementItem>();
            // In the other direction, the net elements of a non-result leader line are added even
            // if they are results.
            if (idsOfResultRefLinks.Count > 0 || nonResultRefLinks.Count > 0)
            {
                foreach (QuadriFeatureItem feat in nonResultFeatureIds)
                {
                    if (feat.FeatureType.Category == QuadriFeatureTypeCategory.LeaderLine)
                    {
                        var refLinks = feat.GetConnectedNetElements();
                        for (int j = 0; j < refLinks.Count; j++)
                        {
                            var refLink = refLinks.GetItem(j);
                            nonResultRefLinksExt.Add(refLink);
                        }
                    }
                }
            }

            // The additions are merged before filtering, so the include lists below can still
            // remove the extra objects.
            nonResultFeatureIds.UnionWith(leaderLineList);
            nonResultRefLinks.UnionWith(nonResultRefLinksExt);

            // A null list means no filter. An empty list removes every object, which then leads to
            // the second early return.
            if (featureIDsToInclude != null)
            {
                nonResultFeatureIds.RemoveWhere(f => !featureIDsToInclude.Contains(f.FeatureId));
            }

            if (netElementIDsToInclude != null)
            {
                nonResultRefLinks.RemoveWhere(ne => !netElementIDsToInclude.Contains(ne.NetElementId));
            }

            // If there are no non-result objects then do not make a task (after eventual filtering).
            if (nonResultFeatureIds.Count == 0 && nonResultRefLinks.Count == 0)
            {
                return;
            }

            MakeGroupTask(qm, out td, nonResultFeatureIds, nonResultRefLinks, nonResultTaskName);

            // The count is taken after the extension and filtering, so it is the number of objects
            // actually placed in the task.
            nonResultObjectsCount = nonResultFeatureIds.Count + nonResultRefLinks.Count;
        }

        internal static void MakeGroupTask(QuadriModel qm, out QuadriTaskDefinition td, HashSet<QuadriFeatureItem> nonResultFeatures, HashSet<QuadriNetElementItem> nonResultNetElements, string nonResultTaskName)
        {
            GroupTaskSerializer serializer = new GroupTaskSerializer();
            // The task is created under the task root and named as given. Each call creates a new
            // task, even if one with the same name already exists.
            td = qm.TaskRoot.CreateTaskDefinition(serializer.Definition, nonResultTaskName);

            // The execution is labelled with the current local time as "yyyy-MM-dd HH:mm:ss".
            QuadriTaskExecution execution = td.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            serializer.Initialize(execution);
            QuadriFeatureQuery resultQuery = QuadriFeatureQuery.CreateInstanceQuery(nonResultFeatures);
            // The same queries serve as the execution result and as the serializer selection. This
            // makes the grouped objects count as this task's result from now on.
            execution.ResultQuery = resultQuery;

            QuadriNetElementQuery netElementsResultQuery = QuadriNetElementQuery.CreateInstanceQuery(nonResultNetElements);

            execution.NetElementResultQuery = netElementsResultQuery;

            QuadriSelection selection = new QuadriSelection(qm.ModelId)
            {
                FeatureQuery = resultQuery,
                NetElementQuery = netElementsResultQuery
            };

            serializer.Selection = selection;
        }

        internal static HashSet<QuadriNetElementItem> GetAllNonResultRefLinks(QuadriModel qm, HashSet<int> resultNetElementIds, ref int readOnlyCount)
        {
            var completeNetElementSet = qm.Project.GetCompleteNetElementSet();
            var allNonResultRefLinks = new HashSet<QuadriNetElementItem>();
            for (int i = 0; i < completeNetElementSet.Count; i++)
            {
                var netElement = completeNetElementSet.GetItem(i);
                // Net nodes are never collected, only other net element types such as ref links.
                // Read-only elements are excluded here, so the IsReadOnly count inside this block
                // never increases.
                if (!(netElement is QuadriNetNode) && !resultNetElementIds.Contains(netElement.NetElementId) && !netElement.IsReadOnly)
                {
                    allNonResultRefLinks.Add(netElement);
                    if (netElement.IsReadOnly)
                    {
                        readOnlyCount++;
                    }

                }

            }
            return allNonResultRefLinks;
        }

        internal static HashSet<QuadriFeatureItem> GetAllNonResultFeatureIds(QuadriModel qm, HashSet<int> resultFeatureIds, bool excludeReadOnlyFeatures, ref int readOnlyCount)
        {
            // The feature types returned by the root task definition are skipped. Features of
            // those types never count as non-result objects. A root that is a plain folder (no
            // task definition) subscribes to none.
            var td = qm.TaskRoot.TaskIndex.FindTaskDefinition(qm.TaskRoot.TaskTypeID);
            List<int> nonSubscribableFeatureIDs = td != null ? td.getFeatureTypesToSubscribeTo() : new List<int>();
            var features = new HashSet<QuadriFeatureItem>();
            var completeFeatureSet = qm.Project.GetCompleteFeatureSet();
            for (int i = 0; i < completeFeatureSet.Count; i++)
            {
                var feature = completeFeatureSet.GetItem(i);
                if (!resultFeatureIds.Contains(feature.FeatureId))
                {
                    if (nonSubscribableFeatureIDs.Contains(feature.FeatureTypeId))
                    {
                        continue;
                    }

                    // Read-only features are kept unless excludeReadOnlyFeatures is true. When
                    // kept, they are counted in readOnlyCount.
                    if (!feature.ReadOnly || !excludeReadOnlyFeatures)
                    {
                        features.Add(feature);
                        if (feature.ReadOnly)
                        {
                            readOnlyCount++;
                        }
                    }
                }
            }
            return features;
        }


        /// <summary>
        /// Save aoi to file
        /// </summary>
        /// <param name="target">The QuadriModel</param>
        /// <exception cref="ArgumentException"></exception>
        [ActionMethod("Save area of interest to file...", AllowedToRunMethodName = "CanSaveAoiToFile")]
        public static void SaveAoiToFile(object target)
        {
            // A null target falls back to the active model. A non-model target is an error even
            // when an active model exists.
            var quadriModel = (target ?? ApplicationBase.DataManager.ActiveModel) as QuadriModel;
            if (quadriModel == null)
            {
                throw new ArgumentException(target != null ? "No QuadriModel specified as target" : "No active QuadriModel", nameof(target));
            }

            var saveDialog = new SaveFileDialog
            {
                AddExtension = true,
                OverwritePrompt = true,
                Filter = $"{DialogResources.AreaOfInterestFiles} (*.aoi.xml)|*.aoi.xml",
                FilterIndex = 1,
                DefaultExt = "aoi.xml",
                Title = DialogResources.SaveAreaOfInterestFile
            };
            try
            {
                if (saveDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
                {
                    SaveAoiToFile(quadriModel, saveDialog.FileName);
                }
            }
            finally
            {
                saveDialog?.Dispose();
            }
        }

        /// <summary>
        /// Determines whether it is possible to save aoi to a file
        /// </summary>
        /// <param name="target">The QuadriModel.</param>
        /// <returns>True if possible. False otherwise</returns>
        public static bool CanSaveAoiToFile(object target)
        {
            var quadriModel = (target ?? ApplicationBase.DataManager.ActiveModel) as QuadriModel;
            if (quadriModel == null)
            {
                return false;
            }
            var area = quadriModel.Information.AreaOfInterest;
            // At least three points are needed to define an area, and the same limit is enforced
            // in SaveAoiToFile.
            return area != null && area.Count >= 3 && !QuadriModel.ReadOnly;
        }

        /// <summary>
        /// Saved the area of interest to a specified file
        /// </summary>
        /// <param name="model">The <see cref="QuadriModel"/>.</param>
        /// <param name="fileName">The file name.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="model"/> is <c>null</c>.
        /// -or-
        /// <paramref name="fileName"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="model"/> does not have a valid area of interest defined.
        /// </exception>
        public static void SaveAoiToFile(QuadriModel model, string fileName)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }
            var area = model.Information.AreaOfInterest;
            if (area == null || area.Count < 3)
            {
                throw new ArgumentException("No valid area of interest found for QuadriModel.", nameof(model));
            }
            var settings = new XmlWriterSettings { Indent = true, ConformanceLevel = ConformanceLevel.Document };
            // The file is created or overwritten through XmlWriter. The using block closes the
            // file before the success message is logged.
            using (var writer = XmlWriter.Create(fileName, settings))
            {
                QuadriModel.Info.WriteAreaOfInterest(area, writer);
                writer.Flush();
            }

            m_Log.InfoFormat("Area Of Interest for model '{0}' was written successfully to file '{1}'", model, fileName);
        }

        /// <summary>
        /// Make a backup of the GDB and of the Task tree. The action includes a dialog which asks the user for the name of the backup files.
        /// If the backup name already exists the old files are overwritten.
        /// </summary>
        /// <param name="target">The QuadriModel</param>
        [ActionMethod("Make Backup", AllowedToRunMethodName = "CanMakeBackup")]
        public static void MakeBackup(object target)
        {
            QuadriModel qm = (target ?? ApplicationBase.DataManager.ActiveModel) as QuadriModel;
            if (qm == null)
            {
                return;
            }

            DateTime now = DateTime.Now;
            // Example name for model "Road" at 14:05 on a given day: "Road_yyyy-MM-dd_1405", with
            // the date filled in. The user can change it.
            using (var dlg = new MakeBackupDialog { BackupName = $"{qm.Name}_{now:yyyy-MM-dd_HHmm}" })
            {
                if (dlg.ShowDialog(ApplicationBase.Instance.MainForm) != DialogResult.OK)
                {
                    return;
                }

                var oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Autosave runs first so that the backup includes edits that have not been
                    // saved yet.
                    qm.Autosave();
                    qm.MakeBackup(false, dlg.BackupName);
                }
                finally
                {
                    // The cursor is restored even if the backup throws. In that case the user log
                    // line is never written.
                    Cursor.Current = oldCursor;
                }

                var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
                userLog.InfoFormat(Resources.QuadriModelActions_MakeBackup_LogLine, qm.Name, dlg.BackupName);
            }
        }

        /// <summary>
        /// Determines whether it is possible to make a Backup of the model
        /// </summary>
        /// <param name="target"></param>
        /// <returns>True if it is possible. False otherwise</returns>
        public static bool CanMakeBackup(object target)
        {
            if (QuadriModel.ReadOnly)
            {
                return false;
            }

            var qm = (target ?? ApplicationBase.DataManager.ActiveModel) as QuadriModel;
            // Server models cannot be backed up.
            return qm != null && qm.Category != QuadriModelCategory.Server;
        }
        /// <summary>
        /// Attachments are stored in a folder structure in
        /// {QM.ModelPath}/&lt;Task Guid&gt;/&lt;Network Element Id&gt;/&lt;Attachments&gt;.
        /// 
        /// After a while with changes to tasks and attachments, there can be more and more folders left
        /// that does not belong to any existing task, and all their sub-folders and files in a folder
        /// structure that is no longer associated with any tasks or attachments that is in the model.
        /// This method searches the model for tasks, retrieves all their Guids and compares with
        /// the child folders of the model. Any child folder without a corresponding task (indicated by Guid)
        /// is deleted, including all children, leaving the default .dgn attachment and original attachments
        /// (if any) with folders named 0..n for each task.
        /// </summary>
        /// <param name="target"></param>
        /// <exception cref="ArgumentException"></exception>
        [ActionMethod("Cleanup Attachments", AllowedToRunMethodName = "CanCleanupAttachments")]
        public static void CleanupAttachments(object target)
        {
            // Target must be a QuadriModel
            var qm = target as QuadriModel;
            if (qm == null)
            {
                throw new ArgumentException("Not a QuadriModel", nameof(target));
            }

            var log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
            var qmFolder = new DirectoryInfo(qm.GetModelPath());
            var searchPattern = $"*{".GDTasks"}";
            // The check covers only the top directory. Any task file other than this model's own
            // tree makes the folder shared, and then nothing is deleted.
            FileInfo[] taskFiles = qmFolder.GetFiles(searchPattern, SearchOption.TopDirectoryOnly);
            if (taskFiles.Any(fi => !string.Equals(fi.FullName, qm.TaskTree.FileName, StringComparison.CurrentCultureIgnoreCase)))
            {
                log.Fatal(new UserLogItem(11004, Resources.QuadriModelActions_CleanupAttachments_Failed_MultipleModels));
                return;
            }

            // Only attachment sub folders named as valid GUID's can be removed
            DirectoryInfo[] danglingFoldersToDelete = qmFolder
                .EnumerateDirectories("{????????-????-????-????-????????????}")
                .Where(di => Guid.TryParse(di.Name, out _) && qm.TaskTree.TaskIndex.FindTaskDefinition(new Guid(di.Name)) == null)
                .ToArray();
            // Return if nothing to clean up. Give positive user feedback. Help desk might ask about it
            if (danglingFoldersToDelete.Length == 0)
            {
                VnMessageBox.Show(ApplicationBase.Instance.MainForm, Resources.QMA_CleanupAttachments_No_unreferenced_attachment_folders_found, Resources.QMA_CleanupAttachments_Nothing_to_clean_up);
                return;
            }

            // Ask user for confirmation
            if (DialogResult.Yes != VnMessageBox.Show(ApplicationBase.Instance.MainForm,
                                                    string.Format(Resources.QMA_CleanupAttachments_ConfirmDialogMsg, danglingFoldersToDelete.Length),
                                                    Resources.QMA_CleanupAttachments_Clean_up_attachments, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }

            int countFoldersDeleted = 0;
            int countDeleteAttachmentsFailed = 0;
            int countFilesDeleted = 0;
            int countSubFoldersDeleted = 0;
            foreach (DirectoryInfo dir in danglingFoldersToDelete)
            {
                var childFileCount = 0;
                var childFoldersCount = 0;
                // The read-only bits are cleared on every file and folder first, because a
                // recursive delete fails on read-only entries.
                foreach (FileSystemInfo fsi in dir.EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
                {
                    try
                    {
                        if (fsi is FileInfo)
                        {
                            ++childFileCount;
                        }
                        else
                        {
                            ++childFoldersCount;
                        }

                        // Clear read-only bit
                        FileAttributes attr = fsi.Attributes;
                        if (attr.HasFlag(FileAttributes.ReadOnly))
                        {
                            attr &= ~FileAttributes.ReadOnly;
                            fsi.Attributes = attr;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error on one entry is logged and the loop goes on. The folder delete
                        // below may still fail, and that is counted.
                        m_Log.Error($"Error handling attributes on file/directory '{fsi}'", ex);
                    }
                }

                try
                {
                    // Counts are added only after a successful delete. A folder that fails adds
                    // nothing to the file or sub folder totals.
                    dir.Delete(true);
                    ++countFoldersDeleted;
                    countFilesDeleted += childFileCount;
                    countSubFoldersDeleted += childFoldersCount;
                    m_Log.InfoFormat("Deleted attachment directory '{0}' containing {1} files and {2} sub folders", dir.Name, childFileCount, childFoldersCount);
                    log.InfoFormat(Resources.QMA_CleanupAttachments_UserLogMsgPerDeletedFolder, dir.Name);
                }
                catch (Exception e)
                {
                    ++countDeleteAttachmentsFailed;
                    m_Log.Error($"Error deleting attachment folder '{dir}' containing {childFileCount} files and {childFoldersCount} sub folders", e);
                    log.Error(string.Format(Resources.QMA_CleanupAttachments_UserLogErrorWhenDeletionFails, dir.FullName), e);
                }
            }

            m_Log.InfoFormat("Attachment clean-up completed. {0} attachment folders removed containing {1} files and {2} sub folders. {3} attachments could not be removed.", countFoldersDeleted, countFilesDeleted, countSubFoldersDeleted, countDeleteAttachmentsFailed);
            var resultTxt = string.Format(Resources.QMA_CleanupAttachments_UserLogMsgSummarize, countFoldersDeleted, countFilesDeleted, countSubFoldersDeleted);
            if (countDeleteAttachmentsFailed > 0)
            {
                resultTxt += string.Format(Resources.QMA_CleanupAttachments_UserLogSummarizeWhenErrors, countDeleteAttachmentsFailed);
            }

            log.Info(resultTxt);
        }

        /// <summary>
        /// Determines whether it is possible to cleanup the model attachments
        /// <param name="target">The Quadri model</param>
        /// </summary>
        /// <returns>True if possible. False otherwise</returns>
        public static bool CanCleanupAttachments(object target)
        {
            var model = target as QuadriModel;
            return model != null && model.Category != QuadriModelCategory.Server && !QuadriModel.ReadOnly;
        }


        static HashSet<int> GetIdsOfAllResultFeatures(QuadriModel qm)
        {
            // Get all result from all tasks in the model
            if (qm == null)
            {
                throw new ArgumentNullException("qm");
            }

            var sb = new StringBuilder();
            var resultFeatureIds = new HashSet<int>();

            // Only live, undeleted tasks with their own specific result count. All of them are
            // read from their last execution.
            foreach (QuadriTaskDefinition quadriTask in qm.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Where(qtd => qtd.IsAlive && !qtd.IsDeleted && qtd.HasSpecificResult))
            {
                // The second argument of GetFeatures is true. The set is disposed after its ids
                // are copied out.
                using (var res = qm.Project.GetFeatures(quadriTask.LastExecution.ResultQuery, true))
                {
                    var ids = new List<int>(res.Count);
                    for (int i = 0; i < res.Count; i++)
                    {
                        var featureId = res.GetItem(i).FeatureId;
                        resultFeatureIds.Add(featureId);
                        ids.Add(featureId);
                    }

                    // This per-task text is built here but never logged in this method.
                    sb.AppendLine($"[Task:{quadriTask.Name} Id:{quadriTask.TaskTypeID}]{string.Join(",", ids)}");
                }
            }
            return resultFeatureIds;
        }

        static HashSet<int> GetIdsOfAllResultNetElements(QuadriModel qm)
        {
            // Get all result from all tasks in the model
            if (qm == null)
            {
                throw new ArgumentNullException("qm");
            }

            var sb = new StringBuilder();
            var resultNetElementIds = new HashSet<int>();

            foreach (QuadriTaskDefinition quadriTask in qm.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Where(qtd => qtd.IsAlive && !qtd.IsDeleted && qtd.HasSpecificNetElementResult))
            {
                using (var res = qm.Project.GetNetElements(quadriTask.LastExecution.NetElementResultQuery, true))
                {
                    var ids = new List<int>(res.Count);
                    for (int i = 0; i < res.Count; i++)
                    {
                        var netElementId = res.GetItem(i).NetElementId;
                        resultNetElementIds.Add(netElementId);
                        ids.Add(netElementId);
                    }

                    sb.AppendLine($"[Task:{quadriTask.Name} Id:{quadriTask.TaskTypeID}]{string.Join(",", ids)}");
                }
            }

            // The per-task lists of result ids are logged at debug level for diagnosis.
            m_Log.Debug($"All result net elements:{Environment.NewLine}{sb}");
            return resultNetElementIds;
        }

        /// <summary>
        /// Makes a tasks dependency graph.
        /// </summary>
        /// <param name="target">The target.</param>
        [ActionMethod("Make Tasks Dependency Graph", AllowedToRunMethodName = "CanMakeTasksDependencyGraph")]
        public static void MakeTasksDependencyGraph(object target)
        {
            if (!(target is QuadriModel))
            {
                throw new ArgumentException("No valid model provided", nameof(target));
            }

            ModelTaskDependencyGraphMaker.MakeGraph(target as QuadriModel);
        }

        /// <summary>
        /// Determines whether it is possible to make a tasks dependency graph.
        /// </summary>
        /// <param name="target">The target.</param>
        public static bool CanMakeTasksDependencyGraph(object target)
        {
            return target is QuadriModel;
        }

        /// <summary>
        /// Makes an net elements dependency graph.
        /// </summary>
        /// <param name="target">The target.</param>
        [ActionMethod("Make NetElements Dependency Graph", AllowedToRunMethodName = "CanMakeNetElementsDependencyGraph")]
        public static void MakeNetElementsDependencyGraph(object target)
        {
            if (!(target is QuadriModel))
            {
                throw new ArgumentException("No valid model provided", nameof(target));
            }

            NetworkDependencyGraphMaker.MakGraph(target as QuadriModel);
        }

        /// <summary>
        /// Determines whether it is possible to make an net elements dependency graph.
        /// </summary>
        /// <param name="target">The target.</param>
        public static bool CanMakeNetElementsDependencyGraph(object target)
        {
            return target is QuadriModel;
        }

        /// <summary>
        /// Makes a features associations graph.
        /// </summary>
        /// <param name="target">The target.</param>
        [ActionMethod("Make Features Associations Graph", AllowedToRunMethodName = "CanMakeFeaturesAssociationsGraph")]
        public static void MakeFeaturesAssociationsGraph(object target)
        {
            if (!(target is QuadriModel))
            {
                throw new ArgumentException("No valid model provided", nameof(target));
            }

            FeaturesAssociationsGraphMaker.MakeGraph(target as QuadriModel);
        }

        /// <summary>
        /// Determines whether it is possible to make an features associations graph.
        /// </summary>
        /// <param name="target">The target.</param>
        public static bool CanMakeFeaturesAssociationsGraph(object target)
        {
            return target is QuadriModel;
        }
        /// <summary>
        /// Action that shows the DataItem as a json string (JavaScript Object Notation).
        /// </summary>
        /// <param name="target"></param>
        [ActionMethod("Show as JSON", AllowedToRunMethodName = "CanShowObjectAsJson")]
        public static void ShowObjectAsJson(object target)
        {
            string json = null;
            if (target is QuadriBaseObjectItem o)
            {
                json = o.GetAsJson();
            }
            else if (target is QuadriTaskType tt)
            {
                json = tt.GetAsJson();
            }

            if (string.IsNullOrWhiteSpace(json))
            {
                VnMessageBox.Show(Novapoint.Instance.MainForm, $"No JSON available for '{target}'", "Show as JSON", MessageBoxButtons.OK);
                return;
            }

            // A unique temporary file name is used, so every call writes a new file. The file is
            // opened with the program associated with .json (where there is none, a message names it).
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(file, json);
            ProcessStartInfo psi = new ProcessStartInfo(file)
            {
                UseShellExecute = true
            };
            try
            {
                Process.Start(psi);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // No program on this machine opens .json files: the message names the file.
                m_Log.Warn("No program opens " + file, ex);
                VnMessageBox.Show(Novapoint.Instance.MainForm, $"The JSON of '{target}' is in '{file}'.", "Show as JSON", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Determines whether it is possible to Show an object as a json string (JavaScript).
        /// </summary>
        /// <param name="target"></param>
        public static bool CanShowObjectAsJson(object target)
        {
            return (Novapoint.Instance.SupportFlags.HasFlag(NovapointSupportFlags.SHOW_AS_JSON) || Novapoint.ShowDeveloperInfo) && (target is QuadriBaseObjectItem || target is QuadriTaskType);
        }

        /// <summary>
        /// Action that exports all GDTasks to a JSON file, allowing the user to edit json file, importing to create new tasks OR alter or delete exiting tasks.
        /// </summary>
        /// <param name="target"></param>
        [ActionMethod(" Debug: Edit Task Tree as JSON")]
        public static void EditGDTasksAsJson(object target)
        {
            var helper = new QuadriJsonHelperEdit(target, true);
            var fileCreated = helper.ExportToJsonIfNotExists();
            if (!fileCreated)
            {
                return;
            }

            helper.OpenJsonFile();
            helper.ShowDialog();
        }

        /// <summary>
        /// Action that exports all feature and net element instances to a JSON file, allowing the user to edit json file, importing to create new tasks OR alter or delete exiting tasks.
        /// </summary>
        /// <param name="target"></param>
        [ActionMethod(" Debug: Edit Data Set as JSON")]
        public static void EditDataSetAsJson(object target)
        {
            var helper = new QuadriJsonHelperEdit(target, false);
            var fileCreated = helper.ExportToJsonIfNotExists();
            if (!fileCreated)
            {
                return;
            }

            helper.OpenJsonFile();
            helper.ShowDialog();
        }

        /// <summary>
        /// Action that exports two models to JSON files and shows the differences between them.
        /// </summary>
        /// <param name="target"></param>
        [ActionMethod(" Debug: Diff Two Models as JSON")]
        public static void DiffModelsAsJson(object target)
        {
            var helper = new QuadriJsonHelperDiff(target, false, false);
            var fileCreated = helper.ExportToJson();
            if (fileCreated)
            {
                helper.Diff();
            }
        }

        /// <summary>
        /// Action that exports two models to JSON files without states/flags, sorted by GUID, and shows the differences between them.
        /// </summary>
        /// <param name="target"></param>
        [ActionMethod(" Debug: Diff Two Models as JSON (without states/flags, sorted by GUID)")]
        public static void DiffModelsAsJsonNoStatesSortedByGuid(object target)
        {
            var helper = new QuadriJsonHelperDiff(target, true, true);
            var fileCreated = helper.ExportToJson();
            if (fileCreated)
            {
                helper.Diff();
            }
        }

        /// <summary>
        /// Tab-separated values end in '\n'. The return value is the number of columns, which lets
        /// the header and data rows be compared.
        /// </summary>
        static int AppendTaskInfoLine(this StringBuilder builder, params object[] values)
        {
            var first = true;
            foreach (var v in values)
            {
                if (!first)
                    builder.Append('\t');
                builder.Append(v);
                first = false;
            }
            builder.Append('\n');
            return values.Length;
        }

        /// <summary>
        /// Debug action that shows all tasks in a file (tsv with form "Tag Path", "Type Name", "Name", "ID", "GUID")
        /// with a header line. 
        /// </summary>
        /// <param name="target"></param>
        [ActionMethod(" Debug: Write all tasks to a file")]
        public static void DebugWriteTasksToFile(object target)
        {
            QuadriModel qm = target as QuadriModel;
            if (qm == null)
            {
                return;
            }

            IEnumerable<QuadriTaskType> allTaskTypes = qm.TaskTree.TaskIndex.All;
            // Count() walks the whole enumeration once. An empty tree writes no file.
            if (allTaskTypes.Count() == 0)
            {
                return;
            }

            var sb = new StringBuilder();
            int actual = 0;
            int expected = AppendTaskInfoLine(sb,
                "Tag", "Path", "Type Name", "Name", "ID", "GUID", "Read-Only", "Is New", "Is Updated", "Nr of Result Features", "Nr of Result Net Elements", "Successor IDs", "Predecessor IDs");
            foreach (QuadriTaskType taskType in allTaskTypes)
            {
                var taskDefinition = taskType as QuadriTaskDefinition;
                var guid = taskDefinition?.GUID;
                var taskTypeTag = taskDefinition?.TaskTypeTag;
                // Folders get a fixed tag, so that no task type definition is looked up for them.
                if (taskType is QuadriTaskFolder)
                    taskTypeTag = "[FOLDER]";

                TaskTypeDefinition ttd = null;
                if (taskTypeTag != null)
                {
                    ttd = Novapoint.TaskPerformerRegistry.FindTaskTypeDefinition(taskTypeTag);
                }

                string resultFeaturesCount = "";
                string resultNetElementsCount = "";
                string successors = "";
                string predecessors = "";

                if (taskDefinition != null)
                {
                    var reslt = taskDefinition.LastExecution?.ResultQuery?.GetFeatureInstances();
                    resultFeaturesCount = reslt?.Count > 0 ? reslt.Count.ToString() : "";
                    var reslt2 = taskDefinition.LastExecution?.NetElementResultQuery?.GetNetElementInstancesFromRefLinkSections();
                    resultNetElementsCount = reslt2?.Count > 0 ? reslt2.Count.ToString() : "";
                    var successorIds = taskDefinition.Successors.Select(x => x.TaskTypeID);
                    successors = string.Join(", ", successorIds);
                    var predecessorIds = taskDefinition.Predecessors.Select(x => x.TaskTypeID);
                    predecessors = string.Join(", ", predecessorIds);
                }

                actual = sb.AppendTaskInfoLine(
                         taskTypeTag,
                          taskType.Path,
                          ttd?.Name,
                          taskType.Name,
                          taskType.TaskTypeID,
                          guid,
                          taskType.ReadOnly,
                          taskType.IsNew,
                          taskType.IsUpdated,
                          resultFeaturesCount, resultNetElementsCount,
                          successors,
                          predecessors);
            }

            // Only the last data row is compared with the header. Every row passes the same fixed
            // 13 arguments.
            if (actual != expected)
            {
                throw new ArgumentException("Mismatch between number of columns for heading and data.");
            }

            // An existing file for this model is overwritten.
            var fileName = Path.Combine(qm.GetModelPath(), qm.Name + ".All Tasks.tsv");
            File.WriteAllText(fileName, sb.ToString());

            // Explorer opens with the written file selected (where there is none, a message names the file).
            try
            {
                Process.Start("explorer.exe", $"/select,\"{fileName}\"");
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                m_Log.Warn("No explorer shows " + fileName, ex);
                VnMessageBox.Show(Novapoint.Instance.MainForm, $"The tasks are written to '{fileName}'.", "Write all tasks to a file", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Debug action to force a save of the task tree.
        /// </summary>
        /// <param name="target">The target object.</param>
        [ActionMethod(" Debug: Save Task Model")]
        public static void DebugSaveTaskModel(object target)
        {
            var qtt = target as QuadriTaskTree;

            // The targets are tried in order: task tree, task folder, model.
            if (qtt == null && target is ITaskFolder folder)
            {
                qtt = folder.Model.TaskTree;
            }

            if (qtt == null && target is QuadriModel qm)
            {
                qtt = qm.TaskTree;
            }

            if (qtt == null)
            {
                m_Log.Fatal("DebugSaveTaskModel could not be run. Unrecognized target.");
                return;
            }

            m_Log.Debug("Saving task tree '" + qtt.FileName + "'");
            qtt.Save();
            m_Log.Info("Task tree '" + qtt.FileName + "' successfully saved");
        }

        public static bool CanUpgradeTaskModelToSqlite(object target)
        {
            if (!(target is QuadriModel qm) || QuadriModel.ReadOnly || qm.Category != QuadriModelCategory.Local)
            {
                return false;
            }

            // The test ignores case, so "x.gdtasks.SQLITE" counts as already upgraded.
            return !qm.TaskTree.FileName.EndsWith(".GDTasks.sqlite", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Debug action to upgrade task model to SQLite.
        /// </summary>
        /// <param name="target">The target object.</param>
        [ActionMethod(" Debug: Upgrade to SQLite task model storage", AllowedToRunMethodName = nameof(CanUpgradeTaskModelToSqlite))]
        public static void DebugUpgradeTaskModelToSqlite(object target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            var qm = target as QuadriModel;
            if (qm == null)
            {
                throw new ArgumentException("Is not a QuadriModel", nameof(target));
            }

            if (QuadriModel.ReadOnly)
            {
                throw new InvalidOperationException("Cannot upgrade in read-only mode.");
            }

            if (qm.Category != QuadriModelCategory.Local)
            {
                throw new ArgumentException("Is not a local quadri model", nameof(target));
            }

            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

            string fileNameOrg = qm.TaskTree.FileName;
            if (!File.Exists(fileNameOrg))
            {
                log.Warn("Cannot upgrade task model " + fileNameOrg + ". File doesn't exists.");
                return;
            }

            if (fileNameOrg.EndsWith(".GDTasks.sqlite", StringComparison.CurrentCultureIgnoreCase))
            {
                log.Warn("Cannot upgrade task model " + fileNameOrg + ". File is already in SQLite format.");
                return;
            }

            // ChangeExtension replaces only the last extension. Example: "M.GDTasks" becomes
            // "M.GDTasks.sqlite".
            string fileNameSQLite = Path.ChangeExtension(fileNameOrg, ".GDTasks.sqlite");
            // The new file is written before the old one is moved away, so if SaveAs throws, the
            // original file is still in place.
            qm.TaskTree.SaveAs(fileNameSQLite);

            // The old file is kept under a unique backup name with its own extension, next to the
            // new file.
            string taskBackupName = Path.Combine(Path.GetDirectoryName(fileNameSQLite) ?? "", $"TaskBackup{Guid.NewGuid()}{Path.GetExtension(fileNameOrg)}");
            File.Move(fileNameOrg, taskBackupName);

            // The model is saved so that it refers to the SQLite task file from now on.
            qm.Save();
            log.Info("Task model " + fileNameOrg + " upgraded to SQLite " + fileNameSQLite);
        }

        /// <summary>
        /// Selects all features connected to this ref link.
        /// </summary>
        /// <param name="target">The target.</param>
        [ActionMethod("Select Connected Features", AllowedToRunMethodName = "CanSelectConnectedFeatures")]
        public static void SelectConnectedFeatures(object target)
        {
            if (!(target is QuadriRefLink))
            {
                throw new ArgumentException("No valid reflink provided", nameof(target));
            }

            var refLink = target as QuadriRefLink;

            // SelectAll returns every feature on the ref link, with no filter.
            var features = refLink.GetFeatures(new QuadriFeatureQuery { SelectAll = true });
            SelectionSet newSelSet = new SelectionSet();
            for (int i = 0; i < features.Count; i++)
            {
                newSelSet.Add(features.GetItem(i));
            }

            SelectManager.Instance.MultipleItemsChosen(newSelSet, ItemCombinationMethod.MakeNewSelection);
        }

        /// <summary>
        /// Determines whether it is possible to select all features connected to this ref link.
        /// </summary>
        /// <param name="target">The target.</param>
        public static bool CanSelectConnectedFeatures(object target)
        {
            return target is QuadriRefLink;
        }

        /// <summary>
        /// Removes all locational attributes, effectively removing all references to Network Elements.
        /// </summary>
        /// <param name="target">Can be one feature, a collection of features or a selection set with features. Current selection of features if not specified.</param>
        [ActionMethod(" Debug: Disconnect Features from NetElement", AllowedToRunMethodName = "CanDisconnectFeaturesFromNetElement")]
        public static void DisconnectFeaturesFromNetElement(object target)
        {
            IEnumerable<object> selection;

            if (target == null)
            {
                selection = SelectManager.Instance.CurrentSelection;
            }
            else if (target is QuadriFeatureItem)
            {
                // A single feature is wrapped so that it goes through the same loop as a
                // collection.
                selection = new[] { target };
            }
            else
            {
                // Any other target that is not a collection of objects gives null and returns
                // without doing anything.
                selection = target as IEnumerable<object>;
            }

            if (selection == null)
                return;

            foreach (var item in selection)
            {
                // Dead and read-only features are skipped without a message.
                if (item is QuadriFeatureItem feature && feature.IsAlive && !feature.ReadOnly)
                {
                    feature.RemoveAllLocationalAttributes();
                }
            }
        }

        /// <summary>
        /// Open the statuspage url
        /// </summary>
        [ActionMethod("Show Cloud Service Status URL", AllowedToRunMethodName = "CanOpenCloudServiceUrl")]
        public static void OpenCloudServiceUrl()
        {
            string url = Novapoint.Instance.Environment.EnvironmentInfo.StatusPageUrl;
            m_Log.DebugFormat("Show url - {0}", url);
            Process.Start(url);
        }

        /// <summary>
        /// Parse the StatusPageUrl to check if the url is valid
        /// </summary>
        public static bool CanOpenCloudServiceUrl()
        {
            string url = Novapoint.Instance.Environment.EnvironmentInfo.StatusPageUrl;
            // Only absolute http or https links are allowed, so Process.Start never gets a local
            // path or a different scheme from this action.
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines if it is possible to Disconnect all selected Features from all Network Elements
        /// </summary>
        public static bool CanDisconnectFeaturesFromNetElement(object target)
        {
            return target is QuadriFeatureItem;
        }

        /// <summary>
        /// Shows a window with the sizes of the objects in the context of the current QuadriModel.
        /// </summary>
        [ActionMethod("Show object sizes")]
        public static void ShowObjectSizes(object target)
        {
            var quadriModel = target as QuadriModel;
            if (quadriModel == null)
            {
                return;
            }

            var sizeWindowController = new ObjectSizeWindowController(quadriModel) { UpdateApplicationSelection = true };
            sizeWindowController.Show(ApplicationBase.Instance.MainForm);
        }
    }
}
