/*
 * Wraps a native co-class feature generator held through a raw pointer. Instance calls pass that
 * pointer, together with the native net element set and feature set pointers taken from the
 * managed arguments, to the native code. The static running-number call needs no instance.
 * Destruct tears the native object down and is reached through Release and both Dispose overloads,
 * after which the pointer is null.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.Network;

namespace Cyvovo.Novapoint.Core.Network
{
    #region Class CoClassFeatureGenerator Wrapper for Native 

    /// <summary>
    /// <p>Adds co-class features for a reference link to a feature set</p>
    /// </summary>
    public partial class CoClassFeatureGenerator : IDisposable
    {
        #region Methods
        private unsafe void Destruct()
        {
            // The field is read once and set to null after deletion, so a second Destruct call,
            // such as Dispose followed by Release, does nothing.
            void* l_ptr = m_impl;
            if (null != l_ptr)
            {
                NativeCoClassFeatureGenerator* impl = (NativeCoClassFeatureGenerator*)l_ptr;
                // The native destructor runs before delete__op__v frees the memory, the same order
                // as a C++ delete.
                NativeCoClassFeatureGenerator__CoClassFeatureGenerator_dtor(impl);
                delete__op__v(impl);
                m_impl = null;
            }
        }
        private void Release()
        {
            Destruct();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddCoClassFeatures(QuadriRefLink refLink, QuadriFeatureSet inputSet, QuadriFeatureSet result)
        {
            void* l_ptr = m_impl;
            bool l_result = AddCoClassFeatures_(l_ptr,
                (nvdb.NetElementSet*)refLink.GetNetElementSetPtr().ToPointer(), 
                (nvdb.FeatureSet*)inputSet.FeatureSetPtr.ToPointer(), 
                (nvdb.FeatureSet*)result.FeatureSetPtr.ToPointer());
            // Keeps all three wrappers reachable until the native call has returned, so garbage
            // collection cannot reclaim them while native code still uses their sets.
            GC.KeepAlive(refLink);
            GC.KeepAlive(result);
            GC.KeepAlive(inputSet);
            return l_result;
        }
        static public unsafe void SetRunningNumber(QuadriFeatureSet inputFeatures, int rnAtId)
        {
            NativeCoClassFeatureGenerator__SetRunningNumber_(
                (nvdb.FeatureSet*)inputFeatures.FeatureSetPtr.ToPointer(),
                rnAtId);
            GC.KeepAlive(inputFeatures);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The disposing flag is ignored, so native cleanup is the same on every path.
            Destruct();
        }

        #endregion

        #region Implementation
        //! Pointer to the native implementation. Owned by this instance
        unsafe private void* m_impl = null;
        /// <summary>
        /// Dispose of all resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
    #endregion
}
