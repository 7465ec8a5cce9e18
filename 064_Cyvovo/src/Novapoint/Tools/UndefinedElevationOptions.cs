using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The elevation values a file uses for "no elevation", the tolerance within which an
    /// elevation counts as one of them, and whether the file's elevations are depths only.
    /// </summary>
    public class UndefinedElevationOptions
    {
        public UndefinedElevationOptions()
        {
            Reset();
        }

        /// <summary>The elevations that mean "undefined".</summary>
        public List<double> UndefinedElevation { get; set; }

        /// <summary>How far an elevation may be from an undefined value and still count as it.</summary>
        public double ElevationDelta { get; set; }

        /// <summary>Whether the file's elevations are depths only.</summary>
        public bool HasDepthOnly { get; set; }

        /// <summary>Back to the values of new options: no undefined values.</summary>
        public void Reset()
        {
            UndefinedElevation = new List<double>();
            ElevationDelta = 0;
            HasDepthOnly = false;
        }

        /// <summary>Takes every value of the other options, the list as a copy.</summary>
        public void Assign(UndefinedElevationOptions other)
        {
            UndefinedElevation = new List<double>(other.UndefinedElevation ?? new List<double>());
            ElevationDelta = other.ElevationDelta;
            HasDepthOnly = other.HasDepthOnly;
        }

        /// <summary>Whether the other options hold the same values in the same order.</summary>
        public bool IsEqual(UndefinedElevationOptions other)
        {
            return other != null
                && (UndefinedElevation ?? new List<double>()).SequenceEqual(other.UndefinedElevation ?? new List<double>())
                && ElevationDelta == other.ElevationDelta
                && HasDepthOnly == other.HasDepthOnly;
        }
    }
}
