namespace Quadri.GeodeticParameters
{
    /// <summary>
    /// The kinds of geodetic parameters: projected, vertical and compound coordinate reference
    /// systems, and geodetic (geographic) ones.
    /// </summary>
    public enum GeodeticParameterTypes
    {
        Projected,
        Vertical,
        Compound,
        Geodetic,
    }
}
