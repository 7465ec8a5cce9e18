namespace Cyvovo.Core.CoordinateOperations
{
    /// <summary>
    /// What the registries know of a coordinate reference system: its projected, vertical and
    /// compound parts, each null when unknown.
    /// </summary>
    public interface ICrsDataInfo
    {
        CoordinateSystemInfo Projection { get; }

        CoordinateSystemInfo Vertical { get; }

        CoordinateSystemInfo Compound { get; }
    }
}
