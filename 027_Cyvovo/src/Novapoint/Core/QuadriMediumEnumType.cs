namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where a feature lies (its medium), by the number the options store and show ("Underground[3]").
    /// </summary>
    public enum QuadriMediumEnumType
    {
        Underground = 3
    }
}
