// Stand-in for Teigha (Open Design Alliance): OdDgLevelTable (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgLevelTable, reached through pointers.
/// </summary>
public struct OdDgLevelTable
{
}
