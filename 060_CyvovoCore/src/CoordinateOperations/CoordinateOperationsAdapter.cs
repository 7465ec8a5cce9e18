namespace Cyvovo.Core.CoordinateOperations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Cyvovo.Novapoint.Core;
    using log4net;
    using ProjNet.CoordinateSystems;
    using ProjNet.CoordinateSystems.Transformations;
    using Quadri.GeodeticParameters;

    /// <summary>
    /// A coordinate operations library: finds and performs the transformations between the
    /// coordinate reference systems of one geodetic parameter library (e.g. EPSG), from their
    /// well-known texts, with ProjNET doing the projections and datum shifts.
    /// </summary>
    public class CoordinateOperationsAdapter : IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly CoordinateSystemFactory m_SystemFactory = new CoordinateSystemFactory();
        private readonly CoordinateTransformationFactory m_TransformationFactory = new CoordinateTransformationFactory();

        /// <summary>
        /// The coordinate systems read so far, by their well-known text.
        /// </summary>
        private readonly Dictionary<string, CoordinateSystem> m_Systems = new Dictionary<string, CoordinateSystem>();

        public CoordinateOperationsAdapter(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The name of the library, which is also the library of the ids it works on.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The operations from <paramref name="fromCrs"/> to <paramref name="toCrs"/> (both by
        /// EPSG ids): one, or none when the library cannot transform between them. Heights are
        /// carried over between vertical systems of one datum (scaled by their units) or where a
        /// vertical system is unset; between datums no operation is known.
        /// </summary>
        public virtual List<CoordinateOperation> FindCoordinateOperations(ICrsData fromCrs, ICrsData toCrs)
        {
            var operations = new List<CoordinateOperation>();
            GeodeticParameterManager manager = GeodeticParameterManager.Instance;

            double verticalFactor;
            if (!TryGetVerticalFactor(manager, fromCrs.VerticalCrsId, toCrs.VerticalCrsId, out verticalFactor))
                return operations;

            MathTransform horizontal = null;
            if (fromCrs.ProjectedCrsId != toCrs.ProjectedCrsId)
            {
                CoordinateSystem from = CreateSystem(manager, fromCrs.ProjectedCrsId);
                CoordinateSystem to = CreateSystem(manager, toCrs.ProjectedCrsId);
                if (from == null || to == null)
                    return operations;
                try
                {
                    horizontal = m_TransformationFactory.CreateFromCoordinateSystems(from, to).MathTransform;
                }
                catch (Exception ex)
                {
                    m_Log.Warn(string.Format("No transformation from {0} to {1}", fromCrs.ProjectedCrsId, toCrs.ProjectedCrsId), ex);
                    return operations;
                }
            }

            operations.Add(new CoordinateOperation(this, Copy(fromCrs), Copy(toCrs), horizontal, verticalFactor));
            return operations;
        }

        /// <summary>
        /// Performs <paramref name="operation"/> on a point given in the projected system
        /// <paramref name="fromEpsg"/>: forwards when that is the operation's source, backwards
        /// when it is its target.
        /// </summary>
        public virtual void PerformCoordinateOperation(int fromEpsg, double x, double y, double z, CoordinateOperation operation,
            out double xOut, out double yOut, out double zOut)
        {
            bool inverse = fromEpsg != operation.FromEpsg && fromEpsg == operation.ToEpsg;
            xOut = x;
            yOut = y;
            zOut = inverse ? z / operation.VerticalFactor : z * operation.VerticalFactor;
            if (operation.Horizontal == null)
                return;

            MathTransform transform = inverse ? operation.HorizontalInverse : operation.Horizontal;
            double height = 0;
            transform.Transform(ref xOut, ref yOut, ref height);
        }

        /// <summary>
        /// The coordinate systems the library defines: its projected systems with a well-known
        /// text, by EPSG id.
        /// </summary>
        internal IEnumerable<int> ProjectedSystems
        {
            get
            {
                return GeodeticParameterManager.Instance.AllProjectedGeodeticParameters
                    .Where(p => IsOwn(p) && !string.IsNullOrEmpty(p.Wkt))
                    .Select(p => p.EpsgId);
            }
        }

        private bool IsOwn(GeodeticParameter_BaseClass parameter)
        {
            return string.Equals(parameter.Library, Name, StringComparison.OrdinalIgnoreCase);
        }

        private CoordinateSystem CreateSystem(GeodeticParameterManager manager, int epsgId)
        {
            GeodeticParameter_Projected projected = manager.AllProjectedGeodeticParameters
                .FirstOrDefault(p => IsOwn(p) && p.EpsgId == epsgId && !string.IsNullOrEmpty(p.Wkt));
            string wkt = projected?.Wkt
                ?? manager.AllGeodeticGeodeticParameters.FirstOrDefault(g => IsOwn(g) && g.Id == epsgId && !string.IsNullOrEmpty(g.Wkt))?.Wkt;
            if (wkt == null)
                return null;

            lock (m_Systems)
            {
                CoordinateSystem system;
                if (m_Systems.TryGetValue(wkt, out system))
                    return system;
                try
                {
                    system = m_SystemFactory.CreateFromWkt(wkt);
                }
                catch (Exception ex)
                {
                    m_Log.Error("Invalid well-known text of EPSG " + epsgId, ex);
                    return null;
                }
                m_Systems[wkt] = system;
                return system;
            }
        }

        private bool TryGetVerticalFactor(GeodeticParameterManager manager, int fromId, int toId, out double factor)
        {
            factor = 1.0;
            if (fromId == 0 || toId == 0 || fromId == toId)
                return true;

            GeodeticParameter_Vertical from = manager.AllVerticalGeodeticParameters.FirstOrDefault(v => IsOwn(v) && v.EpsgId == fromId);
            GeodeticParameter_Vertical to = manager.AllVerticalGeodeticParameters.FirstOrDefault(v => IsOwn(v) && v.EpsgId == toId);
            if (from == null || to == null || string.IsNullOrEmpty(from.Datum)
                || !string.Equals(from.Datum, to.Datum, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            factor = from.Unit.MetresPerUnit() / to.Unit.MetresPerUnit();
            return true;
        }

        /// <summary>
        /// Releases the coordinate systems read so far; they are read again when next needed.
        /// </summary>
        public void Dispose()
        {
            lock (m_Systems)
            {
                m_Systems.Clear();
            }
        }

        private static ICrsData Copy(ICrsData crs)
        {
            return new CrsData(crs.ProjectedCrsId, crs.VerticalCrsId, crs.CompoundCrsId, CrsDataExtensions.EpsgLibrary);
        }
    }
}
