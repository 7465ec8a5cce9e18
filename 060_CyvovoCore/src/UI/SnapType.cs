namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Point kinds a snap can target.
    /// </summary>
    public enum SnapType
    {
        Vertices,
        Midpoint
    }
}
