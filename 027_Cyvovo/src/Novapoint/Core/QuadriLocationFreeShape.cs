#nullable disable annotations

using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A location shape drawn freely: an area (polygon) or a line, in a coordinate reference system. With Exclude
    /// the query leaves out what lies in it instead of taking it.
    /// </summary>
    public class QuadriLocationFreeShape : QuadriLocationShapeBase
    {
        public QuadriLocationFreeShape(Polygon2D polygon, ICrsData crs)
        {
            m_Polygon = polygon;
            m_Crs = crs;
        }

        public QuadriLocationFreeShape(LineString2D lineString, ICrsData crs)
        {
            m_LineString = lineString;
            m_Crs = crs;
        }

        public override LocationShapeType ShapeType
        {
            get
            {
                return LocationShapeType.Free;
            }
        }

        /// <summary>
        /// The area, or null for a line.
        /// </summary>
        public override Polygon2D Shape
        {
            get
            {
                return m_Polygon;
            }
        }

        public Polygon2D Polygon
        {
            get
            {
                return m_Polygon;
            }
        }

        /// <summary>
        /// The line, or null for an area.
        /// </summary>
        public override LineString2D LineStringShape
        {
            get
            {
                return m_LineString;
            }
        }

        /// <summary>
        /// The coordinate reference system of the shape.
        /// </summary>
        public ICrsData CRS
        {
            get
            {
                return m_Crs;
            }
            set
            {
                m_Crs = value;
            }
        }

        /// <summary>
        /// How the shape takes features.
        /// </summary>
        public LocationFreeShapeType FreeShapeType
        {
            get
            {
                return m_FreeShapeType;
            }
            set
            {
                if (value != m_FreeShapeType)
                {
                    m_FreeShapeType = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Replaces the area.
        /// </summary>
        public void SetShape(Polygon2D polygon)
        {
            m_Polygon = polygon;
            m_LineString = null;
            NotifyChange();
        }

        public override bool IsEqualLocationShape(QuadriLocationShapeBase other)
        {
            QuadriLocationFreeShape otherShape = other as QuadriLocationFreeShape;
            return null != otherShape && otherShape.Exclude == Exclude && otherShape.m_FreeShapeType == m_FreeShapeType
                && Equals(otherShape.m_Polygon, m_Polygon) && Equals(otherShape.m_LineString, m_LineString);
        }

        public override QuadriLocationShapeBase Clone()
        {
            QuadriLocationFreeShape clone = null != m_Polygon ? new QuadriLocationFreeShape(m_Polygon, m_Crs) : new QuadriLocationFreeShape(m_LineString, m_Crs);
            clone.Exclude = Exclude;
            clone.m_FreeShapeType = m_FreeShapeType;
            return clone;
        }

        private Polygon2D m_Polygon;
        private LineString2D m_LineString;
        private ICrsData m_Crs;
        private LocationFreeShapeType m_FreeShapeType;
    }
}
