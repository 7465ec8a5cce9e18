// Stand-in for Teigha (Open Design Alliance): OdRxObject (global namespace), written from what our callers use.

/// <summary>
/// A native OdRxObject, reached through pointers.
/// </summary>
public struct OdRxObject
{
}
