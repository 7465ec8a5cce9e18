/*
 * Wraps a native wire-mesh record in a managed class whose accessors each pass m_native to one
 * Module1 function and hand the value through unchanged. Wire diameter and mesh width also come
 * with Has and Clear calls on the same record. The process code is read through Module1.fub and
 * written through NativeMethods, and the pointer comes from NativeRecord.New with the wrapper as
 * owner or from a caller with an ownership flag.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseWireMesh : BaseSupportWrapper, IDisposable
    {
        /// <summary>
        /// Passed on unchecked by every member, so it has to point at a live record while the
        /// wrapper is used.
        /// </summary>
        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseWireMesh* m_native;
        /// <summary>
        /// Set only in the constructor, to tell whether this wrapper owns the record.
        /// </summary>
        private bool m_deleteNative;

        unsafe public double GetArea()
        {
            double returnValue = Module1.kwt(m_native);

            return returnValue;
        }

        unsafe public void SetArea(double area)
        {
            Module1.kws(m_native, area);
        }

        unsafe public override ConstructionLocation GetConstructionLocation()
        {
            // Cast by number from the native enum, so an unmatched value passes through without a
            // check.
            ConstructionLocation returnValue = (ConstructionLocation)Module1.kwr(m_native);

            return returnValue;
        }

        unsafe public override void SetConstructionLocation(ConstructionLocation constructionLocation)
        {
            // The managed and native enums have to keep the same numbers, since only the number is
            // carried across.
            Module1.kwq(m_native, (CyvoVo.Novapoint.DomainSupport.Structure.CConstructionLocation.Enum)constructionLocation);
        }

        unsafe public int GetRockSupportMaterialType()
        {
            int returnValue = Module1.kwp(m_native);

            return returnValue;
        }

        unsafe public void SetRockSupportMaterialType(int materialType)
        {
            Module1.kwo(m_native, materialType);
        }

        unsafe public int GetCorrosionProtection()
        {
            int returnValue = Module1.kwn(m_native);

            return returnValue;
        }

        unsafe public void SetCorrosionProtection(int corrosionProtection)
        {
            Module1.kwm(m_native, corrosionProtection);
        }

        unsafe public double GetWireDiameter()
        {
            double returnValue = Module1.kwl(m_native);

            return returnValue;
        }

        unsafe public void SetWireDiameter(double wireDiameter)
        {
            Module1.kwk(m_native, wireDiameter);
        }

        /// <summary>
        /// Reports through kwj on the record; the bool is marked as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasWireDiameter()
        {
            bool returnValue = Module1.kwj(m_native);

            return returnValue;
        }

        unsafe public void ClearWireDiameter()
        {
            Module1.kwi(m_native);
        }

        unsafe public double GetMeshWidth()
        {
            double returnValue = Module1.kwh(m_native);

            return returnValue;
        }

        unsafe public void SetMeshWidth(double meshWidth)
        {
            Module1.kwg(m_native, meshWidth);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasMeshWidth()
        {
            bool returnValue = Module1.kwf(m_native);

            return returnValue;
        }

        unsafe public void ClearMeshWidth()
        {
            Module1.kwe(m_native);
        }

        unsafe public override string GetProcessCode()
        {
            // Module1.fub turns what kwd returns into a managed string.
            string returnValue = Module1.fub(Module1.kwd(m_native));

            return returnValue;
        }

        unsafe public CyvoVo.Novapoint.DomainSupport.Structure.CBaseWireMesh* GetNative()
        {

            CyvoVo.Novapoint.DomainSupport.Structure.CBaseWireMesh* returnValue = m_native;

            return returnValue;
        }

        protected override unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
        {
            // A C# pointer cast keeps the address, so the base class sees this same record as a
            // plan drawing element.
            CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* returnValue = (CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement*)m_native;

            return returnValue;
        }

        /// <summary>
        /// A new element of its own, not yet on a reference line.
        /// </summary>
        public unsafe BaseWireMesh() : this(NativeRecord.New<CBaseWireMesh>(), true)
        {
        }

        /// <summary>
        /// The managed string goes to NativeMethods, unlike the read, which comes back through
        /// Module1.fub.
        /// </summary>
        public override unsafe void SetProcessCode(string processCode)
        {
            NativeMethods.CBaseWireMesh_SetProcessCode(m_native, processCode);
        }

        /// <summary>
        /// The flag tells whether this wrapper is the owner of the record it is given.
        /// </summary>
        unsafe public BaseWireMesh(CyvoVo.Novapoint.DomainSupport.Structure.CBaseWireMesh* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing runs, so WDispose is reached only through Dispose().
            if (disposing)
            {
                WDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the runtime from running a finalizer for this object after disposal.
            GC.SuppressFinalize(this);
        }
    }
}
