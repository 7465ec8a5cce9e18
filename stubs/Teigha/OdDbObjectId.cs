// Stand-in for Teigha (Open Design Alliance): OdDbObjectId (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbObjectId, reached through pointers.
/// </summary>
public struct OdDbObjectId
{
}
