namespace Cyvovo.Core.CoordinateOperations
{
    using System;
    using System.Linq;
    using Cyvovo.Novapoint.Core;
    using Quadri.GeodeticParameters;

    /// <summary>
    /// What the geodetic parameter registries tell of a coordinate reference system.
    /// </summary>
    public static class CrsDataExtensions
    {
        internal const string EpsgLibrary = "EPSG";
        private const string CsibBlobType = "CSIB";

        /// <summary>
        /// The library of the ids, EPSG when none is given.
        /// </summary>
        internal static string LibraryOf(ICrsData crs)
        {
            return string.IsNullOrEmpty(crs.Library) ? EpsgLibrary : crs.Library;
        }

        private static bool InLibrary(GeodeticParameter_BaseClass parameter, string library)
        {
            return string.Equals(parameter.Library, library, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The projected and vertical ids of the system; a compound id gives the parts it is
        /// made of where those are unset.
        /// </summary>
        private static void ResolveParts(ICrsData crs, GeodeticParameterManager manager, out int projectedId, out int verticalId, out GeodeticParameter_Compound compound)
        {
            string library = LibraryOf(crs);
            projectedId = crs.ProjectedCrsId;
            verticalId = crs.VerticalCrsId;
            int compoundId = crs.CompoundCrsId;
            compound = compoundId == 0 ? null
                : manager.AllCompoundGeodeticParameters.FirstOrDefault(c => c.Id == compoundId && InLibrary(c, library));
            if (compound != null)
            {
                if (projectedId == 0)
                    projectedId = compound.ReferencedProjectedGeodeticParameterId;
                if (verticalId == 0)
                    verticalId = compound.ReferencedVerticalGeodeticParameterId;
            }
        }

        /// <summary>
        /// The registries' information on the system, or null when they know none of its parts.
        /// </summary>
        public static ICrsDataInfo GetInfo(this ICrsData crs)
        {
            if (crs == null)
                return null;

            GeodeticParameterManager manager = GeodeticParameterManager.Instance;
            string library = LibraryOf(crs);
            int projectedId, verticalId;
            GeodeticParameter_Compound compound;
            ResolveParts(crs, manager, out projectedId, out verticalId, out compound);

            GeodeticParameter_Projected projected = projectedId == 0 ? null
                : manager.AllProjectedGeodeticParameters.FirstOrDefault(p => p.Id == projectedId && InLibrary(p, library));
            GeodeticParameter_Vertical vertical = verticalId == 0 ? null
                : manager.AllVerticalGeodeticParameters.FirstOrDefault(v => v.Id == verticalId && InLibrary(v, library));
            if (compound == null && projectedId != 0 && verticalId != 0)
            {
                compound = manager.AllCompoundGeodeticParameters.FirstOrDefault(c => InLibrary(c, library)
                    && c.ReferencedProjectedGeodeticParameterId == projectedId && c.ReferencedVerticalGeodeticParameterId == verticalId);
            }

            if (projected == null && vertical == null && compound == null)
                return null;

            return new CrsDataInfo(
                projected == null ? null : new CoordinateSystemInfo(projected.EpsgId, projected.Name, projected.GroupName, projected.Unit),
                vertical == null ? null : new CoordinateSystemInfo(vertical.EpsgId, vertical.Name, vertical.Datum, vertical.Unit),
                compound == null ? null : new CoordinateSystemInfo(InLibrary(compound, EpsgLibrary) ? compound.Id : 0, compound.Name, projected?.GroupName, projected?.Unit ?? Unit.Unknown));
        }

        /// <summary>
        /// The same system by its EPSG ids, with the parts of a compound system filled in. Ids
        /// the registries cannot give in EPSG are 0.
        /// </summary>
        public static ICrsData GetEpsgCrs(this ICrsData crs)
        {
            GeodeticParameterManager manager = GeodeticParameterManager.Instance;
            string library = LibraryOf(crs);
            int projectedId, verticalId;
            GeodeticParameter_Compound compound;
            ResolveParts(crs, manager, out projectedId, out verticalId, out compound);

            if (string.Equals(library, EpsgLibrary, StringComparison.OrdinalIgnoreCase))
                return new CrsData(projectedId, verticalId, crs.CompoundCrsId, EpsgLibrary);

            GeodeticParameter_Projected projected = manager.AllProjectedGeodeticParameters.FirstOrDefault(p => p.Id == projectedId && InLibrary(p, library));
            GeodeticParameter_Vertical vertical = manager.AllVerticalGeodeticParameters.FirstOrDefault(v => v.Id == verticalId && InLibrary(v, library));
            return new CrsData(projected?.EpsgId ?? 0, vertical?.EpsgId ?? 0, 0, EpsgLibrary);
        }

        /// <summary>
        /// True when coordinates in this system must be transformed to be in <paramref name="target"/>:
        /// the projected systems differ, or both systems have a vertical system and those differ.
        /// An unset part needs no transformation.
        /// </summary>
        public static bool RequiresTransformation(this ICrsData source, ICrsData target)
        {
            ICrsData from = source.GetEpsgCrs();
            ICrsData to = target.GetEpsgCrs();
            bool projectedDiffers = from.ProjectedCrsId != 0 && to.ProjectedCrsId != 0 && from.ProjectedCrsId != to.ProjectedCrsId;
            bool verticalDiffers = from.VerticalCrsId != 0 && to.VerticalCrsId != 0 && from.VerticalCrsId != to.VerticalCrsId;
            return projectedDiffers || verticalDiffers;
        }

        /// <summary>
        /// The same system with its coordinates in other units: the registry's system of the same
        /// name (the unit suffix, e.g. " (ftUS)", aside) in the horizontal unit, and the vertical
        /// system of the same datum in the vertical unit. A part the registry has in no such unit
        /// stays as it was.
        /// </summary>
        public static ICrsData ChangeUnits(this ICrsData crs, Unit horizontalUnit, Unit verticalUnit)
        {
            GeodeticParameterManager manager = GeodeticParameterManager.Instance;
            string library = LibraryOf(crs);
            int projectedId, verticalId;
            GeodeticParameter_Compound compound;
            ResolveParts(crs, manager, out projectedId, out verticalId, out compound);

            var changed = new CrsData(crs) { CompoundCrsId = 0 };
            GeodeticParameter_Projected projected = manager.AllProjectedGeodeticParameters.FirstOrDefault(p => p.Id == projectedId && InLibrary(p, library));
            if (projected != null)
            {
                GeodeticParameter_Projected inUnit = manager.AllProjectedGeodeticParameters.FirstOrDefault(p => InLibrary(p, library)
                    && p.Unit == horizontalUnit && BaseName(p.Name) == BaseName(projected.Name));
                changed.ProjectedCrsId = (inUnit ?? projected).Id;
            }
            else
            {
                changed.ProjectedCrsId = projectedId;
            }

            GeodeticParameter_Vertical vertical = manager.AllVerticalGeodeticParameters.FirstOrDefault(v => v.Id == verticalId && InLibrary(v, library));
            if (vertical != null)
            {
                GeodeticParameter_Vertical inUnit = manager.AllVerticalGeodeticParameters.FirstOrDefault(v => InLibrary(v, library)
                    && v.Unit == verticalUnit && string.Equals(v.Datum, vertical.Datum, StringComparison.OrdinalIgnoreCase));
                changed.VerticalCrsId = (inUnit ?? vertical).Id;
            }
            else
            {
                changed.VerticalCrsId = verticalId;
            }
            return changed;
        }

        /// <summary>
        /// A system's name without its unit suffix, e.g. "NAD83 / New York Long Island" for
        /// "NAD83 / New York Long Island (ftUS)".
        /// </summary>
        private static string BaseName(string name)
        {
            name = name ?? string.Empty;
            int suffix = name.LastIndexOf(" (", StringComparison.Ordinal);
            return suffix > 0 && name.EndsWith(")", StringComparison.Ordinal) && !name.EndsWith("(N-E)", StringComparison.Ordinal)
                ? name.Substring(0, suffix) : name;
        }

        /// <summary>
        /// The coordinate system information blob (CSIB) among the packages of the system, as
        /// base64, or null when it has none.
        /// </summary>
        public static string GetCsibBase64(this ICrsData crs)
        {
            CrsPackage csib = crs?.CrsPackages?.FirstOrDefault(p => string.Equals(p.TypeOfBlob, CsibBlobType, StringComparison.OrdinalIgnoreCase));
            return csib?.Blob == null ? null : Convert.ToBase64String(csib.Blob);
        }
    }
}
