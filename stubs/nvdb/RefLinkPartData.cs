// Stand-in for the native model engine (nvdb): one part of a reference link.

namespace nvdb
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A part of a reference link: its number and part type, the ports of the link it runs between, the dates its
    /// version is valid between, its attribute values by attribute type id, and its locational attributes (a part
    /// of a detailed link lies on the links above it).
    /// </summary>
    public sealed class RefLinkPartData
    {
        public int Number;
        public int TypeId;
        public int StartPort;
        public int EndPort;
        public DateTime? StartDate;
        public DateTime? EndDate;
        /// <summary>How the part's length was measured (a value of the catalogue's measurement methods), when, and the lanes it has.</summary>
        public int MeasurementMethod;
        public DateTime? DateOfMeasurement;
        /// <summary>The part's measured length in metres, when one was given.</summary>
        public double? MeasuredLength;
        public List<string> Lanes = new List<string>();
        public readonly SortedDictionary<int, object> Attributes = new SortedDictionary<int, object>();
        public readonly List<LocationalAttributeData> LocationalAttributes = new List<LocationalAttributeData>();
    }
}
