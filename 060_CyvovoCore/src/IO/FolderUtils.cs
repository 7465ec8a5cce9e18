using System.IO;

namespace Cyvovo.Core.IO
{
    ///<summary>
    ///  Utilities for working with folders
    ///</summary>
    public static class FolderUtils
    {
        /// <summary>
        /// Deletes depth-first so that each folder is empty before Directory.Delete runs. It
        /// returns false at the first file that cannot be deleted, leaving anything not yet
        /// processed.
        /// </summary>
        public static bool DeleteDirectory(string path, bool recursive)
        {
            if (recursive)
            {
                var subDirectories = Directory.GetDirectories(path);
                foreach (string subdirectory in subDirectories)
                {
                    DeleteDirectory(subdirectory, recursive);
                }
            }

            var files = Directory.GetFiles(path);
            foreach (string filename in files)
            {
                try
                {
                    //set all file attributes to normal since deleting a directory will fail for read only files
                    var fileAttributes = File.GetAttributes(filename);
                    // Read-only files are cleared first so that File.Delete succeeds.
                    if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        File.SetAttributes(filename, fileAttributes ^ FileAttributes.ReadOnly);
                    File.Delete(filename);
                }
                catch (IOException)
                {
                    return false; //file is open by other process
                }
            }

            // Exceptions from nested calls and from this delete are not caught. A false result
            // from a subfolder is ignored.
            Directory.Delete(path);
            return true;
        }
    }
}
