#nullable disable annotations

using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriDesignCurve: its horizontal and vertical segments as the engine holds them, and the 3D line
    /// along it sampled at a given spacing.
    /// </summary>
    public partial class QuadriDesignCurve
    {
        /// <summary>
        /// A design curve of its own along the points of <paramref name="geometry"/> (the parts one after another):
        /// a straight horizontal segment between each two points, measured from 0 by length in the plane, without a
        /// profile (the heights are the points' own).
        /// </summary>
        internal static unsafe QuadriDesignCurve Create(QuadriModel model, QuadriProjectBase project, double[][][] geometry)
        {
            nvdb.DesignCurveData data = new nvdb.DesignCurveData();
            double measure = 0.0;
            double[] previous = null;
            foreach (double[][] part in geometry)
            {
                foreach (double[] point in part)
                {
                    if (null != previous)
                    {
                        double length = Math.Sqrt((point[0] - previous[0]) * (point[0] - previous[0]) + (point[1] - previous[1]) * (point[1] - previous[1]));
                        data.HorizontalSegments.Add(new nvdb.DesignCurveSegmentData { StartMeasure = measure, EndMeasure = measure + length, Start = previous, End = point });
                        measure += length;
                    }
                    previous = point;
                }
            }
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriDesignCurve(model, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.DesignCurve>(objectPool, data));
        }

        /// <summary>
        /// The segments of the curve in the plane, in measure order.
        /// </summary>
        public QuadriDesignCurveSegmentSet HorizontalSegments
        {
            get
            {
                if (null == m_horizontalSegments)
                {
                    m_horizontalSegments = QuadriDesignCurveSegmentSet.Create(Model, Project, NativeData.HorizontalSegments);
                }
                return m_horizontalSegments;
            }
        }

        /// <summary>
        /// The segments of the curve's profile (height by measure), in measure order.
        /// </summary>
        public QuadriDesignCurveSegmentSet VerticalSegments
        {
            get
            {
                if (null == m_verticalSegments)
                {
                    m_verticalSegments = QuadriDesignCurveSegmentSet.Create(Model, Project, NativeData.VerticalSegments);
                }
                return m_verticalSegments;
            }
        }

        /// <summary>
        /// Samples the curve every <paramref name="distanceBetweenPoints"/> metres of measure (and at its end): the
        /// point in the plane from the horizontal segments, its height from the profile (or from the horizontal
        /// segments where the curve has none), with the 2D and 3D lengths to each point.
        /// </summary>
        private void InitiateLineString(double distanceBetweenPoints)
        {
            if (distanceBetweenPoints <= 0.0)
            {
                throw new ArgumentOutOfRangeException("distanceBetweenPoints", distanceBetweenPoints, "Must be greater than 0");
            }
            nvdb.DesignCurveData data = NativeData;
            m_point3DAndLengthDesignCurve = new List<Point3DAndLength>();
            m_lineString2DForDesignCurve = new LineString2D();
            m_lineStringForDesignCurve = new LineString3D();
            if (0 == data.HorizontalSegments.Count)
            {
                return;
            }

            double start = GetStartChainage();
            double end = GetEndChainage();
            double length3D = 0.0;
            Point3D previous = new Point3D();
            bool hasPrevious = false;
            for (double measure = start; ; measure += distanceBetweenPoints)
            {
                if (measure > end)
                {
                    measure = end;
                }
                double[] planePoint = Interpolate(data.HorizontalSegments, measure);
                double z = 0 == data.VerticalSegments.Count ? planePoint[2] : Interpolate(data.VerticalSegments, measure)[1];
                Point3D point = new Point3D(planePoint[0], planePoint[1], z);
                if (hasPrevious)
                {
                    length3D += previous.Distance(point);
                }
                Point3DAndLength pointAndLength = new Point3DAndLength();
                pointAndLength.point = point;
                pointAndLength.length2d = measure - start;
                pointAndLength.length3d = length3D;
                m_point3DAndLengthDesignCurve.Add(pointAndLength);
                m_lineString2DForDesignCurve.Add(new Point2D(point.X, point.Y));
                m_lineStringForDesignCurve.Add(point);
                previous = point;
                hasPrevious = true;
                if (measure >= end)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The point at <paramref name="measure"/> on the straight segment that holds it (x, y, z; for a profile,
        /// measure and height).
        /// </summary>
        private static double[] Interpolate(List<nvdb.DesignCurveSegmentData> segments, double measure)
        {
            nvdb.DesignCurveSegmentData segment = segments[segments.Count - 1];
            foreach (nvdb.DesignCurveSegmentData candidate in segments)
            {
                if (measure <= candidate.EndMeasure)
                {
                    segment = candidate;
                    break;
                }
            }
            double span = segment.EndMeasure - segment.StartMeasure;
            double t = span <= 0.0 ? 0.0 : Math.Max(0.0, Math.Min(1.0, (measure - segment.StartMeasure) / span));
            double[] point = new double[3];
            for (int i = 0; i < 3; i++)
            {
                double a = i < segment.Start.Length ? segment.Start[i] : 0.0;
                double b = i < segment.End.Length ? segment.End[i] : 0.0;
                point[i] = a + (b - a) * t;
            }
            return point;
        }

        private unsafe nvdb.DesignCurveData NativeData
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<nvdb.DesignCurveData>(m_designCurve);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != m_horizontalSegments)
                {
                    m_horizontalSegments.Dispose();
                    m_horizontalSegments = null;
                }
                if (null != m_verticalSegments)
                {
                    m_verticalSegments.Dispose();
                    m_verticalSegments = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
