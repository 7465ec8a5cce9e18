/*
 * Caches editable polyline geometry and tracks what changed. Point3DInfo holds a point value with
 * flags for a defined Z, a modification and a connection, and its coordinate and Z-flag setters
 * mark it modified. LineInfo is an ordered list of these with an index, a number and start/end
 * port numbers, and reports a change when either the line or any of its points does. PolyLineInfo
 * lists lines and searches their points and segments by plan distance. PolyLineDataFactory builds
 * one line per link part, keeping only the points that Helper.IsAbleToEdit rejects. Copy
 * constructors and Clone duplicate every Point3DInfo, so edits to a copy never reach its source.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network
{
	#region Cache Classes
	public class Point3DInfo
	{
		/// <summary>
		/// Point3D is a value type, since it is stored in System.ValueType elsewhere, so the
		/// coordinates can be written straight into the default field.
		/// </summary>
		public Point3DInfo(double x, double y, double z, bool isZDefined)
		{
			m_point.X = x;
			m_point.Y = y;
			m_point.Z = z;
			m_isZDefined = isZDefined;
			m_isModified = false;
			m_HasConnection = false;
		}

		public Point3DInfo(Point3D point, bool isZDefined)
		{
			m_point = point;
			m_isZDefined = isZDefined;
			m_isModified = false;
			m_HasConnection = false;
		}

		/// <summary>
		/// The copy keeps the source's modified and connection flags, so a clone of a changed point
		/// still reports IsModified.
		/// </summary>
		public Point3DInfo(Point3DInfo source)
		{
			m_point = source.m_point;
			m_isZDefined = source.m_isZDefined;
			m_isModified = source.m_isModified;
			m_HasConnection = source.m_HasConnection;
		}

		/// <summary>
		/// Returns a copy of the point value; changing that copy leaves this object untouched.
		/// </summary>
		public Point3D Point
		{
			get { return m_point; }
		}

		public bool IsZDefined
		{
			get { return m_isZDefined; }
			set 
			{ 
				m_isZDefined = value;                
				m_isModified = true;
			}
		}

		public double X
		{
			get { return m_point.X; }
			set 
			{ 
				m_point.X = value; 
				m_isModified = true;
			}
		}

		public double Y
		{
			get { return m_point.Y; }
			set 
			{ 
				m_point.Y = value;                
				m_isModified = true;
			}
		}

		public double Z
		{
			get { return m_point.Z; }
			set 
			{ 
				m_point.Z = value; 
				m_isModified = true;
			}
		}

		public bool IsModified
		{
			get { return m_isModified; }
		}

		public bool HasConnection
		{
			get { return m_HasConnection; }
			// Unlike the other setters, this one does not mark the point modified.
			set { m_HasConnection = value; }
		}

		public Point3DInfo Clone()
		{
			return new Point3DInfo(this);
		}

		public double Distance2D(Point3DInfo otherPoint3DInfo)
		{
			Point3D otherPoint3D = otherPoint3DInfo.m_point;
			return m_point.Distance2D(otherPoint3D);
		}

		public double Distance2D(Point3D point)
		{
			return m_point.Distance2D(point);
		}

		private Point3D m_point;
		private bool m_isZDefined;
		private bool m_isModified;
		private bool m_HasConnection;
	}

	public class LineInfo : List<Point3DInfo>
	{
		/// <summary>
		/// The Add calls below set the modified flag, so the flag is copied from the source last to
		/// undo that.
		/// </summary>
		public LineInfo(LineInfo source)
		{
			for (int i = 0; i < source.Count; i++)
			{
				Point3DInfo point = source[i];
				this.Add(new Point3DInfo(point));
			}

			m_Index = source.m_Index;
			m_Number = source.m_Number;
			m_StartPortNumber = source.m_StartPortNumber;
			m_EndPortNumber = source.m_EndPortNumber;
			m_isModified = source.m_isModified;
		}

		public LineInfo(int index, int number, List<Point3DInfo> points, int startPortNumber, int endPortNumber)
		{
			for (int i = 0; i < points.Count; i++)
			{
				Point3DInfo point = points[i];
				this.Add(new Point3DInfo(point));
			}
			m_Index = index;
			m_Number = number;
			m_StartPortNumber = startPortNumber;
			m_EndPortNumber = endPortNumber;
			// Reset after the Adds above set it, so a newly built line starts unmodified.
			m_isModified = false;
			this.CalculateLength();
		}

		public int Index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}

		public int Number
		{
			get { return m_Number; }
			set { m_Number = value; }
		}

		public int StartPortNumber
		{
			get { return m_StartPortNumber; }
			set { m_StartPortNumber = value; }
		}

		public int EndPortNumber
		{
			get { return m_EndPortNumber; }
			set { m_EndPortNumber = value; }
		}

		/// <summary>
		/// True if the line's own list changed or any point was edited, e.g. one point whose X was
		/// set makes the whole line modified.
		/// </summary>
		public bool IsModified
		{
			get 
			{ 
				if (!m_isModified)
				{
					for (int i = 0; i < this.Count; i++)
					{
						if (this[i].IsModified)
						{
							return true;
						}
					}
				}
				return m_isModified; 
			}
		}

		/// <summary>
		/// Recomputed through CreateLine on every read, so each access walks all points.
		/// </summary>
		public double Length
		{
			get
			{
				this.CalculateLength();
				return m_length;
			}
		}

		public LineString3D CreateLine()
		{
			LineString3D result = new LineString3D();
			for (int i = 0; i < this.Count; i++)
			{
				Point3D point = this[i].Point;
				result.Add(point);
			}
			return result;
		}

		public LineInfo Clone()
		{
			return new LineInfo(this);
		}

		/// <summary>
		/// These hide, not override, the List methods, so the modified flag is set only when called
		/// through a LineInfo-typed reference.
		/// </summary>
		new public void Add(Point3DInfo item)
		{
			base.Add(item);
			m_isModified = true;
		}

		new public void Insert(int index, Point3DInfo item)
		{
			base.Insert(index, item);
			m_isModified = true;
		}

		new public void RemoveAt(int index)
		{
			base.RemoveAt(index);
			m_isModified = true;
		}

		new public void Remove(Point3DInfo item)
		{
			base.Remove(item);
			m_isModified = true;
		}

		private void CalculateLength()
		{
			LineString3D line = CreateLine();
			m_length = line.GetLength();
		}

		private int m_Index;
		private int m_Number;
		private int m_StartPortNumber;
		private int m_EndPortNumber;
		private bool m_isModified;
		private double m_length;
	}

	public partial class PolyLineInfo : List<LineInfo>
	{

		public PolyLineInfo()
		{
		}


		/// <summary>
		/// The ref results stay unchanged when nothing lies within searchDistance; otherwise they
		/// take the single nearest hit.
		/// </summary>
		public bool FindNearestPointIndex(ValueType searchPoint, double searchDistance,
			ref int resultLineIndex, ref int resultLineNumber, ref int resultPointIndex)
		{
			List<int> resultLineIndexes = new List<int>();
			List<int> resultLineNumbers = new List<int>();
			List<int> resultPointIndexes = new List<int>();
			bool result = this.FindNearestPointIndex(searchPoint, searchDistance,
				resultLineIndexes, resultLineNumbers, resultPointIndexes);
			if (result && resultLineIndexes.Count > 0)
			{
				resultLineIndex = resultLineIndexes[0];
				resultLineNumber = resultLineNumbers[0];
				resultPointIndex = resultPointIndexes[0];
			}
			return result;
		}

		public bool FindNearestPointIndex(ValueType searchPoint, double searchDistance,
			List<int> resultLineIndex, List<int> resultLineNumber, List<int> resultPointIndex)
		{
			return this.FindPointIndex(searchPoint, searchDistance, true, resultLineIndex,
				resultLineNumber, resultPointIndex);
		}

		/// <summary>
		/// Finds the points that lie within searchDistance (in plan) of searchPoint (a Point3D): each one's line
		/// index, line number and point index. With nearestOnly just the nearest of them is given.
		/// </summary>
		public bool FindPointIndex(ValueType searchPoint, double searchDistance, bool nearestOnly,
			List<int> resultLineIndex, List<int> resultLineNumber, List<int> resultPointIndex)
		{
			// Unboxing throws InvalidCastException unless searchPoint holds a Point3D.
			Point3D point = (Point3D)searchPoint;
			double nearest = double.MaxValue;
			for (int i = 0; i < this.Count; i++)
			{
				for (int j = 0; null != this[i] && j < this[i].Count; j++)
				{
					double distance = this[i][j].Distance2D(point);
					// Points beyond searchDistance are skipped. With nearestOnly, a point no
					// closer than the best so far is skipped too, so the first of equally near
					// points wins.
					if (distance > searchDistance || (nearestOnly && distance >= nearest))
					{
						continue;
					}
					// Each closer hit wipes earlier results. With a range of 1, a point at 0.8 and
					// then one at 0.5 leave only the 0.5 point. Without nearestOnly, hits are
					// appended to whatever the caller's lists already hold.
					if (nearestOnly)
					{
						nearest = distance;
						resultLineIndex.Clear();
						resultLineNumber.Clear();
						resultPointIndex.Clear();
					}
					// This is the position in the list, whereas FindLine reports the line's Index
					// property.
					resultLineIndex.Add(i);
					resultLineNumber.Add(this[i].Number);
					resultPointIndex.Add(j);
				}
			}
			return resultPointIndex.Count > 0;
		}

		/// <summary>
		/// Finds the segment nearest (in plan) to searchPoint (a Point3D): its line's index and number, and the index
		/// of the segment's end point, where a point put on the segment goes. False when no line has a segment.
		/// </summary>
		public bool FindLine(ValueType searchPoint, ref int resultLineIndex, ref int resultLineNumber, ref int resultPointIndex)
		{
			Point3D point = (Point3D)searchPoint;
			double nearest = double.MaxValue;
			for (int i = 0; i < this.Count; i++)
			{
				// Starting at 1 means a line with fewer than two points has no segment and is
				// skipped; null lines are skipped too.
				for (int j = 1; null != this[i] && j < this[i].Count; j++)
				{
					Point3D a = this[i][j - 1].Point, b = this[i][j].Point;
					double dx = b.X - a.X, dy = b.Y - a.Y, squared = dx * dx + dy * dy;
					// t is the projection clamped to the segment. For a=(0,0), b=(10,0) and point
					// (4,3): t = 40/100 = 0.4, the nearest point is (4,0), and the squared
					// distance is 9. A zero-length segment uses a.
					double t = squared > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / squared)) : 0.0;
					double ex = a.X + t * dx - point.X, ey = a.Y + t * dy - point.Y;
					// There is no distance limit, and a tie keeps the earlier segment because the
					// test is strict.
					if (ex * ex + ey * ey < nearest)
					{
						nearest = ex * ex + ey * ey;
						resultLineIndex = this[i].Index;
						resultLineNumber = this[i].Number;
						resultPointIndex = j;
					}
				}
			}
			// The ref results stay unchanged when false is returned.
			return nearest < double.MaxValue;
		}

		public PolyLineInfo Clone()
		{
			PolyLineInfo line = new PolyLineInfo();
			for (int index = 0; index < this.Count; index++)
			{
				line.Add(this[index].Clone());
			}
			return line;
		}

		/// <summary>
		/// Skips null and empty lines, such as parts whose points were all editable; -1 when none
		/// has points.
		/// </summary>
		public int GetFirstActiveLineIndex()
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i] != null && this[i].Count > 0)
				{
					return i;
				}

			}
			return -1;
		}

		public int GetLastActiveLineIndex()
		{
			LineInfo lastLine = null;
			for (int i = this.Count - 1; i >= 0; i--)
			{
				lastLine = this[i];
				if (lastLine != null && lastLine.Count > 0)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The first line with that number, or null.
		/// </summary>
		public LineInfo GetLineByNumber(int number)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Number == number)
				{
					return this[i];
				}
			}
			return null;
		}

		/// <summary>
		/// False for a null collection or when the grip equals any stored point; true otherwise,
		/// including for an empty collection. Once set false it is never set back.
		/// </summary>
		public static bool IsAbleToEdit(PolyLineInfo polyLinesIncompleteInfo, Point3D editingGripPoint)
		{
			bool isAbleToEdit = false;
			if (polyLinesIncompleteInfo != null)
			{
				isAbleToEdit = true;
				Point3D handlerPoint;
				foreach (LineInfo line in polyLinesIncompleteInfo)
				{
					foreach (Point3DInfo point in line)
					{
						handlerPoint = point.Point;
						if (editingGripPoint.IsEqualTo(handlerPoint))
						{
							isAbleToEdit = false;
							break;
						}                        
					}
				}
			}
			return isAbleToEdit;
		}
	}

	#endregion

	#region PolyLineDataFactory

	public class PolyLineDataFactory
	{
		public PolyLineDataFactory()
		{
		}

		/// <summary>
		/// The points of each part of the link that may not be edited (in another's lock section), one line a part.
		/// </summary>
		public static PolyLineInfo CreateIncompletePolyLine(QuadriRefLink refLink)
		{
			// Every part adds one line, even an empty one, so a line's position always equals its
			// part's position and its Index.
			PolyLineInfo lines = new PolyLineInfo();
			QuadriRefLinkPartSet parts = refLink.GetRefLinkParts();
			for (int i = 0; i < parts.Count; i++)
			{
				QuadriRefLinkPart part = parts.GetItem(i);
				List<Point3DInfo> points = new List<Point3DInfo>();
				foreach (double[] point in refLink.GetPoints(part.StartPort.Location, part.EndPort.Location))
				{
					// With only two coordinates, Z is taken as 0 and the point is marked as having
					// no defined Z.
					Point3D at = new Point3D(point[0], point[1], point.Length > 2 ? point[2] : 0.0);
					if (!Helper.IsAbleToEdit(refLink, at))
						points.Add(new Point3DInfo(at, point.Length > 2));
				}
				lines.Add(new LineInfo(i, part.RefLinkPartNumber, points, part.StartPort.PortNumber, part.EndPort.PortNumber));
			}
			return lines;
		}

	}
	#endregion
}
