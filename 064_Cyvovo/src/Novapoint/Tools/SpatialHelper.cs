/*
 * Turns the spatial attributes of features into 2D polygons that enclose them, and tests point
 * geometry against such a polygon. The GetBoundary overloads form a chain: a feature set calls the
 * feature overload for each item, and the feature overload calls the spatial attribute overload.
 * That overload either gathers raw 2D points into a polygon or descends into surface sets and
 * multi-surface sets. Each level that collects several polygons hands them to Union, which passes
 * them with EPSILON to GeometryClipper. IsGeometryInside and the IsPointsInside overloads answer
 * whether every point of a point or multi-point attribute lies inside a given polygon.
 */
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    public class SpatialHelper
    {
        /// <summary>
        /// Tolerance passed to GeometryClipper.PolygonUnion. It is a public static field that is
        /// not readonly, so changing it affects every later union call.
        /// </summary>
        public static double EPSILON = 1E-10;
        /// <summary>
        /// A one-element list is returned as its own element without calling the clipper. Otherwise
        /// the clipper runs on the list, and when the count it returns differs from the list size,
        /// the polygon with the largest area in the list is returned.
        /// </summary>
        public static Polygon2D Union(List<Polygon2D> polygonsUnion)
        {
            Polygon2D polygon = new Polygon2D();
            if (1 == polygonsUnion.Count)
            {
                return polygonsUnion[0];
            }
            int result = GeometryClipper.PolygonUnion(polygonsUnion, EPSILON, GeometryClipper.PolygonOperationMethod.POLY_UNION);
            if (result != polygonsUnion.Count)
            {
                // The comparison is strict, so the first of several equal-area polygons wins and a
                // polygon of area zero is never picked.
                double maxArea = 0;
                for(int i  = 0; i < polygonsUnion.Count; i++)
                {
                    double area = polygonsUnion[i].GetArea();
                    if(maxArea < area)
                    {
                        maxArea = area;
                        polygon = polygonsUnion[i];
                    }
                }
            }
            return polygon;
        }

        /// <summary>
        /// Returns null for a null or empty set. Otherwise each feature's boundary that has points
        /// is collected and merged by Union; the feature overload takes that boundary from the
        /// feature's last spatial attribute.
        /// </summary>
        public static Polygon2D GetBoundary(QuadriFeatureSet features)
        {
            if (features == null || features.Count == 0)
            {
                return null;
            }
            List<Polygon2D> polygonsUnion = new List<Polygon2D>();
            for (int i = 0; i < features.Count; i++)
            {
                Polygon2D polygon = GetBoundary(features.GetItem(i));
                if (polygon != null && polygon.Count != 0)
                    polygonsUnion.Add(polygon);
            }

            return Union(polygonsUnion);
        }

        /// <summary>
        /// Builds one polygon by appending points in order. A POLYGON boundary contributes its
        /// outline as a line string. A curve-set boundary contributes, curve by curve, the vertices
        /// of each line segment or polyline and, for three-point arcs, the points gathered from the
        /// arc's associated spatial attributes. Other boundary types and curve types add nothing,
        /// so the result may be empty.
        /// </summary>
        public static Polygon2D GetBoundary(QuadriSurface surface)
        {
            var resultPolygon = new Polygon2D();
            QuadriSurfaceBoundaryType boundaryType = surface.GetSurfaceBoundaryType();
            if(boundaryType == QuadriSurfaceBoundaryType.POLYGON)
            {
                LineString2D polygon = surface.GetPolygonAsLineString2D();
                if(polygon != null && polygon.Count != 0)
                {
                    resultPolygon.AddRange(polygon);
                }
            }
            else if(boundaryType == QuadriSurfaceBoundaryType.LINESTRING_AS_CURVE_SET)
            {
                for(int i = 0; i < surface.SpatialPrimitives.Count; i++)
                {
                    QuadriCurveSet curveSet = surface.SpatialPrimitives.GetCurveSetAt(i);
                    for(int j = 0; j < curveSet.Count; j++)
                    {
                        QuadriCurve curve = curveSet.GetCurveAt(j);
                        if(curve.CurveType == QuadriCurveSegmentType.ARC_BY_3POINTS)
                        {
                            for(int k = 0; k < curve.AssociatedSpatialAttributes.Count; k++)
                            {
                                // Arc points come from the attributes linked to the curve, not
                                // from the arc itself, so an arc with no linked attributes adds
                                // nothing.
                                List<Point2D> boxPs = GetBoundaryPoints(curve.AssociatedSpatialAttributes.GetAttributeAt(k));
                                if(boxPs != null && boxPs.Count != 0)
                                    resultPolygon.AddRange(boxPs);
                            }
                        }
                        else if(curve.CurveType == QuadriCurveSegmentType.LINE_SEGMENT || curve.CurveType == QuadriCurveSegmentType.POLYLINE)
                        {
                            LineString2D polyLine = curve.GetLineString2D();
                            if (polyLine != null && polyLine.Count != 0)
                                resultPolygon.AddRange(polyLine);
                        }
                    }
                }
            }
            return resultPolygon;
        }
        /// <summary>
        /// Computes each surface's boundary, drops the empty ones and merges the rest with Union.
        /// The set itself must not be null, unlike in the multi-surface overload, which returns an
        /// empty polygon for null.
        /// </summary>
        public static Polygon2D GetBoundary(QuadriSurfaceSet surfaces)
        {
            List<Polygon2D> polygonsUnion = new List<Polygon2D>();
            for (int i = 0; i < surfaces.Count; i++)
            {
                QuadriSurface surface = surfaces.GetSurfaceAt(i);

                Polygon2D polygon = GetBoundary(surface);
                if (polygon != null && polygon.Count != 0)
                {
                    polygonsUnion.Add(polygon);
                }                                          
            }
            return Union(polygonsUnion);
        }
        /// <summary>
        /// Each surface set is merged first and the non-empty results are merged again, so Union
        /// runs once per surface set and once more at the top.
        /// </summary>
        public static Polygon2D GetBoundary(QuadriMultiSurfaceSet multiSurfaces)
        {
            Polygon2D resultPolygon= new Polygon2D();
            if(multiSurfaces == null)
            {
                return resultPolygon;
            }
            List<Polygon2D> polygonsUnion = new List<Polygon2D>();
            for (int i = 0; i < multiSurfaces.Count; i++)
            {
                QuadriSurfaceSet surfaces = multiSurfaces.GetSurfacesAt(i);

                Polygon2D polygon = GetBoundary(surfaces);
                if (polygon != null && polygon.Count > 0)
                {
                    polygonsUnion.Add(polygon);
                }
            }
            resultPolygon = Union(polygonsUnion);
            return resultPolygon;
        }
        /// <summary>
        /// Each spatial attribute's boundary replaces the previous one, so the result is the
        /// boundary of the last attribute. A null feature or one with no attributes gives an empty
        /// polygon; GetUnionBoundary merges all attributes instead.
        /// </summary>
        public static Polygon2D GetBoundary(QuadriFeatureItem feature)
        {
            Polygon2D resultPolygon = new Polygon2D();
            if(feature == null)
            {
                return resultPolygon;
            }
            for(int i = 0; i < feature.SpatialAttributes.Count; i++)
            {
                QuadriBaseSpatialAttribute attribute = feature.SpatialAttributes.GetAttributeAt(i);
                resultPolygon = GetBoundary(attribute);
            }
            return resultPolygon;

        }
        /// <summary>
        /// Collects the boundary of every spatial attribute and merges them with Union. Empty
        /// polygons are included, because only null is filtered out; a null feature gives an empty
        /// polygon.
        /// </summary>
        public static Polygon2D GetUnionBoundary(QuadriFeatureItem feature)
        {
            Polygon2D resultPolygon = new Polygon2D();
            if (feature == null)
            {
                return resultPolygon;
            }
            List<Polygon2D> polygonsUnion = new List<Polygon2D>();
            for (int i = 0; i < feature.SpatialAttributes.Count; i++)
            {
                QuadriBaseSpatialAttribute attribute = feature.SpatialAttributes.GetAttributeAt(i);
                resultPolygon = GetBoundary(attribute);
                if (resultPolygon != null)
                {
                    polygonsUnion.Add(resultPolygon);
                }
            }
            return Union(polygonsUnion);
        }
        /// <summary>
        /// Gives one polygon per spatial attribute in attribute order, and any of them may be
        /// empty. A null feature gives an empty list.
        /// </summary>
        public static List<Polygon2D> GetBoundaries(QuadriFeatureItem feature) // Return individual boundaries of each spatial attribute
        {
            List<Polygon2D> boundaries = new List<Polygon2D>();
            Polygon2D resultPolygon = new Polygon2D();
            if (feature == null)
            {
                return boundaries;
            }
            for (int i = 0; i < feature.SpatialAttributes.Count; i++)
            {
                QuadriBaseSpatialAttribute attribute = feature.SpatialAttributes.GetAttributeAt(i);
                resultPolygon = GetBoundary(attribute);
                if (resultPolygon != null)
                {
                    boundaries.Add(resultPolygon);
                }
            }
            return boundaries;
        }
        /// <summary>
        /// Point and curve types, TIN, MULTISOLID and the design and profile curves become a
        /// polygon of their raw 2D points from GetBoundaryPoints. Surface and multi-surface types
        /// are cast to their attribute classes and go through the surface overloads, which merge
        /// with Union. A type with no case gives an empty polygon.
        /// </summary>
        public static Polygon2D GetBoundary(QuadriBaseSpatialAttribute spatial)
        {
            var resultPolygon = new Polygon2D();
            QuadriSpatialType spatialType = spatial.SpatialAttributeType.SpatialType;

            switch (spatialType)
            {
                case QuadriSpatialType.POINT_2D:
                case QuadriSpatialType.POINT_3D:
                case QuadriSpatialType.CURVE_2D:
                case QuadriSpatialType.CURVE_3D:
                case QuadriSpatialType.MULTIPOINT_2D:
                case QuadriSpatialType.MULTIPOINT_3D:
                case QuadriSpatialType.MULTICURVE_2D:
                case QuadriSpatialType.MULTICURVE_3D:
                case QuadriSpatialType.DESIGN_CURVE_2D:
                case QuadriSpatialType.DESIGN_CURVE_3D:
                case QuadriSpatialType.TIN:
                case QuadriSpatialType.MULTISOLID:
                case QuadriSpatialType.PROFILE_CURVE_2D:
                    {
                        // GetBoundaryPoints has no case for TIN, MULTISOLID or the multi-curve
                        // types, so these produce an empty polygon here.
                        List<Point2D> boundaryPoints = GetBoundaryPoints(spatial);
                        if (boundaryPoints.Count > 0)
                        {
                            resultPolygon.AddRange(boundaryPoints);
                        }
                        break;
                    }
                case QuadriSpatialType.SURFACE_2D:
                    {
                        QuadriSurface2DAttribute surface = spatial as QuadriSurface2DAttribute;
                        resultPolygon = GetBoundary(surface.Surfaces);
                        break;
                    }
                case QuadriSpatialType.SURFACE_3D:
                    {
                        QuadriSurface3DAttribute surface = spatial as QuadriSurface3DAttribute;
                        resultPolygon = GetBoundary(surface.Surfaces);
                        break;
                    }
                case QuadriSpatialType.MULTISURFACE_2D:
                    {
                        QuadriMultiSurface2DAttribute multiSurface = spatial as QuadriMultiSurface2DAttribute;
                        resultPolygon = GetBoundary(multiSurface.MultiSurfaces);
                        break;
                    }
                case QuadriSpatialType.MULTISURFACE_3D:
                    {
                        QuadriMultiSurface3DAttribute multiSurface = spatial as QuadriMultiSurface3DAttribute;
                        resultPolygon = GetBoundary(multiSurface.MultiSurfaces);
                        break;
                    }
                case QuadriSpatialType.SOLID:
                    {
                        QuadriSolidAttribute solid = spatial as QuadriSolidAttribute;
                        break;
                    }
            }
            return resultPolygon;
        }
        /// <summary>
        /// Gathers 2D points in order. Point attributes give each point, 2D and 3D curves give
        /// every vertex of each curve's line string, and multi-points give the points of each
        /// member set. Any other type returns an empty list, never null.
        /// </summary>
        public static List<Point2D> GetBoundaryPoints(QuadriBaseSpatialAttribute spatial)
        {
            var resultPoints = new List<Point2D>();
            QuadriSpatialType spatialType = spatial.SpatialAttributeType.SpatialType;

            switch (spatialType)
            {
                case QuadriSpatialType.POINT_2D:
                    {
                        QuadriPoint2DAttribute point = spatial as QuadriPoint2DAttribute;
                        GetBoundaryPoints(resultPoints, point.Points);
                        break;
                    }
                case QuadriSpatialType.POINT_3D:
                    {
                        QuadriPoint3DAttribute point = spatial as QuadriPoint3DAttribute;
                        GetBoundaryPoints(resultPoints, point.Points);
                        break;
                    }                
                case QuadriSpatialType.CURVE_2D:
                case QuadriSpatialType.PROFILE_CURVE_2D:
                    {
                        // PROFILE_CURVE_2D shares this case, so its attribute is read through
                        // QuadriCurve2DAttribute.
                        QuadriCurve2DAttribute curve = spatial as QuadriCurve2DAttribute;
                        GetBoundaryPoints(resultPoints, curve.Curves);
                        break;
                    }
                case QuadriSpatialType.CURVE_3D:
                    {
                        QuadriCurve3DAttribute curve = spatial as QuadriCurve3DAttribute;
                        GetBoundaryPoints(resultPoints, curve.Curves);
                        break;
                    }
                case QuadriSpatialType.DESIGN_CURVE_2D:
                case QuadriSpatialType.DESIGN_CURVE_3D:
                    {
                        QuadriDesignCurve3DAttribute curve = spatial as QuadriDesignCurve3DAttribute;
                        break;
                    }
                case QuadriSpatialType.MULTIPOINT_2D:
                    {
                        QuadriMultiPoint2DAttribute multiPoint = spatial as QuadriMultiPoint2DAttribute;
                        for (int j = 0; j < multiPoint.MultiPoints.Count; j++)
                        {
                            GetBoundaryPoints(resultPoints, multiPoint.MultiPoints.GetPointAt(j));
                        }
                        break;
                    }
                case QuadriSpatialType.MULTIPOINT_3D:
                    {
                        QuadriMultiPoint3DAttribute multiPoint = spatial as QuadriMultiPoint3DAttribute;
                        for (int j = 0; j < multiPoint.MultiPoints.Count; j++)
                        {
                            GetBoundaryPoints(resultPoints, multiPoint.MultiPoints.GetPointAt(j));
                        }
                        break;
                    }
            }
            return resultPoints;
        }
        /// <summary>
        /// Appends the vertices of every curve's line string; a curve whose line string has no
        /// points adds nothing.
        /// </summary>
        private static void GetBoundaryPoints(List<Point2D> points, QuadriCurveSet curves)
        {
            for (int i = 0; i < curves.Count; i++)
            {
                QuadriCurve curve = curves.GetCurveAt(i);

                LineString2D polyline = curve.GetLineString2D();
                    
                if (polyline.Count > 0)
                {
                    points.AddRange(polyline);
                }
            }            
        }

        /// <summary>
        /// Appends each point converted with GetPoint2D, one entry per point.
        /// </summary>
        private static void GetBoundaryPoints(List<Point2D> points, QuadriPointSet pointSet)
        {
            for (int i = 0; i < pointSet.Count; i++)
            {
                QuadriPoint point = pointSet.GetPointAt(i);
                points.Add(point.GetPoint2D());                
            }
        }

        /// <summary>
        /// Only point and multi-point attributes are tested; any other type, or a null argument,
        /// gives false. A point attribute counts as inside only when all of its points are inside
        /// the boundary.
        /// </summary>
        public static bool IsGeometryInside(QuadriBaseSpatialAttribute spatial, Polygon2D interestBoundary)
        {
            if (spatial == null|| interestBoundary == null)
            {
                return false;
            }
            QuadriSpatialType spatialType = spatial.SpatialAttributeType.SpatialType;

            switch (spatialType)
            {
                case QuadriSpatialType.POINT_2D:
                    {
                        QuadriPoint2DAttribute point = spatial as QuadriPoint2DAttribute;
                        return IsPointsInside(point.Points, interestBoundary);                        
                    }
                case QuadriSpatialType.POINT_3D:
                    {
                        QuadriPoint3DAttribute point = spatial as QuadriPoint3DAttribute;
                        return IsPointsInside(point.Points, interestBoundary);
                    }

                case QuadriSpatialType.MULTIPOINT_2D:
                    {
                        QuadriMultiPoint2DAttribute multiPoint = spatial as QuadriMultiPoint2DAttribute;
                        return IsPointsInside(multiPoint.MultiPoints, interestBoundary);                        
                    }
                case QuadriSpatialType.MULTIPOINT_3D:
                    {
                        QuadriMultiPoint3DAttribute multiPoint = spatial as QuadriMultiPoint3DAttribute;
                        return IsPointsInside(multiPoint.MultiPoints, interestBoundary);
                    }
                default:
                    return false;
                    
            }
        }
        /// <summary>
        /// Returns true only when every point set lies wholly inside, and the first set with a
        /// point outside ends the check. A non-null multi-point set with no members gives true,
        /// since the loop never runs.
        /// </summary>
        public static bool IsPointsInside(QuadriMultiPointSet multiPoints, Polygon2D interestBoundary)
        {
            if (multiPoints == null || interestBoundary == null)
            {
                return false;
            }

            for (int i = 0; i < multiPoints.Count; i++)
            {
                QuadriPointSet pointSet = multiPoints.GetPointAt(i);
                if (!IsPointsInside(pointSet, interestBoundary))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops at the first point that is not inside, and an empty point set gives true. Whether
        /// a point on the edge counts as inside depends on Polygon2D.IsPointInside.
        /// </summary>
        private static bool IsPointsInside(QuadriPointSet points, Polygon2D interestBoundary)
        {
            if(points == null || interestBoundary == null)
            {
                return false;
            }
            for(int i = 0; i < points.Count; i++)
            {
                QuadriPoint point = points.GetPointAt(i);
                if(!interestBoundary.IsPointInside(point.GetPoint2D()))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
