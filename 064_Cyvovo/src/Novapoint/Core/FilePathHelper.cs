namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The user's own folders of the program's files, as the configuration places them.
    /// </summary>
    public static class FilePathHelper
    {
        /// <summary>The user's own conversion rules.</summary>
        public static string PathFeatureConversionUserDefined() => NovapointConfiguration.GetUserConversionFolder();

        /// <summary>The user's own process templates, in the program's folder of the user's documents
        /// (beside its worksets and binders).</summary>
        public static string PathProcessTemplatesUserDefined() =>
            System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), NovapointConfiguration.ConfigurationBaseFolder, "ProcessTemplates");

        /// <summary>The user's own present-as settings (the DWG layer tables of the drawing rules), in the program's
        /// folder of the user's documents.</summary>
        public static string PathPresentAsUserDefined() =>
            System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), NovapointConfiguration.ConfigurationBaseFolder, "PresentAs");
    }
}
