/*
 * Owns a RasterLayerRef and passes through its native raster layer pointer and validity check.
 * Calling Dispose() disposes that reference and suppresses finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
    public class RasterLayerWrapper : IDisposable
    {
        protected readonly RasterLayerRef _rlayer;

        public unsafe mwGIS.RasterLayer* GetNativeLayer()
        {
            return _rlayer.GetRasterLayerPointer();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool valid()
        {
            return _rlayer.valid();
        }

        public void ReservedHook()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ((IDisposable)_rlayer).Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
