using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Converts the model (or selection, stakeout or segmentation model) that an export writes into
    /// the writer's format with the selected conversion files (see <see cref="ConvertHelper.DoConvert"/>).
    /// </summary>
    public class ConvertExportModelTool : ConvertModelTool
    {
        /// <summary>
        /// Creates a new instance of ConvertExportModelTool.
        /// </summary>
        public ConvertExportModelTool() : base()
        {
        }

        /// <summary>
        /// Whether a conversion file turns net elements into features, so that it runs even when no feature is
        /// selected.
        /// </summary>
        public static bool CanConvertNetElement2Feature(string conversionFile)
        {
            return ConvertHelper.CanConvertNetElement2Feature(conversionFile);
        }

        /// <summary>
        /// Converts with every selected conversion file into the result model; true when the result holds
        /// anything, which is also kept in the options.
        /// </summary>
        public override bool doConvert()
        {
            bool converted = ConvertHelper.DoConvert(Options);
            Options.DidLastConversionProdAnyFeatures = converted;
            return converted;
        }
    }
}
