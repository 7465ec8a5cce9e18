namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The user's own folders of the program's files, as the configuration places them.
    /// </summary>
    public static class FilePathHelper
    {
        /// <summary>The user's own conversion rules.</summary>
        public static string PathFeatureConversionUserDefined() => NovapointConfiguration.GetUserConversionFolder();
    }
}
