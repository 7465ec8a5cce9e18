namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where a feature lies (its medium), by the number the options store and show ("Underground[3]").
    /// </summary>
    public enum QuadriMediumEnumType
    {
        /// <summary>No medium set (older tasks).</summary>
        None = 0,
        Underground = 3
    }
}
