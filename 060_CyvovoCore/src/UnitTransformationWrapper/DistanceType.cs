namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// A distance unit, or a distance role (display, coordinate, storage) that the unit
    /// configuration resolves to a unit. The values are stored in task files as integers.
    /// </summary>
    public enum DistanceType
    {
        Unknown = 0,
        /// <summary>The default distance unit of the current unit system.</summary>
        Default = 1,
        /// <summary>The distance unit currently shown to the user.</summary>
        CurrentDisplay = 2,
        Meter = 3,
        Millimeter = 4,
        Centimeter = 5,
        Kilometer = 6,
        /// <summary>The foot of the configured foot type (US survey or international).</summary>
        Foot = 7,
        /// <summary>Feet and inches, shown as 5'-3.25".</summary>
        FootInch = 8,
        Inch = 9,
        Mile = 10,
        Yard = 11,
        /// <summary>Display unit for distances.</summary>
        DISTANCE = 12,
        /// <summary>Display unit for short distances.</summary>
        DISTANCE_SHORT = 13,
        /// <summary>Display unit for coordinates.</summary>
        COORD_ADMIN = 14,
        /// <summary>An absolute value in the display distance unit.</summary>
        Absolute = 15,

        Meters = Meter,
        Metre = Meter,
        METER = Meter,
        /// <summary>The storage unit: distances are stored in metres.</summary>
        DIGIT = Meter,
        /// <summary>Line distance in metres.</summary>
        LineDistanceM = Meter,
    }
}
