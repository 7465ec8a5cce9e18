/*
 * Shares a model's local changes to the server, either the whole model or only the features, net
 * elements and task types listed in an ItemsToShare (null means share everything). Run first does
 * checks that need the user: it clears the selection, checks the task lock and duplicate IDs,
 * rejects under-construction objects, asks for a change-set description, connects and checks the
 * feature catalog version. It then hands a delegate to ServerOperations.StartProcess. The delegate
 * locks tasks, validates, groups non-result objects, saves, optionally releases reservations, and
 * commits or rolls back. Two values set in the delegate are read after it returns: the
 * read-only-changes flag and the failed-save log file and message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;
using ServerProperties = QuadriBIMClientAPI.Model.ServerProperties;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint;
using TaskLock = Cyvovo.Beldalio.Core.TaskLock;

namespace Cyvovo.Novapoint.Core.Server.UI
{
	public class Share
	{
		/// <summary>
		/// log4net logger for diagnostic traces. Messages meant for the user go through the
		/// IUserLog from ApplicationBase instead.
		/// </summary>
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Returns false as soon as any check, dialog or server step stops the share; otherwise it
		/// returns the value StartProcess gives back. A null description opens the change-set
		/// dialog. releaseReservations adds reservation release after the save.
		/// </summary>
		internal static bool Run(QuadriModel model, bool releaseReservations, bool shareAll, ItemsToShare itemsToShare, string description = null)
		{
			bool changesToReadOnlyObjects = false;

			// storeToDisk controls four things: the batch-update bracket around the process, the
			// in-memory flag given to CreateTransaction, the QuadriDCMTransactionControlSave call,
			// and the flag passed to saveExistingQuadriModel.
			bool storeToDisk = !Novapoint.ServerToMemory;

      m_Log.Debug($"Run Share [storeToDisk: {storeToDisk}, shareAll: {shareAll}]");

      // From here on, a null itemsToShare means share all. The `?.` uses below pass null filters,
      // ReleaseReservations works out shareAll from the null, and HandleNonResultObjects skips
      // adding its task type.
      if (shareAll)
      {
        itemsToShare = null;
      }

      // Always clear the selection, even when there are selected task to avoid situation that objects are automatically shared.
      SelectManager.Instance.ClearCurrentSelection();

      if (model == null)
      {
        // This check runs after the selection is cleared and shows no dialog; the failure is only
        // logged.
        m_Log.Error($"Share: model is null. Aborting share.");
        return false;
      }

      if (!ServerUI.CanTaskLockBeAcquired(model))
      {
        m_Log.Debug($"CanTaskLockBeAcquired == false. Aborting share.");
        return false;
      }

			// This user-facing logger is captured by the delegate below for fatal messages about
			// locks and transaction start.
			IUserLog userLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType);

			// sw measures time since the start and lap measures each step. Both are stopped before
			// the process starts; sw is captured and restarted inside the delegate to time
			// result-query validation.
			Stopwatch sw = Stopwatch.StartNew();
			Stopwatch lap = Stopwatch.StartNew();

			string quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(model);

			m_Log.DebugFormat("GetQuadriModelNameFromQuadriModel {0} ms [lap: {1} ms]", sw.ElapsedMilliseconds, lap.ElapsedMilliseconds);

      m_Log.Debug($"Scan task tree and repair task execution queries with selected feature types but empty lists of instances...");
      lap.Restart();
      // Repairs execution queries that have feature types selected but empty instance lists. This
      // runs before the duplicate check and before the dialog, so later validation sees the
      // repaired queries.
      model.TaskTree.RepairQueriesWithEmptyFeatureRequestSets();
      m_Log.DebugFormat($"Completed scanning the task tree and repairing task execution queries with selected feature types but empty lists of instances. {sw.ElapsedMilliseconds} ms [lap: {lap.ElapsedMilliseconds} ms]");

      lap.Restart();
      m_Log.Debug($"Check for duplicate IDs...");
      try
      {
        // CheckForDuplicates reports a double parent by throwing ModelDoubleParentException. Its
        // message is shown as an error and the share ends with false.
        model.TaskTree.CheckForDuplicates();
      }
      catch (QuadriModel.ModelDoubleParentException ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }
      m_Log.Debug($"Validated no duplicate IDs {sw.ElapsedMilliseconds} ms [lap: {lap.ElapsedMilliseconds} ms]");
      // Checked before the description dialog, so the user is not asked for a description of a
      // share that cannot go ahead.
      if (HasUnderConstructionPersistableObjects(model, shareAll, itemsToShare))
      {
        MessageBox.Show(ServerOperations.ParentForm, Resource1.HasUnderConstructionObjectsThatCannotBeShared, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      if (description == null)
      {
        // The dialog gets the same itemsToShare (null when sharing all). Cancelling returns false.
        // The description is later used for the non-result task name and the save.
        ChangeSetDialogController diaCtrl = new ChangeSetDialogController(model, itemsToShare);
        if (!diaCtrl.Show())
        {
          return false;
        }

        description = diaCtrl.Description;
      }
      bool reLogInDone;
			lap.Restart();
			// If the connection fails and no re-login took place, an error box is shown only when
			// the server manager also reports that the workset's server is not connected. In every
			// failure case the share returns false.
			if (!ServerUI.QuadriDCMConnect(quadriModelName, out reLogInDone))
			{
        if (!reLogInDone)
        {
          ServerProperties worksetProperties = Utilities.getWorksetProperties(quadriModelName);
          if (!ServerManagerFactory.Instance().isConnected(worksetProperties))
          {
            m_Log.Error("Could not connect to server '" + worksetProperties.ServerName + "'.");
            MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, worksetProperties.ServerName), ResourceDialogStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }

				return false;
			}

			m_Log.Debug($"QuadriDCMConnect {sw.ElapsedMilliseconds} ms [lap: {lap.ElapsedMilliseconds} ms]");

			lap.Restart();
			// A false result ends the share before any batch update or transaction starts.
			if (!ServerUI.EnsureFeatureCatalogVersion(model))
			{
				return false;
			}

			m_Log.DebugFormat("EnsureFeatureCatalogVersion {0} ms [lap: {1} ms]", sw.ElapsedMilliseconds, lap.ElapsedMilliseconds);

			sw.Stop();
			lap.Stop();

			// These stay empty unless the save fails with one of the four validation assertion
			// exception types. CheckLogFile shows its dialog only when the log file name is not
			// empty.
			string saveFailedLogfile = string.Empty;
			string saveFailedMessage = string.Empty;

			if (storeToDisk)
			{
				// Paired with EndBatchUpdate after StartProcess returns, whatever result the
				// process gave.
				model.BeginBatchUpdate();
			}
			string modelTxt = Resource1.ProgressBarModelName + ": " + model.Name;

			// The step count given to the progress display. It is 12 for a plain share and 12 + 6
			// = 18 when reservations are also released.
			int numberOfSerieProcessSteps = 12;
			if (releaseReservations)
				numberOfSerieProcessSteps += 6;

			bool result = ServerOperations.StartProcess(
				Resource1.ProgressBarTitleShare,
				modelTxt,
				numberOfSerieProcessSteps,
				delegate()
				{
					// The finally block below unlocks tasks, refreshes reservation status and
					// resets IsSharingToServer on every exit from the delegate. That includes the
					// early returns and a failed TryLock, since the flag is set before the lock
					// attempt.
					try
					{
            QuadriModel.IsSharingToServer = true;
            TaskLock[] lockedTasks;
            // On failure, lockedTasks lists the locks that blocked the attempt. Each is shown as
            // its task definition, or as its Guid when FindTaskDefinition returns null. The
            // entries are joined by newlines and passed as the second format argument.
            if (!model.TaskLocks.TryLock(out lockedTasks))
            {
              userLog.Fatal(
                string.Format(Resource1.TryLockFailedFeedbackText,
                  Environment.NewLine,
                  string.Join(Environment.NewLine, lockedTasks.Select(item => (object)model.TaskTree.TaskIndex.FindTaskDefinition(item.Guid) ?? (object)item.Guid))
                  )
                );
              return false;
            }

            m_Log.InfoFormat("Share operation set task lock @ {0}", DateTime.Now);

						ServerOperations.NextSubOperationStarted(Resource1.SubOperation_CheckForChangesToReadonlyObjects);
						// The flag is captured by Run. After the process ends, Run waits one
						// second and writes the read-only message to the user log. The
						// sub-operation is left uncompleted when this check aborts.
						changesToReadOnlyObjects = Utilities.ChangesToReadOnlyObjects(model);
						if (changesToReadOnlyObjects)
						{
							m_Log.Info("Changes to read only objects - share aborted");
							return false;
						}
						ServerOperations.CurrentSubOperationCompleted();

            // Always clear the selection, even when there are selected task to avoid situation that objects are automatically shared.
            SelectManager.Instance.ClearCurrentSelection();

						TransactionControl transactionControl;
						try
						{
							// transactionControl is declared outside this try so the save block
							// can use it. Every catch here returns or rethrows, so it is always
							// assigned once execution gets past this block. A null transaction
							// ends the share with nothing to roll back.
							transactionControl = Utilities.CreateTransaction(model, ServerOperationEnum.Share, !storeToDisk, shareAll, Resource1.ProgressBarTitleShare, description);

							if (transactionControl == null) return false;

							// Note the opposite senses: FeaturesConnectedToDeletedNetElements
							// returns true to abort, while ValidateObjects returns true to
							// continue.
							if (FeaturesConnectedToDeletedNetElements(model, shareAll, itemsToShare))
								return false;

							if (!ValidateObjects(model, shareAll, itemsToShare))
								return false;

              sw.Restart();
              m_Log.Debug($"Validate task execution result queries with selected feature types but without feature instances...");
              bool resultQueriesWithFeatureTypeNotMatchingFeaturesType;
              // The return value is false when result queries name feature types but hold no
              // feature IDs. The out flag is true when query types do not match their features.
              // Either problem stops the share only when StopShareOnValidationError is set. The
              // task type filter is null when sharing all.
              bool resultQueriesWithFeatureTypeHaveNoFeatureIds = model.TaskTree.ValidateResultQueryTypesAndInstances(true, itemsToShare?.TaskTypeIDs, out resultQueriesWithFeatureTypeNotMatchingFeaturesType);
              m_Log.DebugFormat($"Validated task execution result queries with selected feature types but without feature instances in {sw.ElapsedMilliseconds} ms.");
              if (resultQueriesWithFeatureTypeHaveNoFeatureIds == false && Novapoint.StopShareOnValidationError)
              {
                MessageBox.Show(ServerOperations.ParentForm, Resource1.ResultQueriesWithFeatureTypeWithoutFeatureIDsPreventShare, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
              }
              if (resultQueriesWithFeatureTypeNotMatchingFeaturesType && Novapoint.StopShareOnValidationError)
              {
                MessageBox.Show(ServerOperations.ParentForm, Resource1.ResultQueriesWithFeatureTypeNotMatchingFeaturesType, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
              }
              sw.Stop();
							// This must run before the save. It may add a new group task's type ID
							// to itemsToShare.TaskTypeIDs, which the save and the reservation
							// release then include.
							HandleNonResultObjects(model, description, itemsToShare);

							// Cleans up net elements, limited to the listed feature and net
							// element IDs. When sharing all, both filters are null.
							model.Project.Cleanup(QuadriProjectBase.QuadriProjectCleanupFlag.CleanupNetElements, false, itemsToShare?.FeatureIDs, itemsToShare?.NetElementIDs);

							if (storeToDisk)
							{
                model.QuadriDCMTransactionControlSave();
							}

            }
						catch (ServerAccessException ex)
						{
							// A server access exception that HandleServerAccessException handles
							// ends the share with false; one it does not handle is rethrown out of
							// the delegate. No rollback is needed here because nothing has been
							// saved.
							if (!ServerOperations.HandleServerAccessException(ex))
							{
								throw;
							}
							return false;
						}
						catch (Exception ex)
						{
							m_Log.Warn($"Got Exception in Share.Run inside CreateTransaction", ex);
							userLog.Fatal(Resource1.Unable_to_start_Share_transaction + Environment.NewLine + Environment.NewLine + Resource1.ExceptionDetailsText + ex.Message, ex);
							return false;
						}

						try
						{
              // This dictionary is passed empty to the save call. Its keys are then added to the
              // task type IDs to release, so any entries the save records are released too.
              Dictionary<int, int> taskTypeIdChangeDictionary = new Dictionary<int, int>();
              IntPtr ptrTaskManager = model.TaskTree.TaskManagerPtr;
              ServerManagerFactory.Instance().saveExistingQuadriModel(quadriModelName, transactionControl.WorksetProperties, ptrTaskManager, storeToDisk, Novapoint.ServerOperationLogInstances, description, itemsToShare, taskTypeIdChangeDictionary);
							if (releaseReservations)
								ReleaseReservations(model, transactionControl.WorksetProperties, quadriModelName, taskTypeIdChangeDictionary, itemsToShare);

							// Interruption is checked only after save and release. The exception
							// is caught just below so that the transaction is rolled back.
							if (ServerOperations.Interrupted)
								throw new ServerOperationCanceled();

							// Any exception thrown here goes through the catch blocks below and
							// rolls back the transaction like a failed save.
							transactionControl.CheckForDebugExceptions();
						}
						catch (ServerOperationCanceled e)
						{
							m_Log.Warn("Exception in Share => operation canceled", e);

							// On cancellation the rollback gets null rather than the exception,
							// and the share returns false without a message.
							transactionControl.Rollback(null);
							return false;
						}
						catch (ServerAccessException e)
						{
							m_Log.Error("Exception in Share", e);

							transactionControl.Rollback(e);

							// For the four min/max and sum validation assertion types, the
							// server's log file name and message are kept for the
							// InvalidAttributesDialog shown after the process. Any other type goes
							// to HandleServerAccessException and is rethrown if not handled.
							if (e.nvdbExceptionType == NvdbExceptionType.ExceptionValidationMaxValueAssertionFailed || e.nvdbExceptionType == NvdbExceptionType.ExceptionValidationMinValueAssertionFailed
								|| e.nvdbExceptionType == NvdbExceptionType.ExceptionValidationMaxPrecedingSumAssertionFailed || e.nvdbExceptionType == NvdbExceptionType.ExceptionValidationMinFollowingSumAssertionFailed)
							{
								saveFailedLogfile = e.logfileName;
								saveFailedMessage = e.Message;
							}
							else if (!ServerOperations.HandleServerAccessException(e))
							{
								throw;
							}
							return false;
						}
						catch (Exception e)
						{
							m_Log.Error("Exception in Share", e);

							// Other exceptions roll back and are rethrown. Any caller of
							// StartProcess sees them after the finally block has run.
							transactionControl.Rollback(null);
							throw;
						}

						// Commit is reached only after a save, an optional release and a debug
						// check that all succeeded without interruption.
						transactionControl.Commit();
						return true;
					}
					finally
					{
            model.TaskLocks.Unlock();
            ServerUI.RefreshReservationStatus(model);
            QuadriModel.IsSharingToServer = false;
          }
				});

			if (storeToDisk)
			{
				model.EndBatchUpdate();
			}

			if (changesToReadOnlyObjects)
			{
				System.Threading.Thread.Sleep(1000);
				ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Fatal(string.Format(Resource1.MsgReadonlyFeaturesAreUpdated, model.Name));
			}

			// Always called. It does nothing unless a validation assertion failure stored a log
			// file name.
			CheckLogFile(saveFailedLogfile, saveFailedMessage);

			m_Log.Debug($"Share to server returned {result}");
			return result;
		}

		/// <summary>
		/// Collects the TaskTypeID of every task type in the current selection, in selection order,
		/// keeping duplicates and logging each name and ID. Count() enumerates the selection once
		/// more before the loop does.
		/// </summary>
		static List<int> GetSelectedTaskTypeIDs()
		{
			List<int> result = new List<int>();

			IEnumerable<QuadriTaskType> selectedTaskTypes = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriTaskType>();

			m_Log.DebugFormat("Selected {0} task types to share:", selectedTaskTypes.Count());
			foreach (QuadriTaskType taskType in selectedTaskTypes)
			{
				result.Add(taskType.TaskTypeID);
				m_Log.DebugFormat("  {0} (ID: {1}).", taskType.Name, taskType.TaskTypeID);
			}

			return result;
		}

		/// <summary>
		/// Returns true when the share must stop. When sharing all, any live feature that points to
		/// a deleted net element aborts the share. Otherwise it aborts only if such a feature is in
		/// FeatureIDs or a deleted net element is in NetElementIDs. Example: bad features 7 and 9
		/// with FeatureIDs {9} abort the share; with FeatureIDs {3} and no matching net elements,
		/// it logs and continues. Each aborting case also shows a dialog.
		/// </summary>
		static bool FeaturesConnectedToDeletedNetElements(QuadriModel model, bool shareAll, QuadriBIMClientAPI.Model.ItemsToShare itemsToShare)
		{
			m_Log.DebugFormat($"Check if there are non-deleted features pointing to deleted net elements...");

			Stopwatch sw = Stopwatch.StartNew();

			QuadriFeatureSet badFeatures = model.Project.GetFeaturesConnectedToDeletedNetElements(out List<int> deletedNetElementIds);
			m_Log.DebugFormat($"Checked if there are non-deleted features pointing to deleted net elements in {sw.ElapsedMilliseconds} ms.");
			if (badFeatures.Count == 0)
				return false;

			if (shareAll)
			{
				m_Log.Warn($"Found these non-deleted features pointing to deleted net elements:");
				for (int i = 0; i < badFeatures.Count; i++)
				{
					QuadriFeatureItem feature = badFeatures.GetItem(i);
					m_Log.WarnFormat("   '{0}' (feature ID: {1})", feature.ToString(), feature.FeatureId);
					ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Fatal(new UserLogItem(int.MaxValue, Resource1.NonDeletedFeaturePointingToDeletedNetElement) { Item = feature });
				}
				m_Log.Warn($"Found these deleted net element IDs pointed to:");
				foreach (int id in deletedNetElementIds)
				{
          m_Log.WarnFormat("   Net element ID: {0}", id);
				}
				m_Log.Warn($"Aborting share because there are non-deleted features pointing to deleted net elements.");
				MessageBox.Show(ServerOperations.ParentForm, Resource1.NonDeletedFeaturePointingToDeletedNetElementPreventShare, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return true;
			}
      else
      {
        // In this branch the warning headers are written even when nothing matches. hasProblems
        // alone decides whether the share aborts.
        bool hasProblems = false;
        m_Log.Warn($"Found these non-deleted features pointing to deleted net elements:");
        for (int i = 0; i < badFeatures.Count; i++)
        {
          QuadriFeatureItem feature = badFeatures.GetItem(i);
          if (itemsToShare.FeatureIDs.Contains(feature.FeatureId))
          {
            m_Log.WarnFormat("   '{0}' (feature ID: {1})", feature.ToString(), feature.FeatureId);
            ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Fatal(new UserLogItem(int.MaxValue, Resource1.NonDeletedFeaturePointingToDeletedNetElement) { Item = feature });
            hasProblems = true;
          }
        }
        m_Log.Warn($"Found these deleted net element IDs pointed to:");
        foreach (int id in deletedNetElementIds)
              {
                if (itemsToShare.NetElementIDs.Contains(id))
                {
                  m_Log.WarnFormat("   Net element ID: {0}", id);
                  hasProblems = true;
                }
        }
        if (hasProblems)
        {
          m_Log.Warn($"Aborting share because there are non-deleted features pointing to deleted net elements.");
          MessageBox.Show(ServerOperations.ParentForm, Resource1.NonDeletedFeaturePointingToDeletedNetElementPreventShare, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return true;
        } else
        {
          m_Log.Info($"Found {badFeatures.Count} non-deleted features pointing to deleted net elements, but share will continue since these features/net elements are not part of objects to share.");
          return false;
        }
      }
		}

    /// <summary>
    /// Returns true to continue. Sharing all validates the whole data set. Otherwise a query
    /// restricted to FeatureIDs (SelectAll false) selects the features, and the listed net elements
    /// are validated separately; the two fatal flags are ORed. Fatal errors abort only when
    /// StopShareOnValidationError is set, otherwise they are logged and the share goes on.
    /// </summary>
    static bool ValidateObjects(QuadriModel model, bool shareAll, QuadriBIMClientAPI.Model.ItemsToShare itemsToShare)
		{
      bool fatalValidationErrors;
      // All three validation calls use these same three flags: include deleted associations,
      // include derived attributes, and do not skip cut net elements.
      bool includeDeletedAssociationsInValidation = true;
      bool includeDerivedAttributesInValidation = true;
      bool skipCutNetElementsInValidation = false;

      if (shareAll)
			{
				m_Log.DebugFormat($"Validating data set...");

				Stopwatch sw = Stopwatch.StartNew();
        model.Project.ValidateDataSet(includeDeletedAssociationsInValidation, includeDerivedAttributesInValidation, skipCutNetElementsInValidation, out fatalValidationErrors);
        m_Log.DebugFormat($"Validated data set in {sw.ElapsedMilliseconds} ms");
        PresentValidationErrors(model.Project);

			}
			else
			{
				m_Log.DebugFormat($"Validating features to share...");

				Stopwatch sw = Stopwatch.StartNew();

        QuadriFeatureQuery query = new QuadriFeatureQuery(model.ModelId);
				query.SelectAll = false;
        query.SetFeatureInstances(itemsToShare.FeatureIDs);
        QuadriFeatureSet featureSet = model.Project.GetFeatures(query, true);
        featureSet.ValidateFeatures(includeDeletedAssociationsInValidation, includeDerivedAttributesInValidation, skipCutNetElementsInValidation, out bool fatalFeatureValidationErrors);
        m_Log.DebugFormat($"Validated features in {sw.ElapsedMilliseconds} ms");
        PresentValidationErrors(featureSet);

        m_Log.DebugFormat($"Validating net elements to share...");
				sw.Restart();
				QuadriNetElementSet netElementSet = model.Project.GetNetElementSetFromIds(model, itemsToShare.NetElementIDs);
        netElementSet.ValidateNetElements(includeDeletedAssociationsInValidation, includeDerivedAttributesInValidation, skipCutNetElementsInValidation, out bool fatalNetElementValidationErrors);
        m_Log.DebugFormat($"Validated net elements in {sw.ElapsedMilliseconds} ms");
        PresentValidationErrors(netElementSet);

        fatalValidationErrors = fatalFeatureValidationErrors || fatalNetElementValidationErrors;
      }

      if (fatalValidationErrors)
			{
				if (Novapoint.StopShareOnValidationError)
				{
					MessageBox.Show(ServerOperations.ParentForm, Resource1.FatalValidationErrorsPreventShare, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					m_Log.Warn($"Aborting share due to fatal object validation errors.");
					return false;
				}

				m_Log.Warn($"Share is continued despite fatal object validation errors because Novapoint was started with arg -stopshareonvalidationerror:False.");
			}
			else
				m_Log.Debug($"No fatal validation errors found.");

			return true;
		}

    /// <summary>
    /// Reads LastValidationResults, so it must be called right after the matching Validate call on
    /// the same object. Only Fatal-level results are logged. Each is tagged as a feature, a net
    /// element or another object by the type of its item.
    /// </summary>
    private static void PresentValidationErrors(QuadriBase objectToValidate)
    {
      System.Collections.ObjectModel.ReadOnlyCollection<ValidationResult> results = objectToValidate.LastValidationResults;

      List<string> textOnFatalErrors = new List<string>();
      foreach (ValidationResult result in results)
      {
        if (result.MessageLevel == ValidationResult.MessageLevelEnum.Fatal)
        {
          if (result.Item is QuadriFeatureItem)
          {
            textOnFatalErrors.Add($"   {result.ToString()} ({result.DetailedText}). Feature ID: {result.Feature.FeatureId}");
          }
          else if (result.Item is QuadriNetElementItem)
          {
            textOnFatalErrors.Add($"   {result.ToString()} ({result.DetailedText}). Net element ID: {result.NetElement.NetElementId}");
          }
          else
          {
            textOnFatalErrors.Add($"   {result.ToString()} ({result.DetailedText}). Unknown object: {result.Item.ToString()}");
          }
        }
      }
      if (textOnFatalErrors.Count > 0)
        {
        m_Log.Warn("Found the following fatal validation errors:");
        foreach (string text in textOnFatalErrors)
        {
          m_Log.Warn(text);
        }
      }
    }

    private static void CheckLogFile(string saveFailedLogfile, string saveFailedMessage)
		{
			// Did we have validation errors?
			if (saveFailedLogfile != string.Empty)
			{
				InvalidAttributesDialog dia = new InvalidAttributesDialog();
				dia.Init(saveFailedLogfile, saveFailedMessage);
				dia.ShowDialog(ServerOperations.ParentForm);
			}
		}

    /// <summary>
    /// Builds the task type IDs to release: task definitions, subfolders and the root, either all
    /// of them or those in itemsToShare.TaskTypeIDs, plus the keys recorded by the save. It then
    /// passes the list to the server manager's reserve call. Reservations of unshared tasks are
    /// released only when not working in memory. The ref and mapping outputs are not read
    /// afterwards.
    /// </summary>
    private static void ReleaseReservations(QuadriModel model, ServerProperties worksetProperties, string quadriModelName, Dictionary<int, int> taskTypeIdChangeDictionary, ItemsToShare itemsToShare)
    {
      ServerUpdates serverUpdates = null;
      List<LockWrapper> lockWrappersWithErrors = null;
      List<LockWrapper> itemsLockedByAnotherUser = null;
      Dictionary<int, List<int>> taskLockMapping = new Dictionary<int, List<int>>();

      bool shareAll = itemsToShare == null;
      List<int> taskTypeIdsToRelease = new List<int>();
      model.TaskRoot.ForEachTaskDefinition(taskDef =>
      {
        if (shareAll || itemsToShare.TaskTypeIDs.Contains(taskDef.TaskTypeID))
          taskTypeIdsToRelease.Add(taskDef.TaskTypeID);
      }, false);

      model.TaskRoot.ForEachSubFolder(taskDef =>
      {
        if (shareAll || itemsToShare.TaskTypeIDs.Contains(taskDef.TaskTypeID))
          taskTypeIdsToRelease.Add(taskDef.TaskTypeID);
      }, false);

      if (shareAll || itemsToShare.TaskTypeIDs.Contains(model.TaskRoot.TaskTypeID))
        taskTypeIdsToRelease.Add(model.TaskRoot.TaskTypeID);

      taskTypeIdsToRelease.AddRange(taskTypeIdChangeDictionary.Keys);

      IntPtr ptrTaskManager = model.TaskTree.TaskManagerPtr;
      bool shouldReleaseUnsharedTasks = !Novapoint.ServerToMemory;
      ServerManagerFactory.Instance().reserve(quadriModelName, worksetProperties, ptrTaskManager, true, taskTypeIdsToRelease, ref serverUpdates, ref itemsLockedByAnotherUser, ref lockWrappersWithErrors, taskLockMapping, false, shouldReleaseUnsharedTasks);
    }

    /// <summary>
    /// Run always passes a description, either its argument or the one from the dialog. The task
    /// name combines the logged-in user with at most 50 characters of it; an 80-character
    /// description contributes its first 50.
    /// </summary>
    static void HandleNonResultObjects(QuadriModel model, string shareDescription, ItemsToShare itemsToShare)
		{
			string userNameOfValidatedUser = ServerManagerFactory.Instance().loggedInUserName();

			string taskName = string.Format(Resource1.NonResultFeaturesTaskName, userNameOfValidatedUser, shareDescription.Length > 50 ? shareDescription.Substring(0, 50) : shareDescription);

      List<int> featureList = null;
      List<int> netelementList = null;
      int findings;
			int taskLevelSerial;
      QuadriTaskDefinition validationModificationsFoundTaskDefinition;
      // featureList and netelementList are passed as null. findings reports how many non-result
      // objects were grouped into the new task definition.
      QuadriModelActions.MakeGroupTaskOfNonResultObjects(model, taskName, out findings, out taskLevelSerial, out validationModificationsFoundTaskDefinition, true, featureList, netelementList);

      if (findings > 0)
      {
        // When sharing selectively, the new group task's type ID is added so that it is saved and
        // released with the rest. When sharing all, it is already included.
        if (itemsToShare != null)
        {
          itemsToShare.TaskTypeIDs.Add(validationModificationsFoundTaskDefinition.TaskTypeID);
        }

				string msgToUserLog = string.Format(Resource1.NonResultFeaturesMessageToUserLog, taskName, findings);
				ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Info(msgToUserLog);
			}
		}

    /// <summary>
    /// Returns true when changed objects flagged UnderConstructionPersistable would be shared.
    /// Sharing all considers every changed ID; otherwise only the IDs in itemsToShare count. The
    /// summary is logged even when both counts are zero.
    /// </summary>
    static bool HasUnderConstructionPersistableObjects(QuadriModel model, bool shareAll, ItemsToShare itemsToShare)
    {
      m_Log.Info($"Check for features and net elements flagged UnderConstructionPersistable...");

      model.Project.GetChangedUnderConstructionPersistableObjects(out List<int> changedFeatureIDs, out List<int> changedNetelementIDs);
      List<int> problematicFeatureIDs;
      List<int> problematicNetelementIDs;
      if (shareAll)
      {
        problematicFeatureIDs = changedFeatureIDs;
        problematicNetelementIDs = changedNetelementIDs;
      }
      else
      {
        problematicFeatureIDs = new List<int>();
        problematicNetelementIDs = new List<int>();
        foreach (int id in changedFeatureIDs)
        {
          if (itemsToShare.FeatureIDs.Contains(id))
            problematicFeatureIDs.Add(id);
        }
        foreach (int id in changedNetelementIDs)
        {
          if (itemsToShare.NetElementIDs.Contains(id))
            problematicNetelementIDs.Add(id);
        }
      }

      StringBuilder sb = new StringBuilder();
      sb.AppendLine($"Found {problematicFeatureIDs.Count} features and {problematicNetelementIDs.Count} net elements that are flagged UnderConstructionPersistable:");
      foreach (int id in problematicFeatureIDs)
      {
        sb.AppendLine($"   Feature ID {id}");
      }
      foreach (int id in problematicNetelementIDs)
      {
        sb.AppendLine($"   Net Element ID {id}");
      }
      m_Log.Info(sb.ToString());
      return problematicFeatureIDs.Count > 0 || problematicNetelementIDs.Count > 0;
    }
  }
}
