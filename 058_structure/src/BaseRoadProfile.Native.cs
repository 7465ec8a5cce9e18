using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseRoadProfile
    {
        /// <summary>
        /// Frees the native profile once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }

        /// <summary>
        /// The road surface point with the number (0 the reference line's point); null without one.
        /// The profile keeps the point.
        /// </summary>
        public unsafe BaseSectPoint GetRoadPoint(double no)
        {
            CBaseSectPoint* point = NativeMethods.BRPF_GetRoadPoint(m_native, no);
            return point == null ? null : new BaseSectPoint(point);
        }

        /// <summary>
        /// The road surface as a polyline: its points, left to right, are the profile's own.
        /// </summary>
        public unsafe BasePolyLine GetProfilePoly()
        {
            CBasePolyLine* line = NativeRecord.New<CBasePolyLine>();
            NativeRecord.Set(line, "Points", new System.Collections.Generic.List<System.IntPtr>(NativeRecord.Get<System.Collections.Generic.List<System.IntPtr>>(m_native, "RoadSurface") ?? new System.Collections.Generic.List<System.IntPtr>()));
            return new BasePolyLine(line);
        }
    }
}
