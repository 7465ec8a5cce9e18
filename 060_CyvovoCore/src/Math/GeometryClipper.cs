using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// Boolean operations on plane polygons.
    /// </summary>
    public static class GeometryClipper
    {
        /// <summary>The operation to apply.</summary>
        public enum PolygonOperationMethod
        {
            /// <summary>Merges overlapping polygons into their outline.</summary>
            POLY_UNION
        }

        /// <summary>
        /// Applies <paramref name="method"/> to the polygons in place: every group of polygons
        /// that overlap or share a stretch of border is replaced by the outer ring of their union (holes the union encloses
        /// are not kept; rings come back closed, counter-clockwise). Points closer than
        /// <paramref name="epsilon"/> count as one. Returns the number of polygons left.
        /// </summary>
        public static int PolygonUnion(List<Polygon2D> polygons, double epsilon, PolygonOperationMethod method)
        {
            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i < polygons.Count && !merged; i++)
                {
                    for (int j = i + 1; j < polygons.Count && !merged; j++)
                    {
                        Polygon2D union = OuterRing(Intersection.Overlay(polygons[i], polygons[j], false, epsilon));
                        if (union != null)
                        {
                            polygons[i] = union;
                            polygons.RemoveAt(j);
                            merged = true;
                        }
                    }
                }
            }
            return polygons.Count;
        }

        /// <summary>
        /// The one counter-clockwise ring of a union, or null when the union falls apart into
        /// several (polygons that only meet at a point) or there is none.
        /// </summary>
        private static Polygon2D OuterRing(List<Polygon2D> rings)
        {
            Polygon2D outer = null;
            if (rings != null)
            {
                foreach (Polygon2D ring in rings)
                {
                    if (ring.GetSignedArea() > 0.0)
                    {
                        if (outer != null)
                        {
                            return null;
                        }
                        outer = ring;
                    }
                }
            }
            return outer;
        }
    }
}
