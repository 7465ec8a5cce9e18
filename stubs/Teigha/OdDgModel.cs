// Stand-in for Teigha (Open Design Alliance): OdDgModel (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgModel, reached through pointers.
/// </summary>
public struct OdDgModel
{
}
