namespace structure
{
    /// <summary>
    /// A perimeter of a reference line: the excavated outline of the tunnel over a chainage range.
    /// </summary>
    public interface IBasePerimeterWrapper
    {
        double FromChainage { get; }

        double ToChainage { get; }
    }
}
