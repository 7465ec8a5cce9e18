/*
 * Collects the size and change counts of a model's pending changes for display, optionally
 * narrowed to a chosen set of items to share. Update clears the stored totals, gathers modified
 * features and net elements through the size helpers, and sums their stream sizes. It then fills
 * three Counters values, either from the model's own change summary when there is no filter or
 * from per-item counts restricted to the filter. The results are read back through the properties
 * after Update returns, so Update must run first, and each call replaces the earlier results.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using QuadriBIMClientAPI.Model;
using ObjectSizeUtilities = Cyvovo.Novapoint.Forms.ObjectSizeWindow.ObjectSizeUtilities;

namespace Cyvovo.Novapoint.Core.Server.UI
{
	/// <summary>
	/// Row of change figures for one category; Size is in bytes, and a negative Size marks the row
	/// as having no applicable size.
	/// </summary>
	internal class ChangeSetEntry
	{
		public string Name { get; set; }
		public int NewCount { get; set; }
		public int UpdatedCount { get; set; }
		public int DeletedCount { get; set; }

		public string SizeString
		{
			get
			{
				// For example a Size of 1536 shows as 1.5 KB, while -1 shows the not-applicable
				// text.
				if (Size >= 0)
					return MemorySize.FormatSize((ulong)Size);
				
				return Resource1.NotApplicable;
			}
		}

		public long Size { get; set; }
		public int InvalidCount { get; set; }
	}

	public class ChangeSetModel
	{
		private readonly QuadriModel m_Model;
		/// <summary>
		/// Optional filter; null means every item in the model is taken into account.
		/// </summary>
		private readonly ItemsToShare m_ItemsToShare;

		private ulong m_SizeOfObjects;
		private ulong m_SizeOfTasks;

		private Counters m_FeatureCounters;
		private Counters m_NetElementCounters;
		private Counters m_TaskCounters;

		public ChangeSetModel(QuadriModel model, ItemsToShare itemsToShare)
		{
			m_Model = model;
			m_ItemsToShare = itemsToShare;
			m_FeatureCounters = new Counters();
			m_NetElementCounters = new Counters();
			m_TaskCounters = new Counters();
		}

		private void Clear()
		{
			m_SizeOfObjects = m_SizeOfTasks = 0;

			m_FeatureCounters.Clear();
			m_NetElementCounters.Clear();
			m_TaskCounters.Clear();
		}

		/// <summary>
		/// Counts dirty features in the set; with no filter every dirty feature counts, otherwise
		/// only those whose ID is among the filter's feature IDs.
		/// </summary>
		private int CountDirtyFeatures(QuadriFeatureSet features)
		{
			int numberOfDirty = 0;
			for (int i = 0; i < features.Count; i++)
			{
				QuadriFeatureItem current = features.GetItem(i);

				if (current.IsDirty)
				{
					if (m_ItemsToShare == null || m_ItemsToShare.FeatureIDs.Contains(current.FeatureId))
						numberOfDirty += 1;
				}
			}
			return numberOfDirty;
		}

		/// <summary>
		/// Same rule as for features, applied to net elements and the filter's net element IDs.
		/// </summary>
		private int CountDirtyNetElements(QuadriNetElementSet netElements)
		{
			int numberOfDirty = 0;
			for (int i = 0; i < netElements.Count; i++)
			{
				QuadriNetElementItem current = netElements.GetItem(i);

				if (current.IsDirty)
				{
					if (m_ItemsToShare == null || m_ItemsToShare.NetElementIDs.Contains(current.NetElementId))
						numberOfDirty += 1;
				}
			}
			return numberOfDirty;
		}

		public void Update(CancellationToken ct)
		{
			// Resets sizes and counters so an early return below leaves zeros rather than figures
			// from an earlier call.
			Clear();

			QuadriFeatureSet modifiedFeatures = ObjectSizeUtilities.GetModifiedFeatures(m_Model, m_ItemsToShare, ct);
			// A null set ends the update here with the cleared values.
			if (modifiedFeatures == null)
				return;

			m_SizeOfObjects = 0ul;

			foreach (UInt64 featureSize in modifiedFeatures.GetAllStreamSizes())
			{
				m_SizeOfObjects += featureSize;
			}

			QuadriNetElementSet modifiedNetElements = ObjectSizeUtilities.GetModifiedNetElements(m_Model, m_ItemsToShare);

			foreach (UInt64 netElementSize in modifiedNetElements.GetAllStreamSizes())
			{
				m_SizeOfObjects += netElementSize;
			}

			QuadriTaskTree tasks = m_Model.TaskTree;

			// Without a filter, the counts come from the model's change summary and the task size
			// from the whole task tree's stream size.
			if (m_ItemsToShare == null)
			{
				m_SizeOfTasks = tasks.GetStreamSize(true);

				QuadriModelChanges changes = m_Model.GetQuadriModelChanges();

				m_FeatureCounters.New = changes.NumberOfNewFeatures;
				m_FeatureCounters.Updated = changes.NumberOfUpdatedFeatures;
				m_FeatureCounters.Deleted = changes.NumberOfDeletedFeatures;
				// Invalid is the number of dirty items among the modified ones, not a figure from
				// the change summary.
				m_FeatureCounters.Invalid = CountDirtyFeatures(modifiedFeatures);

				m_NetElementCounters.New = changes.NumberOfNewNetElements;
				m_NetElementCounters.Updated = changes.NumberOfUpdatedNetElements;
				m_NetElementCounters.Deleted = changes.NumberOfDeletedNetElements;
				m_NetElementCounters.Invalid = CountDirtyNetElements(modifiedNetElements);

				m_TaskCounters.New = changes.NumberOfNewTasks;
				m_TaskCounters.Updated = changes.NumberOfUpdatedTasks;
				m_TaskCounters.Deleted = changes.NumberOfDeletedTasks;

				return;
			}

			// With a filter, only the stream sizes of selected task types are added; e.g. sizes
			// {3: 500, 7: 200} and selected types {3, 9} give 500, since type 9 has no entry.
			Dictionary<int, UInt64> typeSizes = tasks.GetAllStreamSizes();
			foreach (int taskTypeID in m_ItemsToShare.TaskTypeIDs)
			{
				UInt64 size;
				if (typeSizes.TryGetValue(taskTypeID, out size))
					m_SizeOfTasks += size;
			}

			int numNewFeatures;
			int numUpdatedFeatures;
			int dirtyFeatures;
			ObjectSizeUtilities.CountFeatures(modifiedFeatures, out numNewFeatures, out numUpdatedFeatures, out dirtyFeatures);

			int numNewNetElements;
			int numUpdatedNetElements;
			int dirtyNetElements;
			ObjectSizeUtilities.CountNetElements(modifiedNetElements, out numNewNetElements, out numUpdatedNetElements, out dirtyNetElements);

			int numDeletedFeatures = ObjectSizeUtilities.CountDeletedFeatures(m_Model, m_ItemsToShare);
			int numDeletedNetElements = ObjectSizeUtilities.CountDeletedNetElements(m_Model, m_ItemsToShare);

			int numNewTasks;
			int numUpdatedTasks;
			int numDeletedTasks;
			ObjectSizeUtilities.CountTasks(m_Model, m_ItemsToShare, out numNewTasks, out numUpdatedTasks, out numDeletedTasks);

			m_FeatureCounters.New = numNewFeatures;
			m_FeatureCounters.Updated = numUpdatedFeatures;
			m_FeatureCounters.Deleted = numDeletedFeatures;
			m_FeatureCounters.Invalid = dirtyFeatures;

			m_NetElementCounters.New = numNewNetElements;
			m_NetElementCounters.Updated = numUpdatedNetElements;
			m_NetElementCounters.Deleted = numDeletedNetElements;
			m_NetElementCounters.Invalid = dirtyNetElements;

			m_TaskCounters.New = numNewTasks;
			m_TaskCounters.Updated = numUpdatedTasks;
			m_TaskCounters.Deleted = numDeletedTasks;
		}

		/// <summary>
		/// Counters is a struct, so the properties below hand out copies, and changing a returned
		/// value does not touch this model.
		/// </summary>
		public struct Counters
		{
			public void Clear()
			{
				New = Updated = Deleted = 0;
			}

			/// <summary>
			/// Sum of the three change kinds with Invalid left out: New 2, Updated 3, Deleted 1
			/// gives 6.
			/// </summary>
			public int Modified
			{
				get { return New + Updated + Deleted; }
			}

			public int New { get; set; }
			public int Updated { get; set; }
			public int Deleted { get; set; }
			public int Invalid { get; set; }
		}

		public Counters FeatureCounters
		{
			get { return m_FeatureCounters; }
		}

		public Counters NetElementCounters
		{
			get { return m_NetElementCounters; }
		}

		public Counters TaskCounters
		{
			get { return m_TaskCounters; }
		}

		public UInt64 SizeOfObjects
		{
			get { return m_SizeOfObjects; }
		}

		public UInt64 SizeOfTasks
		{
			get { return m_SizeOfTasks; }
		}
	}
}
