/*
 * Resolves, for a save-alignment command, the id of the feature that holds the alignment, and
 * creates that feature when none is found. Both the search and the creation look up the task
 * definition by the command's AlignmentTaskGUID and initialize an AlignmentTaskSerializer from it
 * to learn the output feature type id. EnsureAlignmentFeature tries FindAlignmentFeature first and
 * falls back to CreateFeature. The id goes back through the Int32 pointer, and each Boolean result
 * is marshalled as one byte (U1).
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service.Commands;
using log4net;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SaveAlignmentCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		protected ILog m_log;

		public SaveAlignmentCommandStrategy()
		{
			m_log = LogManager.GetLogger(typeof(SaveAlignmentCommandStrategy));
		}

		/// <summary>
		/// Searching first means that any feature FindAlignmentFeature locates is reused, and no
		/// second feature is created.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe Boolean EnsureAlignmentFeature(QuadriFeatureSet featureSet, SaveAlignmentCommand alignmentCommand, Int32* alignmentId)
		{
			if (FindAlignmentFeature(featureSet, alignmentCommand, alignmentId))
				return true;

			m_log.Debug("No features found, trying to create a new one.");

			return this.CreateFeature(featureSet, alignmentCommand, alignmentId);
		}

		/// <summary>
		/// Returns false, leaving alignmentId unwritten, when the GUID has no task definition or
		/// when the project does not register the serializer's output feature type.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe Boolean CreateFeature(QuadriFeatureSet featureSet, SaveAlignmentCommand alignmentCommand, Int32* alignmentId)
		{
			QuadriModel model = featureSet.Model;

			QuadriTaskDefinition taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(alignmentCommand.AlignmentTaskGUID);

			if (null == taskDefinition)
				return false;

			var alignmentSerializer = new AlignmentTaskSerializer();
			alignmentSerializer.Initialize(taskDefinition);

			if (!model.Project.FeatureTypes.Keys.Contains(alignmentSerializer.OutputFeatureTypeId))
				{
				m_log.DebugFormat("FeatureType with Id {0} not found", alignmentSerializer.OutputFeatureTypeId);
				return false;
				}

			// The new feature takes its name and version start date from the task definition. It
			// is then attached to the active task through the raw native feature set pointer.
			var feature = featureSet.CreateNewFeature(alignmentSerializer.OutputFeatureTypeId);
			feature.Name = taskDefinition.Name;
			feature.VersionStartDate = taskDefinition.Date;
			HelperMethods.AddFeatureToActiveTask(model, alignmentCommand.AlignmentTaskGUID, (nvdb.FeatureSet*)featureSet.FeatureSetPtr.ToPointer());

			Int32 createdFeatureId = feature.FeatureId;

			*alignmentId = createdFeatureId;

			m_log.DebugFormat("New feature created with id {0}", createdFeatureId);

			return true;
		}

		/// <summary>
		/// Tries three sources in order and stops at the first hit. First, a feature in the set
		/// whose type matches the serializer's output type. Next, the reference feature of the
		/// first design curve built from the set. Last, the native helper's search for a feature
		/// with a design curve, whose result is returned unchanged.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe Boolean FindAlignmentFeature(QuadriFeatureSet featureSet, SaveAlignmentCommand alignmentCommand, Int32* alignmentId)
		{
			QuadriModel model = featureSet.Model;

			QuadriTaskDefinition taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(alignmentCommand.AlignmentTaskGUID);

			if (null == taskDefinition)
				return false;

			var alignmentSerializer = new AlignmentTaskSerializer();
			alignmentSerializer.Initialize(taskDefinition);

			// Scans in set order, so among several matching features the lowest index wins.
			for (int i = 0; i < featureSet.Count; ++i) {
				if (featureSet.GetItem(i).FeatureTypeId == alignmentSerializer.OutputFeatureTypeId) {
					*alignmentId = featureSet.GetItem(i).FeatureId;

					return true;
				}
			}

			var designCurves = QuadriAlignment.CreateAll(featureSet);

			if (null != designCurves && designCurves.Count != 0) {
				*alignmentId = designCurves[0].ReferenceFeature.FeatureId;

				return true;
			}

			return HelperMethods.FindFeatureIdWithDesignCurve((nvdb.FeatureSet*)featureSet.FeatureSetPtr.ToPointer(), alignmentId);
		}
	}
}
