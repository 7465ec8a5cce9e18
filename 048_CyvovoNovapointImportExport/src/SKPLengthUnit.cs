namespace Cyvovo.Novapoint.ImportExport
{
    /// <summary>
    /// Unit used for the shapes created.
    /// </summary>
    public enum SKPLengthUnit
    {
        /// <summary>
        /// All shapes are created in meters.
        /// With scale all coordinates can be transformed into Sketchup units in paparallell with writing
        /// the shape in Sketchup format.
        /// </summary>
        Meter,
        /// <summary>
        /// All shapes are created in feet.
        /// Ths is to avoid scaling. 
        /// The welds created in Sketchup have scale 1.
        /// </summary>
        Feet,
    }
    /// <summary>
    /// Display unit for the SketchUp file, separate from SKPLengthUnit, which sets the unit the
    /// shapes are created in.
    /// </summary>
    public enum SKPUnit
    {
        /// <summary>
        /// Inches
        /// </summary>
        Inches,
        /// <summary>
        /// Feet
        /// </summary>
        Feet,
        /// <summary>
        /// Millimeters
        /// </summary>
        Millimeters,
        /// <summary>
        /// Centimeters
        /// </summary>
        Centimeters,
        /// <summary>
        /// Meters
        /// </summary>
        Meters
    }
}
