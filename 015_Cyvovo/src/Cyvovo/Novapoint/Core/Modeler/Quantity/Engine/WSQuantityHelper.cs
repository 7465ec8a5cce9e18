using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Extensions.Design;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine {
	/// <summary>
	/// The trench quantity report helper's access to the trench tasks: their reference alignment, whether
	/// the pipe volume is removed and the water and sewer program's pipe volume subtraction.
	/// </summary>
	public partial class WSQuantityHelper {
		/// <summary>
		/// The name of the trench task's yes/no property that tells the pipe volume is removed from the trench.
		/// </summary>
		public const string RemovePipeVolumeProperty = "REMOVEPIPEVOLUME";

		/// <summary>
		/// The GUID of the trench task's reference alignment task; empty when it has none.
		/// </summary>
		protected string GetReferenceAlignmentGUID(string trenchTaskGUID, QuadriModel model) {
			QuadriTaskDefinition trenchTask = TaskService.Find(trenchTaskGUID, model);
			var serializer = new TrenchTaskSerializer();
			serializer.Initialize(trenchTask);
			int alignmentTaskId = serializer.ReferenceAlignmentTaskId;
			serializer.Uninitialize();
			QuadriTaskDefinition alignmentTask = alignmentTaskId == 0 ? null : trenchTask.TaskIndex.FindTaskDefinition(alignmentTaskId);
			return alignmentTask == null ? "" : alignmentTask.GUID.ToString();
		}

		/// <summary>
		/// Whether the trench task has the pipe volume removed (its yes/no property RemovePipeVolumeProperty).
		/// </summary>
		protected bool DoRemovePipeVolume(string trenchTaskGUID) {
			return TaskService.GetBooleanProperty(trenchTaskGUID, RemovePipeVolumeProperty, Model);
		}

		/// <summary>
		/// One segment over the whole reference alignment of the trench.
		/// </summary>
		protected List<TrenchVolumeSegment> GenerateFullSegment(string trenchTaskGUID) {
			var segments = new List<TrenchVolumeSegment>();
			segments.Add(new TrenchVolumeSegment { From = 0, To = GetAlignmentLength(trenchTaskGUID) });
			return segments;
		}

		/// <summary>
		/// Lets the water and sewer program subtract the pipes from the trench; the path of the volume file it writes.
		/// </summary>
		protected string CallPipeVolumeSubtraction(string trenchTaskGUID) {
			return WaterSewerCmd.GetPipeVolumeSubtraction(trenchTaskGUID);
		}
	}
}
