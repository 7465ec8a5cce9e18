// Stand-in for Teigha (Open Design Alliance): OdString (global namespace), written from what our callers use.

/// <summary>
/// A native OdString, reached through pointers.
/// </summary>
public struct OdString
{
}
