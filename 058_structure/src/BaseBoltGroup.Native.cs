using System;
using System.Collections;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;
using static structure.BoltDefinitionsTypes;

namespace structure
{
    public partial class BaseBoltGroup
    {
        /// <summary>
        /// A new, unnamed group with its chainage range, interval and number, and no bolts. The
        /// wrapper does not own it (a group is handed to its reference line).
        /// </summary>
        public unsafe BaseBoltGroup(double fromChainage, double toChainage, double interval, int groupNo) : this(NativeRecord.New<CBaseBoltGroup>())
        {
            SetFromChainage(fromChainage);
            SetToChainage(toChainage);
            SetInterval(interval);
            SetGroupNo(groupNo);
        }

        /// <summary>
        /// The native class of the element.
        /// </summary>
        public string ImplementationName
        {
            get { return "CBaseBoltGroup"; }
        }

        /// <summary>
        /// A copy of the group with copies of its bolts.
        /// </summary>
        public unsafe BaseBoltGroup CloneElement()
        {
            return new BaseBoltGroup(NativeRecord.Clone(m_native));
        }

        public unsafe string GetName()
        {
            return NativeRecord.Get<string>(m_native, "Name") ?? "";
        }

        public unsafe void SetName(string name)
        {
            NativeRecord.Set(m_native, "Name", name ?? "");
        }

        public unsafe double GetFromChainage()
        {
            return NativeRecord.Get<double>(m_native, "FromChainage");
        }

        public unsafe void SetFromChainage(double chainage)
        {
            NativeRecord.Set(m_native, "FromChainage", chainage);
        }

        public unsafe double GetToChainage()
        {
            return NativeRecord.Get<double>(m_native, "ToChainage");
        }

        public unsafe void SetToChainage(double chainage)
        {
            NativeRecord.Set(m_native, "ToChainage", chainage);
        }

        /// <summary>
        /// The distance between the group's rows of bolts along the line.
        /// </summary>
        public unsafe double GetInterval()
        {
            return NativeRecord.Get<double>(m_native, "Interval");
        }

        public unsafe void SetInterval(double interval)
        {
            NativeRecord.Set(m_native, "Interval", interval);
        }

        public unsafe void SetRefLineNo(int refLineNo)
        {
            NativeRecord.Set(m_native, "RefLineNo", refLineNo);
        }

        /// <summary>
        /// The text the group is listed with among the line's elements; "" when it has none.
        /// </summary>
        public unsafe string GetElementDescription()
        {
            return NativeRecord.Get<string>(m_native, "ElementDescription") ?? "";
        }

        public unsafe void SetLocalizationType(BoltLocalizationType_e type)
        {
            NativeRecord.Set(m_native, "LocalizationType", (int)type);
        }

        public unsafe void SetDirectionType(BoltDirectionType_e type)
        {
            NativeRecord.Set(m_native, "DirectionType", (int)type);
        }

        /// <summary>
        /// The offset (or angle) of the group's localisation point from the axis its localisation
        /// type names.
        /// </summary>
        public unsafe double GetAxisOffset()
        {
            return NativeRecord.Get<double>(m_native, "AxisOffset");
        }

        public unsafe void SetAxisOffset(double offset)
        {
            NativeRecord.Set(m_native, "AxisOffset", offset);
        }

        public unsafe BoltEndReferenceSurfaceType_e GetBoltRockEndReferenceSurface()
        {
            return NativeRecord.Get<BoltEndReferenceSurfaceType_e>(m_native, "RockEndReferenceSurface");
        }

        public unsafe void SetBoltRockEndReferenceSurface(BoltEndReferenceSurfaceType_e surface)
        {
            NativeRecord.Set(m_native, "RockEndReferenceSurface", surface);
        }

        public unsafe BoltEndReferenceSurfaceType_e GetBoltFreeEndReferenceSurface()
        {
            return NativeRecord.Get<BoltEndReferenceSurfaceType_e>(m_native, "FreeEndReferenceSurface");
        }

        public unsafe void SetBoltFreeEndReferenceSurface(BoltEndReferenceSurfaceType_e surface)
        {
            NativeRecord.Set(m_native, "FreeEndReferenceSurface", surface);
        }

        /// <summary>
        /// How far out from its reference surface the rock end of the bolts lies.
        /// </summary>
        public unsafe double GetRockEndDistanceFromReferenceSurface()
        {
            return NativeRecord.Get<double>(m_native, "RockEndDistance");
        }

        public unsafe void SetRockEndDistanceFromReferenceSurface(double distance)
        {
            NativeRecord.Set(m_native, "RockEndDistance", distance);
        }

        public unsafe double GetFreeEndDistanceFromReferenceSurface()
        {
            return NativeRecord.Get<double>(m_native, "FreeEndDistance");
        }

        public unsafe void SetFreeEndDistanceFromReferenceSurface(double distance)
        {
            NativeRecord.Set(m_native, "FreeEndDistance", distance);
        }

        /// <summary>
        /// Marks the group as the one shown selected in the cross-section.
        /// </summary>
        public unsafe void SetSelected(bool selected)
        {
            NativeRecord.Set(m_native, "Selected", selected);
        }

        /// <summary>
        /// The bolt at the index (the group keeps it); null when there is none there.
        /// </summary>
        public unsafe BaseBolt GetBoltNo(int index)
        {
            List<IntPtr> bolts = NativeRecord.Get<List<IntPtr>>(m_native, "Bolts");
            return bolts == null || index < 0 || index >= bolts.Count ? null : new BaseBolt((CBaseBolt*)bolts[index]);
        }

        /// <summary>
        /// Adds the group's bolts (BaseBolt, kept by the group) to the list in their order.
        /// </summary>
        public void GetAllBolts(ArrayList bolts)
        {
            for (int i = 0, count = GetBoltCount(); i < count; i++)
                bolts.Add(GetBoltNo(i));
        }

        /// <summary>
        /// Frees the native bolt group once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }
    }
}
