using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A horizontal alignment in the plane: lines, arcs, clothoids and parabolas joined end to
    /// end. A chainage is the distance along it from the start of its first element.
    /// </summary>
    public class Polyline2D : IDisposable
    {
        /// <summary>
        /// A point sampled on the polyline, with the unit tangent there (the forward direction).
        /// </summary>
        public struct PolylinePoint
        {
            public Point2D point;
            public Vec2D tangent;

            public PolylinePoint(Point2D point, Vec2D tangent)
            {
                this.point = point;
                this.tangent = tangent;
            }
        }

        private readonly List<IPolyline2DElement> m_elements = new List<IPolyline2DElement>();

        /// <summary>The number of elements.</summary>
        public int Count => m_elements.Count;

        /// <summary>Adds <paramref name="element"/> after the last element.</summary>
        public void AppendElement(IPolyline2DElement element)
        {
            m_elements.Add(element);
        }

        public IPolyline2DElement GetElementAtIndex(int index)
        {
            return m_elements[index];
        }

        /// <summary>Length along all elements.</summary>
        public double Length
        {
            get
            {
                double length = 0.0;
                foreach (IPolyline2DElement element in m_elements)
                {
                    length += element.Length;
                }
                return length;
            }
        }

        /// <summary>
        /// The point and tangent at <paramref name="chainage"/>; false when the polyline has no
        /// elements. Chainages before the start or past the end give the first or last point.
        /// </summary>
        private bool GetPointAndTangent(double chainage, out PolylinePoint result)
        {
            result = default(PolylinePoint);
            if (m_elements.Count == 0)
            {
                return false;
            }
            double remaining = System.Math.Max(0.0, chainage);
            for (int i = 0; i < m_elements.Count; i++)
            {
                IPolyline2DElement element = m_elements[i];
                if (remaining <= element.Length || i == m_elements.Count - 1)
                {
                    element.GetPointAndTangent(System.Math.Min(remaining, element.Length), out result.point, out result.tangent);
                    return true;
                }
                remaining -= element.Length;
            }
            return false;
        }

        /// <summary>
        /// Adds to <paramref name="points"/> the points and tangents from
        /// <paramref name="startChainage"/> to <paramref name="endChainage"/>, every
        /// <paramref name="step"/> (its size is used, whatever its sign) and always at the end
        /// chainage. Both chainages are held to the polyline; a point closer than
        /// <paramref name="tolerance"/> to the end chainage is left out in favour of the end.
        /// </summary>
        public void MakePointsAndTangents(double startChainage, double endChainage, List<PolylinePoint> points, double step, double tolerance)
        {
            double length = Length;
            double from = System.Math.Max(0.0, System.Math.Min(length, startChainage));
            double to = System.Math.Max(0.0, System.Math.Min(length, endChainage));
            double direction = to >= from ? 1.0 : -1.0;
            double size = System.Math.Abs(step);
            PolylinePoint point;
            if (size > tolerance)
            {
                for (double chainage = from; (to - chainage) * direction > tolerance; chainage += direction * size)
                {
                    if (GetPointAndTangent(chainage, out point))
                    {
                        points.Add(point);
                    }
                }
            }
            else if (System.Math.Abs(to - from) > tolerance && GetPointAndTangent(from, out point))
            {
                points.Add(point);
            }
            if (GetPointAndTangent(to, out point))
            {
                points.Add(point);
            }
        }

        /// <summary>Releases the elements.</summary>
        public void Dispose()
        {
            m_elements.Clear();
        }
    }
}
