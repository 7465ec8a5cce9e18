/*
 * Wraps a native Q-parameter record: RQD, Jn, Jr, Ja, Jw, SRF and Q itself are each read and
 * written through one Module1 function on m_native. GetQAString builds a display text from GetQ,
 * and WDispose deletes the record through hrs only when this wrapper owns it.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public class QParameter : IDisposable
    {
        private unsafe CQParameter* m_native;
        private bool m_deleteNative;

        /// <summary>
        /// Deletes only when owned and the pointer is set, then clears it in every case, so a
        /// second call does nothing.
        /// </summary>
        unsafe public void WDispose()
        {
            if (m_deleteNative)
            {
                CQParameter* native = m_native;

                if (native != null)
                {
                    Module1.hrs(native, 1u);

                }
            }

            m_native = null;
        }

        unsafe public CQParameter* GetNative()
        {

            CQParameter* returnValue = m_native;

            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool QIsTyped()
        {
            // Read through lfq on the record; the bool is marked as one byte.
            bool returnValue = Module1.lfq(m_native);

            return returnValue;
        }

        unsafe public double GetQ()
        {
            double returnValue = Module1.lfp(m_native);

            return returnValue;
        }

        /// <summary>
        /// Q as it is shown: with three decimals below 0.1, two below 1, one below 10 and none from
        /// 10 up (0.0123 shows as 0.012, 4.25 as 4.3, 30 as 30).
        /// </summary>
        public string GetQAString()
        {
            // Read once and used both to choose the format and to produce the text.
            double q = GetQ();
            // The checks run in order, so a boundary value takes the next coarser format: 0.1
            // gives "0.10", 1 gives "1.0" and 10 gives "10"; negative values take "0.000", and NaN
            // fails every check and takes "0". The current culture sets the decimal separator.
            return q.ToString(q < 0.1 ? "0.000" : q < 1 ? "0.00" : q < 10 ? "0.0" : "0");
        }

        unsafe public void SetQ(double q)
        {
            Module1.lfo(m_native, q);
        }

        unsafe public double GetRQD()
        {
            double returnValue = Module1.lfm(m_native);

            return returnValue;
        }

        unsafe public void SetRQD(double rQD)
        {
            Module1.lfl(m_native, rQD);
        }

        unsafe public double GetJn()
        {
            double returnValue = Module1.lfk(m_native);

            return returnValue;
        }

        unsafe public void SetJn(double jn)
        {
            Module1.lfj(m_native, jn);
        }

        unsafe public double GetJr()
        {
            double returnValue = Module1.lfi(m_native);

            return returnValue;
        }

        unsafe public void SetJr(double jr)
        {
            Module1.lfh(m_native, jr);
        }

        unsafe public double GetJa()
        {
            double returnValue = Module1.lfg(m_native);

            return returnValue;
        }

        unsafe public void SetJa(double ja)
        {
            Module1.lff(m_native, ja);
        }

        unsafe public double GetJw()
        {
            double returnValue = Module1.lfe(m_native);

            return returnValue;
        }

        unsafe public void SetJw(double jw)
        {
            Module1.lfd(m_native, jw);
        }

        unsafe public double GetSRF()
        {
            double returnValue = Module1.lfc(m_native);

            return returnValue;
        }

        unsafe public void SetSRF(double sRF)
        {
            Module1.lfb(m_native, sRF);
        }

        /// <summary>
        /// The only constructor; the flag decides whether WDispose deletes the record or only lets
        /// go of it.
        /// </summary>
        unsafe public QParameter(CQParameter* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Reached only when disposing is true.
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
