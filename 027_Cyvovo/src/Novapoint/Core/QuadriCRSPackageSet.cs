/*
 * Wraps a native CRS package set pointer as a managed set. The constructor hands it to the base
 * set as a generic set, and both accessors check for disposal before casting NativeSet back.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriCRSPackageSet : QuadriBaseSet
    {
        /// <summary>
        /// Get the pointer to the C++ object.
        /// </summary>
        public unsafe IntPtr CRSPackageSetPtr 
        {
            get
            {
                EnsureNotDisposed();
                // Gives the same address as NativeCRSPackageSet, but as an IntPtr for code that is
                // not unsafe.
                return new IntPtr(NativeSet);
            }
        }

        internal unsafe QuadriCRSPackageSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.CRSPackageSet* wrappedSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)wrappedSet) { }

        internal unsafe nvdb.CRSPackageSet* NativeCRSPackageSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.CRSPackageSet*)NativeSet;
            }
        }
    }
}
