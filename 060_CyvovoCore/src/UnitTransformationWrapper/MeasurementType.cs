namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// What a value measures, and so how it is shown and entered: a length or height in the
    /// display distance unit, a volume, an angle, or a value shown as it is stored.
    /// </summary>
    public enum MeasurementType
    {
        Undefined,
        /// <summary>A value shown as it is stored, with the unit text of the display distance unit.</summary>
        UnitString,
        Length,
        Height,
        AbsoluteHeight,
        Distance,
        Volume,
        Angular,
        /// <summary>A value shown as it is stored, without transformation.</summary>
        NoTransformation,
        /// <summary>A plain number without unit.</summary>
        General,
        /// <summary>A value that is always in SI units (metres).</summary>
        SI_Measurement,
        /// <summary>A single measurement, such as a height of one storey, in the display distance unit.</summary>
        SingleMeasurement,

        LENGTH = Length,
        /// <summary>A length in the display distance unit of the unit system, US or SI.</summary>
        USL = Length,
        Angle = Angular,
    }
}
