namespace Cyvovo.Core.CoordinateOperations
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A coordinate reference system given by the ids of its projected, vertical and compound
    /// parts in a library (e.g. EPSG), or by the packages that define it. Ids of 0 are unset.
    /// </summary>
    public interface ICrsData : IDisposable
    {
        int ProjectedCrsId { get; set; }

        int VerticalCrsId { get; set; }

        int CompoundCrsId { get; set; }

        /// <summary>
        /// The library the ids belong to, e.g. "EPSG"; empty means EPSG.
        /// </summary>
        string Library { get; set; }

        /// <summary>
        /// Packages that define the system where no ids do (e.g. a job file of a survey).
        /// </summary>
        List<CrsPackage> CrsPackages { get; set; }

        /// <summary>
        /// True when all ids are 0.
        /// </summary>
        bool IsUndefined { get; }

        void SetEqual(ICrsData other);

        bool IsEqual(ICrsData other);
    }
}
