// Stand-in for Teigha (Open Design Alliance): OdDbDatabase (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbDatabase, reached through pointers.
/// </summary>
public struct OdDbDatabase
{
}
