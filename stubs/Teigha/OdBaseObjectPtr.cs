// Stand-in for Teigha (Open Design Alliance): OdBaseObjectPtr (global namespace), written from what our callers use.

/// <summary>
/// A native OdBaseObjectPtr, reached through pointers.
/// </summary>
public struct OdBaseObjectPtr
{
}
