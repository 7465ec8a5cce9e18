// Stand-in for Teigha (Open Design Alliance): OdDgDepLinkageElementId (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgDepLinkageElementId, reached through pointers.
/// </summary>
public struct OdDgDepLinkageElementId
{
}
