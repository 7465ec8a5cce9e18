using System.Reflection;
using log4net;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionModel
{
    /// <summary>
    /// A rule file read as a whole for the filter form: its info, its rules and the feature catalogues of its two
    /// sides, with the model its source features come from (none when the file is opened by itself).
    /// </summary>
    public class Model
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Model(ConversionFileInfo conversionFileInfo, QuadriModel sourceModel)
        {
            ConversionFileInfo = conversionFileInfo;
            SourceModel = sourceModel;
            SourceFeatureCatalog = Common.GetSourceFeatureCatalog(conversionFileInfo) ?? new FeatureCatalog();
            DestinationFeatureCatalog = Common.GetDestinationFeatureCatalog(conversionFileInfo) ?? new FeatureCatalog();
            var file = new ConversionFile();
            if (!file.Load(conversionFileInfo.FullFilename))
            {
                m_Log.WarnFormat("The conversion rules '{0}' could not be read", conversionFileInfo.FullFilename);
            }
            Rules = ConversionSetAdapter.PopulateDataSet(file, conversionFileInfo, SourceFeatureCatalog, DestinationFeatureCatalog);
        }

        public ConversionFileInfo ConversionFileInfo { get; }

        public QuadriModel SourceModel { get; }

        public FeatureCatalog SourceFeatureCatalog { get; }

        public FeatureCatalog DestinationFeatureCatalog { get; }

        /// <summary>The rules of the file.</summary>
        public ConversionSet Rules { get; }
    }
}
