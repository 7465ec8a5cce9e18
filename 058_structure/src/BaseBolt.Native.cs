using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseBolt
    {
        /// <summary>
        /// A new bolt with its number, its offsets A (across, latitude) and B (along, longitude) from
        /// the group's localisation point and its diameter. The wrapper does not own it: a group
        /// takes a copy.
        /// </summary>
        public unsafe BaseBolt(int boltNo, double latitudeOffset, double longitudeOffset, double diameter) : this(NativeRecord.New<CBaseBolt>())
        {
            NativeRecord.Set(m_native, "BoltNo", boltNo);
            NativeRecord.Set(m_native, "LatitudeOffset", latitudeOffset);
            NativeRecord.Set(m_native, "LongitudeOffset", longitudeOffset);
            NativeRecord.Set(m_native, "Diameter", diameter);
        }

        public unsafe int GetBoltNo()
        {
            return NativeRecord.Get<int>(m_native, "BoltNo");
        }

        public unsafe double GetLatitudeOffset()
        {
            return NativeRecord.Get<double>(m_native, "LatitudeOffset");
        }

        public unsafe void SetLatitudeOffset(double offset)
        {
            NativeRecord.Set(m_native, "LatitudeOffset", offset);
        }

        public unsafe double GetLongitudeOffset()
        {
            return NativeRecord.Get<double>(m_native, "LongitudeOffset");
        }

        public unsafe void SetLongitudeOffset(double offset)
        {
            NativeRecord.Set(m_native, "LongitudeOffset", offset);
        }

        /// <summary>
        /// Frees the native bolt once, and only when this wrapper owns it.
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
