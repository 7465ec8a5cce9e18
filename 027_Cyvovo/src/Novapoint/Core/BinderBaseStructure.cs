/*
 * Implements disposal for the binder: Dispose calls the virtual overload with true, which closes
 * the binder's file stream and then, in a finally block so it runs even if that throws, disposes
 * the base model set.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
    public partial class Binder : IDisposable
    {
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool
        disposing)
        {
            if (disposing)
            {
                try
                {
                    OnDispose();
                }
                finally
                {
                    base.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
