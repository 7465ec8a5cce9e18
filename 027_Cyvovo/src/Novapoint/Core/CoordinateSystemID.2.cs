#nullable disable annotations

using System.Collections.Generic;
using Cyvovo.Core.CoordinateOperations;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of CoordinateSystemID: the coordinate reference systems of a project, read from and written to the
    /// engine's world reference system. A change is announced through CrsChanged.
    /// </summary>
    public partial class CoordinateSystemID
    {
        public unsafe int ProjectedCrsId
        {
            get
            {
                return NativeData.ProjectedCrsId;
            }
            set
            {
                if (NativeData.ProjectedCrsId != value)
                {
                    NativeData.ProjectedCrsId = value;
                    OnCrsChanged(System.EventArgs.Empty);
                }
            }
        }

        public unsafe int VerticalCrsId
        {
            get
            {
                return NativeData.VerticalCrsId;
            }
            set
            {
                if (NativeData.VerticalCrsId != value)
                {
                    NativeData.VerticalCrsId = value;
                    OnCrsChanged(System.EventArgs.Empty);
                }
            }
        }

        public unsafe int CompoundCrsId
        {
            get
            {
                return NativeData.CompoundCrsId;
            }
            set
            {
                if (NativeData.CompoundCrsId != value)
                {
                    NativeData.CompoundCrsId = value;
                    OnCrsChanged(System.EventArgs.Empty);
                }
            }
        }

        public unsafe string Library
        {
            get
            {
                return NativeData.CrsLibrary;
            }
            set
            {
                NativeData.CrsLibrary = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The packages of coordinate operations that go with the systems.
        /// </summary>
        public List<CrsPackage> CrsPackages { get; set; }

        private unsafe nvdb.ProjectData NativeData
        {
            get
            {
                if (null == m_worldReferenceSystem)
                {
                    throw new System.ObjectDisposedException(GetType().Name);
                }
                return nvdb.NativeStore.Get<nvdb.ProjectData>(m_worldReferenceSystem);
            }
        }

        /// <summary>
        /// Releases the native world reference system and its pool, once.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (null != m_objectPool)
            {
                nvdb.ObjectPool.Release(m_objectPool);
                m_objectPool = null;
            }
            m_worldReferenceSystem = null;
        }
    }
}
