/*
 * Reads per-section trench volumes from a pipe-volume XML file and turns them into
 * TrenchVolumeSegment objects, and also queries trench tasks and the reference alignment through
 * TaskService and Model. GenerateSegments(string) either returns GenerateFullSegment or takes the
 * file path, using VolumeFilePath if set or else CallPipeVolumeSubtraction. It then loads the XML,
 * picks the Trench element by encoded GUID, and hands it to GenerateSegments(XmlNode).
 * GenerateSegmentsByTrenchName follows the same parse path from VolumeFilePath, matching by name.
 * Model must be set before the task queries, and parsing runs with an English culture that is
 * restored afterwards.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;
using System.IO;
using System.Xml;

using log4net;
using System.Reflection;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine {
	/// <summary>
	/// class to describe the information of a segment of the trench volume
	/// </summary>
	public class TrenchVolumeSegment {
		/// <summary>
		/// Defaults matter: a section whose numeric attributes fail to parse keeps 0 for them.
		/// </summary>
		public TrenchVolumeSegment() {
			SectionName = "";
			From = 0;
			To = 0;
			Volume = 0;
			PercentageCutInFill = 0;
			PercentageCutInSoil = 0;
		}

		public string SectionName { get; set; }

		public double From { get; set; }

		public double To { get; set; }

		public double Volume { get; set; }

		/// <summary>The share of the segment's cut that lies in fill, in percent.</summary>
		public double PercentageCutInFill { get; set; }

		/// <summary>The share of the segment's cut that lies in soil, in percent.</summary>
		public double PercentageCutInSoil { get; set; }
	}

	/// <summary>
	/// Struct to describe the trench
	/// </summary>
	public class Trench {
		public Trench() {
			GUID = "";
			Name = "";
		}
		public string GUID { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// Trench quantity report helper
	/// </summary>
	public partial class WSQuantityHelper {
		public WSQuantityHelper() {
			VolumeFilePath = "";
		}

		/// <summary>
		/// Collects every RESULT feature item of the trench task into a new empty feature set from
		/// Model's project; Model must be non-null.
		/// </summary>
		public QuadriFeatureSet QueryTrenchAndCalculationBasis(string trenchTaskGUID) {

			List<QuadriFeatureItem> list = TaskService.QueryFeatureItems(trenchTaskGUID, Model, QuadriFeatureCollectionType.RESULT);
			QuadriProject project = Model.Project;
			QuadriFeatureSet featureSet = project.GetEmptyFeatureSet();
			foreach (QuadriFeatureItem featureItem in list) {
				featureSet.AddItem(featureItem);
			}
			return featureSet;
		}
		
		/// <summary>
		/// Returns the first matching feature item of the referenced task, or null when none has
		/// either type id.
		/// </summary>
		public QuadriFeatureItem GetReferenceAlignment(string trenchTaskGUID) {
			QuadriFeatureItem featureItem = null;
			List<QuadriFeatureItem> list = null;
			string referencedTaskGUID = GetReferenceAlignmentGUID(trenchTaskGUID, Model);
			list = TaskService.QueryFeatureItems(referencedTaskGUID, Model, QuadriFeatureCollectionType.RESULT);
			foreach (QuadriFeatureItem curFeatureItem in list) {
				//vnFeatureAlignment = 1000194 or vnFeatureTrench = 1002001
				if (curFeatureItem.FeatureTypeId == 1000194 || curFeatureItem.FeatureTypeId == 1002001) {
					featureItem = curFeatureItem;
					break;
				}
			}
			return featureItem;
		}

		/// <summary>
		/// Only direct child tasks with TypeTag exactly "TrenchDesign" become Trench entries; with
		/// none, an empty list is returned.
		/// </summary>
		public List<Trench> GetTrenches(string WSTaskGUID) {
			List<Task> tasks = null;

			List<Trench> trenches = null;
			trenches = new List<Trench>();
			
			Trench trench = null;
			tasks = TaskService.GetChildTasks(WSTaskGUID, Model);
			foreach (Task task in tasks) {

				if (task.TypeTag == "TrenchDesign") {
					trench = new Trench();
					trench.Name = task.Name;
					trench.GUID = task.GUID;
					trenches.Add(trench);
				}
			}
			return trenches;
		}

		/// <summary>
		/// generate segments
		/// </summary>
		/// <param name="trenchNode"></param>
		/// <returns></returns>
		protected List<TrenchVolumeSegment> GenerateSegments(XmlNode trenchNode) {
			List<TrenchVolumeSegment> segments = null;
			segments = new List<TrenchVolumeSegment>();
			// A null node gives an empty list rather than null, so callers can always iterate the
			// result.
			if (null == trenchNode) {
				return segments;
			}
			// Sections are expected as children of the trench node's first child. SectionName,
			// Volume, Start and End must exist, since a missing attribute makes the indexer return
			// null and reading its Value throws; the callers' catch then leaves their empty list
			// in place.
			XmlNode dataNode = trenchNode.FirstChild;
			XmlNodeList sectionNodes = dataNode.ChildNodes;
			XmlNode curNode = null;

			TrenchVolumeSegment segment = null;
			XmlAttributeCollection segmentAttrs = null;
			double doubleValue = 0;

			foreach (XmlNode sectionNode in sectionNodes) {
				doubleValue = 0;
				curNode = sectionNode;
				segment = new TrenchVolumeSegment();
				segmentAttrs = curNode.Attributes;
				segment.SectionName = segmentAttrs["SectionName"].Value;
				// TryParse uses the current culture, which the callers set to English, so "12.5"
				// reads as 12.5 on any user locale; a failed parse keeps the default 0.
				if (double.TryParse(segmentAttrs["Volume"].Value, out doubleValue)) {
					segment.Volume = doubleValue;
				}
				if (double.TryParse(segmentAttrs["Start"].Value, out doubleValue)) {
					segment.From = doubleValue;
				}
				if (double.TryParse(segmentAttrs["End"].Value, out doubleValue)) {
					segment.To = doubleValue;
				}
				// The percentage attributes are optional and stay 0 when absent or unparsable.
				if (segmentAttrs["PctCutInFill"] != null && double.TryParse(segmentAttrs["PctCutInFill"].Value, out doubleValue)) {
					segment.PercentageCutInFill = doubleValue;
				}
				if (segmentAttrs["PctCutInSoil"] != null && double.TryParse(segmentAttrs["PctCutInSoil"].Value, out doubleValue)) {
					segment.PercentageCutInSoil = doubleValue;
				}
				// Zero-length, near-zero or reversed sections are dropped; e.g. Start 100 and End
				// 100.00005 differ by 0.00005 and are skipped.
				if (segment.To - segment.From > 0.0001) {
					segments.Add(segment);
				}
			}

			return segments;
		}

		/// <summary>
		/// generate segments
		/// </summary>
		/// <param name="trenchTaskGUID"></param>
		/// <returns></returns>
		public List<TrenchVolumeSegment> GenerateSegments(string trenchTaskGUID) {
			
			// When DoRemovePipeVolume holds for the task, the volume file is not read at all.
			if (DoRemovePipeVolume(trenchTaskGUID)) {
				return GenerateFullSegment(trenchTaskGUID);
			}
			return GenerateSegmentsFromAPI(trenchTaskGUID);
		}

		/// <summary>
		/// Generate segments of the trench with the given name from the volume file.
		/// </summary>
		/// <param name="trenchName"></param>
		/// <returns></returns>
		public List<TrenchVolumeSegment> GenerateSegmentsByTrenchName(string trenchName) {
			// Returns an empty list if VolumeFilePath does not exist; any load or parse exception
			// is swallowed, with the same result.
			CultureSetting cultureSetting = null;
			List<TrenchVolumeSegment> segments = null;
			segments = new List<TrenchVolumeSegment>();
			if (!File.Exists(this.VolumeFilePath)) {
				return segments;
			}
			cultureSetting = new CultureSetting();
			cultureSetting.SetEnglishCulture();
			XmlDocument document = null;
			XmlNode trenchNode = null;
			try {
				document = new XmlDocument();
				document.Load(this.VolumeFilePath);
				trenchNode = SelectTrenchNodeByName(document, trenchName);
				segments = GenerateSegments(trenchNode);
			} catch (Exception) { }
			// Restoring runs after the try/catch, so the culture is put back even when parsing
			// throws; disposal happens only if CultureSetting implements IDisposable.
			cultureSetting.RestoreCulture();
			IDisposable disposable = cultureSetting as IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
			return segments;
		}

		/// <summary>
		/// Sums the 2D lengths of the horizontal segments of the alignment's first spatial
		/// attribute, e.g. 120.0 and 80.5 give 200.5. Returns 0 without an alignment or spatial
		/// attributes; the cast throws if that attribute is not a design-curve 3D attribute.
		/// </summary>
		public double GetAlignmentLength(string trenchTaskGUID) {
			double totalLength = 0;
			QuadriFeatureItem alignItem = GetReferenceAlignment(trenchTaskGUID);
			if (null == alignItem) {
				return totalLength;
			} else if (alignItem.SpatialAttributes.Count == 0) {
				return totalLength;
			}

			QuadriDesignCurve3DAttribute design3D = (QuadriDesignCurve3DAttribute)((alignItem.SpatialAttributes.GetAttributeAt(0)));

			QuadriDesignCurveSegmentSet segmentSet = design3D.DesignCurve.HorizontalSegments;
			if (null != (Object)segmentSet && segmentSet.Count > 0) {
				for (int index = 0; index < segmentSet.Count; index++) {
					totalLength += segmentSet.GetCurveSetAt(index).Get2DLength();
				}
			}

			return totalLength;
		}

		/// <summary>
		/// An empty string makes GenerateSegmentsFromAPI produce the file via
		/// CallPipeVolumeSubtraction; any other value is used as the path directly.
		/// </summary>
		public string VolumeFilePath { get; set; }

		public QuadriModel Model { get; set; }

		/// <summary>
		/// generate segments
		/// </summary>
		/// <param name="trenchTaskGUID"></param>
		/// <returns></returns>
		protected List<TrenchVolumeSegment> GenerateSegmentsFromAPI(string trenchTaskGUID) {
			string volumeFilePath = null;
			List<TrenchVolumeSegment> segments = null;
			segments = new List<TrenchVolumeSegment>();
			volumeFilePath = "";
			if (VolumeFilePath == "") {
				volumeFilePath = CallPipeVolumeSubtraction(trenchTaskGUID);
			} else {
				volumeFilePath = VolumeFilePath;
			}
			if (!File.Exists(volumeFilePath)) {
				return segments;
			}
			string context = ReadContext(volumeFilePath);
			// Empty text is logged as an error and returns early instead of reaching LoadXml,
			// which would fail on empty input.
			if (context.Length == 0) {
				ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				String errorMessage = "This file : "+ volumeFilePath + " is an empty xml";
				logger.Error(errorMessage);
				return segments;
			}

			CultureSetting cultureSetting = null;
			
			
			cultureSetting = new CultureSetting();
			cultureSetting.SetEnglishCulture();
			XmlDocument document = null;
			XmlNode trenchNode = null;
			try {
				document = new XmlDocument();
				document.LoadXml(context);
				// Trench elements are matched on the Base64-encoded task GUID, so the raw GUID
				// string would not match.
				trenchNode = SelectTrenchNode(document, TaskService.EncodeBase64GUID(trenchTaskGUID));
				segments = GenerateSegments(trenchNode);
			}
			catch (Exception) { }
			cultureSetting.RestoreCulture();
			IDisposable disposable = cultureSetting as IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
			return segments;
		}
		
		protected string ReadContext(string fileName) {

			if (File.Exists(fileName)) {
				return File.ReadAllText(fileName);
			}
			return "";
		}

		/// <summary>
		/// Select trench node from document
		/// </summary>
		/// <param name="document">document</param>
		/// <param name="trenchTaskGUID">trench task GUID</param>
		/// <returns>trench node</returns>
		protected XmlNode SelectTrenchNode(XmlDocument document, string trenchTaskGUID) {
			// Builds /PipeVolumeInTrenches/Trenches/Trench[@TrenchTaskGUID="..."]. Being absolute,
			// the path works from DocumentElement, and SelectSingleNode gives the first match or
			// null.
			string filterByGUID = @"[@TrenchTaskGUID=""{0}""]";
			string guid = trenchTaskGUID;
			string xpath = @"/PipeVolumeInTrenches/Trenches/Trench"
						+ string.Format(filterByGUID, guid);
			 
			XmlElement xmlElement = document.DocumentElement;
			// A document without a root element yields null, which GenerateSegments turns into an
			// empty list.
			if (xmlElement == null)
				return null;
			return xmlElement.SelectSingleNode(xpath);
		}
		
		/// <summary>
		/// Same lookup keyed on TrenchName; with duplicate names, only the first Trench element is
		/// used.
		/// </summary>
		protected XmlNode SelectTrenchNodeByName(XmlDocument document, string trenchName) {
			string filterByName = @"[@TrenchName=""{0}""]";
			string xpath = @"/PipeVolumeInTrenches/Trenches/Trench"
						+ string.Format(filterByName, trenchName);

			XmlElement xmlElement = document.DocumentElement;
			if (xmlElement == null)
				return null;
			return xmlElement.SelectSingleNode(xpath);
		}
	}
}
