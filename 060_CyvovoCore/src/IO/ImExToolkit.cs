using System.IO;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Helpers the format readers and writers share for their working files.
    /// </summary>
    public static class ImExToolkit
    {
        /// <summary>
        /// The working folder of a format (e.g. "KOF") under the user's temporary folder.
        /// </summary>
        public static string TempPath(string format)
        {
            return Path.Combine(Path.GetTempPath(), format);
        }

        /// <summary>
        /// Makes sure the working folder exists.
        /// </summary>
        public static void TempDir(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
