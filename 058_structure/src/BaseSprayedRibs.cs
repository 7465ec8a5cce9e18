/*
 * Wraps a native sprayed-ribs record in a managed class. Each getter and setter passes m_native to
 * one Module1 function and returns or stores the value as it is, except process codes, which are
 * written through NativeMethods. The pointer comes either from NativeRecord.New, with the wrapper
 * marked as owner, or from a caller who sets the ownership flag. Text reads go through
 * Module1.fub, and enum values are cast between the managed and native enums. The bolt
 * specification is handed out as a non-owning wrapper, and Dispose(true) leaves cleanup to
 * WDispose from BaseSupportWrapper.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseSprayedRibs : BaseSupportWrapper, IDisposable
    {
        /// <summary>
        /// Every member passes this pointer on as it is, so it has to point at a live record for as
        /// long as the wrapper is in use.
        /// </summary>
        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseSprayedRibs* m_native;
        /// <summary>
        /// Set once in the constructor and not changed here; true when the parameterless
        /// constructor created the record or a caller handed ownership over.
        /// </summary>
        private bool m_deleteNative;

        unsafe public int GetNumberOfSprayedRibs()
        {
            // Read straight from the record on each call; nothing is cached on the managed side,
            // so a change made elsewhere shows up at once.
            int returnValue = Module1.kuh(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfSprayedRibs(int numberOfSprayedRibs)
        {
            Module1.kug(m_native, numberOfSprayedRibs);
        }

        unsafe public override ConstructionLocation GetConstructionLocation()
        {
            // A plain numeric cast from the native enum, so a value with no matching managed
            // member passes through without any check.
            ConstructionLocation returnValue = (ConstructionLocation)Module1.kuf(m_native);

            return returnValue;
        }

        unsafe public override void SetConstructionLocation(ConstructionLocation constructionLocation)
        {
            // The cast goes by number, so the members of ConstructionLocation have to keep the
            // same numbers as CConstructionLocation.Enum.
            Module1.kue(m_native, (CyvoVo.Novapoint.DomainSupport.Structure.CConstructionLocation.Enum)constructionLocation);
        }

        unsafe public int GetNumberOfRebarsLayer1()
        {
            int returnValue = Module1.kud(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfRebarsLayer1(int numberOfRebarsLayer1)
        {
            Module1.kuc(m_native, numberOfRebarsLayer1);
        }

        unsafe public int GetNumberOfRebarsLayer2()
        {
            int returnValue = Module1.kub(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfRebarsLayer2(int numberOfRebarsLayer2)
        {
            Module1.kua(m_native, numberOfRebarsLayer2);
        }

        unsafe public double GetRibWidth()
        {
            double returnValue = Module1.ktz(m_native);

            return returnValue;
        }

        unsafe public void SetRibWidth(double ribWidth)
        {
            Module1.kty(m_native, ribWidth);
        }

        unsafe public double GetRibThickness()
        {
            double returnValue = Module1.ktx(m_native);

            return returnValue;
        }

        unsafe public void SetRibThickness(double ribThickness)
        {
            Module1.ktw(m_native, ribThickness);
        }

        unsafe public override string GetProcessCode()
        {
            // Two steps: ktv reads the native value and Module1.fub turns it into a managed
            // string; the other process-code getters read the same way.
            string returnValue = Module1.fub(Module1.ktv(m_native));

            return returnValue;
        }

        unsafe public string GetProcessCodeReinforcement()
        {
            string returnValue = Module1.fub(Module1.ktt(m_native));

            return returnValue;
        }

        unsafe public string GetProcessCodeBolts()
        {
            string returnValue = Module1.fub(Module1.ktr(m_native));

            return returnValue;
        }

        unsafe public string GetProcessCodeConcrete()
        {
            string returnValue = Module1.fub(Module1.ktp(m_native));

            return returnValue;
        }

        unsafe public double GetReinforcement()
        {
            double returnValue = Module1.ktl(m_native);

            return returnValue;
        }

        unsafe public void SetReinforcement(double reinforcemnet)
        {
            Module1.ktk(m_native, reinforcemnet);
        }

        unsafe public double GetQuantity()
        {
            double returnValue = Module1.ktn(m_native);

            return returnValue;
        }

        unsafe public void SetQuantity(double quantity)
        {
            Module1.ktm(m_native, quantity);
        }

        unsafe public int GetNumberOfBolts()
        {
            int returnValue = Module1.ktj(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfBolts(int numberOfBolts)
        {
            Module1.kti(m_native, numberOfBolts);
        }

        /// <summary>
        /// Marks the returned bool as a one-byte value, the same marking every bool parameter and
        /// result in this class carries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasNumberOfBolts()
        {
            bool returnValue = Module1.kth(m_native);

            return returnValue;
        }

        unsafe public void ClearNumberOfBolts()
        {
            Module1.ktg(m_native);
        }

        unsafe public BoltTechnicalSpecification GetTechnicalSpecification()
        {
            // Passing false means the returned wrapper is not the owner of the specification; each
            // call builds a new wrapper around what ktf returns.
            BoltTechnicalSpecification returnValue = new BoltTechnicalSpecification(Module1.ktf(m_native), false);

            return returnValue;
        }

        unsafe public void SetTechnicalSpecification(BoltTechnicalSpecification specification)
        {
            // Only the native pointer of the given wrapper is handed on; a null specification
            // throws NullReferenceException before any native call.
            Module1.kte(m_native, specification.GetNative());
        }

        unsafe public CyvoVo.Novapoint.DomainSupport.Structure.CBaseSprayedRibs* GetNative()
        {

            CyvoVo.Novapoint.DomainSupport.Structure.CBaseSprayedRibs* returnValue = m_native;

            return returnValue;
        }

        unsafe public int GetExtraCosts()
        {
            // ktb returns a pointer to the stored value and the value is read through it;
            // SetExtraCosts writes through the same pointer, so there is no separate setter
            // function.
            int returnValue = *Module1.ktb(m_native);

            return returnValue;
        }

        unsafe public void SetExtraCosts(int extraCosts)
        {
            *Module1.ktb(m_native) = extraCosts;
        }

        protected override unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
        {
            // A C# pointer cast keeps the address unchanged, so the base class gets the same
            // record address typed as a plan drawing element.
            CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* returnValue = (CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement*)m_native;

            return returnValue;
        }

        /// <summary>
        /// A new element of its own, not yet on a reference line.
        /// </summary>
        public unsafe BaseSprayedRibs() : this(NativeRecord.New<CBaseSprayedRibs>(), true)
        {
        }

        /// <summary>
        /// Writes go through NativeMethods with the managed string, while reads come back through
        /// Module1.fub.
        /// </summary>
        public override unsafe void SetProcessCode(string processCode)
        {
            NativeMethods.CBaseSprayedRibs_SetProcessCode(m_native, processCode);
        }

        public unsafe void SetProcessCodeReinforcement(string processCode)
        {
            NativeMethods.CBaseSprayedRibs_SetProcessCodeReinforcement(m_native, processCode);
        }

        public unsafe void SetProcessCodeBolts(string processCode)
        {
            NativeMethods.CBaseSprayedRibs_SetProcessCodeBolts(m_native, processCode);
        }

        public unsafe void SetProcessCodeConcrete(string processCode)
        {
            NativeMethods.CBaseSprayedRibs_SetProcessCodeConcrete(m_native, processCode);
        }

        /// <summary>
        /// Used by the parameterless constructor and by code that already holds a native record;
        /// the flag tells whether this wrapper is the owner.
        /// </summary>
        unsafe public BaseSprayedRibs(CyvoVo.Novapoint.DomainSupport.Structure.CBaseSprayedRibs* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing runs, so WDispose is reached only through an explicit
            // Dispose.
            if (disposing)
            {
                WDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object once it has been disposed.
            GC.SuppressFinalize(this);
        }
    }
}
