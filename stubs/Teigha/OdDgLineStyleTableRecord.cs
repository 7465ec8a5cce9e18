// Stand-in for Teigha (Open Design Alliance): OdDgLineStyleTableRecord (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgLineStyleTableRecord, reached through pointers.
/// </summary>
public struct OdDgLineStyleTableRecord
{
}
