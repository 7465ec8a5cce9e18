// Stand-in for Teigha (Open Design Alliance): OdDbBlockTableRecord (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbBlockTableRecord, reached through pointers.
/// </summary>
public struct OdDbBlockTableRecord
{
}
