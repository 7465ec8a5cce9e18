namespace Cyvovo.Core.CoordinateOperations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyvovo.Novapoint.Core;
    using Quadri.GeodeticParameters;

    /// <summary>
    /// Finds coordinate operations between coordinate reference systems, asking the coordinate
    /// operations libraries (one per geodetic parameter library) in the order the user set.
    /// </summary>
    public class CoordinateOperationsManager
    {
        private const string TglLibrary = "TGL";

        private static readonly object m_Lock = new object();
        private static CoordinateOperationsManager m_Instance;

        private readonly List<CoordinateOperationsAdapter> m_Adapters = new List<CoordinateOperationsAdapter>();
        private List<string> m_SearchOrder = new List<string>();

        private CoordinateOperationsManager()
        {
        }

        public static CoordinateOperationsManager Instance()
        {
            lock (m_Lock)
            {
                if (m_Instance == null)
                    m_Instance = new CoordinateOperationsManager();
                return m_Instance;
            }
        }

        /// <summary>
        /// True when the TGL coordinate system library is installed.
        /// </summary>
        public static bool IsTglAvailable()
        {
            return Instance().Adapters.Any(a => string.Equals(a.Name, TglLibrary, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The libraries, in search order: those named in the order set first, then the others.
        /// </summary>
        public IEnumerable<CoordinateOperationsAdapter> Adapters
        {
            get
            {
                lock (m_Lock)
                {
                    foreach (string library in GeodeticParameterManager.Instance.Libraries)
                    {
                        if (!m_Adapters.Any(a => string.Equals(a.Name, library, StringComparison.OrdinalIgnoreCase)))
                            m_Adapters.Add(new CoordinateOperationsAdapter(library));
                    }
                    return m_Adapters
                        .Where(a => GeodeticParameterManager.Instance.Libraries.Contains(a.Name, StringComparer.OrdinalIgnoreCase))
                        .OrderBy(a => Rank(a.Name))
                        .ToList();
                }
            }
        }

        private int Rank(string name)
        {
            int index = m_SearchOrder.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return index < 0 ? int.MaxValue : index;
        }

        /// <summary>
        /// Sets the order the libraries are asked in, by name.
        /// </summary>
        public void SetAdapterSearchOrder(IEnumerable<string> libraryNames)
        {
            lock (m_Lock)
            {
                m_SearchOrder = libraryNames == null ? new List<string>() : libraryNames.Where(n => !string.IsNullOrEmpty(n)).ToList();
            }
        }

        /// <summary>
        /// The operations that transform coordinates from <paramref name="fromCrs"/> to
        /// <paramref name="toCrs"/>, best first; empty when none is known.
        /// </summary>
        public List<CoordinateOperation> FindCoordinateOperations(ICrsData fromCrs, ICrsData toCrs)
        {
            var operations = new List<CoordinateOperation>();
            if (fromCrs == null || toCrs == null)
                return operations;

            ICrsData from = fromCrs.GetEpsgCrs();
            ICrsData to = toCrs.GetEpsgCrs();
            if (from.ProjectedCrsId == 0 || to.ProjectedCrsId == 0)
                return operations;

            foreach (CoordinateOperationsAdapter adapter in Adapters)
                operations.AddRange(adapter.FindCoordinateOperations(from, to));
            return operations;
        }

        /// <summary>
        /// The operations between two projected systems, by EPSG code; heights are kept.
        /// </summary>
        public IEnumerable<CoordinateOperation> GetOperationsProjected(int fromEpsg, int toEpsg)
        {
            return FindCoordinateOperations(new CrsData(fromEpsg, 0, 0, CrsDataExtensions.EpsgLibrary), new CrsData(toEpsg, 0, 0, CrsDataExtensions.EpsgLibrary));
        }

        /// <summary>
        /// The systems coordinates in <paramref name="sourceCrs"/> can be transformed to: every
        /// projected system a library can reach, with the source's vertical system and those of
        /// its datum.
        /// </summary>
        public IEnumerable<ICrsData> GetListOfTargetsForSourceCrs(ICrsData sourceCrs)
        {
            ICrsData source = sourceCrs.GetEpsgCrs();
            var verticalIds = new List<int> { source.VerticalCrsId };
            GeodeticParameter_Vertical sourceVertical = GeodeticParameterManager.Instance.AllVerticalGeodeticParameters
                .FirstOrDefault(v => v.EpsgId == source.VerticalCrsId && !string.IsNullOrEmpty(v.Datum));
            if (sourceVertical != null)
            {
                verticalIds.AddRange(GeodeticParameterManager.Instance.AllVerticalGeodeticParameters
                    .Where(v => string.Equals(v.Datum, sourceVertical.Datum, StringComparison.OrdinalIgnoreCase) && v.EpsgId != source.VerticalCrsId)
                    .Select(v => v.EpsgId));
            }

            var targets = new List<ICrsData>();
            foreach (CoordinateOperationsAdapter adapter in Adapters)
            {
                foreach (int projectedId in adapter.ProjectedSystems.Distinct())
                {
                    foreach (int verticalId in verticalIds)
                    {
                        var target = new CrsData(projectedId, verticalId, 0, CrsDataExtensions.EpsgLibrary);
                        if (!targets.Any(t => t.IsEqual(target)) && FindCoordinateOperations(source, target).Count > 0)
                            targets.Add(target);
                    }
                }
            }
            return targets;
        }

        /// <summary>
        /// Every coordinate reference system of the TGL library.
        /// </summary>
        public List<ICrsData> GetAllPredefinedTglCoordinateSystems()
        {
            var systems = new List<ICrsData>();
            if (!IsTglAvailable())
                return systems;

            foreach (GeodeticParameter_Projected projected in GeodeticParameterManager.Instance.AllProjectedGeodeticParameters
                .Where(p => string.Equals(p.Library, TglLibrary, StringComparison.OrdinalIgnoreCase)))
            {
                systems.Add(new CrsData(projected.Id, 0, 0, TglLibrary));
            }
            return systems;
        }
    }
}
