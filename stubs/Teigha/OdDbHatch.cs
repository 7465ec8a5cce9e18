// Stand-in for Teigha (Open Design Alliance): OdDbHatch (global namespace), written from what our callers use.

/// <summary>
/// A native hatch entity, reached through pointers.
/// </summary>
public struct OdDbHatch
{
    /// <summary>
    /// Where a hatch's pattern comes from.
    /// </summary>
    public enum HatchPatternType
    {
    }
}
