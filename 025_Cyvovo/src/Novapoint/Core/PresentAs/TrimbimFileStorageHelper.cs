/*
 * Builds and creates the local folders for a presentation task's TrimBIM output, all under one
 * cache root in a subfolder named by the task's Guid: the model file path, the model folder, an
 * img folder for the thumbnail and a compressed folder. Each creating method makes the folder,
 * grants the current Windows user inheritable full control, and returns null instead of throwing
 * if either step fails. Cleanup removes the whole Guid folder, subfolders included.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Helper class for creating locations where the NPE client will store files. 
    /// This should be the only class allowed to generate new paths for local .trimbim caches.
    /// </summary>
    public class TrimbimFileStorageHelper
    {
        public TrimbimFileStorageHelper(string trimbimModelsCachePath,string trimbimFileExtension,string zipFileSuffix,String thumbnailFileSuffix)
        {
            TRIMBIMModelsCachePath = trimbimModelsCachePath;
            TRIMBIMFileExtension = trimbimFileExtension;
            ZipFileSuffix = zipFileSuffix;
            ThumbnailFileSuffix = thumbnailFileSuffix;
        }

        private string TRIMBIMModelsCachePath { get; set; }

        /// <summary>
        /// Private, so the helper can only be built with all four values supplied.
        /// </summary>
        private TrimbimFileStorageHelper()
        {
        }

        public string TRIMBIMFileExtension { get; private set; }

        public string ZipFileSuffix { get; private set; }

        /// <summary>
        /// Unlike the other settings, this suffix can be changed after construction, and the new
        /// value applies to later CreateThumbnailFilePath calls.
        /// </summary>
        public String ThumbnailFileSuffix { get; set; }

        public string CreateTRIMBIMModelFilePath(NovapointPresentationTask novapointPresentationTask)
        {
            var rootPath = Path.Combine(TRIMBIMModelsCachePath, novapointPresentationTask.Guid.ToString());
            try
            {
                // CreateDirectory also succeeds when the folder already exists, so repeated calls
                // for the same task return the same path.
                Directory.CreateDirectory(rootPath);
                SetPermissions(rootPath);
            }
            catch (Exception e)
            {
                return null;
            }
            // Gives <root>/<guid>/<guid><extension>; the extension is appended as is, so any
            // leading dot must be part of TRIMBIMFileExtension.
            return Path.Combine(rootPath, novapointPresentationTask.Guid + TRIMBIMFileExtension);
        }

        public string CreateTRIMBIMModelFilesDirectory(NovapointPresentationTask novapointPresentationTask)
        {
            var modelDir = Path.Combine(TRIMBIMModelsCachePath, novapointPresentationTask.Guid.ToString());
            try
            {
                Directory.CreateDirectory(modelDir);
                SetPermissions(modelDir);
            }
            catch (Exception e)
            {
                return null;
            }
            return modelDir;
        }

        public string CreateThumbnailFilePath(NovapointPresentationTask novapointPresentationTask)
        {
            var modelDir = Path.Combine(TRIMBIMModelsCachePath, novapointPresentationTask.Guid.ToString(),"img");

            // The file name is the Guid followed directly by ThumbnailFileSuffix, placed inside
            // <root>/<guid>/img.
            var thumbnailPath = string.Format("{0}{1}", novapointPresentationTask.Guid, ThumbnailFileSuffix);

            try
            {
                Directory.CreateDirectory(modelDir);
                SetPermissions(modelDir);
            }
            catch (Exception e)
            {
                return null;
            }
            return Path.Combine(modelDir, thumbnailPath);
        }

        public String CreateCompressedFolderPath(NovapointPresentationTask novapointPresentationTask)
        { 
            var modelDir = Path.Combine(TRIMBIMModelsCachePath, novapointPresentationTask.Guid.ToString(),"compressed");
            try
            {
                Directory.CreateDirectory(modelDir);
                SetPermissions(modelDir);
            }
            catch (Exception e)
            {
                return null;
            }
            return modelDir;
        }

        public Boolean Cleanup(NovapointPresentationTask novapointPresentationTask)
        {
            String dirPath = Path.Combine(TRIMBIMModelsCachePath, novapointPresentationTask.Guid.ToString());
            try
            { 
                // The delete is recursive, so the img and compressed folders go too; a missing
                // folder, a locked file or a permission error all end in false.
                Directory.Delete(dirPath, true);
                return true;
            }
            catch(Exception e)
            {
                return false;
            }
        }


        private static void SetPermissions(String dirPath)
        {
            // Create a DirectoryInfo object.
            DirectoryInfo dInfo = new DirectoryInfo(dirPath);
            // The rule names the account of the running process and applies to this folder, its
            // subfolders and its files; the security calls used here are Windows-only.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            // Get a DirectorySecurity object that represents the current security settings.
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // Add the FileSystemAccessRule to the security settings. 
            dSecurity.AddAccessRule(new FileSystemAccessRule(identity.Name,
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None, AccessControlType.Allow));

            // Set the new access settings.
            dInfo.SetAccessControl(dSecurity);
        }
    }
}
