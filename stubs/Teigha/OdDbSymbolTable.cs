// Stand-in for Teigha (Open Design Alliance): OdDbSymbolTable (global namespace), written from what our callers use.

/// <summary>
/// A native OdDbSymbolTable, reached through pointers.
/// </summary>
public struct OdDbSymbolTable
{
    /// <summary>
    /// Releases the object. The stand-in allocates nothing native behind it, so there is nothing to free.
    /// </summary>
    public void delete(int flags)
    {
    }
}
