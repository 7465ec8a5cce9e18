// Stand-in for ZAxisModficationWrapper of the DWG import library (C++/CLI), which the DWG and GML readers call on the
// features they read to apply the read settings' heights, written from those callers: it changes the heights of the
// features' points and lines.

using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.ImportExport
{
    public static class ZAxisModficationWrapper
    {
        /// <summary>
        /// Changes the heights of the features' points and lines as the user asked: a height given as undefined is
        /// kept as it is, depths are turned into heights (negated), then every other height is shifted by
        /// <paramref name="elevationDelta"/>. True when done.
        /// </summary>
        public static bool ChangeCoordinatesAccordingToUserSpecifications(QuadriFeatureSet features, double elevationDelta, bool hasDepthsOnly, IProgressItem progress, List<double> undefinedElevation)
        {
            foreach (QuadriFeatureItem feature in ImportFileTaskAndFeatureToolkit.FeatureSetToList(features))
            {
                for (int i = 0; i < feature.FeatureType.SpatialAttributeTypes.Count; i++)
                {
                    QuadriSpatialAttributeType type = feature.FeatureType.SpatialAttributeTypes[i];
                    Point3D? point = type.SpatialType == QuadriSpatialType.POINT3D_T ? feature.GetPoint3DFromSpatialAttribute(type.Id) : null;
                    LineString3D line = type.SpatialType == QuadriSpatialType.CURVE3D_T ? feature.GetCurve3DFromSpatialAttribute(type.Id) : null;
                    if (point.HasValue)
                    {
                        new ApplyPointGeometryCommand(feature, type, Changed(point.Value, elevationDelta, hasDepthsOnly, undefinedElevation)).Execute();
                    }
                    else if (line != null && line.Count > 0)
                    {
                        var changed = new LineString3D();
                        line.ForEach(p => changed.Add(Changed(p, elevationDelta, hasDepthsOnly, undefinedElevation)));
                        new ApplyLineGeometryCommand(feature, type, changed).Execute();
                    }
                }
            }
            return true;
        }

        private static Point3D Changed(Point3D point, double elevationDelta, bool hasDepthsOnly, List<double> undefinedElevation)
        {
            if (undefinedElevation != null && undefinedElevation.Contains(point.Z))
            {
                return point;
            }
            return new Point3D(point.X, point.Y, (hasDepthsOnly ? -point.Z : point.Z) + elevationDelta);
        }
    }
}
