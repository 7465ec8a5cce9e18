namespace Cyvovo.Beldalio.Core.IO.Geopackage
{
    /// <summary>
    /// The options a GeoPackage is written with: a feature's dates go to the columns the options name.
    /// </summary>
    public class WriteOptionsWrapper : OptionsWrapper
    {
    }
}
