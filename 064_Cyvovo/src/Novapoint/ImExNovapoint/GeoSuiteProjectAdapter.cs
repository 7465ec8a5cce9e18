namespace Cyvovo.Novapoint.ImExNovapoint
{
    /// <summary>
    /// The GeoSuite project (DBS) format adapter's name, by which the file tools tell a GeoSuite project export
    /// from the others.
    /// </summary>
    public static class GeoSuiteProjectAdapter
    {
        /// <summary>
        /// The format name of GeoSuite project files.
        /// </summary>
        public const string FileFormat = "DBS";
    }
}
