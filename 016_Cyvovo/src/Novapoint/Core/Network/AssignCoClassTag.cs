/*
 * Wraps a native object reached through the raw pointer m_impl and forwards every public call to a
 * Module1 function along with that pointer. SetData hands over raw pointers taken from a net
 * element set wrapper and a feature set wrapper, and the ApplyCode overloads pass running-number
 * options through unchanged. Dispose and Destroy both end in DeleteNative, which clears the
 * pointer once the object is released.
 */
namespace Cyvovo.Novapoint.Core.Network
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class AssignCoClassTag : IDisposable
    {
        /// <summary>
        /// Native object owned by this instance; it is set to null once released.
        /// </summary>
        private unsafe void* m_impl;

        private unsafe void DeleteNative()
        {
            // The null check here, together with clearing m_impl below, turns repeated calls into
            // no-ops, so Dispose may run more than once.
            NativeAssignCoClassTag* native = (NativeAssignCoClassTag*) this.m_impl;
            if (native != null)
            {
                // jdc runs on the object before its memory is handed to delete.
                Module1.jdc(native);
                Module1.delete(native, (ulong) 0xf8L);
                this.m_impl = null;
            }
        }

        private void Destroy()
        {
            this.DeleteNative();
        }

        public unsafe int SetData(QuadriRefLink linkSeq, QuadriFeatureSet features2Assign)
        {
            nvdb.FeatureSet* featureSet;
            nvdb.NetElementSet* netElements;
            IntPtr intPtr = ((QuadriNetElementItem) linkSeq).GetNetElementSetPtr();
            netElements = (nvdb.NetElementSet*) intPtr.ToPointer();
            intPtr = features2Assign.FeatureSetPtr;
            featureSet = (nvdb.FeatureSet*) intPtr.ToPointer();
            int num = Module1.kni((NativeAssignCoClassTag*) this.m_impl, netElements, featureSet);
            // Keeps both wrappers reachable until kni returns, because only the raw pointers taken
            // from them are in use during the call.
            GC.KeepAlive(linkSeq);
            GC.KeepAlive(features2Assign);
            return num;
        }

        public unsafe int FindFirstFreeRN([MarshalAs(UnmanagedType.U1)] bool ignoreCurrentModelFeatures) => 
            Module1.knk((NativeAssignCoClassTag*) this.m_impl, ignoreCurrentModelFeatures);

        public unsafe void ApplyCode(int startRN, [MarshalAs(UnmanagedType.U1)] bool sameDir, [MarshalAs(UnmanagedType.U1)] bool overrideExistingRN, [MarshalAs(UnmanagedType.U1)] bool useSameRn, double sameNetLocTol)
        {
            Module1.knl((NativeAssignCoClassTag*) this.m_impl, startRN, sameDir, overrideExistingRN, useSameRn, sameNetLocTol);
        }

        public unsafe void ApplyCode(int runningNumber, [MarshalAs(UnmanagedType.U1)] bool overrideExistingRN)
        {
            Module1.knl((NativeAssignCoClassTag*) this.m_impl, runningNumber, overrideExistingRN);
        }

        /// <summary>
        /// Both branches release the native object in the same way, whether or not managed disposal
        /// is under way.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DeleteNative();
            }
            else
            {
                this.DeleteNative();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
