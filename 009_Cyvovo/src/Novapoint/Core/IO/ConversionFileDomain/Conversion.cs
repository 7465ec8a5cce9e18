namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// What the conversion rules editor works on: the rules of one conversion file, the feature
    /// catalogues of its source and destination, the file's info, and the model (and selection)
    /// whose values the editor offers.
    /// </summary>
    public class Conversion
    {
        public Conversion(ConversionSet conversionSet, FeatureCatalog sourceFeatureCatalog, FeatureCatalog destinationFeatureCatalog, ConversionFileInfo conversionFileInfo)
        {
            ConversionSet = conversionSet;
            SourceFeatureCatalog = sourceFeatureCatalog;
            DestinationFeatureCatalog = destinationFeatureCatalog;
            ConversionFileInfo = conversionFileInfo;
        }

        public ConversionSet ConversionSet { get; }

        public FeatureCatalog SourceFeatureCatalog { get; }

        public FeatureCatalog DestinationFeatureCatalog { get; }

        public ConversionFileInfo ConversionFileInfo { get; }

        /// <summary>The model whose features the editor takes values from (null for none).</summary>
        public QuadriModel SourceModel { get; set; }

        /// <summary>The selected features of the source model the editor is limited to (null for all).</summary>
        public QuadriFeatureSet SourceSelectedFeatures { get; set; }
    }
}
