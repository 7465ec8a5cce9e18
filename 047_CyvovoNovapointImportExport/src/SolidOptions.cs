namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds how 3D solids are read: triangulated or not, and the facet settings of the triangulation.
    /// </summary>
    public class SolidOptions {
        private bool m_UseTriangulation;
        private bool m_ExplodeSolidBeforeConvertToTriangle;
        private double m_MaxFacetEdgeLength;
        private double m_NormalTolerance;
        private int m_PointsPerEdge;
        private short m_BetweenKnots;

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(SolidOptions other) {
            // Copies from other into this instance. other must not be null.
            m_UseTriangulation = other.m_UseTriangulation;
            m_ExplodeSolidBeforeConvertToTriangle = other.m_ExplodeSolidBeforeConvertToTriangle;
            m_MaxFacetEdgeLength = other.m_MaxFacetEdgeLength;
            m_NormalTolerance = other.m_NormalTolerance;
            m_PointsPerEdge = other.m_PointsPerEdge;
            m_BetweenKnots = other.m_BetweenKnots;
        }

        /// <summary>
        /// Convert the 3D solids to triangles.
        /// </summary>
        public bool UseTriangulation {
            get {
                return m_UseTriangulation;
            }
            set {
                m_UseTriangulation = value;
            }
        }

        /// <summary>
        /// Explode each solid before it is converted to triangles.
        /// </summary>
        public bool ExplodeSolidBeforeConvertToTriangle {
            get {
                return m_ExplodeSolidBeforeConvertToTriangle;
            }
            set {
                m_ExplodeSolidBeforeConvertToTriangle = value;
            }
        }

        /// <summary>
        /// Longest edge of a facet.
        /// </summary>
        public double MaxFacetEdgeLength {
            get {
                return m_MaxFacetEdgeLength;
            }
            set {
                m_MaxFacetEdgeLength = value;
            }
        }

        /// <summary>
        /// Largest angle between the normals of neighbouring facets.
        /// </summary>
        public double NormalTolerance {
            get {
                return m_NormalTolerance;
            }
            set {
                m_NormalTolerance = value;
            }
        }

        /// <summary>
        /// Points made on each edge.
        /// </summary>
        public int PointsPerEdge {
            get {
                return m_PointsPerEdge;
            }
            set {
                m_PointsPerEdge = value;
            }
        }

        /// <summary>
        /// Points made between the knots of a spline edge.
        /// </summary>
        public short BetweenKnots {
            get {
                return m_BetweenKnots;
            }
            set {
                m_BetweenKnots = value;
            }
        }
    }
}
