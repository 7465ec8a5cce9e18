namespace Cyvovo.Core.CoordinateOperations
{
    /// <summary>
    /// One coordinate system: its EPSG code, name, group and the unit of its coordinates.
    /// </summary>
    public class CoordinateSystemInfo
    {
        public CoordinateSystemInfo(int epsgId, string name, string groupName, Unit unit)
        {
            EpsgId = epsgId;
            Name = name;
            GroupName = groupName;
            Unit = unit;
        }

        /// <summary>
        /// The EPSG code, 0 when the system has none.
        /// </summary>
        public int EpsgId { get; }

        public string Name { get; }

        /// <summary>
        /// The group of the system, e.g. its datum "ETRS89".
        /// </summary>
        public string GroupName { get; }

        public Unit Unit { get; }

        /// <summary>
        /// "EpsgId: Name", e.g. "25832: ETRS89 / UTM zone 32N".
        /// </summary>
        public override string ToString()
        {
            return EpsgId + ": " + Name;
        }
    }
}
