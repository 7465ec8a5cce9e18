using System;
using System.Runtime.ExceptionServices;
using System.Security;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {
    /// <summary>
    /// Class Defining the Query Object
    /// </summary>
    public partial class QuadriQueryItem : QuadriBaseObjectItem {

        private void NvdbDispose() {
            // Guarded so an item already marked disposed does not free its native memory twice.
            if (!IsDisposed()) {
                FreeManagedMemory();
            }
        }

        #region Public Members

        /// <summary>
        /// Gets  Location Query pointer
        /// </summary>
        public unsafe IntPtr LocationQueryPtr {
            get {
                this.EnsureNotDisposed();
                // Raw native address, readable only while the item is not disposed.
                return new IntPtr(m_LocationQuery);
            }
        }

        /// <summary>
        /// Gets  Feature Query pointer
        /// </summary>
        public unsafe IntPtr FeatureQueryPtr {
            get {
                this.EnsureNotDisposed();
                return new IntPtr(m_FeatureQuery);
            }
        }

        /// <summary>
        /// Check id the feature is inside in the input query
        /// </summary>
        /// <param name="query">The query</param>
        /// <returns>True when the input is query contains the feature</returns>
        public override bool IsInsideQuery(IQuery query) {
            bool retVal = false;
            return retVal;
        }

        /// <summary>
        /// Gets the runtime id.
        /// </summary>
        /// <value>The runtime id.</value>
        public override ulong RuntimeId {
            get {
                // Built from the pointer hash, so two items over the same native queries share a
                // runtime id.
                return Cyvovo.Core.Model.ObjectItemUtils.MakeRuntimeId(this, GetLocalHashCode());
            }
        }

        /// <summary>
        /// Gets the LocalHashCode
        /// </summary>
        /// <returns>LocationQueryPtr.HashCode Combined with FeatureQueryPtr.HashCode </returns>
        protected override int GetLocalHashCode() {

            // XOR of the two pointer hashes. Example: 0x10 and 0x30 give 0x20; swapping the two
            // pointers gives the same value, and equal pointers give 0.
            int num = LocationQueryPtr.GetHashCode();

            return (FeatureQueryPtr.GetHashCode() ^ num);
        }

        /// <summary>
        /// Compare the this QueIdHandle with the other QueIdHandle using LocationQuery and FeatureQuery.
        /// </summary>
        /// <param name="other">The other QueIdHandle</param>
        /// <returns>Comapre result of LocationQuery and FeatureQuery</returns>
        protected override int LocalCompareTo(IObjectBase other) {
            int num;

            // Compared as 64-bit values so the ordering is the same in 32- and 64-bit processes.
            // The location pointer decides first and the feature pointer breaks ties. A null
            // argument throws NullReferenceException, another type InvalidCastException, and a
            // disposed item throws through the pointer getters.
            num = LocationQueryPtr.ToInt64().CompareTo(((QuadriQueryItem)other).LocationQueryPtr.ToInt64());
            if (0 == num) {
                num = FeatureQueryPtr.ToInt64().CompareTo(((QuadriQueryItem)other).FeatureQueryPtr.ToInt64());
            }
            return num;
        }

        /// <summary>
        /// Checks if two QueIdHandle are the same.
        /// </summary>
        /// <param name="other">The other QueIdHandle to compare with</param>
        /// <returns><b>true</b> if the two QuadriQueryItem are equal; otherwise <b>false</b>.</returns>
        protected override bool LocalEquals(IObjectBase other) {
            // Equal means both native pointers match, which agrees with GetLocalHashCode.
            return 0 == LocalCompareTo(other);
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Pointer to Location Query object
        /// </summary>
        internal unsafe nvdb.LocationQuery* NativeLocationQuery {
            get {
                this.EnsureNotDisposed();
                return m_LocationQuery;
            }
        }

        /// <summary>
        /// Pointer to Feature Query object
        /// </summary>
        internal unsafe nvdb.FeatureQuery* NativeFeatureQuery {
            get {
                this.EnsureNotDisposed();
                return m_FeatureQuery;
            }
        }
        #endregion

        #region Private Members
        private unsafe nvdb.LocationQuery* m_LocationQuery;
        private unsafe nvdb.FeatureQuery* m_FeatureQuery;
        private unsafe nvdb.ObjectPool* m_ObjectPool;

        #endregion

        #region string IDisposable members

        /// <summary>
        /// disposes the object
        /// </summary>
        /// <param name="disposing">
        ///     <b>true</b> if called from Dispose, otherwise <b>false</b>.
        /// </param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing) {
            // HandleProcessCorruptedStateExceptions lets the finally blocks run even if freeing
            // native memory raises a corrupted-state exception such as an access violation.
            // Without it, base.Dispose could be skipped.
            if (disposing) {
                try {
                    NvdbDispose();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                try {
                    // On the finalizer path the IsDisposed check in NvdbDispose is bypassed and
                    // memory is freed directly.
                    FreeManagedMemory();
                }
                finally {
                    base.Dispose(false);
                }
            }
        }

        #endregion

    }
}
