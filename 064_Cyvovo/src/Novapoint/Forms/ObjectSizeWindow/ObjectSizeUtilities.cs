/*
 * Builds lists of size entries for a model's features, net elements and task definitions, either
 * only those new or changed (GetModifiedItems) or everything (GetAllItems), and returns them with
 * a total byte size. The public getters first narrow each set to items whose server state is New,
 * Updated or UpdatedFromServer. The private AddItems overloads then pair each item with the stream
 * size at the same index and sum those sizes through one shared ref accumulator. Without a share
 * filter, any gap between the summed item sizes and the total stream size is reported as a
 * separate overhead entry. Counting helpers supply new, updated, dirty and deleted totals for
 * display.
 */
using System.Collections.Generic;
using System.Threading;
using QuadriBIMClientAPI.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Novapoint.Properties;
using SpecialSizeItem = Cyvovo.Novapoint.Core.Server.UI.SpecialSizeItem;
using TaskSizeItem = Cyvovo.Novapoint.Core.Server.UI.TaskSizeItem;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
	public static class ObjectSizeUtilities
	{
		/// <summary>
		/// Smallest gap, in bytes, between the summed item sizes and the total stream size that is
		/// worth showing as an overhead entry. For example, a sum of 10000 and a total of 11000
		/// gives no entry, because 10000 + 2048 is not below 11000.
		/// </summary>
		private const ulong MinimumUnaccountedForSize = 2048;

		private static readonly log4net.ILog s_Log = log4net.LogManager.GetLogger(typeof(ObjectSizeUtilities));

		#region folder data
		/// <summary>
		/// Copies into a fresh empty set from the same project only the features in state New,
		/// Updated or UpdatedFromServer. Returns null when the input or its project is null, or
		/// when cancellation is seen. The token is checked once per batch of up to 100 items, so
		/// with 250 features it is checked at indices 0, 100 and 200. Any exception is logged
		/// together with the feature being read, then rethrown.
		/// </summary>
		private static QuadriFeatureSet GetModifiedFeatures(QuadriFeatureSet features, CancellationToken ct)
		{
			QuadriFeatureSet result;
			QuadriFeatureItem iteratedFeature = null;
			try
			{
				result = features?.Project?.GetEmptyFeatureSet();
				if (result == null) return null;

				// This loop has no increment of its own; the inner loop advances i up to batchEnd,
				// so each pass handles one batch.
				for (int i = 0; i < features.Count;)
				{
					if (ct.IsCancellationRequested)
						return null;

					int batchEnd = System.Math.Min(i + 100, features.Count);
					for (; i < batchEnd; i++)
					{
						iteratedFeature = features.GetItem(i);
						switch (iteratedFeature.FeatureState)
						{
							case QuadriItemServerState.New:
							case QuadriItemServerState.Updated:
							case QuadriItemServerState.UpdatedFromServer:
								result.AddItem(iteratedFeature);
								break;
						}
					}
				}
			}
			catch (System.Exception)
			{
				s_Log.Error($"GetModifiedFeatures() exception. {nameof(features)} = {features}, {nameof(features)}?.{nameof(QuadriBase.Project)} = {features?.Project}, {nameof(iteratedFeature)} = {iteratedFeature}");
				throw;
			}
			return result;
		}

		/// <summary>
		/// With no share filter the whole project feature set is filtered. Otherwise only the
		/// features whose IDs are listed in itemsToShare are fetched first. A null model or project
		/// yields a null set, which the private overload turns into a null result.
		/// </summary>
		public static QuadriFeatureSet GetModifiedFeatures(QuadriModel model, ItemsToShare itemsToShare, CancellationToken ct)
		{
			if (itemsToShare == null)
				return GetModifiedFeatures(model?.Project?.GetCompleteFeatureSet(), ct);

			QuadriFeatureQuery query = new QuadriFeatureQuery { SelectAll = false };
			query.SetFeatureInstances(itemsToShare.FeatureIDs);
			QuadriFeatureSet features = model?.Project?.GetFeatures(query, true);
			return GetModifiedFeatures(features, ct);
		}

		/// <summary>
		/// Applies the same state filter as for features, without batching or cancellation. Returns
		/// null if the set or its project is null.
		/// </summary>
		public static QuadriNetElementSet GetModifiedNetElements(QuadriNetElementSet netElements)
		{
			QuadriNetElementSet result = netElements?.Project?.GetEmptyNetElementSet();
			if (result == null) return null;

			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem item = netElements.GetItem(i);
				switch (item.NetElementState)
				{
					case QuadriItemServerState.New:
					case QuadriItemServerState.Updated:
					case QuadriItemServerState.UpdatedFromServer:
						result.AddItem(item);
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// Unlike the feature overload, this reads model.Project directly, so model must not be
		/// null.
		/// </summary>
		public static QuadriNetElementSet GetModifiedNetElements(QuadriModel model, ItemsToShare itemsToShare)
		{
			QuadriProject project = model.Project;
			if (itemsToShare == null)
			{
				return GetModifiedNetElements(project.GetCompleteNetElementSet());
			}

			QuadriNetElementSet netElements = project.GetNetElementSetFromIds(model, itemsToShare.NetElementIDs);
			return GetModifiedNetElements(netElements);
		}

		/// <summary>
		/// Appends one FeatureSizeItem per feature and adds its size to accumulatedSize. In deleted
		/// mode, items still in state New are skipped. When itemsToShare is given, only features
		/// whose ID is listed are added.
		/// </summary>
		private static void AddItems(QuadriFeatureSet features, List<IObjectSizeItem> items, ItemsToShare itemsToShare, bool deleted, ref ulong accumulatedSize)
		{
			List<ulong> sizes = features.GetAllStreamSizes();

			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem item = features.GetItem(i);
				var state = item.FeatureState;
				if (!deleted || state != QuadriItemServerState.New)
				{
					if (itemsToShare == null || itemsToShare.FeatureIDs.Contains(item.FeatureId))
					{
						FeatureSizeItem featureSizeItem = new FeatureSizeItem(item, deleted);
						ulong size = 0;
						// The size list may be shorter than the set. For example, with 3 sizes the
						// fourth item gets size 0.
						if (sizes.Count > i)
						{
							size = sizes[i];
						}

						featureSizeItem.SetSize(size);
						items.Add(featureSizeItem);
						accumulatedSize += size;
					}
				}
			}
		}

		/// <summary>
		/// Net element counterpart of the feature overload, with the same index pairing, the same
		/// skipping of New items in deleted mode and the same ID filter.
		/// </summary>
		private static void AddItems(QuadriNetElementSet netElements, List<IObjectSizeItem> items, ItemsToShare itemsToShare, bool deleted, ref ulong accumulatedSize)
		{
			List<ulong> sizes = netElements.GetAllStreamSizes();
			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem item = netElements.GetItem(i);
				var state = item.NetElementState;
				if (!deleted || state != QuadriItemServerState.New)
				{
					if (itemsToShare == null || itemsToShare.NetElementIDs.Contains(item.NetElementId))
					{
						NetElementSizeItem netElementItem = new NetElementSizeItem(item, deleted);
						ulong size = 0;
						if (sizes.Count > i)
						{
							size = sizes[i];
						}
						netElementItem.SetSize(size);
						items.Add(netElementItem);
						accumulatedSize += size;
					}
				}
			}
		}

		/// <summary>
		/// Adds the four sets in a fixed order into one accumulator: current features, deleted
		/// features, current net elements, then deleted net elements. With a share filter, the sum
		/// of the listed items is returned. Without one, the return value is instead the total of
		/// the current feature set's stream sizes, and a large enough gap becomes an overhead
		/// entry.
		/// </summary>
		private static ulong AddItems(List<IObjectSizeItem> items, QuadriFeatureSet features, QuadriNetElementSet netElements, QuadriFeatureSet deletedFeatures, QuadriNetElementSet deletedNetElements, ItemsToShare itemsToShare)
		{
			ulong accumulatedSize = 0;
			AddItems(features, items, itemsToShare, false, ref accumulatedSize);
			AddItems(deletedFeatures, items, itemsToShare, true, ref accumulatedSize);
			AddItems(netElements, items, itemsToShare, false, ref accumulatedSize);
			AddItems(deletedNetElements, items, itemsToShare, true, ref accumulatedSize);
			if (itemsToShare == null)
			{
				// The stream sizes are rounded to block sizes, so the sum of the sizes of the individual streams is significantly lower than the actual file size
				// The difference is heavily dependent on model and file system, but it can be hundreds of MB
				ulong totalSize = 0;
				// The total is summed from the current feature set's stream sizes only.
				List<ulong> fileSizes = features.GetAllStreamSizes();
				foreach (var size in fileSizes)
				{
					totalSize += size;
				}

				// For example, streams of 4096 and 8192 give totalSize 12288. With accumulatedSize
				// at 9000, the check passes because 11048 is below 12288, and the overhead entry
				// gets 3288.
				if (accumulatedSize + MinimumUnaccountedForSize < totalSize) // Don't bother if it just a small difference, but unfortunately still present
				{
					SpecialSizeItem overheadItem = new SpecialSizeItem
					{
						Name = Resources.FeaturesOverhead,
						CategoryName = Resources.MiscellaneousCategory
					};

					overheadItem.SetSize(totalSize - accumulatedSize);
					items.Add(overheadItem);
				}

				return totalSize;
			}

			return accumulatedSize;
		}

		/// <summary>
		/// True only when the definition has a last execution and that execution is new or updated.
		/// A definition with no execution gives false.
		/// </summary>
		public static bool HasNewOrModifiedTaskExecutions(QuadriTaskDefinition taskDef)
		{
			QuadriTaskExecution latestRun = taskDef.LastExecution;
			return (latestRun != null && (latestRun.IsNew || latestRun.IsUpdated));
		}

		/// <summary>
		/// Adds a TaskSizeItem per task definition, skipping definitions that are both new and
		/// deleted. With modifiedOnly, a definition is kept only if it is new, updated or deleted,
		/// or if its last execution is new or updated. The share filter then limits the kept
		/// definitions by task type ID. Without a share filter, the task tree's own stream size is
		/// returned, and any gap above MinimumUnaccountedForSize becomes a tasks overhead entry.
		/// </summary>
		private static ulong AddTaskDefinitions(List<IObjectSizeItem> items, QuadriModel model, ItemsToShare itemsToShare, bool modifiedOnly)
		{
			ulong totalTaskSize = 0;
			var taskTree = model.TaskTree;
			var taskTypes = taskTree.GetAllTaskDefinitions();
			var streamSizes = taskTree.GetAllStreamSizes();
			foreach (QuadriTaskDefinition taskDef in taskTypes)
			{
				if (taskDef.IsDeleted && taskDef.IsNew)
					continue; // If the user has created a new task and deleted it, do not show it
				if (!modifiedOnly || taskDef.IsNew || taskDef.IsUpdated || taskDef.IsDeleted || HasNewOrModifiedTaskExecutions(taskDef))
				{
					if (itemsToShare == null || itemsToShare.TaskTypeIDs.Contains(taskDef.TaskTypeID))
					{
						TaskSizeItem taskItem = new TaskSizeItem(taskDef);
						// Sizes are keyed by task type ID; when the ID has no entry, TryGetValue
						// leaves size at 0.
						streamSizes.TryGetValue(taskDef.TaskTypeID, out ulong size);
						taskItem.SetSize(size);
						totalTaskSize += size;
						items.Add(taskItem);
					}
				}
			}

			if (itemsToShare == null)
			{
				// As with feature sets, the total of task definitions is so much smaller than the total of the model that I suspect it's the rounding causing this
				ulong totalSize = taskTree.GetStreamSize(modifiedOnly);
				if (totalTaskSize + MinimumUnaccountedForSize < totalSize)
				{
					SpecialSizeItem overheadItem = new SpecialSizeItem
					{
						Name = Resources.TasksOverhead,
						CategoryName = Resources.MiscellaneousCategory
					};

					overheadItem.SetSize(totalSize - totalTaskSize);
					items.Add(overheadItem);
				}
				return totalSize;
			}
			return totalTaskSize;
		}

		/// <summary>
		/// Returns (0, null) when the model or its project is null. Otherwise gathers the modified
		/// features and net elements plus the project's deleted sets, then adds the modified task
		/// definitions. The summed size is returned together with all entries. The default token is
		/// passed, so the feature scan is never cancelled here.
		/// </summary>
		public static (ulong, List<IObjectSizeItem>) GetModifiedItems(QuadriModel model, ItemsToShare itemsToShare)
		{
			QuadriProject project = model?.Project;
			if (project == null)
				return (0, null);
			QuadriFeatureSet features = GetModifiedFeatures(model, itemsToShare, default);
			QuadriNetElementSet netElements = GetModifiedNetElements(model, itemsToShare);
			QuadriFeatureSet deletedFeatures = project.GetDeletedFeatureSet();
			QuadriNetElementSet deletedNetElements = project.GetDeletedNetElementSet();

			List<IObjectSizeItem> items = new List<IObjectSizeItem>();
			ulong totalSize = AddItems(items, features, netElements, deletedFeatures, deletedNetElements, itemsToShare);
			totalSize += AddTaskDefinitions(items, model, itemsToShare, true);
			return (totalSize, items);
		}

		/// <summary>
		/// Works like GetModifiedItems, but over the complete sets and with no share filter. Both
		/// totals therefore come from the stream-size totals, and overhead entries may be added.
		/// The model must not be null.
		/// </summary>
		public static (ulong, List<IObjectSizeItem>) GetAllItems(QuadriModel model)
		{
			QuadriProject project = model.Project;
			QuadriFeatureSet features = project.GetCompleteFeatureSet();
			QuadriNetElementSet netElements = project.GetCompleteNetElementSet();
			QuadriFeatureSet deletedFeatures = project.GetDeletedFeatureSet();
			QuadriNetElementSet deletedNetElements = project.GetDeletedNetElementSet();
			List<IObjectSizeItem> items = new List<IObjectSizeItem>();
			ulong totalSize = AddItems(items, features, netElements, deletedFeatures, deletedNetElements, null);
			totalSize += AddTaskDefinitions(items, model, null, false);
			return (totalSize, items);
		}

		#region UI data
		/// <summary>
		/// Dirty items are counted regardless of state, so one item can count as both dirty and
		/// new. Items in state Deleted or UpdatedFromServer add to neither numNew nor numUpdated.
		/// </summary>
		public static void CountFeatures(QuadriFeatureSet features, out int numNew, out int numUpdated, out int numDirty)
		{
			numNew = numUpdated = numDirty = 0;
			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem item = features.GetItem(i);
				if (item.IsDirty)
					numDirty++;
				switch (item.FeatureState)
				{
					case QuadriItemServerState.Deleted:
						break;
					case QuadriItemServerState.New:
						numNew++;
						break;
					case QuadriItemServerState.Updated:
						numUpdated++;
						break;
				}
			}
		}

		/// <summary>
		/// Net element counterpart of CountFeatures, with the same counting rules.
		/// </summary>
		public static void CountNetElements(QuadriNetElementSet netElements, out int numNew, out int numUpdated, out int numDirty)
		{
			numNew = numUpdated = numDirty = 0;
			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem item = netElements.GetItem(i);
				if (item.IsDirty)
					numDirty++;
				switch (item.NetElementState)
				{
					case QuadriItemServerState.Deleted:
						break;
					case QuadriItemServerState.New:
						numNew++;
						break;
					case QuadriItemServerState.Updated:
						numUpdated++;
						break;
				}
			}
		}

		/// <summary>
		/// Counts deleted features, leaving out those still in state New. With a filter, only
		/// shared IDs are counted. The same rule decides which deleted items AddItems lists.
		/// </summary>
		public static int CountDeletedFeatures(QuadriModel model, ItemsToShare itemsToShare)
		{
			int count = 0;
			QuadriFeatureSet features = model.Project.GetDeletedFeatureSet();
			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem item = features.GetItem(i);
				if (QuadriItemServerState.New != item.FeatureState)
				{
					if (itemsToShare == null || itemsToShare.FeatureIDs.Contains(item.FeatureId))
						count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Net element counterpart of CountDeletedFeatures, with the same New exclusion and ID
		/// filter.
		/// </summary>
		public static int CountDeletedNetElements(QuadriModel model, ItemsToShare itemsToShare)
		{
			int count = 0;
			QuadriNetElementSet netElements = model.Project.GetDeletedNetElementSet();
			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem item = netElements.GetItem(i);
				if (QuadriItemServerState.New != item.NetElementState)
				{
					if (itemsToShare == null || itemsToShare.NetElementIDs.Contains(item.NetElementId))
						count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Reads task types from the task index, skipping types that are both new and deleted. Each
		/// type goes into one bucket only, tested as deleted first, then new, then updated. For
		/// example, a type that is deleted and updated counts only as deleted.
		/// </summary>
		public static void CountTasks(QuadriModel model, ItemsToShare itemsToShare, out int numNew, out int numUpdated, out int numDeleted)
		{
			numNew = numUpdated = numDeleted = 0;
			var taskTypes = model.TaskTree.TaskIndex.All;
			foreach (QuadriTaskType type in taskTypes)
			{
				if (type.IsNew && type.IsDeleted)
					continue; // If the user has created a new task and deleted it, do not show it
				if (itemsToShare == null || itemsToShare.TaskTypeIDs.Contains(type.TaskTypeID))
				{
					if (type.IsDeleted)
						numDeleted++;
					else if (type.IsNew)
						numNew++;
					else if (type.IsUpdated)
						numUpdated++;
				}
			}
		}
		#endregion UI data
		#endregion folder data
	}
}
