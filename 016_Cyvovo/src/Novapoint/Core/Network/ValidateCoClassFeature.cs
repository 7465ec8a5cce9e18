/*
 * Releases the native object behind m_impl through pai, which Destroy and both branches of Dispose
 * call in the same way. The public Dispose runs that release and then suppresses finalization for
 * this instance.
 */
namespace Cyvovo.Novapoint.Core.Network
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class ValidateCoClassFeature : IDisposable
    {
        private unsafe void* m_impl;

        private void Destroy()
        {
            this.pai();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.pai();
            }
            else
            {
                this.pai();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
