using System;

namespace Cyvovo.Beldalio.Core.IO.Geopackage
{
    /// <summary>
    /// The options a GeoPackage is read with: the phase and dates the features read get (a feature's own dates,
    /// from the columns the options name, come first) and, when <see cref="IsDefined"/>, the quality values the
    /// user gave for them.
    /// </summary>
    public class ReadOptionsWrapper : OptionsWrapper
    {
        public string Phase { get; set; }

        public DateTime StartDate { get; set; }

        /// <summary>The date the features read end at; null: they do not end.</summary>
        public DateTime? EndDate { get; set; }

        /// <summary>True when the quality values below are given by the user (else the file's hold).</summary>
        public bool IsDefined { get; set; }

        public double ElevationDelta { get; set; }

        public long HeightReference { get; set; }

        public long? HorizontalAccuracy { get; set; }

        public long HorizontalMeasureMethod { get; set; }

        public long Visibility { get; set; }

        public long Medium { get; set; }

        public long? Tolerance { get; set; }

        public long? VerticalAccuracy { get; set; }

        public long VerticalMeasureMethod { get; set; }
    }
}
