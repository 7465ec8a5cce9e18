/*
 * Reports "ContourLines" as its render handler class id and provides roundUp, which rounds a
 * height upward according to a contour interval. Disposal calls the virtual overload with true and
 * then suppresses finalization.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class ContourLinesOSGHandlerPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public static log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(ContourLinesOSGHandlerPresenter));

        protected int m_index;

        public override string RenderHandlerClassId
        {
            get { return "ContourLines"; }
        }

        /// <summary>
        /// Scales the interval and the height by a power of ten until the interval is whole and
        /// keeps the interval's last digit. It takes the ceiling of the scaled height and raises
        /// that by the gap to the interval digit, then divides back. An interval of exactly 1 is a
        /// plain ceiling.
        /// </summary>
        protected double roundUp(double zValue, double dinterval)
        {
            if (1.0 == dinterval)
                return System.Math.Ceiling(zValue);

            int value = 1;
            // Each pass multiplies by 10, so 0.25 becomes 2.5 and then 25, leaving value at 100.
            if (System.Math.Ceiling(dinterval) != dinterval)
            {
                do
                {
                    value *= 10;
                    dinterval = dinterval * 10;
                } while (System.Math.Ceiling(dinterval) != dinterval);
            }

            int interval = (int)dinterval - ((int)dinterval / 10) * 10;

            if (interval > 10)
            {
                do
                {
                    interval += (interval / -10) * 10;
                } while (interval > 10);
            }

            double factor = value;
            zValue *= factor;

            if (1.0 == interval)
                return System.Math.Ceiling(zValue) / factor;

            int newValue = (int)System.Math.Ceiling(zValue);
            int newValueDigit = newValue - (newValue / 10) * 10;

            if (0 != newValueDigit)
            {
                // An interval such as 10 has last digit 0: a height of 123.4 gives 124 with digit
                // 4, and 10 - 4 + 124 yields 130.
                if (0 == interval)
                    newValue = (int)(dinterval - newValueDigit + newValue);
                else if (0 != newValueDigit % interval)
                    newValue = newValue + System.Math.Abs(interval - newValueDigit);
            }

            return newValue / factor;
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
