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
        /// that overlap is replaced by the outer ring of their union (holes the union encloses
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

        /// <summary>The ring of largest area, or null when there is none.</summary>
        private static Polygon2D OuterRing(List<Polygon2D> rings)
        {
            Polygon2D best = null;
            if (rings != null)
            {
                foreach (Polygon2D ring in rings)
                {
                    if (best == null || ring.GetArea() > best.GetArea())
                    {
                        best = ring;
                    }
                }
            }
            return best;
        }
    }
}
