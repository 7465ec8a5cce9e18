using System;
using System.Collections.Generic;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Model;
using System.IO;
using Cyvovo.Core.UI.Progress;
using QMEClient = Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine {
	public partial class QuantityServiceWrapper {

		#region Constructor

		/*------------------------------Constructor------------------------------*/

		#endregion

		#region Public Method

		/*------------------------------Public Method------------------------------*/

		/// <summary>
		///	Try to build quantity report.
		/// </summary>
		/// <param name="templatePath">Template path</param>
		/// <param name="reportInfomations">Report informatioins</param>
		/// <returns>If successful it returns true, otherwise false</returns>
		public static bool BuildQuantityReport(
			string templatePath, string taskName, List<QuantityReportInfo> reportInfomations, IProgressItem progressItem
			) {

			// A null template path or null report list yields false without building anything; an
			// empty task name is still passed on.
			if (null == templatePath || null == reportInfomations) {
				return false;
			}

			string fileName = null;
			// The overload is called with the API flag on and no report name suffix, and the
			// progress item is forwarded so the caller's progress bar follows the build.
			fileName = BuildQuantityReport(
				true, //callAPI
				"", //suffixReportName
				templatePath,
				taskName, //taskName
				reportInfomations,
				progressItem
				);

			// Success means the inner build returned a non-empty file name; a null return would
			// throw here instead of giving false.
			return fileName.Length > 0;
		}

		/// <summary>
		/// Volume Calculation Report QA version.
		/// Creates a temporary QA folder for the task.
		/// </summary>
		/// <param name="templatePath"></param>
		/// <param name="taskName"></param>
		/// <param name="reportInfomations"></param>
		public static void RunQuantityReportQAMode(
			string templatePath, string taskName, List<QuantityReportInfo> reportInfomations
		) {
			if (null == templatePath || null == reportInfomations) {
				return;
			}

			// Only the first report and its first segment are read, so an empty report list or
			// empty segmentation list throws here.
			QuantityReportInfo reportInfo = reportInfomations[0];
			double from = reportInfo.SegmentationList[0].From;
			double to = reportInfo.SegmentationList[0].To;
			string tempPath = Path.GetTempPath();
			// The task name becomes part of a folder name, so characters that are invalid in paths
			// will make the directory creation fail.
			tempPath = tempPath + "QA-" + taskName + @"\";
			if (!Directory.Exists(tempPath)) {
				Directory.CreateDirectory(tempPath);
			}
			// GetTempFileName creates an empty file in the temp folder; only its base name is
			// reused, giving each run a unique subfolder under the task's QA folder.
			tempPath = tempPath + Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + @"\";
			if (!Directory.Exists(tempPath)) {
				Directory.CreateDirectory(tempPath);
			}
		}

		#endregion

		#region Protected Method

		/*------------------------------Protected Method------------------------------*/

		/// <summary>
		/// Generate segments from the given stations and interval,
		/// then try to build quantity report.
		/// </summary>
		/// <param name="from">From station</param>
		/// <param name="to">To statiaon</param>
		/// <param name="interval">Interval</param>
		/// <param name="suffixReportName">Suffix report name</param>
		/// <param name="templatePath">Template path</param>
		/// <param name="taskName">Task name</param>
		/// <param name="reportInfomations">Report informatioins</param>
		/// <returns>Report file path</returns>
		protected static string BuildQuantityReportForQAMode(
			double from, double to, double interval,
			bool useCalculatedInterval, bool useNoSection,
			string suffixReportName,
			string templatePath,
			string taskName,
			string tempPath,
			List<QuantityReportInfo> reportInfomations
		) {

			// Setup ReportInfomation 
			QuantityReportInfo reportInfo = reportInfomations[0];

			// Use RoadQuantityHelper to create Segments by GenerateSegments
			RoadQuantityHelper roadQuantityHelper = new RoadQuantityHelper();
			// The calculated interval takes priority over the no-section flag, and the explicit
			// interval is used only when both are false.
			List<QMEClient.Segment> segments = null;
			if (useCalculatedInterval) {

				segments = roadQuantityHelper.GenerateSegments(
					reportInfo.TaskGUID
					, reportInfo.AlignmentFeature.Model
					, RoadQuantityHelper.StationType.INVERVAL
					, from, to
				);
			} else if (useNoSection) {
				// A single segment covers the whole range from the start to the end station, with
				// its station set to the start.
				segments = new List<QMEClient.Segment>();
				QMEClient.Segment segment = new QMEClient.Segment();
				segment.station = from;
				segment.from = from;
				segment.to = to;
				segments.Add(segment);
			} else {

				segments = roadQuantityHelper.GenerateSegments(
					reportInfo.TaskGUID
					, reportInfo.AlignmentFeature.Model
					, from, to, interval
				);
			}

			// The generated segments replace the first report's existing segmentation before the
			// report is built.
			reportInfo.SegmentationList = CreateSegmentData(segments);
			// The boundary DXF goes into the QA folder, named from the task name and suffix, so
			// each suffix gets its own file; tempPath must end with a separator.
			reportInfo.DumpBoundaryDXFFile = tempPath + taskName + suffixReportName + ".dxf";

			// The report is built without the API call and without a progress item.
			string filePathName = BuildQuantityReport(
				//Call API to create report
				false,
				//Suffix report name
				suffixReportName,
				//Template path
				templatePath,
				//Task name
				taskName,
				//Report informatioins fill by User
				reportInfomations,
				//Progress Bar
				null
			);
			return filePathName;
		}

		/// <summary>
		/// Create BuildQuanitySegmentData list by segments.
		/// </summary>
		/// <param name="segments">Segments</param>
		/// <returns>BuildQuanitySegmentData list</returns>
		protected static List<BuildQuanitySegmentData> CreateSegmentData(List<QMEClient.Segment> segments) {

			// Each segment is copied one-to-one with empty format strings; an empty input gives an
			// empty list, and a null input throws.
			List<BuildQuanitySegmentData> bqSegmentDataList = new List<BuildQuanitySegmentData>();
			BuildQuanitySegmentData bqSegmentData = null;
			foreach (QMEClient.Segment segment in segments) {

				bqSegmentData = new BuildQuanitySegmentData();
				bqSegmentData.From = segment.from;
				bqSegmentData.FromFormat = "";
				bqSegmentData.To = segment.to;
				bqSegmentData.ToFormat = "";
				bqSegmentData.Station = segment.station;
				bqSegmentData.StationFormat = "";
				bqSegmentDataList.Add(bqSegmentData);
			}
			return bqSegmentDataList;
		}

		/// <summary>
		/// Get task name from paramSet. 
		/// If paramSet.TaskName is not empty it returns  the value paramSet.TaskName;
		/// otherwise we list all the names from reportInfomatons task properties and 
		/// compose them to review names. 
		/// </summary>
		/// <param name="paramSet">ParamSet</param>
		/// <returns>Task name</returns>
		protected static string GetTaskName(QuantityParamSet paramSet) {

			// A null TaskName throws here; only a non-empty name takes priority over the names
			// collected from the reports.
			if (paramSet.TaskName.Length > 0) {
				return paramSet.TaskName;
			}

			string name = "";
			foreach (QuantityReportInfo reportInfo in paramSet.ReportInfomations) {

				if (reportInfo.TaskProperties != null && reportInfo.TaskProperties.ContainsKey("Name")) {
					// Names are joined with no separator; for example, "A" and "B" give "AB".
					name += reportInfo.TaskProperties["Name"];
				}
			}

			// Falls back to "Temp" when no report carries a Name property.
			if (name.Length == 0) {
				name = "Temp";
			}
			return name;
		}

		/// <summary>
		/// Move specified file to another folder.
		/// </summary>
		/// <param name="filePath">Source file path</param>
		/// <param name="folderPath">Destination folder path</param>
		/// <returns>Files new path</returns>
		protected static string MoveFileToAnotherFolder(string filePath, string folderPath) {

			string result = null;
			string fileName = null;

			fileName = Path.GetFileName(filePath);
			// The folder path must end with a separator, because the file name is appended
			// directly; File.Move throws if the target file already exists.
			result = folderPath + fileName;
			File.Move(filePath, result);
			return result;
		}

		#endregion
	}
}
