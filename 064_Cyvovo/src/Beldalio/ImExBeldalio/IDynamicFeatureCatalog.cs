namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// For dynamic featurecatalogs; that is, featurecatalogs which needs to be made at runtime and not
    /// originate from quadri embedded files.
    /// </summary>
    public interface IDynamicFeatureCatalog
    {
        /// <summary>
        /// To be called whenever feature catalogfile is elsewhere than the default location.
        /// 
        /// Usually this setter is called after calls to "FeatureCatalogNameGenerator" to help set it properly.
        /// </summary>
        string FeatureCatalogFileName { get; set; }

        /// <summary>
        /// Implement the actual cooking of the featurecatalog into this function. This is intended
        /// to be called just before "ExportStart". See also "DynamicFeatureCatalog" class and 
        /// its interface "CookCatalog".
        /// 
        /// "FeatureCatalogFileName" has to be set prior to call.
        /// </summary>
        void InstallOrUpdateFeatureCatalog();

        /// <summary>
        /// Typically written in the XML Header of the output xml-file
        /// </summary>
        string Owner { get; }

        /// <summary>
        /// Valid IdentifierType like "Quadri".
        /// </summary>
        string Producer { get; }
    }
}
