// Stand-in for Teigha (Open Design Alliance): OdDgLineStyleTable (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgLineStyleTable, reached through pointers.
/// </summary>
public struct OdDgLineStyleTable
{
}
