// Stand-in for Teigha (Open Design Alliance): OdGeMatrix3d (global namespace), written from what our callers use.

/// <summary>
/// A native OdGeMatrix3d, reached through pointers.
/// </summary>
public struct OdGeMatrix3d
{
}
