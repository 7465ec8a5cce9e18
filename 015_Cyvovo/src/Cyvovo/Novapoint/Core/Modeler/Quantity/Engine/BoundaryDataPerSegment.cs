/*
 * Bundles one segment's boundary polygon with its from/to range, station, left and right offsets
 * and their format strings, all as public fields. A new instance always holds a new Polygon2D and
 * empty format strings. Dispose disposes whatever Boundary currently holds.
 */
using System;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    using System;
    using System.Runtime.InteropServices;
    using Cyvovo.Core.Math;
    
    public class BoundaryDataPerSegment : IDisposable
    {
        public Polygon2D Boundary;
        public double From;
        public double To;
        public double Station;
        public double LeftOffset;
        public double RightOffset;
        public string StationFormat;
        public string FromFormat;
        public string ToFormat;

        public BoundaryDataPerSegment()
        {
            StationFormat = string.Empty;
            FromFormat = string.Empty;
            ToFormat = string.Empty;

            if (Boundary == null)
            {
                Boundary = new Polygon2D();
            }
        }

        /// <summary>
        /// Casting through object lets this compile whatever Polygon2D implements; if it is not
        /// IDisposable, or Boundary was set to null, nothing happens.
        /// </summary>
        private void ReleaseBoundary()
        {
            if (Boundary != null)
            {
                ((object)Boundary as IDisposable)?.Dispose();
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseBoundary();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
