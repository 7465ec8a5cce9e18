/*
 * Wraps a native NetElementIdConversionSet pointer as a pooled object and releases the native list
 * when the object is disposed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Xml.Serialization;
using log4net;
using nvdb;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A class that holds a native list of net element id conversions
    /// </summary>
    public partial class QuadriNetElementIdList : QuadriPooledObject
    {
        public ILog m_Log;
        unsafe private nvdb.NetElementIdConversionSet* m_NetElementIdList;

        /// <summary>
        /// Checks disposal first, then exposes the native pointer as an nint, so callers that
        /// cannot use unsafe code can still pass it on.
        /// </summary>
        unsafe public nint NetElementIdListPtr
        {
            get
            {
                EnsureNotDisposed();
                nint retVal = new IntPtr(m_NetElementIdList);
                return retVal;
            }
        }

        /// <summary>
        /// Unlike NetElementIdListPtr, this returns the raw pointer without checking for disposal.
        /// </summary>
        unsafe internal nvdb.NetElementIdConversionSet* NativeNetElementIdList
        {
            get
            {
                return m_NetElementIdList;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // On explicit disposal, the native list is released first. The finally block makes
            // sure base disposal still runs if the release throws. On the finalizer path, only the
            // base class is disposed.
            if (disposing)
            {
                try
                {
                    ReleaseNativeList();
                }
                finally 
                { 
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
