#nullable disable annotations

using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriCurveSet : QuadriBaseSet
    {
        #region private member data

        private unsafe nvdb.SpatialAttributeTypeSet* m_SpatialAttributeTypeSet;
        /// <summary>
        /// Nothing is done here on purpose, so disposing only releases what the base holds.
        /// </summary>
        private void Cleanup()
        {
            // Inhibit default behaviour
        }
        #endregion

        #region Public member properties

        public unsafe IntPtr CurveSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return (IntPtr)NativeSet;
            }
        }
        #endregion

        internal unsafe QuadriCurveSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.CurveSet* curveSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)curveSet)
        {
        }

        ///<summary>
        /// Returns a pointer to the native curve set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.CurveSet* NativeCurveSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.CurveSet*)NativeSet;
            }
        }

        /// <summary>
        /// The curve at <paramref name="index"/>.
        /// </summary>
        public QuadriCurve GetCurveAt(int index)
        {
            EnsureNotDisposed();
            return new QuadriCurve(Model, Project, this, index);
        }

        /// <summary>
        /// The length in space of all the set's curves together, or null when a curve has a point without a
        /// defined height.
        /// </summary>
        public double? Get3DLength()
        {
            double length = 0;
            for (int i = 0; i < Count; i++)
            {
                LineString3D line = GetCurveAt(i).GetLineString3D();
                if (HasUndefinedZ(line))
                {
                    return null;
                }
                length += line.GetLength();
            }
            return length;
        }

        /// <summary>
        /// The length in the plane of all the set's curves together.
        /// </summary>
        public double Get2DLength()
        {
            double length = 0;
            for (int i = 0; i < Count; i++)
            {
                length += GetCurveAt(i).GetLineString2D().GetLength();
            }
            return length;
        }

        #region private member methods

        private Boolean HasUndefinedZ(LineString3D line)
        {
            foreach (Point3D p in line)
            {
                // Exact equality is used on purpose, because the undefined value is a marker and
                // not a measured height.
                if (p.Z == QuadriBaseSpatialAttribute.UndefinedCoordinate)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region dispose private members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                //
                // Dispose all managed objects.
                // Any unmanaged objects will get disposed at the bottom.
                //
                try
                {
                    Cleanup();
                }
                finally
                {
                    // The base dispose runs in finally so the native curve set is released either
                    // way.
                    base.Dispose(true);
                }
            }
            else
            {
                //
                // Cleanup any unmanaged objects.
                //
                base.Dispose(false);
            }
        }

        #endregion dispose private members
    }
}
