namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Which objects of a selection take part in the priority of overlapping surfaces.
    /// </summary>
    public enum PriorityFilter
    {
        None,
        Feature,
        Alignment,
        NoMediumFilter
    }
}
