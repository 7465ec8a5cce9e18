using Cyvovo.Core.Application;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// The ConfigurationFileToolkit contains methods for updating, discarding and 
    /// moving configuration files. It adds a version control to configuration files in user data, between versions.
    /// The toolkit keeps track of which files should be moved between versions and 
    /// if there are changes in the installation, files can be automaticly installed or uninstalled in the userdata.
    /// </summary>
    public class ConfigurationFileToolkit
    {
        /// <summary>
        /// Logger named after the declaring type, so warnings from the file searches carry this
        /// class as their source.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Not read anywhere in this class; both state checks use their own 5 second local constant
        /// instead.
        /// </summary>
        private const double FILE_OUT_OF_DATE_DELAY = 5d;
        #region Public Properties

        /// <summary>
        /// Name of the hidden marker folder under each user data folder; one empty file in it with
        /// the same name as a config file records that the file was copied from the installation.
        /// </summary>
        private const string VERSION_NAME = "Version";
        /// <summary>
        /// The VersionName gets the name of the version folder.
        /// </summary>
        public static string VersionName
        {
            get { return VERSION_NAME; }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// The AsRelativeFile method creates a relative path from 
        /// the specified absolute filename so it can be used with both member folders.
        /// </summary>
        /// <param name="fullname">A relative or absolute path.</param>        
        /// <returns>A relative path that supports both UserData (prior) and AppPath.</returns>
        public static string AsRelativeFile(string fullname)
        {
            // An empty string comes back unchanged; a null string throws on the Length check.
            string rel = fullname;
            if (rel.Length > 0)
            {
                // Contains is used, not StartsWith, so a root that shows up anywhere in the path
                // still cuts off that many leading characters.
                if (rel.Contains(EnvironmentBase.AppPath))
                {
                    rel = rel.Substring(EnvironmentBase.AppPath.Length);
                }

                // Runs after the AppPath strip, so a path under either root ends up relative to
                // that root.
                if (rel.Contains(EnvironmentBase.UserDataPath))
                {
                    rel = rel.Substring(EnvironmentBase.UserDataPath.Length);
                }

                //strip off backslash if present
                if (rel[0] == '\\')
                {
                    rel = rel.Substring(1);
                }
            }
            return rel;
        }

        public static string AsRelativeFile(string fullname, string rootname)
        {
            // Same rules as the one-argument overload, but with a root given by the caller in
            // place of AppPath and UserDataPath.
            string rel = fullname;
            if (rel.Length > 0)
            {
                if (rel.Contains(rootname))
                {
                    rel = rel.Substring(rootname.Length);
                }
                //strip off backslash if present
                if (rel[0] == '\\')
                {
                    rel = rel.Substring(1);
                }
            }
            return rel;
        }

        /// <summary>
        /// The AsRelativeFolder method converts both an absolute file path and a 
        /// an absolute folder to a relative path which that only contains the folder.
        /// </summary>
        /// <param name="fullpath">A full path to convert to relative folder.</param>
        /// <returns>A relative path that supports both shadow (prior) and real folders.</returns>
        public static string AsRelativeFolder(string fullpath)
        {
            // Null and empty input are rejected here, because the FileInfo below cannot take them.
            if (fullpath == null)
            {
                throw new ArgumentNullException("fullpath");
            }

            if (fullpath == string.Empty)
            {
                throw new ArgumentException("fullpath cannot be an empty string", "fullpath");
            }

            string rel = fullpath;
            // Any name with an extension is taken as a file and its last segment is dropped; a
            // folder whose name has a dot in it loses its last segment too.
            FileInfo fi = new FileInfo(rel);
            //remove filename if file extension is present
            if (fi.Extension.Length > 0)
            {
                int index = rel.LastIndexOf('\\');
                // A bare file name with no backslash gives an empty folder, which means the root
                // itself.
                rel = index > -1 ? rel.Remove(index) : string.Empty;
            }
            //if rel is not empty strip the appname away
            if (!string.IsNullOrEmpty(rel))
            {
                // StartsWith is used here, unlike AsRelativeFile, so a root only counts when it is
                // at the front of the path.
                if (rel.StartsWith(EnvironmentBase.AppPath))
                {
                    rel = rel.Substring(EnvironmentBase.AppPath.Length);
                }
                string udatapath = EnvironmentBase.UserDataPath;
                if (rel.StartsWith(udatapath))
                {
                    rel = rel.Substring(udatapath.Length);
                }
            }
            //strip initial and end backslashes
            rel = rel.Trim('\\');
            // Example: "<AppPath>\Cfg\Settings.xml" gives "Cfg"; a path that is just the root
            // gives "".
            return rel;
        }

        public static string AsRelativeFolder(string fullpath, string rootname)
        {
            // GetDirectoryName always drops the last segment, with or without an extension, and
            // gives null for a root path, which is returned unchanged.
            string rel = Path.GetDirectoryName(fullpath);
            //if rel is not empty strip the appname away
            if (!string.IsNullOrEmpty(rel))
            {
                if (rel.StartsWith(rootname))
                {
                    rel = rel.Substring(rootname.Length);
                }
                //strip initial and end backslashes
                rel = rel.Trim('\\');
            }
            return rel;
        }

        /// <summary>
        /// The AsVersionFile method adds a specific version prefix to the <paramref name="filename"/> supplied.
        /// </summary>
        /// <param name="filename">The name and file to convert into a versioned file.</param>
        /// <returns>A path for the versioned file.</returns>
        public static string AsVersionFile(string filename)
        {
            // The versioned file keeps the same file name but sits in the Version folder under the
            // matching user data folder.
            string folder = AsVersionFolder(filename);
            string partName = Path.GetFileName(filename);
            // GetFileName gives null only when the input is null.
            if (partName == null)
            {
                return null;
            }
            return Path.Combine(folder, partName);
        }

        /// <summary>
        /// Converts the specified fully qualified path into a valid path in the user data folder 'Version' under current version.
        /// </summary>
        /// <param name="fullpath">A concrete relative or absolute file path.</param>
        /// <returns>A valid path for a file in the version folder under the current version folder, for the specified file name.</returns>
        public static string AsVersionFolder(string fullpath)
        {
            // The path is first made relative, so an AppPath input and a UserDataPath input map to
            // the same Version folder.
            string rel = AsRelativeFolder(fullpath);
            string vfldr = EnvironmentBase.UserDataPath;
            if (rel.Length > 0)
            {
                vfldr = vfldr + "\\" + rel;
            }

            // IndexOf finds the first "Version" anywhere, even inside another folder name; the
            // suffix is left off only when that match comes right after the last backslash.
            int vidx = vfldr.IndexOf(VersionName);
            int idx = vfldr.LastIndexOf('\\');
            // Example: "...\Cfg" becomes "...\Cfg\Version", while "...\Cfg\Version" is kept as it
            // is, so calling this twice does not nest the folder.
            if (vidx - 1 != idx)
            {
                vfldr = vfldr + @"\" + VersionName;
            }
            return vfldr;
        }

        /// <summary>
        /// Determines what state the application user data file is in.
        /// </summary>
        /// <param name="filename">Reference to an existing configuration file.</param>
        /// <returns>The state of the userfile.</returns>
        public static ConfigFileState FindUserFileState(string filename)
        {
            // None is left for two cases: neither side exists, and both exist with the user copy
            // current but no version marker.
            ConfigFileState fstate = ConfigFileState.None;
            //get relative filepath within UserData folder
            string rel = AsRelativeFile(filename);
            //construct full paths for the file in the AppPath and in the UserData
            string appFullPath = Path.Combine(EnvironmentBase.AppPath, rel);
            string userFullPath = Path.Combine(EnvironmentBase.UserDataPath, rel);
            //construct full path for the version file in UserData
            string userVersion = AsVersionFile(userFullPath);
            //check each of the file paths existence
            bool appExists = File.Exists(appFullPath);
            bool userExists = File.Exists(userFullPath);
            bool userVersionExists = File.Exists(userVersion);

            // Private: the user made this file and the installation never supplied it, so updates
            // must not touch it.
            if (!appExists && userExists && !userVersionExists)
            {
                fstate = ConfigFileState.Private;
            }
            // Removable: the marker shows the file came from the installation, and the
            // installation no longer has it.
            if (!appExists && userExists && userVersionExists)
            {
                fstate = ConfigFileState.Removable;
            }
            if (appExists && !userExists)
            {
                fstate = ConfigFileState.New;
            }
            // OutOfDate is checked before UpToDate, so a newer installation file wins even when a
            // marker exists.
            if (appExists && userExists)
            {
                FileInfo fiapp = new FileInfo(appFullPath);
                FileInfo fiuser = new FileInfo(userFullPath);
                DateTime appTime = fiapp.LastWriteTime;
                DateTime userTime = fiuser.LastWriteTime;
                //see if file is out of date
                const double appForwardDelay = 5.0;
                // The 5 second margin stops small timestamp differences after a copy from marking
                // the file out of date. Example: app 10:00:04, user 10:00:00 means not out of
                // date; app 10:00:06 means out of date.
                userTime = userTime.AddSeconds(appForwardDelay);
                if (appTime > userTime)
                {
                    fstate = ConfigFileState.OutOfDate;
                }
                //check for referenced Version file to determine update state
                else if (userVersionExists)
                {
                    fstate = ConfigFileState.UpToDate;
                }
            }
            return fstate;
        }

        /// <summary>
        /// Determines what state the application user data file is in.
        /// </summary>
        /// <param name="pathname">Reference to an existing configuration direcory path.</param>
        /// <returns>The state of the userfile.</returns>
        public static ConfigFileState FindUserFolderState(string pathname)
        {
            //get relative filepath within UserData folder
            string rel = AsRelativeFolder(pathname);
            //construct full paths for the file in the AppPath and in the UserData
            string appFullPath = Path.Combine(EnvironmentBase.AppPath, rel);
            string userFullPath = Path.Combine(EnvironmentBase.UserDataPath, rel);

            ConfigFileState fstate = ConfigFileState.None;
            //construct full path for the version folder in UserData
            string userVersion = AsVersionFolder(userFullPath);
            //check each of the file paths existence
            bool appExists = Directory.Exists(appFullPath);
            bool userExists = Directory.Exists(userFullPath);
            bool userVersionExists = Directory.Exists(userVersion);

            if (!appExists && userExists && !userVersionExists)
            {
                fstate = ConfigFileState.Private;
            }
            if (!appExists && userExists && userVersionExists)
            {
                fstate = ConfigFileState.Removable;
            }
            if (appExists && !userExists)
            {
                fstate = ConfigFileState.New;
            }
            if (appExists && userExists)
            {
                DirectoryInfo fiapp = new DirectoryInfo(appFullPath);
                DirectoryInfo fiuser = new DirectoryInfo(userFullPath);
                // Folder write times change only when entries are added, removed or renamed, not
                // when a file inside is edited.
                DateTime appTime = fiapp.LastWriteTime;
                
                DateTime userTime = fiuser.LastWriteTime;

                //see if file is out of date
                const double appForwardDelay = 5.0;
                userTime = userTime.AddSeconds(appForwardDelay);

                if (appTime > userTime)
                {
                    fstate = ConfigFileState.OutOfDate;
                }

            }
            return fstate;
        }

        /// <summary>
        /// The IsFileNew method checks the state of the specified <paramref name="filename"/>.
        /// </summary>
        /// <param name="filename">The file to evaluate.</param>
        /// <returns><c>True</c> if the file is new, otherwise <c>false</c>.</returns>
        public static bool IsFileNew(string filename)
        {
            // Each Is* helper below runs a full FindUserFileState or FindUserFolderState, with the
            // file system checks that involves, on every call.
            ConfigFileState fs = FindUserFileState(filename);
            return fs == ConfigFileState.New;
        }

        /// <summary>
        /// The IsFolderNew method checks the state of the specified <paramref name="pathname"/>.
        /// </summary>
        /// <param name="pathname">The file to evaluate.</param>
        /// <returns><c>True</c> if the file is new, otherwise <c>false</c>.</returns>
        public static bool IsFolderNew(string pathname)
        {
            ConfigFileState fs = FindUserFolderState(pathname);
            return fs == ConfigFileState.New;
        }

        /// <summary>
        /// The IsFileOutOfDate method checks the state of the specified <paramref name="filename"/>.
        /// </summary>
        /// <param name="filename">The file to evaluate.</param>
        /// <returns><c>True</c> if the file is out of date, otherwise <c>false</c>.</returns>
        public static bool IsFileOutOfDate(string filename)
        {
            ConfigFileState fs = FindUserFileState(filename);
            return ConfigFileState.OutOfDate == fs;
        }

        /// <summary>
        /// The IsFolderOutOfDate method checks the state of the specified <paramref name="pathname"/>.
        /// </summary>
        /// <param name="pathname">The folder to evaluate.</param>
        /// <returns><c>True</c> if the folder is out of date, otherwise <c>false</c>.</returns>
        public static bool IsFolderOutOfDate(string pathname)
        {
            ConfigFileState fs = FindUserFolderState(pathname);
            return ConfigFileState.OutOfDate == fs;
        }

        /// <summary>
        /// The IsFilePrivate method checks the state of the specified <paramref name="filename"/>.
        /// </summary>
        /// <param name="filename">The file to evaluate.</param>
        /// <returns><c>True</c> if the file is private, otherwise <c>false</c>.</returns>
        public static bool IsFilePrivate(string filename)
        {
            ConfigFileState fs = FindUserFileState(filename);
            return ConfigFileState.Private == fs;
        }

        /// <summary>
        /// The IsFolderPrivate method checks the state of the specified <paramref name="pathname"/>.
        /// </summary>
        /// <param name="pathname">The folder to evaluate.</param>
        /// <returns><c>True</c> if the folder is private, otherwise <c>false</c>.</returns>
        public static bool IsFolderPrivate(string pathname)
        {
            ConfigFileState fs = FindUserFolderState(pathname);
            return ConfigFileState.Private == fs;
        }

        /// <summary>
        /// The IsFileRemovable method checks the state of the specified <paramref name="filename"/>.
        /// </summary>
        /// <param name="filename">The file to evaluate.</param>
        /// <returns><c>True</c> if the file is removable, otherwise <c>false</c>.</returns>
        public static bool IsFileRemovable(string filename)
        {
            ConfigFileState fs = FindUserFileState(filename);
            return ConfigFileState.Removable == fs;
        }

        /// <summary>
        /// The IsFolderRemovable method checks the state of the specified <paramref name="pathname"/>.
        /// </summary>
        /// <param name="pathname">The folder to evaluate.</param>
        /// <returns><c>True</c> if the folder is removable, otherwise <c>false</c>.</returns>
        public static bool IsFolderRemovable(string pathname)
        {
            ConfigFileState fs = FindUserFolderState(pathname);
            return ConfigFileState.Removable == fs;
        }

        /// <summary>
        /// The IsFileUpToDate method checks the state of the specified <paramref name="filename"/>.
        /// </summary>
        /// <param name="filename">The file to evaluate.</param>
        /// <returns><c>True</c> if the file is up to date, otherwise <c>false</c>.</returns>
        public static bool IsFileUpToDate(string filename)
        {
            ConfigFileState fs = FindUserFileState(filename);
            return ConfigFileState.UpToDate == fs;
        }

        /// <summary>
        /// The CopyUserDataFile method copies the specified app file to 
        /// the user data folder.
        /// </summary>
        /// <param name="filename">The file to copy.</param>
        /// <remarks>
        /// The CopyUserDataFile will create a file to reference shadow files in the current 
        /// version. This file is called Version and should by all means be left untouched.
        /// </remarks>
        /// <example>
        /// Update the settings.xml to the data folder to force the use of the app version 
        /// changing the configuration. 
        /// <code>
        /// ConfigurationFileToolkit.CopyUserDataFile("Settings.xml");
        /// </code>
        /// </example>
        public static void CopyUserDataFile(string filename)
        {
            string rel = AsRelativeFile(filename);
            string relFolder = AsRelativeFolder(filename);
            // Paths are built by joining strings, not with Path.Combine, so rel must not be
            // rooted; AsRelativeFile gives that when the input sits under one of the two roots.
            string appFullPath = EnvironmentBase.AppPath + @"\" + rel;
            string userFullPath = EnvironmentBase.UserDataPath + @"\" + rel;
            // AsVersionFile always resolves under UserDataPath, so this is the user-side marker
            // path.
            string versionPath = AsVersionFile(rel);

            //construct full paths for the version file in AppPath and UserData
            FileInfo fiapp = new FileInfo(appFullPath);
            FileInfo fiUser = new FileInfo(userFullPath);
            // Both FileInfo objects point at the same marker path; the old marker is deleted first
            // and then made again after the copy.
            FileInfo fiappVersion = new FileInfo(versionPath);
            FileInfo fiuserVersion = new FileInfo(versionPath);

            if (fiuserVersion.Exists)
            {
                fiuserVersion.Delete();
            }

            if (fiapp.Exists)
            {
                string userFolder = EnvironmentBase.UserDataPath + @"\" + relFolder;
                // The target folder must exist before CopyTo, which does not create missing
                // folders.
                CreateFolder(userFolder);
                //copy normally overwrites, if the file already exists
                fiapp.CopyTo(fiUser.FullName, true);

                string appVersionFolder = AsVersionFolder(userFolder);
                CreateFolder(appVersionFolder);

                //we set the folder hidden, instead of the version file - we may want to look at it ;-)
                FileInfo version = new FileInfo(appVersionFolder);
                version.Attributes |= FileAttributes.Hidden;

                //create a version file, so we dont get dialogs, telling the user the configurations changed...
                //seems to be needed, since copyto doesnt alter the file in app folder...
                Stream closer = fiappVersion.Create();
                closer.Close();
                //make sure the new versionfile is hidden - the copy should do that automatically, but...
                fiappVersion.Attributes |= FileAttributes.Hidden;
                //remove read-only attribute if in place after file creation
                if (fiappVersion.IsReadOnly)
                {
                    // XOR is safe only because IsReadOnly has just been checked; without that
                    // check it would set the flag instead of clearing it.
                    fiappVersion.Attributes ^= FileAttributes.ReadOnly;
                }
            }
        }

        /// <summary>
        /// The CopyUserDataFiles method copies the specified app files to
        /// the user data folder.
        /// </summary>
        /// <param name="folder">The folder within the application folder.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        public static void CopyUserDataFiles(string folder, string filter)
        {
            List<string> files = FindFiles(folder, filter);
            foreach (string filename in files)
            {
                CopyUserDataFile(filename);
            }
        }

        /// <summary>
        /// The UpdateUserDataFile updates the file depending on the file state.
        /// </summary>
        /// <param name="filename">The full path to the settings file.</param>
        public static void UpdateUserDataFile(string filename)
        {
            // Private, UpToDate and None fall through with no action, so files the user owns are
            // never overwritten or deleted.
            switch (FindUserFileState(filename))
            {
                //if app file is absent, remove the user-file
                case ConfigFileState.Removable:
                    DeleteUserDataFile(filename);
                    break;
                //we need to copy over the app-settigfile - out of date should also mean versioned files needs deleting...
                case ConfigFileState.OutOfDate:
                    CopyUserDataFile(filename);
                    break;
                //just add/make it
                case ConfigFileState.New:
                    CopyUserDataFile(filename);
                    break;
            }
        }

        /// <summary>
        /// The UpdateUserDataFiles updates the files in the given folder folder.
        /// </summary>
        /// <param name="folder">The folder within the application folder.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        public static void UpdateUserDataFiles(string folder, string filter)
        {
            // FindFiles returns the union of installation and user files, so removed installation
            // files are still visited and can be deleted as Removable.
            List<string> files = FindFiles(folder, filter);
            foreach (string filename in files)
            {
                UpdateUserDataFile(filename);
            }
        }

        /// <summary>
        /// The DeleteUserDataFile deletes the current file from user data folder.
        /// </summary>
        /// <param name="filename">The item to delete.</param>
        /// <remarks>
        /// The DeleteUserDataFile will remove all version files referenced by the current version
        /// to the file passed as parameter.
        /// </remarks>
        public static void DeleteUserDataFile(string filename)
        {
            //get the correct rel path
            string rel = AsRelativeFile(filename);
            // Only the user data side is touched; the installation copy is never deleted here.
            string userFile = EnvironmentBase.UserDataPath + @"\" + rel;
            string versionFile = AsVersionFile(userFile);
            FileInfo fi = new FileInfo(userFile);
            FileInfo fiv = new FileInfo(versionFile);
            // The read-only flag is cleared before Delete, because FileInfo.Delete throws on a
            // read-only file.
            if (fi.Exists)
            {
                //remove read-only attribute if in place
                if (fi.IsReadOnly)
                {
                    fi.Attributes ^= FileAttributes.ReadOnly;
                }
                fi.Delete();
            }
            if (fiv.Exists)
            {
                //remove read-only attribute if in place
                if (fiv.IsReadOnly)
                {
                    fiv.Attributes ^= FileAttributes.ReadOnly;
                }
                fiv.Delete();
            }
        }

        /// <summary>
        /// The DeleteUserDataFiles deletes the files in the folder given.
        /// </summary>
        /// <param name="folder">The folder within the application folder.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        public static void DeleteUserDataFiles(string folder, string filter)
        {
            List<string> files = FindFiles(folder, filter);
            foreach (string filename in files)
            {
                DeleteUserDataFile(filename);
            }
        }

        /// <summary>
        /// The CreateFolder method creates this folder and parents (if needed) 
        /// if it isn´t created already.
        /// </summary>
        /// <param name="folder">The folder to create.</param>
        /// <note type="note">
        /// If the specified folder name referes to an existing file
        /// exception will throw.
        /// </note>
        /// <remarks>
        /// The folder specified can be absolute or relative to the application folder, 
        /// CreateFolder will create directory relative to UserDataFolder.
        /// </remarks>
        public static void CreateFolder(string folder)
        {
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
            {
                // Parents are created from the top down by recursion, and the recursion stops once
                // an existing parent is reached.
                DirectoryInfo parent = directory.Parent;
                // Parent is null for a root path; a missing drive root is not guarded here.
                if (!parent.Exists)
                {
                    CreateFolder(parent.FullName);
                }
                directory.Create();
            }
        }


        /// <summary>
        /// The CreateUserDataFolder method creates the user data folder and parents (if needed) 
        /// if it isn´t created already.
        /// </summary>
        /// <param name="folder">The user data folder to create.</param>
        /// <note type="note">
        /// If the specified folder name referes to an existing file
        /// exception will throw.
        /// </note>
        /// <remarks>
        /// The folder specified can be absolute or relative to the application folder, 
        /// CreateFolder will create directory relative to UserDataFolder.
        /// </remarks>
        public static void CreateUserDataFolder(string folder)
        {
            string userFolder = EnvironmentBase.UserDataPath + @"\" + AsRelativeFolder(folder);
            CreateFolder(userFolder);
        }

        /// <summary>
        /// The DeleteFolder method deletes the folder with the complete path specified. 
        /// </summary>
        /// <param name="fullname">The name of the folder to delete.</param>
        /// <note type="note">
        /// If the folder does not exist, no actions are performed.
        /// </note>
        private static void DeleteFolder(string fullname)
        {
            DirectoryInfo directory = new DirectoryInfo(fullname);
            if (directory.Exists)
            {
                // The true argument deletes recursively, so the whole subtree of the user data
                // folder is removed.
                directory.Delete(true);
            }
        }
        /// <summary>
        /// The DeleteUserDataFolder deletes the folder with the path specified and realtive to uaer data.
        /// </summary>
        /// <param name="userDataFolder">The name of the folder to delete.</param>
        public static void DeleteUserDataFolder(string userDataFolder)
        {
            // The input is turned into a relative path first, so this can only delete under
            // UserDataPath.
            string userFolder = EnvironmentBase.UserDataPath + @"\" + AsRelativeFolder(userDataFolder);
            DeleteFolder(userFolder);
        }

        /// <summary>
        /// The FindFolders method finds the folders in the shadow (prior) folder and the 
        /// current application user data.
        /// </summary>
        /// <param name="folder">The folder to search.</param>
        /// <param name="includeSubfolders">Whether to include subfolders in search</param>
        /// <param name="location">The configuration locition to search (AppPath or to the User Data location)</param>
        /// <returns>A list of relative folders, containing all folders found.</returns>
        private static List<string> FindFolders(string folder, bool includeSubfolders, ConfigFileLocation location)
        {
            List<string> folders = new List<string>();
            //rebuild folder to work with
            string shadowFolder = AsRelativeFolder(folder);
            string appPath = EnvironmentBase.AppPath;
            if (location == ConfigFileLocation.UserData)
            {
                appPath = EnvironmentBase.UserDataPath;
            }
            //first find the shadow folder - no problem if it doesnt exists - we just give the real one
            if (!Directory.Exists(appPath + @"\" + shadowFolder))
            {
                return folders;
            }
            // The folder name is passed as the search pattern, so only an exact top-level match or
            // a wildcard match is found, and nested relative paths never match.
            string[] shadow = Directory.GetDirectories(appPath, shadowFolder, SearchOption.TopDirectoryOnly);
            List<string> folders3 = new List<string>();
            folders3.AddRange(shadow);
            if (includeSubfolders)
            {
                foreach (string shadowDir in shadow)
                {
                    // With subfolders asked for, every level below each match is added.
                    folders3.AddRange(FindAllSubFolders(shadowDir));
                }
            }

            foreach (string folder3 in folders3)
            {
                // The results are turned into relative paths, so the same folder in both roots
                // gives one entry.
                shadowFolder = AsRelativeFolder(folder3);
                if (!folders.Contains(shadowFolder))
                {
                    folders.Add(shadowFolder);
                }
            }
            return folders;
        }
        /// <summary>
        /// The FindFolders method finds the folders in the shadow (prior) folder and the 
        /// current application user data.
        /// </summary>
        /// <param name="folder">The folder to search.</param>
        /// <param name="includeSubfolders">Whether to include subfolders in search</param>
        /// <returns>A list of relative folders, containing all folders found.</returns>
        public static List<string> FindFolders(string folder, bool includeSubfolders)
        {
            List<string> relFolders = new List<string>();
            string relFolder = AsRelativeFolder(folder);

            // Installation folders come first; user data folders are only added when they are not
            // already listed.
            List<string> appFolders = FindFolders(folder, includeSubfolders, ConfigFileLocation.App);
            List<string> udFolders = FindFolders(folder, includeSubfolders, ConfigFileLocation.UserData);

            relFolders.AddRange(appFolders);
            foreach (string dataFolder in udFolders)
            {
                if (!relFolders.Contains(dataFolder))
                {
                    relFolders.Add(dataFolder);
                }
            }

            return relFolders;
        }
        /// <summary>
        /// The FindFolders method finds the folders in the shadow (prior) folder and the 
        /// current application user data.
        /// </summary>
        /// <param name="folder">The folder to search.</param>
        /// <returns>A list of relative folders, containing all folders found.</returns>
        public static List<string> FindFolders(string folder)
        {
            return FindFolders(folder, false);
        }

        /// <summary>
        /// Finds and returns all subfolders of <paramref name="rootFolder"/>
        /// </summary>
        /// <param name="rootFolder">The folder to start searching in.</param>
        /// <returns>All folders below the root folder.</returns>
        private static List<string> FindAllSubFolders(string rootFolder)
        {
            // Depth-first order is not kept: each level's direct children are listed before all of
            // their descendants.
            List<string> subDirs = new List<string>();
            List<string> nestedSubDirs = new List<string>();

            string[] dirs = Directory.GetDirectories(rootFolder);
            subDirs.AddRange(dirs);

            foreach (string dir in subDirs)
            {
                nestedSubDirs.AddRange(FindAllSubFolders(dir));
            }
            subDirs.AddRange(nestedSubDirs);

            return subDirs;
        }

        /// <summary>
        /// The FindFiles method overrides the search files in the reference folders.
        /// </summary>
        /// <param name="folder">The folder within the application folder.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <param name="location">Application data folder to search within.</param>
        /// <param name="searchOption">Search only top directory, or all sub directories.</param>
        /// <param name="returnFullName">Should return fullname or just filename.</param>
        /// <returns>A list of files found in all relative folders.</returns>
        private static List<string> FindFiles(string folder, string filter, ConfigFileLocation location, SearchOption searchOption, bool returnFullName = false)
        {
            List<string> files = new List<string>();
            //rebuild folder to work with
            string appPath = EnvironmentBase.AppPath;
            if (location == ConfigFileLocation.UserData)
            {
                appPath = EnvironmentBase.UserDataPath;
            }
            //First combine the app path with the folder - no problems if the folder is allready an absolut path
            string testFolder = folder;
            // A rooted folder is used as it is, and the location then has no effect; UserDefined
            // depends on this, since it adds no root of its own.
            if (!Path.IsPathRooted(testFolder))
            {
                testFolder = Path.Combine(appPath, AsRelativeFolder(folder));
            }

            
            //first find the shadow folder - no problem if it doesnt exists - we just give the real one
            if (!Directory.Exists(testFolder))
            {
                return files;
            }

            string[] shadow;
            try
            {
                shadow = Directory.GetFiles(testFolder, filter, searchOption);
                // Relative names are made with AsRelativeFile, so a match under either root looks
                // the same, which lets the public overload merge them.
                foreach (string file in shadow)
                {
                    string resultFile = file;
                    if (!returnFullName)
                    {
                        resultFile = AsRelativeFile(file);
                    }

                    if (!files.Contains(resultFile))
                    {
                        files.Add(resultFile);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                m_Log.Warn("Logged in Windows User don't have access to folder", e);
            }
            catch (DirectoryNotFoundException e)
            {
                m_Log.Warn("Directory don't exist!", e);
            }
            catch (IOException e)
            {
                m_Log.Warn("A network error has occurred", e);
            }

            return files;
        }

        /// <summary>
        /// The FindFiles method finds all files in the shadow and current applicaiton user data.
        /// </summary>
        /// <param name="folder">The folder within the current Application Folder to search.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <returns>A list of files found in all relative folders.</returns>
        public static List<string> FindFiles(string folder, string filter)
        {
            //Look on the appointed location for this version (top only)
            List<string> appResources = FindFiles(folder, filter, ConfigFileLocation.App, SearchOption.TopDirectoryOnly);

            //look in the user data as well.
            List<string> dataResources = FindFiles(folder, filter, ConfigFileLocation.UserData, SearchOption.TopDirectoryOnly);
            List<string> allResources = new List<string>(appResources);

            // Case-sensitive Contains is used for the merge, so names that differ only in case
            // appear twice.
            foreach (string addResource in dataResources)
            {
                if (!allResources.Contains(addResource))
                {
                    allResources.Add(addResource);
                }
            }

            return allResources;
        }

        /// <summary>
        /// The FindFiles method finds all files in the shadow and current applicaiton user data.
        /// </summary>
        /// <param name="folders">An array of specific folders to search.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <returns>A list of files found in all relative folders.</returns>
        public static List<string> FindFiles(IEnumerable<string> folders, string filter)
        {
            List<string> files = new List<string>();
            foreach (var folder in folders)
            {
                // No duplicates are removed across folders; the same relative file can appear once
                // for each folder given.
                files.AddRange(FindFiles(folder, filter));
            }

            return files;
        }

        public static List<string> FindFullNameFiles(IEnumerable<string> folders, string filter, SearchOption searchOption, bool includeDuplicates = false)
        {
            List<string> files = new List<string>();
            foreach (string folder in folders)
            {
                // Full paths are returned. When includeDuplicates is false, the first folder in
                // the given order wins for each file name, ignoring case.
                var newFiles = FindFiles(folder, filter, ConfigFileLocation.UserDefined, searchOption, true);
                foreach (string newFile in newFiles)
                {
                    string fileName = Path.GetFileName(newFile);
                    if (includeDuplicates || !IsFileNameFileInList(fileName, files))
                    {
                        files.Add(newFile);
                    }
                }
            }

            return files;
        }

        private static bool IsFileNameFileInList(string filename, IEnumerable<string> files)
        {
            return files.Any(file => filename.Equals(Path.GetFileName(file), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The FindAppFiles method finds all files only in the application folder and the subfolders.
        /// </summary>
        /// <param name="folder">The folder to search for files</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <param name="returnFullName">Should the filenames be returned as fullnames or just filenames?</param>
        /// <returns>A list of files found at the application folder.</returns>
        public static List<string> FindAppFiles(string folder, string filter, bool returnFullName = false)
        {
            return FindFiles(folder, filter, ConfigFileLocation.App, SearchOption.TopDirectoryOnly, returnFullName);
        }

        /// <summary>
        /// The FindUserDataFiles method finds all files only in the user data application folder and the subfolders.
        /// </summary>
        /// <param name="folder">The folder to search for files</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <param name="returnFullName">Should the filenames be returned as fullnames or just filenames?</param>
        /// <returns>A list of files found at the application folder.</returns>
        public static List<string> FindUserDataFiles(string folder, string filter, bool returnFullName = false)
        {
            return FindFiles(folder, filter, ConfigFileLocation.UserData, SearchOption.TopDirectoryOnly, returnFullName);
        }

        /// <summary>
        /// The FindAllFiles method finds all files in the overrridden folder only.
        /// </summary>
        /// <param name="folder">The folder to search.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <returns>A list of files found in all relative folders.</returns>
        public static List<string> FindAllFiles(string folder, string filter)
        {
            // The folder is used exactly as given, with no mapping to AppPath or UserDataPath.
            List<string> files = new List<string>();
            if (Directory.Exists(folder))
            {
                string[] shadow = Directory.GetFiles(folder, filter, SearchOption.TopDirectoryOnly);
                files.AddRange(shadow);
            }

            return files;
        }

        /// <summary>
        /// The FindAllFiles method finds all files in the overrridden folder only.
        /// </summary>
        /// <param name="folder">The folder to search.</param>
        /// <param name="filter">The search filter for the desired files.</param>
        /// <returns>A list of files found in all relative folders.</returns>
        public static List<string> FindAllFilesForFormat(string folder, string filter,string format)
        {
            List<string> files = new List<string>();
            if (Directory.Exists(folder))
            {
                string[] shadow = Directory.GetFiles(folder, filter, SearchOption.TopDirectoryOnly);
                foreach(string file in shadow)
                {
                    string fileExtension = "";
                    if(fileExtension==format)
                    { 
                        files.Add(file);
                    }
                }
                return files;
            }

            // Returns null, not an empty list, when the folder does not exist, which is unlike the
            // other Find methods.
            return null;
        }

        #endregion

        private enum ConfigFileLocation
        {
            App = 0,
            UserData = 1,
            UserDefined = 2,
        }
    }
}
