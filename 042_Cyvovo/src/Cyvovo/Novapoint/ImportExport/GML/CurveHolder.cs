/*
 * Holds the values parsed for one curve segment, so that XML parsing and later segment creation
 * can be kept apart. A parser fills a fresh holder field by field, sets its curve id once the
 * required values are read, and stores it. Segment creation then reads the id back to choose how
 * to build the curve.
 */
using nvdb;
using Cyvovo.Core.Math;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// Holds the parsed values of a single curve segment.
    /// </summary>
    class CurveHolder
    {
        private CurveId m_curveId;

        public double m_length = 0.0;
        public double m_scaleFactor = 0.0;
        public double m_startParameter = 0.0;
        public double m_endParameter = 0.0;
        public double m_radiusMeters = 0.0;
        public double m_startAngleDegrees = 0.0;
        public double m_endAnglesDegrees = 0.0;
        public double m_startCurvature = 0.0;
        public double m_endCurvature = 0.0;
        public bool m_hasStartCurvatureInfitive = false;
        public bool m_hasEndCurvatureInfitive = false;
        public double m_radius = 0.0;
        public double m_constant = 0.0;
        public bool m_isConvex = false;
        public double m_startDistAlong = 0.0;
        public double m_startHeight = 0.0;
        public double m_startGradient = 0.0;
        public double m_horizontalLength = 0.0;
		public bool m_optionalIsTangentContinuity = false;
		public bool m_IsTangentContinuity = false;

		//--------------------
		//   List of points  
		//-------------------- 
		public List<Point3D>    m_directPoint = new List<Point3D>();
		public List<Point3D>    m_refPoints = new List<Point3D>();
        /// <summary>
        /// Each list starts empty and the point readers only append to it, so a holder must not be
        /// reused between segments.
        /// </summary>
        public List<Point3D>    m_pointList = new List<Point3D>();

        public CurveHolder()
        {
        }//CurveHolder

        public void SetParsedCurveId(CurveId curveId)
        {
            m_curveId = curveId;
        }

        /// <summary>
        /// Returns the id set last; before any call to SetParsedCurveId the field holds the enum's
        /// default value.
        /// </summary>
        public CurveId GetParsedCurveId()
        {
            CurveId ID = m_curveId;
            return ID;
        }
    }//CurveHolder
}//namespace Cyvovo.Novapoint.ImportExport.GML
