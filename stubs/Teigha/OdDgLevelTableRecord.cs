// Stand-in for Teigha (Open Design Alliance): OdDgLevelTableRecord (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgLevelTableRecord, reached through pointers.
/// </summary>
public struct OdDgLevelTableRecord
{
}
