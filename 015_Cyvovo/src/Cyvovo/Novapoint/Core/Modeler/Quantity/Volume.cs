/*
 * Holds plain data for volume computation: single volumes tagged by volume and material type,
 * station ranges, per-segment volume collections, and two option sets with their defaults. The
 * classes carry no logic beyond initializing those defaults.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.Exceptions;
using System.Collections.Generic;



using System.Xml.Schema;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Core.UI.Progress;
using log4net;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity {
	/// <summary>
	/// Store volume information.
	/// </summary>
	public class Volume {

		public Volume() {
			Value = 0.0;
			VolumeType = 0;
			MaterialType = 0;
		}

		/// <summary>
		/// Volume type.
		/// </summary>
		public int VolumeType { get; set; }

		/// <summary>
		/// Material type.
		/// </summary>
		public int MaterialType { get; set; }

		/// <summary>
		/// Volume value.
		/// </summary>
		public double Value { get; set; }
	}

	public class AlignmentSegment {
		public AlignmentSegment(double from, double to) {
			this.From = from;
			this.To = to;
		}

		public double From { get; set; }

		public double To { get; set; }
	}

	public class SegmentVolumes {
		/// <summary>
		/// The lists start empty so callers can add to them directly; Start and End are left unset.
		/// </summary>
		public SegmentVolumes(int index) {
			Index = index;
			TotalVolume = 0.0;
			Volumes = new List<Volume>();
			VolumeFeatureIds = new List<int>();
		}

		public int Index { get; set; }

		/// <summary>
		/// Typed as ValueType, so any boxed value type fits here; unset it is null.
		/// </summary>
		public ValueType Start { get; set; }

		public ValueType End { get; set; }

		public Double TotalVolume { get; set; }

		public List<Volume> Volumes { get; set; }

		public List<Int32> VolumeFeatureIds { get; set; }
	}

	public class ComputeVolumeOptions {
		/// <summary>
		/// Defaults to the grid method with a 500.0 grid size, segmentation off, geometry and
		/// features created, and an empty segment list ready for additions.
		/// </summary>
		public ComputeVolumeOptions() {
			InterestFeatures = null;
			GridSize = 500.0;
			UseGridMethod = true;
			CreateGeometry = true;
			CreateFeature = true;
			SegmentationAlignmentFeature = null;
			SegmentLength = 0.0;
			AlignmentSegments = new List<AlignmentSegment>();
			UseSegmentation = false;
			StartStationOfAlign = 0.0;
			ReportFilename = "";
		}

		public QuadriFeatureSet InterestFeatures { get; set; }

		public Double GridSize { get; set; }

		public Boolean UseGridMethod { get; set; }

		public Boolean CreateGeometry { get; set; }

		public Boolean CreateFeature { get; set; }

		public QuadriFeatureItem SegmentationAlignmentFeature { get; set; }

		public Double SegmentLength { get; set; }

		public List<AlignmentSegment> AlignmentSegments { get; set; }

		public Boolean UseSegmentation { get; set; }

		public Double StartStationOfAlign { get; set; }

		public String ReportFilename { get; set; }
	}


	public class ComputeOptions {
		/// <summary>
		/// Uses public fields and different defaults from ComputeVolumeOptions: grid method off,
		/// grid size 5.0, no feature creation.
		/// </summary>
		public ComputeOptions() {
			UseGridMethod = false;
			GridSize = 5.0;
			CreateFeature = false;
			ReportFilename = "";
		}

		public bool UseGridMethod;
		public double GridSize;
		public bool CreateFeature;
		public string ReportFilename;
	}
}
