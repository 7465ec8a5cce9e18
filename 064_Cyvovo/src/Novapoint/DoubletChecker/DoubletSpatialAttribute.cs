/*
 * Pairs an imported spatial attribute with an existing one, or wraps a single attribute, and
 * splits both into per-index DoubletSpatialPoint pairs. PopulateSpatialPoints runs in both
 * constructors and must come before anything reads ChangeStatus, because the lazy status is
 * derived from those points. GetPoints flattens point, curve or surface geometry into one ordered
 * Point3D list for each side. The two value methods give one-line summaries of the first point.
 * SpatialTypeName supplies the name shared by every point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class DoubletSpatialAttribute
    {
        #region Fields

        /// <summary>
        /// Cached status; null means not yet computed. The ChangeStatus getter fills it on first
        /// read, and the setter or second constructor can override it.
        /// </summary>
        private ChangeStatusEnum? m_ChangeStatus;

        #endregion

        #region Constructors

        public DoubletSpatialAttribute(
            QuadriBaseSpatialAttribute importAttribute,
            QuadriBaseSpatialAttribute existingAttribute)
        {
            ImportAttribute = importAttribute;
            ExistingAttribute = existingAttribute;
            // Must run before ChangeStatus is read on the next lines, because the lazy getter
            // enumerates DoubletSpatialPoints and would fail if the list were still null.
            PopulateSpatialPoints();
            // Leaves the status to be derived from the points on first read rather than fixed
            // here.
            m_ChangeStatus = null;
            // Entries whose geometry matches are left unselected by default, and all other entries
            // start selected.
            Selected = ChangeStatus != ChangeStatusEnum.ExistingEqual;
        }

        /// <summary>
        /// Builds a one-sided entry with a status the caller chooses, so the lazy derivation is
        /// skipped and ImportAttribute stays null.
        /// </summary>
        public DoubletSpatialAttribute(QuadriBaseSpatialAttribute existingAttribute, ChangeStatusEnum changeStatus)
        {
            ImportAttribute = null;
            ExistingAttribute = existingAttribute;
            m_ChangeStatus = changeStatus;
            PopulateSpatialPoints();
            Selected = ChangeStatus != ChangeStatusEnum.ExistingEqual;
        }

        #endregion

        #region Properties

        public QuadriBaseSpatialAttribute ImportAttribute { get; set; }

        public QuadriBaseSpatialAttribute ExistingAttribute { get; set; }

        public List<DoubletSpatialPoint> DoubletSpatialPoints { get; set; }

        public bool Selected { get; set; }

        public ChangeStatusEnum ChangeStatus
        {
            get
            {
                if (m_ChangeStatus.HasValue)
                {
                    return m_ChangeStatus.Value;
                }

                // Defaults to ExistingEqual and is then narrowed. With both sides present, one
                // differing point makes the whole attribute ExistingDifferent. Import only gives
                // New, existing only gives Deleted, and neither side stays ExistingEqual.
                m_ChangeStatus = ChangeStatusEnum.ExistingEqual;

                if (ImportAttribute != null && ExistingAttribute != null)
                {
                    if (DoubletSpatialPoints.Any(doubletSpatialPoint => doubletSpatialPoint.ChangeStatus != ChangeStatusEnum.ExistingEqual))
                    {
                        m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;
                    }
                }
                else if (ImportAttribute != null)
                {
                    m_ChangeStatus = ChangeStatusEnum.New;
                }
                else if (ExistingAttribute != null)
                {
                    m_ChangeStatus = ChangeStatusEnum.Deleted;
                }
                else
                {
                    m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
                }

                return m_ChangeStatus.Value;
            }
            // Overrides any cached or derived status, and later reads return this value unchanged.
            set { m_ChangeStatus = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows only the first point's import coordinates and appends "..." when there are more.
        /// For example, three points give "(x; y; z)..." in the list-separator style of the current
        /// culture.
        /// </summary>
        public string ImportAttributeValue()
        {
            if (!DoubletSpatialPoints.Any())
            {
                return string.Empty;
            }

            DoubletSpatialPoint firstPoint = DoubletSpatialPoints.First();
            string value = firstPoint.ImportPoint3DValue();

            if (DoubletSpatialPoints.Count > 1)
            {
                value += "...";
            }

            return value;
        }

        public string ExistingAttributeValue()
        {
            if (!DoubletSpatialPoints.Any())
            {
                return string.Empty;
            }

            DoubletSpatialPoint firstPoint = DoubletSpatialPoints.First();
            string value = firstPoint.ExistingPoint3DValue();

            if (DoubletSpatialPoints.Count > 1)
            {
                value += "...";
            }

            return value;
        }

        public string SpatialTypeName()
        {
            // Uses the import attribute's type when there is one, otherwise the existing one's,
            // and gives an empty name when neither is set.
            QuadriBaseSpatialAttribute spatialAttribute = ImportAttribute ?? ExistingAttribute;
            return spatialAttribute != null ? spatialAttribute.SpatialAttributeType.Name : string.Empty;
        }

        /// <summary>
        /// Pairs import and existing points by index up to the longer list, filling the shorter
        /// side with null. For example, 3 import points and 2 existing points give 3 entries, and
        /// the third has no existing point. That entry's items then report New.
        /// </summary>
        private void PopulateSpatialPoints()
        {
            DoubletSpatialPoints = new List<DoubletSpatialPoint>();
            List<Point3D> importPoints = ImportAttribute != null ? GetPoints(ImportAttribute) : new List<Point3D>();
            List<Point3D> existingPoints = ExistingAttribute != null ? GetPoints(ExistingAttribute) : new List<Point3D>();
            int count = importPoints.Count > existingPoints.Count ? importPoints.Count : existingPoints.Count;

            for (int i = 0; i < count; i++)
            {
                Point3D? importPoint3D = null;
                if (importPoints.Count > i)
                {
                    importPoint3D = importPoints[i];
                }

                Point3D? existingPoint3D = null;
                if (existingPoints.Count > i)
                {
                    existingPoint3D = existingPoints[i];
                }

                DoubletSpatialPoint spatialPoint = new DoubletSpatialPoint(SpatialTypeName(), importPoint3D, existingPoint3D);
                DoubletSpatialPoints.Add(spatialPoint);
            }
        }

        /// <summary>
        /// Returns an empty list for null input and for any attribute that is not a point, curve or
        /// surface type.
        /// </summary>
        private static List<Point3D> GetPoints(QuadriBaseSpatialAttribute spatialAttribute)
        {
            List<Point3D> points = new List<Point3D>();

            if (spatialAttribute == null)
            {
                return points;
            }

            var pointAttribute = spatialAttribute as QuadriPoint3DAttribute;
            if (pointAttribute != null)
            {
                var pointSet = pointAttribute.Points;
                if (pointSet == null || pointSet.Count == 0)
                {
                    return points;
                }

                for (int j = 0; j < pointSet.Count; j++)
                {
                    QuadriPoint point = pointSet.GetPointAt(j);
                    if (point == null)
                    {
                        // Stops at the first null point and keeps the points collected so far, so
                        // any points after a gap are dropped.
                        return points;
                    }

                    points.Add(point.GetPoint3D());
                }

                return points;
            }

            var curve3DAttribute = spatialAttribute as QuadriCurve3DAttribute;
            if (curve3DAttribute != null)
            {
                QuadriCurveSet curves = curve3DAttribute.Curves;
                if (curves == null || curves.Count == 0)
                {
                    return points;
                }

                for (int j = 0; j < curves.Count; j++)
                {
                    QuadriCurve curve = curves.GetCurveAt(j);
                    if (curve == null)
                    {
                        return points;
                    }

                    LineString3D lineString3D = curve.GetLineString3D();
                    if (lineString3D != null)
                    {
                        // Appends the vertices of every curve into one flat list, so curve
                        // boundaries are lost. Index pairing in PopulateSpatialPoints then spans
                        // across curves.
                        points.AddRange(lineString3D);
                    }
                }

                return points;
            }

            if (!(spatialAttribute is QuadriSurface3DAttribute))
            {
                return points;
            }

            QuadriSurface3DAttribute surface3DAttribute = (QuadriSurface3DAttribute)spatialAttribute;
            QuadriSurfaceSet surfaces = surface3DAttribute.Surfaces;
            if (surfaces == null || surfaces.Count <= 0)
            {
                return points;
            }

            // Reads only the first surface in the set, and only when its boundary type is Outer.
            // In every other case the result is empty.
            QuadriSurface surface = surfaces.GetSurfaceAt(0);
            if (surface == null || surface.GetSurfaceBoundaryType() != QuadriSurfaceBoundaryType.Outer)
            {
                return points;
            }

            // The polygon is taken as a single line string, so its vertices become the points
            // compared by index.
            LineString3D surfaceLineStringPoints = surface.GetPolygonAsLineString3D();

            if (surfaceLineStringPoints != null)
            {
                points.AddRange(surfaceLineStringPoints);
            }

            return points;
        }

        #endregion
    }
}
