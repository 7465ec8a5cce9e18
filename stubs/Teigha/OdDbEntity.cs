// Stand-in for Teigha (Open Design Alliance): OdDbEntity (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbEntity, reached through pointers.
/// </summary>
public struct OdDbEntity
{
}
