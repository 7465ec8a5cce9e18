namespace Cyvovo.Beldalio.UserControls
{
    /// <summary>
    /// Specifies columns type in CodeGrid
    /// </summary>
    public enum FieldCodeProperty
    {
        /// <summary>
        /// Code column
        /// </summary>
        Code,

        /// <summary>
        /// Desription column
        /// </summary>
        Description,

        /// <summary>
        /// MeasureUnit column
        /// </summary>
        MeasureUnit,

        /// <summary>
        /// No column
        /// </summary>
        NONE
    }
}
