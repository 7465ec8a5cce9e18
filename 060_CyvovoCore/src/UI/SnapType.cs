namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Point kinds a snap can target.
    /// </summary>
    public enum SnapType
    {
        Vertices,
        Midpoint,
        /// <summary>Snaps to the grid.</summary>
        SnapToGrid,

        // Files of other versions name some values by other names: those stand for the same value.
        SnapToPoint = Vertices,
    }
}
