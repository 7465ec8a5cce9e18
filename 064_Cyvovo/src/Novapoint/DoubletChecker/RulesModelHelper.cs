/*
 * Provides the geometry lookups and tolerant point comparison shared by the doublet rules. The
 * extension methods scan a feature's spatial attributes for the first one with the requested type
 * id and return its first point or curve, or null when no such attribute exists. EqualPoints
 * compares two optional points axis by axis with a fixed X and Y tolerance and a Z tolerance.
 */
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public static class RulesModelHelper
    {
        /// <summary>
        /// 0.1 is the X and Y tolerance in EqualPoints and 0.01 the default Z tolerance.
        /// </summary>
        public const double DM_ACCURACY = 0.1;
        public const double CM_ACCURACY = 0.01;
        public const double MM_ACCURACY = 0.001;

        public static Point3D? GetPoint3DFromSpatialAttribute(this QuadriFeatureItem feature, int attributeTypeId)
        {
            QuadriBaseSpatialAttribute selectedAttrib = null;
            for (int i = 0; i < feature.SpatialAttributes.Count; ++i)
            {
                QuadriBaseSpatialAttribute temp = feature.SpatialAttributes.GetAttributeAt(i);
                if (temp.SpatialAttributeType.Id == attributeTypeId)
                {
                    selectedAttrib = temp;
                    break;
                }
            }
            if (selectedAttrib == null)
            {
                return null;
            }

            // A matching id with a non-point spatial type throws TypeAccessException, so callers
            // get an exception rather than no match.
            if (selectedAttrib.SpatialAttributeType.SpatialType != QuadriSpatialType.POINT3D_T)
            {
                throw new TypeAccessException("Attribute type not of QuadriSpatialType.POINT3D_T");
            }

            QuadriPoint3DAttribute attribute = selectedAttrib as QuadriPoint3DAttribute;
            if (attribute == null)
            {
                return null;
            }

            // Only the first point of the attribute is used.
            QuadriPoint point = attribute.Points.GetPointAt(0);
            return point.GetPoint3D();
        }

        public static bool EqualPoints(Point3D? point1, Point3D? point2)
        {
            // A missing point on either side is never equal, so two features that both lack the
            // point do not match.
            if (point1 == null || point2 == null)
            {
                return false;
            }

            // Each axis compares magnitudes, not signed values: X 3.0 against -3.0 gives a
            // difference of 0 and passes. A difference exactly equal to the tolerance still
            // passes, since only a larger one fails.
            if (Math.Abs((Math.Abs(point1.Value.X) - Math.Abs(point2.Value.X))) > DM_ACCURACY)
            {
                return false;
            }
            if (Math.Abs((Math.Abs(point1.Value.Y) - Math.Abs(point2.Value.Y))) > DM_ACCURACY)
            {
                return false;
            }
            if (Math.Abs((Math.Abs(point1.Value.Z) - Math.Abs(point2.Value.Z))) > CM_ACCURACY)
            {
                return false;
            }
            return true;
        }

        public static bool EqualPoints(Point3D? point1, Point3D? point2, double zAccuracy)
        {
            // A Z tolerance of 0 falls back to 0.01, so exact Z equality cannot be requested.
            if (Math.Abs(zAccuracy - 0) == 0)
            {
                zAccuracy = CM_ACCURACY;
            }
            if (point1 == null || point2 == null)
            {
                return false;
            }
            if (Math.Abs((Math.Abs(point1.Value.X) - Math.Abs(point2.Value.X))) > DM_ACCURACY)
            {
                return false;
            }
            if (Math.Abs((Math.Abs(point1.Value.Y) - Math.Abs(point2.Value.Y))) > DM_ACCURACY)
            {
                return false;
            }
            if (Math.Abs((Math.Abs(point1.Value.Z) - Math.Abs(point2.Value.Z))) > zAccuracy)
            {
                return false;
            }
            return true;
        }

        public static LineString3D GetCurve3DFromSpatialAttribute(this QuadriFeatureItem feature, int attributeTypeId)
        {
            QuadriBaseSpatialAttribute selectedAttrib = null;
            for (int i = 0; i < feature.SpatialAttributes.Count; ++i)
            {
                QuadriBaseSpatialAttribute temp = feature.SpatialAttributes.GetAttributeAt(i);
                if (temp.SpatialAttributeType.Id == attributeTypeId)
                {
                    selectedAttrib = temp;
                    break;
                }
            }
            if (selectedAttrib == null)
            {
                return null;
            }

            // Same lookup as for points, but it requires CURVE3D_T and returns the first curve as
            // a line string.
            if (selectedAttrib.SpatialAttributeType.SpatialType != QuadriSpatialType.CURVE3D_T)
            {
                throw new TypeAccessException("Attribute type not of QuadriSpatialType.CURVE3D_T");
            }

            QuadriCurve3DAttribute attribute = selectedAttrib as QuadriCurve3DAttribute;
            if (attribute == null)
            {
                return null;
            }

            QuadriCurve curve = attribute.Curves.GetCurveAt(0);
            return curve.GetLineString3D();
        }
    }
}
