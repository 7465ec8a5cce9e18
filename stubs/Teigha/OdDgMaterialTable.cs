// Stand-in for Teigha (Open Design Alliance): OdDgMaterialTable (global namespace), written from what our callers use.

/// <summary>
/// A native OdDgMaterialTable, reached through pointers.
/// </summary>
public struct OdDgMaterialTable
{
}
