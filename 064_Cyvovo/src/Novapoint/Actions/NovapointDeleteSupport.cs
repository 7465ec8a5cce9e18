/*
 * Handles the Delete command for the current pick selection, splitting into a path for ordinary
 * model objects and a path for tasks and task folders. CanDelete gates the command and caches its
 * answer per selection id, while Delete picks the path from the first selected item. Object
 * deletion asks for confirmation, refuses when read-only associated features would block it, and
 * deletes inside one undo recording and one data-manager update. Task deletion flattens folders,
 * rejects tasks whose successors stay behind, locks the tasks for the whole dialog, runs result
 * checks and finally deletes deepest tasks first, optionally with their result features and net
 * elements. Problems are reported both to the log4net logger and to the application's user log.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Environment = System.Environment;
using GenericTaskSerializer = Cyvovo.Beldalio.Core.GenericTaskSerializer;
using ShowSuccessorTasksDialog = Cyvovo.Beldalio.Forms.ShowSuccessorTasksDialog;

namespace Cyvovo.Novapoint.Actions
{
	class NovapointDeleteSupport : IDeleteSupport
	{
		/// <summary>
		/// Selection id paired with the CanDelete answer computed for it; it is null when nothing
		/// is cached or when the last selection started with a task.
		/// </summary>
		private Tuple<int, bool> m_LastCanDeleteSelectionResult;

		private static readonly ILog m_Log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );

		#region Implementation of IDeleteSupport
		/// <summary>
		/// Delete selected objects
		/// </summary>
		public void Delete()
		{
			// Expects a non-empty selection, as CanDelete requires, because First below is called
			// on the array.
			var selectionSet = SelectManager.Instance.CurrentSelection;
			var objectsToDelete = ( from itm in selectionSet select itm.ObjectItem ).ToArray();
			// Only the first item decides the path, which holds because CanDelete allows mixed
			// selections only when all items are tasks.
			if( objectsToDelete.First() is ITaskType )
			{
				DeleteTasks( objectsToDelete.Cast<ITaskType>() );
			}
			else
			{
				DeleteObjects( objectsToDelete );
			}
		}
		public bool CanDelete()
		{
			var selMgr = SelectManager.Instance;
			// These two checks run before the cache lookup, so a change of mode or of the model's
			// read-only flag takes effect even for an unchanged selection.
			if( selMgr.SelectionMode != SelectionModes.Pick )
			{
				return false;
			}
			if( QuadriModel.ReadOnly )
			{
				return false;
			}
			// Check cached result
			if( m_LastCanDeleteSelectionResult != null && selMgr.SelectionId == m_LastCanDeleteSelectionResult.Item1 )
			{
				return m_LastCanDeleteSelectionResult.Item2;
			}

			var curSel = selMgr.CurrentSelection;
			var canDelete = CanDelete( curSel );

			// Never use the cached result for tasks! We need to check the TaskTree manually below to be able to enable the Delete button in the ribbon
			m_LastCanDeleteSelectionResult = ( ( curSel.FirstObjectItem is QuadriTaskType ) ? null : new Tuple<int, bool>( selMgr.SelectionId, canDelete ) );
			return canDelete;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Applies the checks in order and stops at the first failure: non-empty, model writable,
		/// every item deletable, either all tasks with no active tool or all of one type, all from
		/// the active model, and finally each item's own CanBeDeleted.
		/// </summary>
		private static bool CanDelete( ReadOnlySelectionSet curSel )
		{
			if( curSel.Count == 0 )
			{
				return false;
			}
			if( QuadriModel.ReadOnly )
			{
				return false;
			}
			if( !curSel.IsAllOfType( typeof( IDeletableObject ) ) )
			{
				return false;
			}
			// Tasks may be mixed with task folders because the type test accepts any subtype,
			// whereas other objects must all share one type.
			if( curSel.IsAllOfType( typeof( QuadriTaskType ) ) )
			{
				if( ApplicationBase.Instance.ToolManager.ActiveTool != null )
				{
					// Not allowed to delete a task when a tool is active
					return false;
				}
			}
			else if( !curSel.IsAllOfSameType() )
			{
				return false;
			}
			if( !curSel.IsAllFromModel( ApplicationBase.DataManager.ActiveModel ) )
			{
				return false;
			}
			// Check if all can be deleted, but ignore TaskResults (let the TasksPerformer take care)
			return curSel.Select( selItm => (IDeletableObject)selItm.ObjectItem ).All( deletableObj => deletableObj.CanBeDeleted() );
		}

		/// <summary>
		/// True when at least one definition has a feature or net-element result; null input and
		/// non-definition tasks count as having none.
		/// </summary>
		private static bool AnyTaskHasResult(IEnumerable<ITaskType> tasks)
		{
			if( tasks == null )
			{
				return false;
			}
			return tasks.OfType<QuadriTaskDefinition>().Any( task => task.HasSpecificResult || task.HasSpecificNetElementResult );
		}
		/// <summary>
		/// Returns the features produced by the task's last execution, evaluated in memory, or null
		/// when the task is not a definition, has never been executed or has no result query. Null
		/// taskType throws.
		/// </summary>
		private static QuadriFeatureSet GetTaskFeatureResult(ITaskType taskType)
		{
			if( taskType == null )
			{
				throw new ArgumentNullException( "taskType" );
			}
			var task = taskType as QuadriTaskDefinition;
			if( task == null )
			{
				return null;
			}
			var execution = task.LastExecution;
			if( execution == null )
			{
				return null;
			}
			var resultQuery = execution.ResultQuery;
			if( resultQuery == null )
			{
				return null;
			}
			return (QuadriFeatureSet)( (ObjectModel)taskType.Model ).RunQueryInMemory( resultQuery );
		}
		/// <summary>
		/// Counterpart of GetTaskFeatureResult for the net-element result query of the last
		/// execution, with the same null rules.
		/// </summary>
		private static QuadriNetElementSet GetTaskNetElementResult(ITaskType taskType)
		{
			if( taskType == null )
			{
				throw new ArgumentNullException( "taskType" );
			}
			var task = taskType as QuadriTaskDefinition;
			if( task == null )
			{
				return null;
			}
			var execution = task.LastExecution;
			if( execution == null )
			{
				return null;
			}
			var resultQuery = execution.NetElementResultQuery;
			if( resultQuery == null )
			{
				return null;
			}
			return (QuadriNetElementSet)( (ObjectModel)taskType.Model ).RunQueryInMemory( resultQuery );
		}

        /// <summary>
        /// Get read-only features that are associated to any feature in the given collection.
        /// The given object set is excluded in the list.
        /// </summary>
		private static SortedSet<QuadriFeatureItem> GetAssociatedReadOnlyFeatures(ICollection<IObjectBase> objects)
		{
			// The sorted set removes duplicates when several given features share the same
			// blocking feature.
			var allFeatures = new SortedSet<QuadriFeatureItem>();
			foreach( var obj in objects )
			{
				var feature = obj as QuadriFeatureItem;
				if( feature != null )
				{
					var readOnlyAssociatedFeatures = feature.GetReadOnlyAssociatedFeaturesThatPreventDelete();
					for( var j = 0 ; j < readOnlyAssociatedFeatures.Count ; j++ )
					{
						var item = readOnlyAssociatedFeatures.GetItem( j );
						// Features that are themselves being deleted are not counted as blockers.
						if( !objects.Contains( item ) )
						{
							allFeatures.Add( item );
						}
					}
				}
			}
			return allFeatures;
		}

        /// <summary>
        /// Copies the feature set into a sorted set of objects so the shared overload can both
        /// iterate it and exclude members with Contains.
        /// </summary>
        internal static SortedSet<QuadriFeatureItem> GetAssociatedReadOnlyFeatures(QuadriFeatureSet features)
        {
            var objectSet = new SortedSet<IObjectBase>();
            for (int i = 0; i < features.Count; i++)
            {
                IObjectBase item = features.GetItem(i);
                objectSet.Add(item);
            }
            return GetAssociatedReadOnlyFeatures(objectSet);
        }

        /// <summary>
        /// Writes one warning per blocking feature and then one closing fatal entry; nothing is
        /// logged when the set is empty. Features in excludeFeatures get no warning, but the fatal
        /// entry is still written when the set is non-empty.
        /// </summary>
        internal static void LogAssociatedReadOnlyFeatures(SortedSet<QuadriFeatureItem> associatedReadOnlyFeatures,
            List<QuadriFeatureItem> excludeFeatures, bool logAll = true)
        {
            if( associatedReadOnlyFeatures.Count > 0 )
            {
                foreach( var associatedReadOnlyFeature in associatedReadOnlyFeatures )
                {
					if( excludeFeatures == null || !excludeFeatures.Contains( associatedReadOnlyFeature ) )
					{
						// Looks up the task that owns the feature by its id to name it in the
						// message; when none is found the task text is empty.
						var task = associatedReadOnlyFeature.Model.TaskTree.GetTaskDefinition( associatedReadOnlyFeature.FeatureId );
						var taskText = (task != null ? task.ToString() : "");
						m_Log.Warn( $"Can not delete associated feature '{associatedReadOnlyFeature}' (Result of task '{taskText}'. It is read-only" );
						// logAll only controls the per-feature user-log warnings; the log4net
						// warning is written either way.
						if( logAll )
						{
							UserLog.Warn( new UserLogItem( 11002, string.Format( Resources.NovapointDeleteSupport_CanNotDeleteAssociatedFeatureReadOnly,
								associatedReadOnlyFeature, taskText ) ) { Item = associatedReadOnlyFeature } );
						}
                    }
                }
                m_Log.Warn( "Can not delete selected object(s) because they have associations to read-only feature(s) that prevent delete." );
                UserLog.Fatal( new UserLogItem( 11002, Resources.NovapointDeleteSupport_CanNotDeleteObjectsBecauseAssociatedReadOnlyFeatures ) );
            }
        }

		/// <summary>
		/// Created on first use and reused by all static helpers.
		/// </summary>
		private static IUserLog UserLog
		{
			get { return m_UserLog ?? ( m_UserLog = ApplicationBase.GetUserLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType ) ); }
		}
		private static IUserLog m_UserLog;

		private void DeleteObjects( ICollection<IObjectBase> objectsToDelete )
		{
			// With one object the message names that object; with several it shows only the count.
			var delMultipleObjects = objectsToDelete.Count > 1;
			var caption = delMultipleObjects ? Resources.AskDeleteMultipleObjectsTitle : Resources.AskDeleteSingleObjectTitle;
			var message = delMultipleObjects ?
					string.Format( Resources.AskDeleteMultipleObjectsMessage, objectsToDelete.Count ) :
					string.Format( "{0}\r\n\r\n        {1}", Resources.AskDeleteSingleObjectMessage, objectsToDelete.First() );
			var dlgResult = VnMessageBox.Show( ApplicationBase.Instance.MainForm, message, caption,
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
			if( DialogResult.Yes == dlgResult )
			{
				// Runs only after the user agrees, and returns with a fatal user-log entry,
				// leaving the model unchanged, when any blocker lies outside the selection.
				var associatedReadOnlyFeatures = GetAssociatedReadOnlyFeatures( objectsToDelete );
				if( associatedReadOnlyFeatures.Count > 0 )
				{
                    LogAssociatedReadOnlyFeatures(associatedReadOnlyFeatures, null);
					return;
				}

				var dataManager = ApplicationBase.DataManager;
				var m = dataManager.ActiveModel as QuadriModel;
				var undoStarted = false;
				dataManager.BeginUpdate();
				try
				{
					// Undo recording starts only for a QuadriModel with undo active, and
					// undoStarted makes sure the end call in finally pairs with a begin that
					// really happened.
					if( m != null && m.IsUndoActive() )
					{
						m.UndoBeginRecordChanges( Cyvovo.Novapoint.Core.ConfigurationResources.DeleteText );
						undoStarted = true;
					}

					Cursor.Current = Cursors.WaitCursor;
					// Deleting one object can delete others in the selection through its
					// associations, so items no longer alive are logged and skipped rather than
					// deleted twice.
					foreach( var obj in objectsToDelete.Cast<IDeletableObject>() )
					{
						var obj1 = obj as QuadriFeatureItem;
						if( obj1 != null && !obj1.IsAlive )
						{
							m_Log.WarnFormat( "Feature has already been deleted {0}", ( obj as QuadriFeatureItem ).FeatureId );
							continue;
						}

						var nodeItem = obj as QuadriNetElementItem;
						if( nodeItem != null && !nodeItem.IsAlive )
						{
							m_Log.WarnFormat( "Net element has already been deleted {0}", ( obj as QuadriNetElementItem ).NetElementId );
							continue;
						}

						obj.Delete();
					}
				}
				finally
				{
					// The finally block closes the undo recording, ends the update and restores
					// the cursor even when a Delete call throws.
					if( undoStarted )
					{
						m.UndoEndRecordChanges();
					}
					dataManager.EndUpdate();
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Counts the parent folders above a task, so a root task is level 0 and a task inside a
		/// folder inside a root folder is level 2.
		/// </summary>
		private int GetTaskLevel(ITaskType task)
		{
			var level = 0;
			while( task.ParentFolder != null )
			{
				task = task.ParentFolder;
				++level;
			}
			return level;
		}
		/// <summary>
		/// Walks a folder depth first, storing each descendant with its level; a task reached twice
		/// keeps its first entry.
		/// </summary>
		private void ExtractSubTasks(ITaskFolder taskFolder, Dictionary<ITaskType, int> allTasks)
		{
			foreach( var subTask in taskFolder.SubTaskTypes )
			{
				var subFolder = subTask as ITaskFolder;
				if( subFolder != null )
				{
					ExtractSubTasks( subFolder, allTasks );
				}
				if( !allTasks.ContainsKey( subTask ) )
				{
					allTasks[subTask] = GetTaskLevel( subTask );
				}
			}
		}
		/// <summary>
		/// Flattens the selection into every task and folder involved, keyed by task with its tree
		/// depth as value, so selecting a folder also selects its whole content.
		/// </summary>
		private Dictionary<ITaskType, int> ExtractTasks(IEnumerable<ITaskType> tasks)
		{
			var allTasks = new Dictionary<ITaskType, int>();
			foreach( var task in tasks )
			{
				var folder = task as ITaskFolder;
				if( folder != null )
				{
					ExtractSubTasks( folder, allTasks );
				}
				if( !allTasks.ContainsKey( task ) )
				{
					allTasks[task] = GetTaskLevel( task );
				}
			}
			return allTasks;
		}

		/// <summary>
		/// Refuses the delete when any task definition has a successor outside the set being
		/// deleted, showing an error for the first such task only and returning false.
		/// </summary>
		private static bool EnsureNoOtherSuccessors(ICollection<ITaskType> tasks)
		{
			foreach( var task in tasks.OfType<QuadriTaskDefinition>() )
			{
				if( !task.Successors.All( tasks.Contains ) )
				{
					var message = string.Format( Resources.NovapointDeleteSupport_EnsureNoSuccessors_Task_can_not_be_deleted, task );
					var theSuccessorsTaskNames = task.Successors.Where( s => !tasks.Contains( s ) );
					// Reuses the sequence as a list when possible so the count and the listing
					// below do not run the filter twice.
					var l = theSuccessorsTaskNames as IList<QuadriTaskDefinition> ?? theSuccessorsTaskNames.ToList();
					var nbrOfFoundSuccessorsTasks = l.Count();
					// At most 20 names are shown; with 25 outside successors the first 20 are
					// listed, followed by a line reporting 20 of 25.
					message += " " + string.Join( ", ", l.Take( 20 ).Select( t => string.Format( "'{0}'", t ) ) );
					if( nbrOfFoundSuccessorsTasks > 20 )
					{
						message += Environment.NewLine + string.Format( Resources.Only_the_first_x_tasks_are_listed, 20, nbrOfFoundSuccessorsTasks );
					}
					message += Environment.NewLine + Environment.NewLine + Resources.NovapointDeleteSupport_EnsureNoSuccessors_No_tasks_were_deleted;
					VnMessageBox.Show( ApplicationBase.Instance.MainForm, message, Resources.NovapointDeleteSupport_EnsureNoSuccessors_Task_is_in_use, MessageBoxButtons.OK,
						MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, Resources.ShowDetails,
						delegate
						{
							// The details button gathers outside successors of every task in the
							// set, not just the one in the message, and the hash set removes
							// duplicates before they are shown.
							var selectionSets = new HashSet<QuadriTaskDefinition>();
							foreach( var t in tasks.OfType<QuadriTaskDefinition>().SelectMany( t => t.Successors.Where( s => !tasks.Contains( s ) ) ) )
							{
								selectionSets.Add( t );
							}
							ShowSuccessorTasksDialog.ShowTasks( selectionSets.First().Model, selectionSets.Select( t => t.TaskTypeID ), ApplicationBase.Instance.MainForm );
						}, string.Empty );
					return false;
				}
			}
			return true;
		}

		private void DeleteTasks(IEnumerable<ITaskType> tasksToDelete)
		{
			// Materialised once because the sequence is both flattened here and read again when
			// the form is built.
			IList<ITaskType> tasks = tasksToDelete as IList<ITaskType> ?? tasksToDelete.ToList();
			// All checks and the final deletion work on the flattened set, including folder
			// contents.
			var allTasks = ExtractTasks( tasks );
			if( !EnsureNoOtherSuccessors( allTasks.Keys ) )
			{
				return;
			}

			// Pre-set to an empty dictionary so the finally block has something to release even if
			// TryToProtect throws.
			var protectedTasks = new Dictionary<Guid, QuadriModel>();
			try
			{
				// Locks are held while the dialog is open and during the deletion, and the finally
				// block releases whichever ones were taken, including partial sets when locking
				// stopped halfway.
				if( !TryToProtect( allTasks, out protectedTasks ) )
				{
					MessageBox.Show( Resources.DeleteProtectedTasksText, ApplicationBase.Instance.Title, MessageBoxButtons.OK, MessageBoxIcon.Information );
					return;
				}
				var anyResult = AnyTaskHasResult( allTasks.Keys );
				// The input-as-result scan runs only when some task has a result, since without
				// results it cannot find anything.
				var anyInputAsResult = anyResult && GetAnyInputAsResult( allTasks.Keys );

				// Setup dialog
				var frm = SetupUserFormDeleteTasks( tasks, anyResult, anyInputAsResult, allTasks.Count );

				// Everything after a Yes answer, including further checks that may still cancel,
				// happens in DeleteTasksAnswerYes.
				var dlgResult = frm.ShowDialog( ApplicationBase.Instance.MainForm );
				if( DialogResult.Yes == dlgResult )
				{
					DeleteTasksAnswerYes( allTasks, anyResult, frm );
				}
			}
			finally
			{
				UnProtectTasks( protectedTasks );
			}
		}

		/// <summary>
		/// numberOfTasks is the flattened count, so a single selected folder holding tasks gets the
		/// multiple-task form, while the single form describes the first selected task.
		/// </summary>
		private static DeleteTaskForm SetupUserFormDeleteTasks( IEnumerable<ITaskType> taskTypes, bool anyResult, bool anyInputAsResult, int numberOfTasks )
		{
			DeleteTaskForm frm;
			if( numberOfTasks > 1 )
			{
				frm = new DeleteTaskForm( Resources.AskDeleteMultipleTasksTitle, string.Format( Resources.AskDeleteMultipleTaskMessage, numberOfTasks ), anyResult, !anyInputAsResult );
			}
			else
			{
				var task = taskTypes.First();
				var qTask = task as QuadriTaskDefinition;
				if( qTask != null )
				{
					var qTd = qTask;
					// When the task type is not registered, the raw type tag replaces its name and
					// no icon is shown.
					var taskTypeDef = Novapoint.TaskPerformerRegistry.FindTaskTypeDefinition( qTd.TaskTypeTag );
					var infoText = string.Format( "{0}\r\n{1}\r\n{2}: {3}", qTd.Name, taskTypeDef != null ? taskTypeDef.Name : qTd.TaskTypeTag, Resources.LabelLastModified, qTd.LastModified );
					frm = new DeleteTaskForm( Resources.AskDeleteSingleTaskTitle, Resources.AskDeleteSingleTaskMessage, infoText, taskTypeDef != null ? taskTypeDef.Icon : null, anyResult, !anyInputAsResult );
				}
				else
				{
					frm = new DeleteTaskForm( Resources.AskDeleteSingleTaskTitle, Resources.AskDeleteSingleTaskMessage, task.Name, null, anyResult, !anyInputAsResult );
				}
			}
			return frm;
		}

		/// <summary>
		/// Scans the results of every task and returns true only when they can all be deleted,
		/// reporting the first blocking category to the user log in a fixed order: read-only
		/// features or net elements, non-deletable sub-model features, net elements that are not
		/// new, then a confirmation about features on the network, and finally read-only associated
		/// features.
		/// </summary>
		private static bool EnsureNoReadOnlyResult(IEnumerable<ITaskType> tasks)
		{
			var howMany = 0;
			string firstTaskText = null;
			var resultReadOnlyFeatures = new List<QuadriFeatureItem>();
			var resultReadOnlySubModelFeatures = new List<QuadriFeatureItem>();
			var resultReadOnlyNetElements = new List<QuadriNetElementItem>();
			var resultNotNewNetElements = new List<QuadriNetElementItem>();
			var associatedReadOnlyFeatures = new SortedSet<QuadriFeatureItem>();
			var allFeatureIdsConnectedToNetElement = new List<int>();
			var allFeatureIdsConnectedToNetElementInConnectionMethod = new List<int>();
			foreach( var task in tasks )
			{
				++howMany;
				if( firstTaskText == null )
				{
					firstTaskText = task.ToString();
				}
				var featureSet = GetTaskFeatureResult( task );
				EnsureNoReadOnlyResultFeatures( featureSet, associatedReadOnlyFeatures, resultReadOnlyFeatures, resultReadOnlySubModelFeatures, task );
				if( featureSet != null )
				{
					// Feature results are gathered so that features connected to result net
					// elements, which are deleted anyway as results, are not reported below.
					allFeatureIdsConnectedToNetElement.AddRange( featureSet.GetFeaturesIdList() );
				}
				var netElementSet = GetTaskNetElementResult( task );
				EnsureNoReadOnlyResultNetElements( netElementSet, resultReadOnlyNetElements, resultNotNewNetElements, task );
				CollectFeaturesConnectedToNetElements( netElementSet, allFeatureIdsConnectedToNetElementInConnectionMethod );
			}
			// Only features linked to result net elements and not themselves results remain;
			// connection ids {5, 7, 7, 9} with feature results {7} leave {5, 9}, a count of 2.
			var distinctFeaturesIdFromFeatures = new List<int>( allFeatureIdsConnectedToNetElement.Distinct() );
			// All features id from connection method may be duplicate since a level-end feature can be connected to several netelements.
			var distinctfeatureIdsFromConnectionMethod = new List<int>( allFeatureIdsConnectedToNetElementInConnectionMethod.Distinct() );
			// Remove all the features id  from connection method that are in also among features.
			var distinctfeatureIdsNotInAlsoFeatures = distinctfeatureIdsFromConnectionMethod.Except( distinctFeaturesIdFromFeatures );

			var howManyNotDeletableObjects = resultReadOnlyFeatures.Count +
											 resultReadOnlyNetElements.Count;

			// Nothing blocks and nothing needs confirming, so deleting can go ahead without any
			// further message.
			if( ( howManyNotDeletableObjects ) == 0 &&
				resultReadOnlySubModelFeatures.Count == 0 &&
				associatedReadOnlyFeatures.Count == 0 &&
				resultNotNewNetElements.Count == 0 &&
				distinctfeatureIdsNotInAlsoFeatures.Count() == 0 )
			{
				// OK to delete
				return true;
			}
			if( howManyNotDeletableObjects > 0 )
			{
				// There are features that can not be deleted - Display object names
				var task = howMany == 1 ? string.Format( Resources.NovapointDeleteSupport_TaskCanNotBeDeletedReadOnlyResult, firstTaskText ) : Resources.NovapointDeleteSupport_TasksCanNotBeDeletedReadOnlyResult;
				var detailedText = "";

				// Above 5 objects only the count is shown, between 2 and 5 the names are listed,
				// and a single object gets its own message by kind.
				if( howManyNotDeletableObjects > 5 )
				{
					detailedText = string.Format( Resources.NovapointDeleteSupport_n_FeaturesReadOnly, howManyNotDeletableObjects );
				}
				else if( howManyNotDeletableObjects > 1 )
				{
					var featuresNames = string.Join( ", ", resultReadOnlyFeatures );
					var netElementsNames = string.Join(", ", resultReadOnlyNetElements);
					var objectNames = string.Join(", ", featuresNames, netElementsNames);
					detailedText = string.Format( Resources.NovapointDeleteSupport_TheFollowing_n_ObjectsReadOnly, howManyNotDeletableObjects, objectNames );
				}
				else if( 1 == resultReadOnlyFeatures.Count )
				{
					detailedText = string.Format( Resources.NovapointDeleteSupport_TheFeatureIsReadOnly, resultReadOnlyFeatures.First() );
				}
				else if( 1 == resultReadOnlyNetElements.Count )
				{
					detailedText = string.Format( Resources.NovapointDeleteSupport_TheNetElementIsReadOnly, resultReadOnlyNetElements.First() );
				}

				var userLogItem = new UserLogItem( 11001, task ) { DetailedText = detailedText };
				UserLog.Fatal( userLogItem );

				return false;
			}
			// Reached only when no read-only features or net elements were found, so at most one
			// fatal entry is written per call.
			if( resultReadOnlySubModelFeatures.Count > 0 )
			{
				// There are features that can not be deleted - Display object names
				var task = howMany == 1 ?
					string.Format( Resources.NovapointDeleteSupport_TaskCanNotBeDeletedSubModelFeatureResult, firstTaskText ) :
					Resources.NovapointDeleteSupport_TasksCanNotBeDeletedSubModelFeatureResult;
				var userLogItem = new UserLogItem( 11013, task ) { DetailedText = string.Format( Resources.NovapointDeleteSupport_n_FeaturesReadOnlySubModelFeature, resultReadOnlySubModelFeatures.Count ) };
				UserLog.Fatal( userLogItem );

				return false;
			}
			if( resultNotNewNetElements.Count > 0 )
			{
				var detailedText = "";

				if( resultNotNewNetElements.Count > 5 )
				{
					detailedText = string.Format( Resources.NovapointDeleteSupport_n_NetElementsNotNew, resultNotNewNetElements.Count );
				}
				else
				{
					var netElementsNames = string.Join(", ", resultNotNewNetElements);
					detailedText = string.Format( Resources.NovapointDeleteSupport_TheFollowing_n_NetElementsNotNew, resultNotNewNetElements.Count, netElementsNames );
				}

				// This message is always the multiple-task text, regardless of how many tasks are
				// being deleted.
				var task = Resources.NovapointDeleteSupport_TasksCanNotBeDeletedNoNewNetElementResult;
				var userLogItem = new UserLogItem( 11011, task ) { DetailedText = detailedText };
				UserLog.Fatal( userLogItem );

				return false;
			}
			if( distinctfeatureIdsNotInAlsoFeatures.Count() > 0 )
			{
				var message = string.Format( Resources.NovapointDeleteSupport_DisconnectFeaturesFromNetwork, distinctfeatureIdsNotInAlsoFeatures.Count() ) +
							  System.Environment.NewLine +
							  Resources.NovapointDeleteSupport_DisconnectFeaturesFromNetwork_Continue;
				// The default button is No, so just pressing Enter cancels the delete.
				var dlgResult = VnMessageBox.Show( ApplicationBase.Instance.MainForm, message, Resources.NovapointDeleteSupport_DisconnectingFeaturesFromNetworkDialogTitle,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 );
				if( dlgResult != DialogResult.Yes )
				{
					return false;
				}
			}
            // Log affected features as last because there can be many affected features and we do not want them push away
            // the TinPointObject delete issue.
            LogAssociatedReadOnlyFeatures(associatedReadOnlyFeatures, resultReadOnlyFeatures, true);
			// Associated read-only features already reported as read-only results are excluded
			// from the per-feature warnings; any remaining blocker still makes the check fail.
			return associatedReadOnlyFeatures.Count == 0;
		}

		/// <summary>
		/// Appends ids of features attached to each live node or reference link; other element
		/// types add nothing, and ids may repeat across elements.
		/// </summary>
		private static void CollectFeaturesConnectedToNetElements(QuadriNetElementSet netElementSet, List<int> allFeatureIdsConnectedToNetElement)
		{
			if( netElementSet == null )
			{
				return;
			}
			for( var i = 0 ; i < netElementSet.Count ; i++ )
			{
				var netElementItem = netElementSet.GetItem( i );
				if( netElementItem == null || !netElementItem.IsAlive ) // Object maybe already deleted - never mind
				{
					continue;
				}

				switch (netElementItem.NetElementType)
				{
					case QuadriNetElementItemType.Node:
						var featureSetNode = ( netElementItem as QuadriNetNode ).GetAllFeatures();
						allFeatureIdsConnectedToNetElement.AddRange( featureSetNode.GetFeaturesIdList() );
						break;
					case QuadriNetElementItemType.RefLink:
						var featureSet = ( netElementItem as QuadriRefLink ).GetAllFeatures();
						allFeatureIdsConnectedToNetElement.AddRange( featureSet.GetFeaturesIdList() );
						break;
				}
			}
		}

		/// <summary>
		/// Sorts each live net element into the read-only list, and for models from NVDB also into
		/// the not-new list when it is a reference link that is not new; one element can land in
		/// both lists.
		/// </summary>
		private static void EnsureNoReadOnlyResultNetElements(QuadriNetElementSet netElementSet, List<QuadriNetElementItem> resultReadOnlyNetElements, List<QuadriNetElementItem> resultNotNewNetElements, ITaskType task)
		{
			if( netElementSet == null )
			{
				return;
			}
			for( var i = 0 ; i < netElementSet.Count ; i++ )
			{
				var netElementItem = netElementSet.GetItem( i );
				if( netElementItem == null || !netElementItem.IsAlive ) // Object maybe already deleted - never mind
				{
					continue;
				}
				if( netElementItem.IsReadOnly )
				{
					resultReadOnlyNetElements.Add( netElementItem );
					m_Log.Warn( $"Can not delete net element '{netElementItem}' (Result of task '{task}'). It is read-only" );
					UserLog.Warn( new UserLogItem( 11006, string.Format( Resources.NovapointDeleteSupport_CanNotDeleteNetElementReadOnly, netElementItem, task ) ) { Item = netElementItem } );
				}
				if( netElementSet.Model.IsFromNVDB() )
				{
					if( netElementItem.NetElementType == QuadriNetElementItemType.RefLink && !netElementItem.IsNewOrLocallyNew )
					{
						resultNotNewNetElements.Add( netElementItem );
						m_Log.Warn( $"Can not delete net element '{netElementItem}' (Result of task '{task}'). It is not new." );
						UserLog.Warn( new UserLogItem( 11011, string.Format( Resources.NovapointDeleteSupport_CanNotDeleteNetElementNotNew, netElementItem, task ) ) { Item = netElementItem } );
					}
				}
			}
		}

		/// <summary>
		/// Adds to the shared set the read-only features associated with this task's results, and
		/// sorts its own result features into the read-only lists through
		/// LogReadOnlyResultFeatures.
		/// </summary>
		private static void EnsureNoReadOnlyResultFeatures(QuadriFeatureSet featureSet, SortedSet<QuadriFeatureItem> associatedReadOnlyFeatures, List<QuadriFeatureItem> resultReadOnlyFeatures, List<QuadriFeatureItem> resultReadOnlySubModelFeatures, ITaskType task)
		{
			if( featureSet == null )
			{
				return;
			}

			var assocReadOnlyFeatures = GetAssociatedReadOnlyFeatures( featureSet );

            associatedReadOnlyFeatures.UnionWith( assocReadOnlyFeatures );

			LogReadOnlyResultFeatures( featureSet, resultReadOnlyFeatures, resultReadOnlySubModelFeatures, task );
		}

		/// <summary>
		/// Sub-model element features are judged by CanBeDeleted, all others by a ReadOnly server
		/// state, and each hit is logged both to log4net and to the user log.
		/// </summary>
		private static void LogReadOnlyResultFeatures(QuadriFeatureSet featureSet, List<QuadriFeatureItem> resultReadOnlyFeatures, List<QuadriFeatureItem> resultReadOnlySubModelFeatures, ITaskType task)
		{
			for( var itemNr = 0 ; itemNr < featureSet.Count ; itemNr++ )
			{
				var feature = featureSet.GetItem( itemNr );
				if( feature == null )
				{
					continue;
				}
				if( QuadriFeatureTypeCategory.SubModelElements == feature.FeatureType.Category )
				{
					if( !feature.CanBeDeleted() )
					{
						resultReadOnlySubModelFeatures.Add( feature );
						m_Log.Warn( $"Can not delete feature '{feature}' (Result of task '{task}'). It is read-only" );
						UserLog.Warn( new UserLogItem( 11013, string.Format( Resources.NovapointDeleteSupport_CanNotDeleteSubModelFeature, feature, task ) ) { Item = feature } );
					}
				}
				else if( QuadriItemServerState.ReadOnly == feature.FeatureState )
				{
					resultReadOnlyFeatures.Add( feature );
					m_Log.Warn( $"Can not delete feature '{feature}' (Result of task '{task}'). It is read-only" );
					UserLog.Warn( new UserLogItem( 11002, string.Format( Resources.NovapointDeleteSupport_CanNotDeleteFeatureReadOnly, feature, task ) ) { Item = feature } );
				}
			}
		}

		/// <summary>
		/// Used when results are kept: warns when some kept result feature or net element would be
		/// left with no task having a specific result for it, and returns the user's Yes or No;
		/// with nothing at risk it returns true without asking.
		/// </summary>
		private static bool CheckForNonResultObjects(Dictionary<ITaskType, int>.KeyCollection tasks)
		{
			var howMany = 0;
			var resultIsMakingFeatureNotResultFeature = false;
			var resultFeatures = new HashSet<QuadriFeatureItem>();
			var resultNetElements = new HashSet<QuadriNetElementItem>();
			foreach( var task in tasks )
			{
				++howMany;
				var featureSet = GetTaskFeatureResult( task );
				if( featureSet != null )
				{
					for( var itemNr = 0 ; itemNr < featureSet.Count ; itemNr++ )
					{
						resultFeatures.Add( featureSet.GetItem( itemNr ) );
					}
				}
				var netElementSet = GetTaskNetElementResult( task );
				if( netElementSet != null )
				{
					for (var itemNr = 0; itemNr < netElementSet.Count; itemNr++)
					{
						resultNetElements.Add(netElementSet.GetItem(itemNr));
					}
				}
			}
			// No task has any result objects, so keeping them affects nothing.
			if( resultFeatures.Count == 0 && resultNetElements.Count == 0 )
			{
				return true;
			}

			// Check if any result object is only calculated by the tasks being deleted
			foreach( var feat in resultFeatures )
			{
				// A feature is skipped when another task outside the deletion set still has a
				// specific result that lists it; one with no known tasks, or only tasks being
				// deleted, sets the flag and ends the scan.
				var tasksForThisFeature = feat.Model.TaskTree.GetTaskDefinitions( feat.FeatureId );
				if( tasksForThisFeature != null )
				{
					if( !tasksForThisFeature.All( t => !t.HasSpecificResult || tasks.Contains( t ) ) )
					{
						continue;
					}
				}
				resultIsMakingFeatureNotResultFeature = true;
				break;
			}

			// The net-element scan runs only when no feature has already set the flag, using the
			// same rule with net-element results.
			if( !resultIsMakingFeatureNotResultFeature )
			{
				foreach( var netElement in resultNetElements )
				{
					var tasksForThisNetElement = netElement.Model.TaskTree.GetTaskDefinitions( netElement.NetElementId );
					if( tasksForThisNetElement != null )
					{
						if( !tasksForThisNetElement.All( t => !t.HasSpecificNetElementResult || tasks.Contains( t ) ) )
						{
							continue;
						}
					}
					resultIsMakingFeatureNotResultFeature = true;
					break;
				}
			}

			if( !resultIsMakingFeatureNotResultFeature )
			{
				return true;
			}

			var message = howMany == 1
					  ? Resources.NovapointDeleteSupport_DeletingSingleTaskMakesNonResultFeatures
					  : Resources.NovapointDeleteSupport_DeletingMultipleTasksMakesNonResultFeatures;
			message += Environment.NewLine + Environment.NewLine + Resources.NovapointDeleteSupport_AreYouSureToDelete;
			// The default button is No, so the delete goes ahead only on an explicit Yes.
			var dlgRet = VnMessageBox.Show( ApplicationBase.Instance.MainForm, message, Resources.NovapointDeleteSupport_NonResultFeatures, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 );
			return dlgRet == DialogResult.Yes;
		}

		private static void DeleteTasksAnswerYes(Dictionary<ITaskType, int> allTasks, bool anyResult, DeleteTaskForm frm)
		{
			// The checkbox decides which check runs: deleting results needs every result object to
			// be deletable, while keeping them needs the user to accept results left without a
			// task.
			if( anyResult )
			{
				if( frm.DeleteResultChecked )
				{
					if( !EnsureNoReadOnlyResult( allTasks.Keys ) )
					{
						return;
					}
				}
				else
				{
					if( !CheckForNonResultObjects( allTasks.Keys ) )
					{
						return;
					}
				}
			}

			var dataManager = ApplicationBase.DataManager;
			dataManager.BeginUpdate();
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Order: Deepest levels first to avoid error messages during deletion
				var sortedTasks = allTasks.ToList();
				// Sorts by level in descending order, so levels 0, 2, 1 are deleted in the order
				// 2, 1, 0 and contents go before their folders.
				sortedTasks.Sort( ( x, y ) => y.Value.CompareTo( x.Value ) );
				foreach( var task in sortedTasks.Select( vp => vp.Key ) )
				{
					// Results of each task are deleted right before that task, and only when the
					// user chose to delete results.
					if( anyResult && frm.DeleteResultChecked )
					{
						var dim = GetTaskFeatureResult( task );
						if( dim != null )
						{
							dim.DeleteFeatures();
						}
						var netElementSet = GetTaskNetElementResult( task );
						if( netElementSet != null )
						{
							netElementSet.DeleteNetElements();
						}
					}
					task.Delete();
				}
			}
			finally
			{
				dataManager.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Releases each lock through the model it was taken on; entries with a null model are only
		/// logged as warnings, and the info message is written only when no warning was needed.
		/// </summary>
		private static void UnProtectTasks( Dictionary<Guid, QuadriModel> protectedTasks )
		{
			var unProtectedOk = new List<Guid>();
			var failCounter = false;
			foreach( var protectedTask in protectedTasks )
			{
				var model = protectedTask.Value;
				if( model != null )
				{
					model.TaskLocks.UnprotectTask( protectedTask.Key );
					unProtectedOk.Add( protectedTask.Key );
				}
			}

			foreach( var featureId in protectedTasks.Where( protectedTask => !unProtectedOk.Contains( protectedTask.Key ) ) )
			{
				m_Log.WarnFormat( "Unable to remove task protection for task '{0}'", featureId );
				failCounter = true;
			}
			if( !failCounter )
			{
				m_Log.Info( "All protected tasks unprotected ok" );
			}
		}

		/// <summary>
		/// Locks every task definition in the set through its model's TaskLocks and records each
		/// one taken; when ProtectTask returns false it stops and returns false, leaving the locks
		/// already taken in the out dictionary for the caller to release.
		/// </summary>
		private static bool TryToProtect( Dictionary<ITaskType, int> allTasks, out Dictionary<Guid, QuadriModel> protecedTasks )
		{
			protecedTasks = new Dictionary<Guid, QuadriModel>();
			foreach( var task in allTasks.Keys.OfType<QuadriTaskDefinition>() )
			{
				var model = task.Model;
				var guid = task.GUID;
				var failed = model.TaskLocks.ProtectTask( guid );
				if( !failed )
				{
					return false;
				}
				protecedTasks.Add( guid, model );

			}
			return true;
		}

		/// <summary>
		/// True when at least one task uses some of its own results as input; the caller passes the
		/// negation of this to the form.
		/// </summary>
		private static bool GetAnyInputAsResult(IEnumerable<ITaskType> tasks)
		{
			if( tasks == null )
			{
				throw new ArgumentNullException( "tasks" );
			}

			return tasks.Any( IsAnyInputObjectIncludedInResult );
		}

		/// <summary>
		/// Compares each result id with the objects selected by the task's input feature queries
		/// and returns true on the first overlap.
		/// </summary>
		private static bool IsAnyInputObjectIncludedInResult(ITaskType taskType)
		{
			var task = taskType as QuadriTaskDefinition;
			if( task == null )
			{
				return false;
			}

			// Get result object ids
			var zSpecificResult = task.HasSpecificResult;
			var zSpecificNetElementResult = task.HasSpecificNetElementResult;
			if( !zSpecificResult && !zSpecificNetElementResult )
			{
				return false;
			}

			var taskTypeDef = Novapoint.TaskPerformerRegistry.FindTaskTypeDefinition( task.TaskTypeTag );
			if( taskTypeDef == null )
			{
				// An unregistered task type cannot be inspected, so it is treated as using its
				// results as input.
				return true; // Better safe than sorry!
			}

			// Import-process tasks are treated as never using their results as input.
			if( taskTypeDef.Tag == ImportProcessTaskSerializer.TaskTypeTag )
			{
				return false;
			}

			// Does this task have any FeatureQuery "Event" parameters?
			if( !taskTypeDef.Properties.Any( tpd => tpd.IsInputFeatureQuery() ) )
			{
				return false;
			}

			// We have some FeatureQuery objects - Check if any of the result objects are used as input
			var taskSerializer = new GenericTaskSerializer( taskTypeDef );
			var execution = task.LastExecution;
			if( execution != null )
			{
				// Query parameters come from the last execution when there is one, otherwise from
				// the task's current settings.
				taskSerializer.Initialize( execution );
			}
			else
			{
				taskSerializer.Initialize( task );
			}
			if( zSpecificResult )
			{
				// Get result object ids
				var resultObjectIds = new HashSet<int>();
				var featureSet = task.Model.Project.GetFeatures( task.LastExecution.ResultQuery, true );
				for( var i = 0 ; i < featureSet.Count ; i++ )
				{
					var resultItem = featureSet.GetItem( i );
					resultObjectIds.Add( resultItem.FeatureId );
				}
				// Keeps the set reachable until the ids have been read from it.
				GC.KeepAlive( featureSet ); // Needed unless we implement IDisposable
				// Check if any of the result ids exists in any of the query selection sets
				var fqProperties = taskTypeDef.Properties.Where( tpd => tpd.IsInputFeatureQuery() );
				foreach( var tpd in fqProperties )
				{
					var selection = taskSerializer.GetSelection( tpd );
					// An input query whose result is not a feature set is skipped.
					var selResult = ( (ObjectModel)taskType.Model ).RunQueryInMemory( selection ) as QuadriFeatureSet;
					if( selResult != null )
					{
						for( var i = 0 ; i < selResult.Count ; i++ )
						{
							var item = selResult.GetItem( i );
							if( resultObjectIds.Contains( item.FeatureId ) )
							{
								return true;
							}
						}
						GC.KeepAlive( selResult ); // Needed unless we implement IDisposable
					}
				}
			}
			if( zSpecificNetElementResult )
			{
				// Get result object ids
				var resultObjectIds = new HashSet<int>();
				// Same comparison as above, matching net-element ids of the result with those
				// selected by each input query.
				var netElementSet = task.Model.Project.GetNetElements( task.LastExecution.NetElementResultQuery, true );
				for( var i = 0; i < netElementSet.Count; i++ )
				{
					var resultItem = netElementSet.GetItem( i );
					resultObjectIds.Add( resultItem.NetElementId );
				}
				GC.KeepAlive( netElementSet ); // Needed unless we implement IDisposable
				// Check if any of the result ids exists in any of the query selection sets
				var fqProperties = taskTypeDef.Properties.Where( tpd => tpd.IsInputFeatureQuery() );
				foreach( var tpd in fqProperties )
				{
					var selection = taskSerializer.GetSelection( tpd );
					var selResult = ( (ObjectModel)taskType.Model ).RunQueryInMemory( selection ) as QuadriNetElementSet;
					if( selResult != null )
					{
						for( var i = 0; i < selResult.Count; i++ )
						{
							var item = selResult.GetItem( i );
							if( resultObjectIds.Contains( item.NetElementId ) )
							{
								return true;
							}
						}
						GC.KeepAlive( selResult ); // Needed unless we implement IDisposable
					}
				}
			}

			// No result object was found among any input selection.
			return false;
		}

		#endregion
	}
}
