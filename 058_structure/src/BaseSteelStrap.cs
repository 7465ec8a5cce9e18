/*
 * Wraps a native steel-strap record in a managed class, each accessor passing m_native to one
 * Module1 function and returning or storing the value unchanged. Process codes are read through
 * Module1.fub and written through NativeMethods, and enum values are cast by number between the
 * managed and native enums. The pointer comes either from NativeRecord.New, with the wrapper as
 * owner, or from a caller together with an ownership flag. Dispose(true) hands cleanup to WDispose
 * from BaseSupportWrapper.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseSteelStrap : BaseSupportWrapper, IDisposable
    {
        /// <summary>
        /// Each member uses this pointer without a check, so it has to stay valid while the wrapper
        /// is in use.
        /// </summary>
        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseSteelStrap* m_native;
        /// <summary>
        /// Records whether this wrapper was made the owner of the record; it is set only in the
        /// constructor.
        /// </summary>
        private bool m_deleteNative;

        unsafe public double GetTotalLength()
        {
            double returnValue = Module1.kvh(m_native);

            return returnValue;
        }

        unsafe public void SetTotalLength(double totalLength)
        {
            Module1.kvg(m_native, totalLength);
        }

        unsafe public override ConstructionLocation GetConstructionLocation()
        {
            // A numeric cast from the native enum, so a value with no managed member of that
            // number still comes through.
            ConstructionLocation returnValue = (ConstructionLocation)Module1.kvf(m_native);

            return returnValue;
        }

        unsafe public override void SetConstructionLocation(ConstructionLocation constructionLocation)
        {
            // The cast keeps the number, so both enums have to keep their members on the same
            // numbers.
            Module1.kve(m_native, (CyvoVo.Novapoint.DomainSupport.Structure.CConstructionLocation.Enum)constructionLocation);
        }

        unsafe public int GetSteelStrapType()
        {
            int returnValue = Module1.kvd(m_native);

            return returnValue;
        }

        unsafe public void SetSteelStrapType(int steelStrapType)
        {
            Module1.kvc(m_native, steelStrapType);
        }

        unsafe public int GetCorrosionProtection()
        {
            int returnValue = Module1.kuj(m_native);

            return returnValue;
        }

        unsafe public void SetCorrosionProtection(int corrosionProtection)
        {
            Module1.kui(m_native, corrosionProtection);
        }

        unsafe public BoltTechnicalSpecification GetTechnicalSpecification()
        {
            // The false flag makes the returned wrapper non-owning, and each call wraps what kvb
            // returns in a new object.
            BoltTechnicalSpecification returnValue = new BoltTechnicalSpecification(Module1.kvb(m_native), false);

            return returnValue;
        }

        unsafe public void SetTechnicalSpecification(BoltTechnicalSpecification specification)
        {
            // A null specification throws NullReferenceException here, before kva is reached.
            Module1.kva(m_native, specification.GetNative());
        }

        unsafe public int GetNumberOfSteelStraps()
        {
            int returnValue = Module1.kuz(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfSteelStraps(int numberOfSteelStraps)
        {
            Module1.kuy(m_native, numberOfSteelStraps);
        }

        /// <summary>
        /// The bool is marked as one byte, like every bool in this class.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasNumberOfSteelStraps()
        {
            bool returnValue = Module1.kux(m_native);

            return returnValue;
        }

        unsafe public void ClearNumberOfSteelStraps()
        {
            Module1.kuw(m_native);
        }

        unsafe public override string GetProcessCode()
        {
            // Module1.fub turns what kuv returns into a managed string; the bolt and concrete
            // codes are read the same way.
            string returnValue = Module1.fub(Module1.kuv(m_native));

            return returnValue;
        }

        unsafe public string GetProcessCodeBolts()
        {
            string returnValue = Module1.fub(Module1.kut(m_native));

            return returnValue;
        }

        unsafe public string GetProcessCodeConcrete()
        {
            string returnValue = Module1.fub(Module1.kur(m_native));

            return returnValue;
        }

        unsafe public double GetQuantity()
        {
            double returnValue = Module1.kup(m_native);

            return returnValue;
        }

        unsafe public void SetQuantity(double quantity)
        {
            Module1.kuo(m_native, quantity);
        }

        unsafe public int GetNumberOfBolts()
        {
            // kun returns a pointer to the stored count, which is read through it;
            // SetNumberOfBolts writes through the same pointer.
            int returnValue = *Module1.kun(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfBolts(int numberOfBolts)
        {
            *Module1.kun(m_native) = numberOfBolts;
        }

        unsafe public CyvoVo.Novapoint.DomainSupport.Structure.CBaseSteelStrap* GetNative()
        {

            CyvoVo.Novapoint.DomainSupport.Structure.CBaseSteelStrap* returnValue = m_native;

            return returnValue;
        }

        protected override unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
        {
            // The pointer cast does not move the address, so the base class sees this same record
            // as a plan drawing element.
            CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* returnValue = (CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement*)m_native;

            return returnValue;
        }

        /// <summary>
        /// A new element of its own, not yet on a reference line.
        /// </summary>
        public unsafe BaseSteelStrap() : this(NativeRecord.New<CBaseSteelStrap>(), true)
        {
        }

        /// <summary>
        /// Writes pass the managed string to NativeMethods, while reads come back through
        /// Module1.fub.
        /// </summary>
        public override unsafe void SetProcessCode(string processCode)
        {
            NativeMethods.CBaseSteelStrap_SetProcessCode(m_native, processCode);
        }

        public unsafe void SetProcessCodeBolts(string processCode)
        {
            NativeMethods.CBaseSteelStrap_SetProcessCodeBolts(m_native, processCode);
        }

        public unsafe void SetProcessCodeConcrete(string processCode)
        {
            NativeMethods.CBaseSteelStrap_SetProcessCodeConcrete(m_native, processCode);
        }

        /// <summary>
        /// The caller decides ownership: true makes this wrapper the owner, false leaves the record
        /// with whoever holds it.
        /// </summary>
        unsafe public BaseSteelStrap(CyvoVo.Novapoint.DomainSupport.Structure.CBaseSteelStrap* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit path with disposing true calls WDispose; with false nothing
            // happens.
            if (disposing)
            {
                WDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Keeps the runtime from running a finalizer for this object after disposal.
            GC.SuppressFinalize(this);
        }
    }
}
