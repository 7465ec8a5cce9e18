namespace Cyvovo.Beldalio.Core.IO.Geopackage
{
    /// <summary>
    /// The options a GeoPackage is read or written with (the reader's and writer's options derive it): which
    /// columns of a feature table hold the dates a feature exists from and to (empty: none).
    /// </summary>
    public class OptionsWrapper
    {
        public string StartDateAttr { get; set; } = string.Empty;

        public string EndDateAttr { get; set; } = string.Empty;
    }
}
