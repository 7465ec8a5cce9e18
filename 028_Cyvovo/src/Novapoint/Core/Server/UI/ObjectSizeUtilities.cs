/*
 * Static helpers that build the rows and totals for the object size view and the counts for the
 * change summary. Feature and net element sets are taken from the model's project, optionally
 * narrowed by an ItemsToShare filter, and turned into size items. Their sizes come from each set's
 * per-item stream sizes, while task definitions get the stream size of their task type. When no
 * filter is given, the summed item sizes are compared with the whole repository stream, and any
 * gap over the minimum becomes an extra overhead row. Separate counting methods tally new,
 * updated, deleted and dirty items without building rows.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
	static class ObjectSizeUtilities
	{
		/// <summary>
		/// Smallest gap, in bytes, between the item total and the stream total that earns an
		/// overhead row.
		/// </summary>
		const UInt64 MinimumUnaccountedForSize = 2048;

		static readonly ILog m_Log = LogManager.GetLogger((MethodBase.GetCurrentMethod().DeclaringType));

		static QuadriFeatureSet GetModifiedFeatures(QuadriFeatureSet features)
		{
			// Declared outside the try so the log line can name the item being processed when an
			// exception is raised.
			QuadriFeatureItem iteratedFeature = null;

			QuadriFeatureSet modifiedFeatures;
			try
			{
				// Null when the input set or its project is missing; the caller then gets null
				// instead of an empty set.
				modifiedFeatures = features?.Project?.GetEmptyFeatureSet();

				if (modifiedFeatures == null)
					return null;

				for (int i = 0; i < features.Count; i++)
				{
					iteratedFeature = features.GetItem(i);
					QuadriItemServerState state = iteratedFeature.FeatureState;

					// Only new and updated features are copied; unchanged and deleted ones are
					// dropped.
					if (state == QuadriItemServerState.FEATURE_NEW ||
					    state == QuadriItemServerState.FEATURE_UPDATED)
						modifiedFeatures.AddItem(iteratedFeature);
				}
			}
			catch (Exception)
			{
				m_Log.Error($"GetModifiedFeatures() exception. features = {features}, features?.Project = {features?.Project}, iteratedFeature = {iteratedFeature}");

				// The exception is rethrown after logging, so callers still see the failure.
				throw;
			}

			return modifiedFeatures;
		}

		internal static QuadriFeatureSet GetModifiedFeatures(QuadriModel model, ItemsToShare itemsToShare)
		{
			// Without a filter the whole feature set is scanned; with one, a query limited to the
			// filter's feature IDs, grouped by type, fetches the candidates first.
			if (itemsToShare == null)
				return GetModifiedFeatures(model?.Project?.GetCompleteFeatureSet());
			var featureQuery = new QuadriFeatureQuery
			                   {
				                   SelectAll = false
			                   };
			featureQuery.SetFeatureInstances(itemsToShare.FeatureIDs);
			return GetModifiedFeatures(model?.Project?.GetFeatures(featureQuery, groupByType: true));
		}

		internal static QuadriNetElementSet GetModifiedNetElements(QuadriNetElementSet netElements)
		{
			// Same selection as for features, without the logging wrapper, returning null when the
			// set or its project is missing.
			QuadriNetElementSet modifiedNetElements = netElements?.Project?.GetEmptyNetElementSet();

			if (modifiedNetElements == null)
				return null;

			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem current = netElements.GetItem(i);
				QuadriItemServerState state = current.NetElementState;

				if (state == QuadriItemServerState.FEATURE_NEW ||
				    state == QuadriItemServerState.FEATURE_UPDATED)
					modifiedNetElements.AddItem(current);
			}

			return modifiedNetElements;
		}

		internal static QuadriNetElementSet GetModifiedNetElements(QuadriModel model, ItemsToShare itemsToShare)
		{
			QuadriProject project = model.Project;

			// With no filter the complete set is scanned; otherwise the set is built from the
			// filter's net element IDs.
			if (itemsToShare == null)
				return GetModifiedNetElements(project.GetCompleteNetElementSet());

			QuadriNetElementSet allNetElements = project.GetNetElementSetFromIds(model, itemsToShare.NetElementIDs);
			return GetModifiedNetElements(allNetElements);
		}

		static void AddItems(QuadriFeatureSet features, List<IObjectSizeItem> items, ItemsToShare itemsToShare, bool deleted, ref UInt64 accumulatedSize)
		{
			// Sizes are matched to items by position; an index past the end of the list gives size
			// zero.
			List<UInt64> sizes = features.GetAllStreamSizes();

			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem feature = features.GetItem(i);
				QuadriItemServerState state = feature.FeatureState;

				// Within a deleted set, items still in the new state are left out, so they add
				// neither a row nor any size.
				if (deleted && state == QuadriItemServerState.FEATURE_NEW)
					continue;

				if (itemsToShare != null && !itemsToShare.FeatureIDs.Contains(feature.FeatureId))
					continue;

				// Each kept feature becomes a row, and its size goes into the running total shared
				// by all four calls in the combined overload.
				var item = new FeatureSizeItem(feature, deleted);
				UInt64 size = 0;
				if (sizes.Count > i)
					size = sizes[i];
				item.SetSize(size);
				items.Add(item);
				accumulatedSize += size;
			}
		}

		/// <summary>
		/// Mirrors the feature overload for net elements, with the same position-matched sizes and
		/// the same filters.
		/// </summary>
		static void AddItems(QuadriNetElementSet netElements, List<IObjectSizeItem> items, ItemsToShare itemsToShare, bool deleted, ref UInt64 accumulatedSize)
		{
			List<UInt64> sizes = netElements.GetAllStreamSizes();

			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem netElement = netElements.GetItem(i);
				QuadriItemServerState state = netElement.NetElementState;

				if (deleted && state == QuadriItemServerState.FEATURE_NEW)
					continue;

				if (itemsToShare != null && !itemsToShare.NetElementIDs.Contains(netElement.NetElementId))
					continue;

				var item = new NetElementSizeItem(netElement, deleted);
				UInt64 size = 0;
				if (sizes.Count > i)
					size = sizes[i];
				item.SetSize(size);
				items.Add(item);
				accumulatedSize += size;
			}
		}

		static UInt64 AddItems(List<IObjectSizeItem> items, QuadriFeatureSet features, QuadriNetElementSet netElements, QuadriFeatureSet deletedFeatures, QuadriNetElementSet deletedNetElements, ItemsToShare itemsToShare)
		{
			UInt64 accumulatedSize = 0;
			// The order of these calls sets the order of the rows: features, deleted features, net
			// elements, then deleted net elements.
			AddItems(features, items, itemsToShare, false, ref accumulatedSize);
			AddItems(deletedFeatures, items, itemsToShare, true, ref accumulatedSize);
			AddItems(netElements, items, itemsToShare, false, ref accumulatedSize);
			AddItems(deletedNetElements, items, itemsToShare, true, ref accumulatedSize);

			// Without a filter the returned total is the summed feature stream, not the item
			// total; with a filter it is the item total.
			if (itemsToShare == null)
			{
				// Examine size of feature repository stream and verify that the accumulated size of each
				// individual feature (AddItems loop above) is largy congruent with the total size.

				UInt64 featureStreamSize = 0;
				// Only the features set is summed here, while accumulatedSize also holds deleted
				// features and net elements.
				foreach (UInt64 featureSize in features.GetAllStreamSizes())
				{
					featureStreamSize += featureSize;
				}

				// E.g. items totalling 10000 bytes against a 13000-byte stream: 10000 + 2048 =
				// 12048 is below 13000, so a 3000-byte overhead row is added; a 12000-byte stream
				// adds none.
				if (accumulatedSize + MinimumUnaccountedForSize < featureStreamSize)
				{
					// Add an entry for unaccounted for feature stream size
					var overheadItem = new SpecialSizeItem
					                   {
						                   Name = Resource1.FeaturesOverhead,
						                   CategoryName = Resource1.MiscellaneousCategory
					                   };
					overheadItem.SetSize(featureStreamSize - accumulatedSize);
					items.Add(overheadItem);
				}

				return featureStreamSize;
			}
			return accumulatedSize;
		}

		internal static bool HasNewOrModifiedTaskExecutions(QuadriTaskDefinition taskDef)
		{
			// False when the definition has no last execution; otherwise true if that execution is
			// new or updated.
			QuadriTaskExecution taskExecution = taskDef.LastExecution;
			return taskExecution != null && (taskExecution.IsNew || taskExecution.IsUpdated);
		}

		static UInt64 AddTaskDefinitions(List<IObjectSizeItem> items, QuadriModel model, ItemsToShare itemsToShare, bool modifiedOnly)
		{
			UInt64 addedTaskSize = 0;
			QuadriTaskTree taskTree = model.TaskTree;
			List<QuadriTaskDefinition> tasks = taskTree.GetAllTaskDefinitions();
			Dictionary<int, UInt64> typeSizes = taskTree.GetAllStreamSizes();
			foreach (QuadriTaskDefinition taskDef in tasks)
			{
				// Definitions that are both new and deleted never get a row.
				if (taskDef.IsDeleted && taskDef.IsNew)
					continue;
				// In modified-only mode a definition is kept when it is new, updated or deleted,
				// or when its last execution is new or updated.
				if (modifiedOnly && !taskDef.IsNew && !taskDef.IsUpdated && !taskDef.IsDeleted && !HasNewOrModifiedTaskExecutions(taskDef))
					continue;
				if (itemsToShare != null && !itemsToShare.TaskTypeIDs.Contains(taskDef.TaskTypeID))
					continue;

				var item = new TaskSizeItem(taskDef);
				UInt64 size = 0;
				// Size is per task type: a type missing from the dictionary gives zero, and each
				// of several definitions of one type gets that type's full size.
				typeSizes.TryGetValue(taskDef.TaskTypeID, out size);
				item.SetSize(size);
				addedTaskSize += size;
				items.Add(item);
			}

			if (itemsToShare == null)
			{
				// Examine size of tasks repository stream and verify that the accumulated size of each
				// individual task and execution (loop above) is largy congruent with the total size.

				UInt64 taskStreamSize = taskTree.GetStreamSize(modifiedOnly);

				if (addedTaskSize + MinimumUnaccountedForSize < taskStreamSize)
				{
					// Add an entry for unaccounted for task stream size
					var overheadItem = new SpecialSizeItem
					                   {
						                   Name = Resource1.TasksOverhead,
						                   CategoryName = Resource1.MiscellaneousCategory
					                   };
					overheadItem.SetSize(taskStreamSize - addedTaskSize);
					items.Add(overheadItem);
				}
				return taskStreamSize;
			}

			return addedTaskSize;
		}

		internal static Tuple<UInt64, List<IObjectSizeItem>> GetModifiedItems(QuadriModel model, ItemsToShare itemsToShare)
		{
			QuadriProject project = model?.Project;
			// With no project the tuple holds size 0 and a null list, so callers must check the
			// list before use.
			if (project == null)
				return new Tuple<UInt64, List<IObjectSizeItem>>(0, null);

			QuadriFeatureSet allFeatures = project.GetCompleteFeatureSet();
			QuadriNetElementSet allNetElements = project.GetCompleteNetElementSet();

			QuadriFeatureSet deletedFeatures = project.GetDeletedFeatureSet();
			QuadriNetElementSet deletedNetElements = project.GetDeletedNetElementSet();

			var items = new List<IObjectSizeItem>();
			// Complete and deleted sets go in, narrowed only by the filter; tasks are limited to
			// changed ones by passing true below.
			UInt64 allAddedObjectSize = AddItems(items, allFeatures, allNetElements, deletedFeatures, deletedNetElements, itemsToShare);

			// The first tuple item is the object total plus the task total, each as returned by
			// the helpers above.
			UInt64 allFeatureAndTaskRepoSize = allAddedObjectSize + AddTaskDefinitions(items, model, itemsToShare, true);

			return new Tuple<UInt64, List<IObjectSizeItem>>(allFeatureAndTaskRepoSize, items);
		}

		internal static Tuple<UInt64, List<IObjectSizeItem>> GetAllItems(QuadriModel model)
		{
			// Works like GetModifiedItems with no filter and with every task definition, unchanged
			// ones included.
			QuadriProject project = model.Project;

			QuadriFeatureSet allFeatures = project.GetCompleteFeatureSet();
			QuadriNetElementSet allNetElements = project.GetCompleteNetElementSet();

			QuadriFeatureSet deletedFeatures = project.GetDeletedFeatureSet();
			QuadriNetElementSet deletedNetElements = project.GetDeletedNetElementSet();

			var items = new List<IObjectSizeItem>();
			UInt64 allObjectSize = AddItems(items, allFeatures, allNetElements, deletedFeatures, deletedNetElements, null);

			UInt64 allFeatureAndTaskRepoSize = allObjectSize + AddTaskDefinitions(items, model, null, false);

			return new Tuple<UInt64, List<IObjectSizeItem>>(allFeatureAndTaskRepoSize, items);
		}

		internal static void CountFeatures(QuadriFeatureSet features, out int numNew, out int numUpdated, out int numDirty)
		{
			numNew = numUpdated = numDirty = 0;

			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem feature = features.GetItem(i);

				// Dirty is counted before the state check, so a dirty deleted feature still counts
				// as dirty, though not as new or updated.
				if (feature.IsDirty)
					++numDirty;

				QuadriItemServerState state = feature.FeatureState;

				if (state == QuadriItemServerState.FEATURE_DELETED)
					continue;

				// States other than new and updated add to neither count.
				if (state == QuadriItemServerState.FEATURE_NEW)
					++numNew;
				else if (state == QuadriItemServerState.FEATURE_UPDATED)
					++numUpdated;
			}
		}

		internal static void CountNetElements(QuadriNetElementSet netElements, out int numNew, out int numUpdated, out int numDirty)
		{
			numNew = numUpdated = numDirty = 0;

			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem netElement = netElements.GetItem(i);

				// Counted the same way as features: dirty first, then deleted entries are skipped.
				if (netElement.IsDirty)
					++numDirty;

				QuadriItemServerState state = netElement.NetElementState;

				if (state == QuadriItemServerState.FEATURE_DELETED)
					continue;

				if (state == QuadriItemServerState.FEATURE_NEW)
					++numNew;
				else if (state == QuadriItemServerState.FEATURE_UPDATED)
					++numUpdated;
			}
		}

		internal static int CountDeletedFeatures(QuadriModel model, ItemsToShare itemsToShare)
		{
			int numDeleted = 0;
			QuadriFeatureSet features = model.Project.GetDeletedFeatureSet();
			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem feature = features.GetItem(i);

				// Deleted features still in the new state are not counted, matching the rows
				// AddItems leaves out.
				if (feature.FeatureState == QuadriItemServerState.FEATURE_NEW)
					continue;

				if (itemsToShare != null && !itemsToShare.FeatureIDs.Contains(feature.FeatureId))
					continue;

				++numDeleted;
			}
			return numDeleted;
		}

		internal static int CountDeletedNetElements(QuadriModel model, ItemsToShare itemsToShare)
		{
			int numDeleted = 0;
			QuadriNetElementSet netElements = model.Project.GetDeletedNetElementSet();
			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem netElement = netElements.GetItem(i);

				// As for features, new-state entries and those outside the filter are skipped.
				if (netElement.NetElementState == QuadriItemServerState.FEATURE_NEW)
					continue;

				if (itemsToShare != null && !itemsToShare.NetElementIDs.Contains(netElement.NetElementId))
					continue;

				++numDeleted;
			}
			return numDeleted;
		}

		internal static void CountTasks(QuadriModel model, ItemsToShare itemsToShare, out int numNew, out int numUpdated, out int numDeleted)
		{
			numNew = numUpdated = numDeleted = 0;
			// Counts task types rather than task definitions.
			foreach (QuadriTaskType taskType in model.TaskTree.TaskIndex.All)
			{
				if (taskType.IsNew && taskType.IsDeleted)
					continue;

				if (itemsToShare != null && !itemsToShare.TaskTypeIDs.Contains(taskType.TaskTypeID))
					continue;

				// Each type counts once, checked as deleted first, then new, then updated: a type
				// that is both updated and deleted counts only as deleted.
				if (taskType.IsDeleted)
					++numDeleted;
				else if (taskType.IsNew)
					++numNew;
				else if (taskType.IsUpdated)
					++numUpdated;
			}
		}
	}
}
