using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// The stations of a road whose alignment has station equations: where the chainage of a horizontal
    /// segment of the alignment does not go on from the end of the one before. The continuous station is
    /// the length along the alignment counted from its start chainage; the equation station is the
    /// chainage the alignment shows there.
    /// </summary>
    public class StationEquationHelper
    {
        /// <summary>Each horizontal segment: its continuous station at the start, its start and end chainage.</summary>
        private readonly List<double[]> m_Segments = new List<double[]>();

        /// <summary>Reads the segments of the alignment's design curve (none for another feature).</summary>
        public void SetAlignment(QuadriFeatureItem alignment)
        {
            m_Segments.Clear();
            if (alignment == null || alignment.SpatialAttributes.Count == 0)
                return;
            var curve = alignment.SpatialAttributes.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
            QuadriDesignCurveSegmentSet segments = curve == null ? null : curve.DesignCurve.HorizontalSegments;
            double continuous = segments != null && segments.Count > 0 ? segments.GetStartMeasureAt(0) : 0.0;
            for (int i = 0; segments != null && i < segments.Count; i++)
            {
                double start = segments.GetStartMeasureAt(i), end = segments.GetEndMeasureAt(i);
                m_Segments.Add(new[] { continuous, start, end });
                continuous += end - start;
            }
        }

        /// <summary>Whether a segment's chainage does not go on from the end of the one before.</summary>
        public bool HasStationEquation()
        {
            for (int i = 1; i < m_Segments.Count; i++)
            {
                if (System.Math.Abs(m_Segments[i][1] - m_Segments[i - 1][2]) > 0.0005)
                    return true;
            }
            return false;
        }

        /// <summary>The chainage the alignment shows at the continuous station.</summary>
        public double GetStaEquation(double station)
        {
            for (int i = m_Segments.Count - 1; i >= 0; i--)
            {
                if (station >= m_Segments[i][0] || i == 0)
                    return m_Segments[i][1] + (station - m_Segments[i][0]);
            }
            return station;
        }

        /// <summary>The continuous station of a chainage the alignment shows (the first segment holding it).</summary>
        public double GetStation(double equationStation)
        {
            foreach (double[] segment in m_Segments)
            {
                if (equationStation >= segment[1] - 0.0005 && equationStation <= segment[2] + 0.0005)
                    return segment[0] + (equationStation - segment[1]);
            }
            return equationStation;
        }
    }
}
