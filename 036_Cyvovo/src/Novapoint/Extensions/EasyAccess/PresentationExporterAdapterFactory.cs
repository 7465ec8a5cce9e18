using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    /// <summary>
    /// Singleton class to create a PresentationExporterAdapter based on passed <see cref="PublisherOptions"/>, 
    /// and validated VDC credentials.
    /// </summary>
    internal class PresentationExporterAdapterFactory
    {
        /// <summary>
        /// OSGJS models cache folder where models are produced and stored.
        /// </summary>
        private const string OSGJS_MODELS_CACHE_PATH_FOLDER = @"OSGJS";

        /// <summary>
        /// TRIMBIM models cache folder where models are produced and stored.
        /// </summary>
        private const string TRIMBIM_MODELS_CACHE_PATH_FOLDER = @"TRIMBIM";

        /// <summary>
        /// File extension for OSGJS models.
        /// </summary>
        private const string OSGJS_FILE_EXTENSION = @".osgjs";

        /// <summary>
        /// File extension for TRIMBIM models.
        /// </summary>
        private const string TRIMBIM_FILE_EXTENSION = @".trb";

        /// <summary>
        /// File extension for OSGJS binary models.
        /// </summary>
        private const string BIN_FILE_EXTENSION = @".bin";

        /// <summary>
        /// Suffix for OSGJS zipped directories.
        /// </summary>
        private const string GZIP_FILE_SUFFIX = @".gzip";

        /// <summary>
        /// Suffix for TRIMBIM brotli zipped directories.
        /// </summary>
        private const string BR_FILE_SUFFIX = @".br";

        /// <summary>
        /// File extension for thumbnails.
        /// </summary>
        private const string THUMBNAIL_FILE_SUFFIX = @".png";

        /// <summary>
        /// Eagerly created static instance; the CLR guarantees one instance without locking.
        /// </summary>
        private static readonly PresentationExporterAdapterFactory m_Instance = new PresentationExporterAdapterFactory();

        /// <summary>
        /// Private constructor to make this class non-instantiable from outside.
        /// </summary>
        private PresentationExporterAdapterFactory() { }

        /// <summary>
        /// Property for singleton access.
        /// </summary>
        public static PresentationExporterAdapterFactory Instance
        {
            get { return m_Instance; }
        }

        public IEasyAccessVDCInformationProvider VDCInfoProvider { get; set; }

        /// <summary>
        /// Method to create a PresentationExporterAdapter based on passed <see cref="PublisherOptions"/> parameter.
        /// if valid VDC credentials has been assigned to <see cref="IEasyAccessVDCInformationProvider"/> property.
        /// </summary>
        /// <param name="publisher"></param>
        public IPresentationExporterAdapter CreatePresentationExporterAdapter(PublisherOptions publisher)
        {
            // Every adapter, including OSGJS and TRIMBIM, needs a provider assigned first, even
            // though only VDC uses its credentials.
            if (VDCInfoProvider == null)
                return null;

            switch (publisher)
            {
                case PublisherOptions.VDC:
                    return new VDCPresentationExporterAdapter(VDCInfoProvider.VDCUsername, VDCInfoProvider.VDCPassword);
                case PublisherOptions.OSGSJS:
                    string osgjsModelsCachePath = Path.Combine(NovapointConfiguration.TempFolder, OSGJS_MODELS_CACHE_PATH_FOLDER);
                    // Reads the current session, so a signed-in session must exist when this is
                    // called.
                    return new OSGJSAdapter(ApplicationBase.AccessManager.CurrentSession.Id_token,
                        osgjsModelsCachePath,
                        OSGJS_FILE_EXTENSION, BIN_FILE_EXTENSION, GZIP_FILE_SUFFIX, THUMBNAIL_FILE_SUFFIX);
                case PublisherOptions.TRIMBIM:
                    return new TrimbimAdapter(ApplicationBase.AccessManager.CurrentSession.Id_token,
                        ApplicationBase.AccessManager.CurrentSession.User.Password,
                        Path.Combine(NovapointConfiguration.TempFolder, TRIMBIM_MODELS_CACHE_PATH_FOLDER),
                        TRIMBIM_FILE_EXTENSION, BR_FILE_SUFFIX, THUMBNAIL_FILE_SUFFIX);
                default:
                    // Unknown options yield null, and callers must handle that.
                    return null;
            }
        }
    }
}
