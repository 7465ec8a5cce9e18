using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using VolumeManager = Cyvovo.Novapoint.Core.Modeler.Quantity.VolumeManager;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity
{
	using QuadriFeatureItem = Cyvovo.Novapoint.Core.QuadriFeatureItem;
	using QuadriFeatureSet = Cyvovo.Novapoint.Core.QuadriFeatureSet;
	using QuadriFeatureQuery = Cyvovo.Novapoint.Core.QuadriFeatureQuery;
	using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;

	/// <summary>
	/// The intersection lines of two groups of surfaces: the first and second input surfaces are verified and
	/// kept, and where a triangle of the first crosses the second (the height difference of the two changes
	/// sign over it) a piece of line is made; the pieces joined end to end become line features of the output
	/// type. Where surfaces of one group overlap, the first of the group's order (then the order verified) gives
	/// the height.
	/// </summary>
	public partial class SurfaceIntersectionLineHandler
	{
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly List<QuadriFeatureItem> m_FirstSurfaces = new List<QuadriFeatureItem>();
		private readonly List<QuadriFeatureItem> m_SecondSurfaces = new List<QuadriFeatureItem>();
		private List<int> m_FirstOrder = new List<int>();
		private List<int> m_SecondOrder = new List<int>();
		private readonly List<QuadriFeatureItem> m_Output = new List<QuadriFeatureItem>();

		/// <summary>
		/// Verifies the first input surfaces and keeps those that can be intersected (OK or tried anyway).
		/// </summary>
		public void VerifyFirstInputSurfaces(out Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus> surfaceStatuses, QuadriFeatureSet surfaces)
		{
			surfaceStatuses = Verify(surfaces, m_FirstSurfaces);
		}

		/// <summary>
		/// Verifies the second input surfaces and keeps those that can be intersected (OK or tried anyway).
		/// </summary>
		public void VerifySecondInputSurfaces(out Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus> surfaceStatuses, QuadriFeatureSet surfaces)
		{
			surfaceStatuses = Verify(surfaces, m_SecondSurfaces);
		}

		/// <summary>
		/// The order (feature ids, first priority first) in which overlapping surfaces of each group give the height.
		/// </summary>
		public void SetInputSurfaces(List<int> firstUserDefinedOrder, List<int> secondUserDefinedOrder)
		{
			m_FirstOrder = firstUserDefinedOrder ?? new List<int>();
			m_SecondOrder = secondUserDefinedOrder ?? new List<int>();
		}

		/// <summary>
		/// Makes the intersection lines of the kept surfaces as features of <paramref name="featureTypeId"/> in
		/// <paramref name="project"/> (the features of an earlier run are forgotten).
		/// </summary>
		public void GenerateIntersectionLines(int featureTypeId, QuadriProjectBase project)
		{
			m_Output.Clear();
			List<Point3D[]>[] first = Ordered(m_FirstSurfaces, m_FirstOrder);
			List<Point3D[]>[] second = Ordered(m_SecondSurfaces, m_SecondOrder);
			var segments = new List<Point3D[]>();
			for (int s = 0; s < first.Length; s++)
			{
				foreach (Point3D[] triangle in first[s])
				{
					// A triangle another surface of the group lies over (by the group's order) is not its surface there.
					Point3D centre = new Point3D((triangle[0].X + triangle[1].X + triangle[2].X) / 3, (triangle[0].Y + triangle[1].Y + triangle[2].Y) / 3, 0);
					double height;
					if (First(first, centre.X, centre.Y, out height) != s)
						continue;
					var difference = new double[3];
					bool covered = true;
					for (int k = 0; k < 3 && covered; k++)
					{
						covered = First(second, triangle[k].X, triangle[k].Y, out height) >= 0;
						difference[k] = triangle[k].Z - height;
					}
					if (!covered)
						continue;
					var crossing = new List<Point3D>();
					for (int k = 0; k < 3; k++)
					{
						double a = difference[k], b = difference[(k + 1) % 3];
						if ((a >= 0) == (b >= 0))
							continue;
						double t = a / (a - b);
						Point3D p = triangle[k], q = triangle[(k + 1) % 3];
						crossing.Add(new Point3D(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y), p.Z + t * (q.Z - p.Z)));
					}
					if (crossing.Count == 2)
						segments.Add(crossing.ToArray());
				}
			}

			QuadriFeatureSet features = project.GetEmptyFeatureSet();
			foreach (LineString3D line in Join(segments))
			{
				QuadriFeatureItem feature = features.CreateNewFeature(featureTypeId);
				QuadriSpatialAttributeType lineType = null;
				for (int k = 0; k < feature.FeatureType.SpatialAttributeTypes.Count && lineType == null; k++)
				{
					QuadriSpatialType type = feature.FeatureType.SpatialAttributeTypes[k].SpatialType;
					if (type == QuadriSpatialType.CURVE3D_T || type == QuadriSpatialType.CURVE2D_T)
						lineType = feature.FeatureType.SpatialAttributeTypes[k];
				}
				if (lineType != null)
					new ApplyLineGeometryCommand(feature, lineType, line).Execute();
				m_Output.Add(feature);
			}
			m_Log.DebugFormat("{0} intersection lines of {1} and {2} surfaces", m_Output.Count, m_FirstSurfaces.Count, m_SecondSurfaces.Count);
		}

		/// <summary>
		/// The query of the lines the last run made, in <paramref name="model"/>.
		/// </summary>
		public QuadriFeatureQuery CreateOutputQuery(QuadriModel model)
		{
			QuadriFeatureQuery query = QuadriFeatureQuery.CreateInstanceQuery(m_Output);
			query.ModelId = model.ModelId;
			return query;
		}

		/// <summary>
		/// Forgets the kept surfaces, their order and the lines made.
		/// </summary>
		public void Clear()
		{
			m_FirstSurfaces.Clear();
			m_SecondSurfaces.Clear();
			m_FirstOrder = new List<int>();
			m_SecondOrder = new List<int>();
			m_Output.Clear();
		}

		private static Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus> Verify(QuadriFeatureSet surfaces, List<QuadriFeatureItem> kept)
		{
			kept.Clear();
			var statuses = new Dictionary<QuadriFeatureItem, IntersectionSurfaceStatus>();
			for (int i = 0; surfaces != null && i < surfaces.Count; i++)
			{
				QuadriFeatureItem surface = surfaces.GetItem(i);
				IntersectionSurfaceStatus status = Verify(VolumeManager.Triangles(surface));
				statuses[surface] = status;
				if (status == IntersectionSurfaceStatus.OK || status == IntersectionSurfaceStatus.FailedAndTryIgnoreMeshProblems)
					kept.Add(surface);
			}
			return statuses;
		}

		/// <summary>
		/// A mesh without triangles has no boundary to intersect within; a triangle with a repeated corner and an
		/// edge of more than two triangles are problems of the mesh.
		/// </summary>
		private static IntersectionSurfaceStatus Verify(List<Point3D[]> triangles)
		{
			if (triangles.Count == 0)
				return IntersectionSurfaceStatus.WrongBoundaries;
			IntersectionSurfaceStatus status = IntersectionSurfaceStatus.OK;
			var edges = new Dictionary<string, int>();
			foreach (Point3D[] t in triangles)
			{
				string[] corners = t.Select(Key).ToArray();
				if (corners.Distinct().Count() < 3)
				{
					status |= IntersectionSurfaceStatus.RepeatedNodes;
					continue;
				}
				for (int k = 0; k < 3; k++)
				{
					string a = corners[k], b = corners[(k + 1) % 3];
					string edge = string.CompareOrdinal(a, b) < 0 ? a + "|" + b : b + "|" + a;
					int count;
					edges.TryGetValue(edge, out count);
					edges[edge] = count + 1;
				}
			}
			if (edges.Values.Any(count => count > 2))
				status |= IntersectionSurfaceStatus.EdgesMoreThan2Triangles;
			return status;
		}

		/// <summary>The triangles of the surfaces, those of the order first, the others after.</summary>
		private static List<Point3D[]>[] Ordered(List<QuadriFeatureItem> surfaces, List<int> order)
		{
			return surfaces.OrderBy(s => order.Contains(s.FeatureId) ? order.IndexOf(s.FeatureId) : order.Count + surfaces.IndexOf(s))
				.Select(VolumeManager.Triangles).ToArray();
		}

		/// <summary>The index of the first surface over (x, y) and its height there, or -1.</summary>
		private static int First(List<Point3D[]>[] surfaces, double x, double y, out double height)
		{
			for (int s = 0; s < surfaces.Length; s++)
			{
				if (VolumeManager.HeightAt(surfaces[s], x, y, out height))
					return s;
			}
			height = 0.0;
			return -1;
		}

		/// <summary>The pieces joined where they meet, each chain as one line.</summary>
		private static List<LineString3D> Join(List<Point3D[]> segments)
		{
			var lines = new List<LineString3D>();
			var open = new List<Point3D[]>(segments);
			while (open.Count > 0)
			{
				var chain = new LinkedList<Point3D>(open[0]);
				open.RemoveAt(0);
				bool grown = true;
				while (grown)
				{
					grown = false;
					for (int i = 0; i < open.Count; i++)
					{
						Point3D[] s = open[i];
						if (Key(s[0]) == Key(chain.Last.Value)) chain.AddLast(s[1]);
						else if (Key(s[1]) == Key(chain.Last.Value)) chain.AddLast(s[0]);
						else if (Key(s[1]) == Key(chain.First.Value)) chain.AddFirst(s[0]);
						else if (Key(s[0]) == Key(chain.First.Value)) chain.AddFirst(s[1]);
						else continue;
						open.RemoveAt(i);
						grown = true;
						break;
					}
				}
				lines.Add(new LineString3D(chain));
			}
			return lines;
		}

		private static string Key(Point3D point)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:F6};{1:F6}", point.X, point.Y);
		}
	}
}
