using System.IO;

namespace Cyvovo.Core.IO
{
    public class FileUtils
    {
        /// <summary>
        /// 1024^3 * 6 is 6 GiB (6,442,450,944 bytes), even though the constant is named for two.
        /// </summary>
        private const long FILE_SIZE_TWO_GIGABYTE = 1024L * 1024 * 1024 * 6; // 1024^3 = one giga byte.

        //checks if a file is opened by shared.none access
        //throws FileNotFoundException if file is not found
        //throws IOException when file is open
        public static bool IsFileOpen(string path)
        {
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException e)
            {
                // Only a plain IOException, such as a sharing violation, counts as open.
                // Subclasses like FileNotFoundException are rethrown.
                if (e.GetType() == typeof(IOException))
                {
                    return true;
                }
                throw;
            }
        }

        /// <summary>
        /// FileInfo.Length throws if the file does not exist.
        /// </summary>
        public static bool IsFileLargerThan2Gb(string path)
        {
            FileInfo fileInfo = new FileInfo(path);
            var fileSize = fileInfo.Length;
            return fileSize > FILE_SIZE_TWO_GIGABYTE;
        }
    }
}
