// Stand-in for Teigha (Open Design Alliance): OdDgDatabase (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgDatabase, reached through pointers.
/// </summary>
public struct OdDgDatabase
{
}
