#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRefLink: the reference link's topology level, its parts, the features located on it, and
    /// deleting it.
    /// </summary>
    public partial class QuadriRefLink
    {
        /// <summary>
        /// The topology level of the link: 0 for a top level link, higher for a detailed link.
        /// </summary>
        public int TopologyLevel
        {
            get
            {
                return NativeNetElement.TopologyLevel;
            }
        }

        /// <summary>
        /// Id of the feature the link was made from, or 0.
        /// </summary>
        internal int ReferenceFeatureId
        {
            get
            {
                return NativeNetElement.FeatureId;
            }
        }

        /// <summary>
        /// Length of the link in the plane, in metres.
        /// </summary>
        public double Length
        {
            get
            {
                return Length2D;
            }
        }

        /// <summary>
        /// The point of the link at <paramref name="relativePosition"/> (0 its start, 1 its end) of its length in the
        /// plane, or null when the link has no points.
        /// </summary>
        public Cyvovo.Core.Math.Point3D? GetPointAt(double relativePosition)
        {
            double[][] points = NativeNetElement.Points;
            if (null == points || 0 == points.Length)
            {
                return null;
            }
            double rest = Math.Max(0.0, Math.Min(1.0, relativePosition)) * Length2D;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0];
                double dy = points[i][1] - points[i - 1][1];
                double step = Math.Sqrt(dx * dx + dy * dy);
                if (rest <= step && step > 0)
                {
                    double t = rest / step;
                    double z0 = points[i - 1].Length > 2 ? points[i - 1][2] : 0.0;
                    double z1 = points[i].Length > 2 ? points[i][2] : 0.0;
                    return new Cyvovo.Core.Math.Point3D(points[i - 1][0] + t * dx, points[i - 1][1] + t * dy, z0 + t * (z1 - z0));
                }
                rest -= step;
            }
            double[] last = points[points.Length - 1];
            return new Cyvovo.Core.Math.Point3D(last[0], last[1], last.Length > 2 ? last[2] : 0.0);
        }

        /// <summary>
        /// The parts of the link, in the order the link holds them.
        /// </summary>
        public QuadriRefLinkPartSet GetRefLinkParts()
        {
            return QuadriRefLinkPartSet.Create(this, NativeNetElement.Parts);
        }

        /// <summary>
        /// Deletes the link: the features on it lose their locational attributes on it first.
        /// </summary>
        public void Delete()
        {
            EnsureNotDisposed();
            DisconnectFeatures();
            DeleteNetElement();
        }

        /// <summary>
        /// The part numbered <paramref name="refLinkPartNumber"/> as the project's database holds it.
        /// </summary>
        internal nvdb.RefLinkPartData GetNativePart(int refLinkPartNumber)
        {
            nvdb.RefLinkPartData part = NativeNetElement.Parts.Find(p => p.Number == refLinkPartNumber);
            if (null == part)
            {
                throw new InvalidOperationException(string.Format("Part {0} is not in reference link {1}", refLinkPartNumber, NetElementId));
            }
            return part;
        }

        /// <summary>
        /// Marks the link changed since it was saved.
        /// </summary>
        internal void MarkChanged()
        {
            NativeNetElement.IsDirty = true;
        }

        /// <summary>
        /// The points of the link from relative position <paramref name="start"/> to <paramref name="end"/> (0 to 1,
        /// along its length in the plane).
        /// </summary>
        internal List<double[]> GetPoints(double start, double end)
        {
            double[][] points = NativeNetElement.Points;
            List<double[]> result = new List<double[]>();
            double length = Length2D;
            double from = Math.Min(start, end) * length;
            double to = Math.Max(start, end) * length;
            double at = 0.0;
            for (int i = 0; i < points.Length; i++)
            {
                if (i > 0)
                {
                    double[] a = points[i - 1];
                    double[] b = points[i];
                    double segment = Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1]));
                    if (at < from && at + segment > from)
                    {
                        result.Add(Interpolate(a, b, (from - at) / segment));
                    }
                    if (at < to && at + segment > to)
                    {
                        result.Add(Interpolate(a, b, (to - at) / segment));
                    }
                    at += segment;
                }
                if (at >= from && at <= to)
                {
                    result.Add(points[i]);
                }
            }
            return result;
        }

        private bool AnyConnectedNodeOutside()
        {
            return AnyConnectedNetElementOutside();
        }

        private static double[] Interpolate(double[] a, double[] b, double t)
        {
            double[] point = new double[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                point[i] = a[i] + (b[i] - a[i]) * t;
            }
            return point;
        }
    }
}
