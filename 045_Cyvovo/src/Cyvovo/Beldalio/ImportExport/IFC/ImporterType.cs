namespace Cyvovo.Beldalio.ImportExport.IFC
{
    public enum ImporterType
    {
        /// <summary>
        /// Zero is the enum default, so unset values select this reader.
        /// </summary>
        RDF = 0,

        Tekla = 1,

        /// <summary>
        /// The importer the IFC reader uses by default.
        /// </summary>
        ReifiedIfcImporter = 2
    }
}
