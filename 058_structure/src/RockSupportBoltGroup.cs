/*
 * Wraps a native rock-support bolt group record in a managed class. Each accessor passes m_native
 * to one Module1 function, and enums are cast by number between the managed and native types.
 * PlanDrawingTypeIndex maps the direction code to the kind of entry a plan drawing uses, and
 * GetObjectId reads the id through the plan-drawing-element view of the same record. The pointer
 * comes from NativeRecord.New with the wrapper as owner or from a caller with an ownership flag,
 * and Dispose(true) leaves cleanup to WDispose from BaseSupportWrapper.
 */
using System;

using System.Runtime.InteropServices;

namespace structure
{
    public partial class RockSupportBoltGroup : BaseSupportWrapper, IDisposable
    {
        /// <summary>
        /// Passed unchecked to every member, so it has to point at a live record while the wrapper
        /// is in use.
        /// </summary>
        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CRockSupportBoltGroup* m_native;
        /// <summary>
        /// Set only in the constructor, to tell whether this wrapper owns the record.
        /// </summary>
        private bool m_deleteNative;

        unsafe public override long GetObjectId()
        {
            // The record is cast to a plan drawing element before kvz reads the id; the pointer
            // cast keeps the address, as GetBasePlanDrawingElement does.
            long returnValue = Module1.kvz((CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement*)m_native);

            return returnValue;
        }

        unsafe public int GetBlastNumber()
        {
            int returnValue = Module1.loa(m_native);

            return returnValue;
        }

        unsafe public void SetBlastNumber(int blastNumber)
        {
            Module1.lnz(m_native, blastNumber);
        }

        unsafe public int GetDrillingDirection()
        {
            int returnValue = Module1.lny(m_native);

            return returnValue;
        }

        unsafe public void SetDrillingDirection(int drillingDirection)
        {
            Module1.lnx(m_native, drillingDirection);
        }

        unsafe public override string GetProcessCode()
        {
            // Module1.fub turns what lnw returns into a managed string.
            string returnValue = Module1.fub(Module1.lnw(m_native));

            return returnValue;
        }

        unsafe public int GetNumberOfBolts()
        {
            int returnValue = Module1.lnu(m_native);

            return returnValue;
        }

        unsafe public void SetNumberOfBolts(int numberOfBolts)
        {
            Module1.lnt(m_native, numberOfBolts);
        }

        unsafe public BoltDirection GetDirectionCode()
        {
            // A numeric cast, so the managed BoltDirection members have to keep the numbers of the
            // native enum.
            BoltDirection returnValue = (BoltDirection)Module1.lns(m_native);

            return returnValue;
        }

        /// <summary>
        /// The kind the plan drawing shows the group as: spiling bolts (put in at one chainage, as
        /// the line sorts them) or rock bolts.
        /// </summary>
        public RockSupportIndex PlanDrawingTypeIndex()
        {
            // Only BoltDirection.Point gives the horizontal-bolt index; every other direction,
            // including any unnamed value, gives PDRT_BOLT.
            return GetDirectionCode() == BoltDirection.Point ? RockSupportIndex.PDRT_HORIZONTALBOLT : RockSupportIndex.PDRT_BOLT;
        }

        unsafe public void SetDirectionCode(BoltDirection directionCode)
        {
            // Cast back by number, so changing the numbering on either side breaks the round trip
            // through lns.
            Module1.lnr(m_native, (CyvoVo.Novapoint.DomainSupport.Structure.CBoltDirection.Enum)directionCode);
        }

        unsafe public override ConstructionLocation GetConstructionLocation()
        {
            // A numeric cast from the native enum, with no check that the value has a managed
            // member.
            ConstructionLocation returnValue = (ConstructionLocation)Module1.lnq(m_native);

            return returnValue;
        }

        unsafe public override void SetConstructionLocation(ConstructionLocation constructionLocation)
        {
            Module1.lnp(m_native, (CyvoVo.Novapoint.DomainSupport.Structure.CConstructionLocation.Enum)constructionLocation);
        }

        unsafe public double GetAngle()
        {
            double returnValue = Module1.lno(m_native);

            return returnValue;
        }

        unsafe public void SetAngle(double angle)
        {
            Module1.lnn(m_native, angle);
        }

        unsafe public double GetCenterDistanceCircumference()
        {
            double returnValue = Module1.lnm(m_native);

            return returnValue;
        }

        unsafe public void SetCenterDistanceCircumference(double centerDistanceCircumference)
        {
            Module1.lnl(m_native, centerDistanceCircumference);
        }

        unsafe public BoltTechnicalSpecification GetTechnicalSpecification()
        {
            // Passing false makes the returned wrapper non-owning, and each call wraps what lnk
            // returns in a new object.
            BoltTechnicalSpecification returnValue = new BoltTechnicalSpecification(Module1.lnk(m_native), false);

            return returnValue;
        }

        unsafe public void SetTechnicalSpecification(BoltTechnicalSpecification specification)
        {
            // A null specification throws NullReferenceException here, before lnj runs.
            Module1.lnj(m_native, specification.GetNative());
        }

        unsafe public RockSupportBoltPresentationStyle GetPresentationStyle()
        {
            // The presentation style is cast by number both here and in the setter, so the two
            // enums have to match member for member.
            RockSupportBoltPresentationStyle returnValue = (RockSupportBoltPresentationStyle)Module1.lng(m_native);

            return returnValue;
        }

        unsafe public void SetPresentationStyle(RockSupportBoltPresentationStyle presentationStyle)
        {
            Module1.lnf(m_native, (CyvoVo.Novapoint.DomainSupport.Structure.CRockSupportBoltPresentationStyle.Enum)presentationStyle);
        }

        unsafe public CyvoVo.Novapoint.DomainSupport.Structure.CRockSupportBoltGroup* GetNative()
        {

            CyvoVo.Novapoint.DomainSupport.Structure.CRockSupportBoltGroup* returnValue = m_native;

            return returnValue;
        }

        protected override unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
        {
            // The cast does not move the address, so the base class sees this same record as a
            // plan drawing element.
            CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement* returnValue = (CyvoVo.Novapoint.DomainSupport.Structure.CBasePlanDrawingElement*)m_native;

            return returnValue;
        }

        /// <summary>
        /// A new bolt group of its own, not yet on a reference line.
        /// </summary>
        public unsafe RockSupportBoltGroup() : this(CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.New<CyvoVo.Novapoint.DomainSupport.Structure.CRockSupportBoltGroup>(), true)
        {
        }

        /// <summary>
        /// The caller decides whether this wrapper owns the record it hands over.
        /// </summary>
        unsafe public RockSupportBoltGroup(CyvoVo.Novapoint.DomainSupport.Structure.CRockSupportBoltGroup* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing runs, so WDispose is called only through Dispose().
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
