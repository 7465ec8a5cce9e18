namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// Collects what an external properties index is built from.
    /// </summary>
    public interface IExternalPropertiesIndexerDataProvider
    {
        /// <summary>Adds a shown feature.</summary>
        void AddFeature(QuadriFeatureItem feature);
    }
}
