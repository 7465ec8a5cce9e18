using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine {
	/// <summary>
	/// The rest of QuantityServiceWrapper: the quantity take-off itself. Every cell of the Excel template
	/// that holds quantity definitions (Qfunc) gets, from its row down, one value a segment: the
	/// definition's function over the features of interest of its feature types (and attribute values):
	/// Count, Length2D/Length3D of their lines, Area2D/Area3D of their surfaces, Volume where the surfaces
	/// of its first feature type lie above those of the others, SegmentNo/SegmentStart/SegmentEnd. A
	/// formula cell keeps its formula with the values put in. Without a template the lengths, areas and
	/// counts of each feature type are written as CSV.
	/// </summary>
	public partial class QuantityServiceWrapper {

		/// <summary>Spatial types (bit positions) of lines: 2D/3D curve, 2D/3D multicurve.</summary>
		static readonly int[] LineTypes = { 2, 3, 9, 10 };

		/// <summary>The functions a report without template shows for each feature type.</summary>
		static readonly string[] TakeoffFunctions = { "Count", "Length2D", "Length3D", "Area2D", "Area3D" };

		/// <summary>
		/// Builds the report without a progress item to follow it.
		/// </summary>
		public static bool BuildQuantityReport(string templatePath, string taskName, List<QuantityReportInfo> reportInfomations) {
			return BuildQuantityReport(templatePath, taskName, reportInfomations, null);
		}

		/// <summary>
		/// Builds the report of the reports' features in the template (its name the task name and the
		/// suffix) and returns its file; with callAPI the report is opened too.
		/// </summary>
		protected static string BuildQuantityReport(bool callAPI, string suffixReportName, string templatePath, string taskName,
			List<QuantityReportInfo> reportInfomations, IProgressItem progressItem) {

			var model = new QuantityResultModel();
			bool isExcel = File.Exists(templatePath) && (Path.GetExtension(templatePath).ToUpperInvariant() == ".XLSX" || Path.GetExtension(templatePath).ToUpperInvariant() == ".XLTX");
			List<QuantityTemplateInfo> cells = isExcel ? TemplateCells(templatePath) : null;
			var tables = new Dictionary<int, ITable>();
			foreach (QuantityReportInfo report in reportInfomations) {
				if (progressItem != null)
					progressItem.SetMessage("Quantity take-off of " + (taskName.Length > 0 ? taskName : "the features"));
				var take = new Takeoff(report);
				if (cells != null) {
					foreach (QuantityTemplateInfo cell in cells) {
						ITable table;
						if (!tables.TryGetValue(cell.SheetIndex, out table)) {
							tables[cell.SheetIndex] = table = QuantityModelFactory.CreateTable();
							table.SheetNo = cell.SheetIndex;
							model.AddTable(table);
						}
						string name = string.Format(CultureInfo.InvariantCulture, "S{0}R{1}C{2}", cell.SheetIndex, cell.RowIndex, cell.ColumnIndex);
						IColumn column = table.IsColumnExist(name) ? table.GetColumn(name) : null;
						if (column == null) {
							column = QuantityModelFactory.CreateColumn(name);
							table.AddColumn(column);
							table.SetColumnPosition(name, cell.ColumnIndex, cell.RowIndex);
						}
						var interpreter = new QuantityDefinitionInterpreter();
						interpreter.Interpret(cell.CellValue);
						for (int segment = 0; segment < take.Segments.Count; segment++) {
							var values = new List<double>();
							for (int k = 0; k < interpreter.CountDefinitions(); k++)
								values.Add(take.Value(interpreter.GetFunctionCode(k), interpreter.GetFeatureTypes(k), segment));
							if (interpreter.IsFormula())
								column.AppendRow(QuantityModelFactory.CreateFormulaRow(interpreter.Replace(values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)).ToArray())));
							else
								column.AppendRow(QuantityModelFactory.CreateDoubleRow(values[0]));
						}
					}
				}
				else {
					ITable table = QuantityModelFactory.CreateTable();
					model.AddTable(table);
					foreach (int featureTypeId in take.FeatureTypeIds) {
						var types = new List<QuantityFeatureType> { new QuantityFeatureType { ID = featureTypeId, Attributes = new List<QuantityAttribute>() } };
						foreach (string function in TakeoffFunctions) {
							IColumn column = QuantityModelFactory.CreateColumn(string.Format(CultureInfo.InvariantCulture, "FTID_{0} {1}", featureTypeId, function));
							for (int segment = 0; segment < take.Segments.Count; segment++)
								column.AppendRow(QuantityModelFactory.CreateDoubleRow(take.Value(function, types, segment)));
							table.AddColumn(column);
						}
					}
				}
			}

			var presenter = new ExcelReportPlugin();
			string fileName = isExcel ? presenter.Run(model, templatePath, taskName + suffixReportName) : presenter.Run(model, "");
			if (callAPI && File.Exists(fileName)) {
				try {
					Process.Start(fileName);
				}
				catch (Win32Exception ex) {
					QuantityUserLogger.Logger.Error(ex.Message + " : " + fileName);
				}
			}
			return fileName;
		}

		/// <summary>The cells of the template that hold quantity definitions.</summary>
		static List<QuantityTemplateInfo> TemplateCells(string templatePath) {
			var cells = new List<QuantityTemplateInfo>();
			var loader = new ExcelTemplatePlugin();
			try {
				if (!loader.LoadTemplate(templatePath))
					return cells;
				var info = new QuantityTemplateInfo();
				for (bool sheet = loader.FirstSheet(); sheet; sheet = loader.NextSheet()) {
					for (bool cell = loader.FirstCell(); cell; cell = loader.NextCell()) {
						loader.GetCellInfo(info);
						var interpreter = new QuantityDefinitionInterpreter();
						interpreter.Interpret(info.CellValue);
						if (!interpreter.IsEmptyDefinition())
							cells.Add(new QuantityTemplateInfo(info));
					}
				}
			}
			finally {
				loader.Dispose();
			}
			return cells;
		}

		/// <summary>The quantities of one report's features, by segment of its alignment.</summary>
		class Takeoff {
			readonly nvdb.FeatureSetData m_Features;
			readonly List<Point3D> m_Alignment;
			readonly double m_StartStation;
			public readonly List<BuildQuanitySegmentData> Segments = new List<BuildQuanitySegmentData>();

			public Takeoff(QuantityReportInfo report) {
				m_Features = VolumeServiceWrapper.Native(report.InterestingFeatures);
				m_StartStation = report.StartStationOfAlign;
				m_Alignment = report.AlignmentFeature == null ? null : VolumeServiceWrapper.Alignment(report.AlignmentFeature);
				if (m_Alignment != null && report.SegmentationList != null && report.SegmentationList.Count > 0)
					Segments.AddRange(report.SegmentationList);
				else if (m_Alignment != null && report.SegmentationStep > 0) {
					double length = VolumeServiceWrapper.Length(m_Alignment);
					for (double from = 0.0; from < length; from += report.SegmentationStep)
						Segments.Add(new BuildQuanitySegmentData { From = m_StartStation + from, To = m_StartStation + Math.Min(length, from + report.SegmentationStep), Station = m_StartStation + from });
				}
				if (Segments.Count == 0) {
					m_Alignment = null;
					Segments.Add(new BuildQuanitySegmentData());
				}
			}

			/// <summary>The feature types of the features, in rising order.</summary>
			public IEnumerable<int> FeatureTypeIds {
				get { return m_Features.Select(f => f.FeatureTypeId).Distinct().OrderBy(id => id); }
			}

			/// <summary>The function's value over the features of the types in the segment.</summary>
			public double Value(string function, List<QuantityFeatureType> types, int segment) {
				BuildQuanitySegmentData range = Segments[segment];
				Func<Point3D, bool> inside = p => {
					if (m_Alignment == null)
						return true;
					double station = m_StartStation + VolumeServiceWrapper.Station(m_Alignment, p);
					return station >= range.From && (station < range.To || (segment == Segments.Count - 1 && station <= range.To));
				};
				switch (function) {
					case "SegmentNo":
						return segment + 1;
					case "SegmentStart":
						return range.From;
					case "SegmentEnd":
						return range.To;
					case "Count":
						return Of(types).Count(f => inside(Centre(f)));
					case "Length2D":
					case "Length3D":
						return Lines(Of(types)).Where(e => inside(Mid(e[0], e[1]))).Sum(e => Distance(e[0], e[1], function == "Length3D"));
					case "Area2D":
					case "Area3D":
						return LibExport.Triangles(Of(types)).Where(t => inside(Mid(t[0], Mid(t[1], t[2])))).Sum(t => Area(t, function == "Area3D"));
					case "Volume":
						double above, below;
						List<LibExport.Piece> pieces = LibExport.Overlay(LibExport.Triangles(Of(types.Take(1))), LibExport.Triangles(Of(types.Skip(1))));
						if (m_Alignment != null)
							pieces = VolumeServiceWrapper.InSegment(pieces, m_Alignment, range.From - m_StartStation, range.To - m_StartStation, inside);
						LibExport.Volumes(pieces, null, null, 0.0, inside, out above, out below);
						return above;
					default:
						throw new ArgumentException("Unknown quantity function " + function, "function");
				}
			}

			/// <summary>The features of the types (all for none) whose attributes hold the values asked for.</summary>
			nvdb.FeatureSetData Of(IEnumerable<QuantityFeatureType> types) {
				List<QuantityFeatureType> list = types.ToList();
				return new nvdb.FeatureSetData(m_Features.Project, m_Features.Where(f => list.Count == 0 || list.Any(t => t.ID == f.FeatureTypeId &&
					(t.Attributes == null || t.Attributes.All(a => String.IsNullOrEmpty(a.Value) || (f.Attributes.ContainsKey(a.ID) && Convert.ToString(f.Attributes[a.ID], CultureInfo.InvariantCulture) == a.Value))))));
			}

			/// <summary>The edges of the features' lines.</summary>
			IEnumerable<Point3D[]> Lines(nvdb.FeatureSetData features) {
				foreach (nvdb.FeatureData feature in features) {
					SortedDictionary<int, nvdb.AttributeTypeData> attributeTypes = features.Project.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
					foreach (KeyValuePair<int, object> attribute in feature.Attributes) {
						nvdb.AttributeTypeData type;
						var geometry = attribute.Value as double[][][];
						if (geometry == null || !attributeTypes.TryGetValue(attribute.Key, out type) || !LineTypes.Contains(type.SpatialType))
							continue;
						foreach (double[][] line in geometry)
							for (int i = 1; i < line.Length; i++)
								yield return new[] { Point(line[i - 1]), Point(line[i]) };
					}
				}
			}

			/// <summary>The mean of the feature's geometry points (the origin when it has none).</summary>
			static Point3D Centre(nvdb.FeatureData feature) {
				List<double[]> points = feature.Attributes.Values.OfType<double[][][]>().SelectMany(g => g.SelectMany(part => part)).ToList();
				return points.Count == 0 ? new Point3D(0, 0, 0) : new Point3D(points.Average(p => p[0]), points.Average(p => p[1]), 0.0);
			}

			static Point3D Point(double[] p) {
				return new Point3D(p[0], p[1], p.Length > 2 ? p[2] : 0.0);
			}

			static Point3D Mid(Point3D a, Point3D b) {
				return new Point3D((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);
			}

			static double Distance(Point3D a, Point3D b, bool in3D) {
				return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (in3D ? (b.Z - a.Z) * (b.Z - a.Z) : 0.0));
			}

			static double Area(Point3D[] t, bool in3D) {
				double ux = t[1].X - t[0].X, uy = t[1].Y - t[0].Y, uz = in3D ? t[1].Z - t[0].Z : 0.0;
				double vx = t[2].X - t[0].X, vy = t[2].Y - t[0].Y, vz = in3D ? t[2].Z - t[0].Z : 0.0;
				double cx = uy * vz - uz * vy, cy = uz * vx - ux * vz, cz = ux * vy - uy * vx;
				return Math.Sqrt(cx * cx + cy * cy + cz * cz) / 2.0;
			}
		}
	}
}
