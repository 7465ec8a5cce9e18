using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;


namespace	Cyvovo.Novapoint.Core
{
    public partial class QuadriDesignCurve : QuadriPooledObject
    {
        #region Unsafe members
        unsafe private nvdb.DesignCurve*            m_designCurve;
        private QuadriDesignCurveSegmentSet         m_horizontalSegments;
        private QuadriDesignCurveSegmentSet         m_verticalSegments;

        /// <summary>
        /// Together with the two line strings, this list caches the result for
        /// m_distanceBetweenPoints and is rebuilt whenever that spacing changes.
        /// </summary>
        private List<Point3DAndLength>              m_point3DAndLengthDesignCurve;
        private Cyvovo.Core.Math.LineString2D      m_lineString2DForDesignCurve;
        private LineString3D                        m_lineStringForDesignCurve;
        private double                              m_distanceBetweenPoints;

        #endregion //Unsafe members

        /// <summary>
        /// Gets the 3D points and their lengths along the design curve.
        /// </summary>
        /// <param name="distanceBetweenPoints">The distance between points.</param>
        /// <returns></returns>
        public List<Point3DAndLength> Get3DResult(double distanceBetweenPoints)
        {
            // Because of possibility for a very long calculations then cache the polyline if created.
            if (m_lineStringForDesignCurve == null || m_distanceBetweenPoints != distanceBetweenPoints)
            {
                // The spacing is stored before the rebuild so that the cache key matches the data
                // that is then built.
                m_distanceBetweenPoints = distanceBetweenPoints;
                InitiateLineString(distanceBetweenPoints);
            }

            // The cached list itself is returned, so any change a caller makes to it alters later
            // results.
            return m_point3DAndLengthDesignCurve;
        }

        /// <summary>
        ///  Find the length of the alignment including the vertical curves.
        /// </summary>
        /// <returns>
        ///  the length in meter.
        /// </returns>
        public double Get3DLength()
        {
            // No vertical segments found then return 2d as length.
            if (VerticalSegments.Count == 0)
            {
                // With no vertical profile the 3D length equals the plan length, which is end
                // chainage minus start chainage.
                return Get2DLength();
            }

            // No 3d line string exists then make a default one.
            if (m_lineStringForDesignCurve == null)
            {
                // Uses the last spacing requested, which is 5 until Get3DResult is called with
                // another value.
                InitiateLineString(this.m_distanceBetweenPoints);
            }

            return m_lineStringForDesignCurve.GetLength();
        }

        /// <summary>
        /// Gets the 2 d length.
        /// </summary>
        /// <returns></returns>
        public double Get2DLength()
        {
            // For example, a start chainage of 100 and an end chainage of 350 give a length of
            // 250. Both chainages are 0 when there are no segments.
            return GetEndChainage() - GetStartChainage();
        }

        /// <summary>
        /// Gets the start chainage that defines the start point.
        /// </summary>
        /// <returns></returns>
        public double GetStartChainage()
        {
            EnsureNotDisposed();
            if (HorizontalSegments.Count > 0)
            {
                return HorizontalSegments.GetStartMeasureAt(0);
            }

            return 0.0;
        }

        /// <summary>
        /// Gets the end chainage that defines the end point.
        /// </summary>
        /// <returns></returns>
        public double GetEndChainage()
        {
            EnsureNotDisposed();
            if (HorizontalSegments.Count > 0)
            {
                // Reads the field rather than the HorizontalSegments property, so it relies on
                // that property having filled the field already.
                return HorizontalSegments.GetEndMeasureAt(m_horizontalSegments.Count - 1);
            }

            return 0.0;
        }

        /// <summary>
        /// Converts the 2d line string to a managed Cyvovo.Core.Math.LineString2D vector.
        /// </summary>
        private unsafe void Convert2DLineString(Quadri.Math.LineString2D* lineString, Cyvovo.Core.Math.LineString2D alignment)
        {
            uint count = global::Module1.kjd(lineString);
            for (uint i = 0; i < count; ++i)
            {
                var point2D = global::Module1.kjc(lineString, i);

                alignment.Add(new Point2D(global::Module1.kiv(point2D), global::Module1.kiw(point2D)));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuadriDesignCurve"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="project">The project.</param>
        /// <param name="objectPool">The object pool.</param>
        /// <param name="designCurve">The design curve.</param>
        internal unsafe QuadriDesignCurve(QuadriModel model, QuadriProjectBase project, nvdb.ObjectPool* objectPool,
            nvdb.DesignCurve* designCurve)
            : base(objectPool, model, project)
        {
            bool success = false;
            try
            {
                m_designCurve = designCurve;
                // Default sampling spacing used by Get3DLength before any spacing has been
                // requested.
                m_distanceBetweenPoints = 5;

                success = true;
            }
            finally
            {
                if (!success)
                {
                    // Releases the base object's state if construction fails part way through.
                    base.Dispose(true);
                }
            }
        }
    }
}
