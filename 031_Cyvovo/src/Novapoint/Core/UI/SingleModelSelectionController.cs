using System;
using Cyvovo.Core.CoordinateOperations;
using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// A <see cref="IFeatureQuerySelectionController"/> for selecting features in a single model
	/// </summary>
	internal sealed class SingleModelSelectionController : FeatureQuerySelectionControllerBase
	{
		#region Construction

		/// <summary>
		/// Creates a new <see cref="FeatureQuerySelectionControllerBase"/> for selecting features in a single model
		/// </summary>
		public SingleModelSelectionController(QuadriModel quadriModel, QuadriSelection selectionQuery, bool processBasedQuery, bool readOnly)
			: base(selectionQuery, ExtractCrsData(quadriModel), processBasedQuery, readOnly)
		{
			// Validated here as well as in ExtractCrsData, because the base constructor has
			// already run by this point and a null model would otherwise only fail on the event
			// subscriptions.
			if (quadriModel == null) throw new ArgumentNullException(nameof(quadriModel));
			QuadriModel = quadriModel;
			// These subscriptions keep the model referencing this controller until Dispose removes
			// them, so every instance must be disposed.
			QuadriModel.ObjectsAdded += QuadriModelObjectsAdded;
			QuadriModel.ObjectsRemoved += QuadriModelObjectsRemoved;
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Gets the underlying <see cref="QuadriModel"/>
		/// </summary>
		public QuadriModel QuadriModel { get; }

		/// <summary>
		/// Gets whether the current task selection should be respected while querying. 
		/// </summary>
		/// <value>True if task selection should be respected. False if no tasks are selected and all tasks should be implicitly available</value>
		/// <remarks>
		/// This flag is usually used to show features affected by the current task selection. <br/>
		/// If <see cref="TaskSelectionInUse"/> is false the user wants to see all features no matter if some features are currently not affected by selected tasks. 
		/// </remarks>
		public override bool TaskSelectionInUse => SelectionQuery.ChoosenTaskDefinitionIds.Count != 0;

		/// <summary>
		/// Gets the checkstate of a <see cref="QuadriTaskDefinition"/> relative to the current selection state
		/// </summary>
		/// <param name="taskDefinition">The task definition</param>
		public override System.Windows.Forms.CheckState GetTaskCheckState(QuadriTaskDefinition taskDefinition)
		{
			if (taskDefinition == null) throw new ArgumentNullException(nameof(taskDefinition));
			// The check state is two-valued here: a task is either in the chosen id set or not, so
			// Indeterminate is never returned.
			return TaskSelection.Contains(taskDefinition.TaskTypeID) ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
		}

		/// <summary>
		/// Sets the checked state the specified <see cref="QuadriTaskDefinition"/>.
		/// </summary>
		/// <param name="taskDefinition">The task definition that should checked</param>
		/// <param name="checkedValue">Indicates whether the task should be checked or unchecked</param>
		public override void SetTaskChecked(QuadriTaskDefinition taskDefinition, bool checkedValue)
		{
			EnsureNotReadOnly();
			if (taskDefinition == null) throw new ArgumentNullException(nameof(taskDefinition));
			// Only a real change starts an update, so re-checking an already checked task raises
			// no notification and keeps the cache.
			if (checkedValue != TaskSelection.Contains(taskDefinition.TaskTypeID))
			{
				// The add or remove, the notification and the cache reset all happen inside one
				// query update bracket, so listeners see a single change.
				BeginUpdateQuery();
				if (checkedValue)
				{
					TaskSelection.Add(taskDefinition.TaskTypeID);
				}
				else
				{
					TaskSelection.Remove(taskDefinition.TaskTypeID);
				}
				NotifyChange();
				// The cached feature ids were computed from the old task selection and would give
				// wrong counts if kept.
				ClearFilteredInstanceCountCache();
				EndUpdateQuery();
			}
		}

		/// <summary>
		/// Gets the filtered feature count for the specified <see cref="QuadriFeatureTypeItem"/>
		/// </summary>
		/// <param name="featureTypeItem">The feature type item</param>
		/// <returns>The number of features in the model that match the current filtering</returns>
		public override int GetFilteredFeatureCount(QuadriFeatureTypeItem featureTypeItem)
		{
			if (featureTypeItem == null) throw new ArgumentNullException(nameof(featureTypeItem));
			EnsureFilteredInstanceCache();
			// A feature type with no matching features has no entry in the cache, which reads as a
			// count of zero.
			return m_FilteredInstanceCache.TryGetValue(featureTypeItem.FeatureTypeId, out var set) ? set.Count : 0;
		}

		/// <summary>
		/// Gets whether the specified <see cref="QuadriFeatureItem"/> is within the currently used filter
		/// </summary>
		/// <param name="featureItem">The feature that should be checked</param>
		/// <returns>true if the item is within the filter, false otherwise</returns>
		public override bool IsFeatureInFilter(QuadriFeatureItem featureItem)
		{
			if (featureItem == null) throw new ArgumentNullException(nameof(featureItem));
			EnsureFilteredInstanceCache();
			// A type missing from the cache means that no feature of that type matched, so the
			// result is false rather than an error.
			return m_FilteredInstanceCache.TryGetValue(featureItem.FeatureTypeId, out var set) && set.Contains(featureItem.FeatureId);
		}

		#endregion

		#region Overridden

		/// <inheritdoc />
		public override void BeginUpdate()
		{
			EnsureNotReadOnly();
			// The query bracket opens before the base bracket and, in EndUpdate, closes after it,
			// so the two nest the same way on entry and exit.
			BeginUpdateQuery();
			base.BeginUpdate();
		}

		/// <inheritdoc />
		public override void EndUpdate()
		{
			base.EndUpdate();
			EndUpdateQuery();
		}

		/// <inheritdoc />
		protected override void NotifyLocationChanged()
		{
			// location changes result in clearing the filtered counts, otherwise we could get invalid counts for visible features (only if a feature changes the type definition)
			ClearFilteredInstanceCountCache();
		}

		/// <summary>
		/// Releases the resources used by this instance
		/// </summary>
		/// <param name="disposing">true to dispose the managed resources as well as the unmanaged once</param>
		/// <remarks>
		/// This method is only called once as long as Disposed is set to true
		/// </remarks>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribing only on the first disposing call avoids removing handlers twice and
			// touching the model from a finalizer.
			if (!Disposed && disposing)
			{
				QuadriModel.ObjectsAdded -= QuadriModelObjectsAdded;
				QuadriModel.ObjectsRemoved -= QuadriModelObjectsRemoved;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private Members

		// the feature ids matching the current filter, per feature type
		private Dictionary<int, HashSet<int>> m_FilteredInstanceCache;

		// return the task selected
		private ChoosenIdSet TaskSelection => SelectionQuery.ChoosenTaskDefinitionIds;

		private void QuadriModelObjectsAdded(object sender, ObjectModelEventArgs e)
		{
		}

		private void QuadriModelObjectsRemoved(object sender, ObjectModelEventArgs e)
		{
		}

		// requests that the cache with filtered feature type counts is cleared
		private void ClearFilteredInstanceCountCache()
		{
			// Clearing is lazy: the cache is rebuilt on the next count or filter lookup, not here.
			m_FilteredInstanceCache = null;
		}

		// builds a cache with filtered feature type counts
		private void EnsureFilteredInstanceCache()
		{
			// just create it if it's not there
			if (m_FilteredInstanceCache == null)
			{
				// create the dictionary
				m_FilteredInstanceCache = new Dictionary<int, HashSet<int>>();
				// build and run a query only using the task selection
				var taskQuery = new QuadriSelection(QuadriModel.ModelId);
				// The copy keeps the task selection of the live query but is then widened to every
				// feature type, so one run fills counts for all types.
				taskQuery.Assign(SelectionQuery);
				taskQuery.FeatureQuery.SelectAll = true;
				taskQuery.FeatureQuery.SelectedFeatureTypes.Clear();
				// The result set is disposed after the loop; only the feature type and feature ids
				// are kept from each item.
				using (var instances = QuadriModel.Project.GetFeaturesBySelection(taskQuery, QuadriModel.TaskTree, true))
				{
					for (var k = 0; k < instances.Count; ++k)
					{
						var item = instances.GetItem(k);
						// Ids go into a set per type, so a feature returned twice is counted once.
						if (!m_FilteredInstanceCache.TryGetValue(item.FeatureTypeId, out var instanceIdSet))
						{
							instanceIdSet = new HashSet<int>();
							m_FilteredInstanceCache[item.FeatureTypeId] = instanceIdSet;
						}
						instanceIdSet.Add(item.FeatureId);
					}
				}
			}
		}

		/// <summary>
		/// Static because it runs as a base constructor argument, before the instance exists.
		/// </summary>
		private static ICrsData ExtractCrsData(QuadriModel quadriModel)
		{
			if (quadriModel == null) throw new ArgumentNullException(nameof(quadriModel));
			return quadriModel.Project.CRS;
		}

		#endregion
	}
}
