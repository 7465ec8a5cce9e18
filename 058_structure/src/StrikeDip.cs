/*
 * Wraps a native strike-and-dip record, reading and writing strike, dip and the relative-to-north
 * flag through Module1 functions on m_native. Chainage and owner can only be read.
 * SetDefaultRelativeToNorth is static and passes only its flag, with no record. The wrapper is
 * built only around an existing pointer, and WDispose deletes it through iwm only when this
 * wrapper owns it.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public class StrikeDip : IDisposable
    {
        private unsafe CStrikeDip* m_native;
        private bool m_deleteNative;

        /// <summary>
        /// Deletes only when owned and the pointer is set, then clears the pointer, so a repeated
        /// call deletes nothing.
        /// </summary>
        unsafe public void WDispose()
        {
            if (m_deleteNative)
            {
                CStrikeDip* native = m_native;

                if (native != null)
                {
                    Module1.iwm(native, 1u);

                }
            }

            m_native = null;
        }

        unsafe public static void SetDefaultRelativeToNorth([MarshalAs(UnmanagedType.U1)] bool bValue)
        {
            // Static, so it needs no StrikeDip instance; only the flag goes to lqw.
            Module1.lqw(bValue);
        }

        unsafe public CStrikeDip* GetNative()
        {

            CStrikeDip* returnValue = m_native;

            return returnValue;
        }

        unsafe public CGeologyRegistration* GetOwner()
        {
            // The owner comes back as a raw pointer with no wrapper or ownership flag around it.
            CGeologyRegistration* returnValue = Module1.lqu(m_native);

            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetRelativeToNorth()
        {
            bool returnValue = Module1.lqt(m_native);

            return returnValue;
        }

        unsafe public void SetRelativeToNorth([MarshalAs(UnmanagedType.U1)] bool relativeTo)
        {
            Module1.lqs(m_native, relativeTo);
        }

        unsafe public int GetStrike()
        {
            int returnValue = Module1.lqr(m_native);

            return returnValue;
        }

        unsafe public void SetStrike(int strike)
        {
            Module1.lqq(m_native, strike);
        }

        unsafe public int GetDip()
        {
            int returnValue = Module1.lqp(m_native);

            return returnValue;
        }

        unsafe public void SetDip(int eDip)
        {
            Module1.lqo(m_native, eDip);
        }

        unsafe public double GetChainage()
        {
            // Read-only here, since this class has no setter for the chainage.
            double returnValue = Module1.lqn(m_native);

            return returnValue;
        }

        /// <summary>
        /// The only constructor, so each StrikeDip wraps a record made elsewhere; the flag decides
        /// whether WDispose deletes it.
        /// </summary>
        unsafe public StrikeDip(CStrikeDip* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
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
