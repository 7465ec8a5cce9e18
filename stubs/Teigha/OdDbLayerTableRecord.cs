// Stand-in for Teigha (Open Design Alliance): OdDbLayerTableRecord (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbLayerTableRecord, reached through pointers.
/// </summary>
public struct OdDbLayerTableRecord
{
}
