// Stand-in for the renderer's native cache of a view's drawn model objects, written from what our callers use.

/// <summary>
/// The drawn model objects a view keeps between redraws, reached through a pointer.
/// </summary>
public struct ModelCache
{
    /// <summary>
    /// How many drawn objects the cache holds.
    /// </summary>
    public int ObjectCount;

    /// <summary>
    /// Raised each time the cache is emptied, so a view knows to draw its objects anew.
    /// </summary>
    public int Version;
}
