/*
 * Wraps a native geology point holding a chainage and an angle, with WDispose freeing the record
 * only when the wrapper owns it. Ownership is either taken by creating the record through
 * NativeRecord.New or given by the caller together with an existing pointer.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public class GeoPoint : IDisposable
    {
        private unsafe CGeoPoint* m_native;
        private bool m_deleteNative;

        /// <summary>
        /// Deletes through hnd only when owned and the pointer is set, then clears the pointer, so
        /// calling it again deletes nothing.
        /// </summary>
        unsafe public void WDispose()
        {
            if (m_deleteNative)
            {
                CGeoPoint* native = m_native;

                if (native != null)
                {
                    Module1.hnd(native, 1u);

                }
            }

            // Cleared in every case, owned or not, so the wrapper no longer points at the record.
            m_native = null;
        }

        unsafe public CGeoPoint* GetNative()
        {

            CGeoPoint* returnValue = m_native;

            return returnValue;
        }

        unsafe public double GetChainage()
        {
            double returnValue = Module1.lbk(m_native);

            return returnValue;
        }

        unsafe public void SetChainage(double chainageNumber)
        {
            Module1.lbj(m_native, chainageNumber);
        }

        unsafe public double GetAngle()
        {
            double returnValue = Module1.lbi(m_native);

            return returnValue;
        }

        unsafe public void SetAngle(double angle)
        {
            Module1.lbh(m_native, angle);
        }

        /// <summary>
        /// A new geology point that this wrapper owns.
        /// </summary>
        unsafe public GeoPoint() : this(NativeRecord.New<CGeoPoint>(), true)
        {
        }

        /// <summary>
        /// Chaining to this() first creates and owns the record, so both setters below have a valid
        /// m_native to write to.
        /// </summary>
        public GeoPoint(double chainageNumber, double angle) : this()
        {
            SetChainage(chainageNumber);
            SetAngle(angle);
        }

        /// <summary>
        /// With deleteNative false, WDispose only clears the pointer and leaves the record to its
        /// holder.
        /// </summary>
        unsafe public GeoPoint(CGeoPoint* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                WDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
