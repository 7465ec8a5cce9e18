using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Cyvovo.Novapoint;
using Quadri.Math;
using Drawing = System.Drawing;
using nvdb;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Holds the data of a single station marking along an alignment.
    /// </summary>
    public partial class AlignmentStationInfo : IDisposable
    {
        #region DATA

        /// <summary>
        /// Chainage of station
        /// </summary>
        public double              Chainage;
        /// <summary>
        /// True if text is on the right side of marking line, false if on left.
        /// </summary>
        public bool                TextIsOnTheRight;
        /// <summary>
        /// Rotation around Z axis (described in DEGREES)
        /// </summary>
        public double              ZRot;
        
        /// <summary>
        /// Pointer towards allocated geometry of left marking line
        /// </summary>
        public unsafe Point3D*              LeftMarkingLinePoint;

        /// <summary>
        /// Pointer towards allocated geometry of right marking line
        /// </summary>
        public unsafe Point3D*              RightMarkingLinePoint;

        #endregion


        /// <summary>
        /// Readonly text string.
        /// </summary>
        public string              Text
        { get { return String.Format("{0}", Chainage); } }

        #region IDisposable Methods and collections
        /// <summary>
        /// Releases the allocated geometry.
        /// </summary>
        private void Destroy ()
        {
            // Runs the same release as Dispose but does not call GC.SuppressFinalize.
            _dispose ();
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose (bool IsDisposing)
        {
            // Both branches run the same native release, so the marking line geometry is freed
            // whether this is reached from Dispose() or with IsDisposing false.
            if (IsDisposing) // Call the appropriate methods to clean up unmanaged resources here.
            {
                _dispose ();
            }
            else
            {
                _dispose ();
            }
        }
                
        /// <summary>
        /// Dispose () calls the protected Dispose(Boolean) method and indicates that the finalizer should not be called.
        /// </summary>
        public void Dispose ()
        {
            // Do not make changes to this method. 
            // Put cleanup code in Dispose (Boolean) method
            Dispose (true);
            // This is reached only after Dispose(true) returns; if _dispose throws, finalization
            // stays registered for this object.
            GC.SuppressFinalize (this);
        }
        #endregion 
    }
    
    /// <summary>
    /// Class AlignmentAnnotationsDrawingInfo that holds data used for station drawings.
    /// Also includes polylines.
    /// </summary>
    public partial class AlignmentAnnotationsDrawingInfo : IDisposable
    {
        #region DATA

        /// <summary>
        /// Polyline2D of horizontal alignment
        /// </summary>
        public unsafe Polyline2D *                                          horizontalPolyline;

        /// <summary>
        /// Polyline2D of vertical alignment
        /// </summary>
        public unsafe Polyline2D *                                          verticalPolyline;
        
        /// <summary>
        /// List of station lines
        /// </summary>
        public List<AlignmentStationInfo>                                   stationInfos;
                
        
        /// <summary>
        /// List of horizontal curve infos
        /// </summary>
        public List<AlignmentHorizontalSegmentInfo>                         hInfos;

        /// <summary>
        /// List of vertical curve infos
        /// </summary>
        public List<AlignmentVerticalSegmentInfo>                           vInfos;

        /// <summary>
        /// Pointer with all alignment outline points. Use to highlight alignment.
        /// </summary>
        public unsafe LineString3D * AlignmentLine3DGeometry;
        #endregion

		/// <summary>
		/// Constructor
		/// </summary>
        public unsafe AlignmentAnnotationsDrawingInfo (
            IntPtr designCurve,
            double labelsDistance)
        {
            // The handle is reinterpreted as a DesignCurve pointer without any check, so the
            // caller must pass the address of a live DesignCurve.
            initialize ((DesignCurve *)(void *)designCurve, labelsDistance);
        }

        #region IDisposable Methods and collections
        /// <summary>
        /// Releases the allocated geometry.
        /// </summary>
        private void Destroy ()
        {
            // Runs the same release as Dispose but does not call GC.SuppressFinalize.
            _dispose ();
        }

        /// <summary>
        /// Returns horizontal radius of curve by curve index (single point)
        /// </summary>
        public double getSegmentRadius (uint segmentIndex)
        {
            // The uint index is cast unchecked, so values above int.MaxValue wrap to negative;
            // those and any index at or past hInfos.Count make the List indexer throw
            // ArgumentOutOfRangeException.
            return hInfos[(int)segmentIndex].radius;
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        [HandleProcessCorruptedStateExceptions ()]
        protected virtual void Dispose (bool IsDisposing)
        {
            // Both branches run the same native release, so the geometry is freed whether this is
            // reached from Dispose() or with IsDisposing false.
            if (IsDisposing) // Call the appropriate methods to clean up unmanaged resources here.
            {
                _dispose ();
            }
            else
            {
                _dispose ();
            }

        }

				/// <summary>
        /// Dispose () calls the protected Dispose(Boolean) method and indicates that the finalizer should not be called.
        /// </summary>
        public void Dispose ()
        {
            // Do not make changes to this method. 
            // Put cleanup code in Dispose (Boolean) method
            Dispose (true);

            // This is reached only after Dispose(true) returns; if _dispose throws, finalization
            // stays registered for this object.
            GC.SuppressFinalize (this);
        }
        #endregion 
    }
}
