// Stand-in for Teigha (Open Design Alliance): OdDbLayerTable (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbLayerTable, reached through pointers.
/// </summary>
public struct OdDbLayerTable
{
}
