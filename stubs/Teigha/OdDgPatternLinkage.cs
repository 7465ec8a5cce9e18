// Stand-in for Teigha (Open Design Alliance): OdDgPatternLinkage (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgPatternLinkage, reached through pointers.
/// </summary>
public struct OdDgPatternLinkage
{
}
