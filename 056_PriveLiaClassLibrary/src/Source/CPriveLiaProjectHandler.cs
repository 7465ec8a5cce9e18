/*
 * Gives access to the recently used project files and to the road model of the most recent
 * project. Reads and writes go through structure.ProjectFile. A private list can also be written
 * to the current user's registry under the Novapoint key's Tunnel subkey, as numbered values that
 * carry a prefix.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using Novapoint.Environment.Wrapper;


namespace PriveLiaClassLibrary.Source
{
    public class CPriveLiaProjectHandler
    {
        private Microsoft.Win32.RegistryKey m_ProjectFileRegistryKey;
        /// <summary>
        /// This is the most entries written to the registry. Entries past this count are dropped.
        /// </summary>
        private readonly int m_nMostRecentlyUsedMaxCount;
        /// <summary>
        /// This prefix is used to name the registry values, for example a prefix "File" gives
        /// File1, File2 and so on.
        /// </summary>
        private readonly string m_sKeyValuePrefix;
        private ArrayList m_MostRecentlyUsedProjectFiles;

        #region Constructor/destructor
        public CPriveLiaProjectHandler(int nMaxEntries, string keyValuePrefix)
        {
            m_nMostRecentlyUsedMaxCount = nMaxEntries;
            m_sKeyValuePrefix = keyValuePrefix;
            MyMostRecentlyUsedProjectFiles = new ArrayList();
        }
        #endregion

        #region Accessors

        private int MyMostRecentlyUsedMaxCount
        {
            get { return m_nMostRecentlyUsedMaxCount; }
        }

        private string MyKeyValuePrefix
        {
            get { return m_sKeyValuePrefix; }
        }

        private Microsoft.Win32.RegistryKey MyRegistryKey
        {
            get { return m_ProjectFileRegistryKey; }
            set { m_ProjectFileRegistryKey = value; }
        }

        private ArrayList MyMostRecentlyUsedProjectFiles
        {
            get { return m_MostRecentlyUsedProjectFiles; }
            set { m_MostRecentlyUsedProjectFiles = value; }
        }

        private string MyRegistryKeyPath
        {
            get
            {
                return (NpEnviro.GetRegistryKey() + @"\Tunnel\");
            }
        }
        #endregion

        #region registry read/write operations
        /// <summary>
        /// The key is opened with the requested access. If it does not exist it is created, and the
        /// created key can be written to.
        /// </summary>
        private void OpenRegistryKey(bool bWriteAccess)
        {
            MyRegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MyRegistryKeyPath, bWriteAccess);

            if (MyRegistryKey == null)
            {
                MyRegistryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MyRegistryKeyPath);
            }
        }
        #endregion

        #region MostRecentlyUsed methods
        public System.Collections.ArrayList GetRecentlyUsedProjectFiles()
        {
            // The List from structure.ProjectFile is copied into an ArrayList to keep the
            // non-generic return type.
            System.Collections.Generic.List<string> sList = structure.ProjectFile.GetRecentlyUsedPaths();
            System.Collections.ArrayList sArray = new System.Collections.ArrayList();
            foreach (string s in sList)
            {
                sArray.Add(s);
            }

            return sArray;
        }

        public void SetRecentlyUsedProjectFile(string sProjectFileName)
        {
            structure.ProjectFile.SetMostRecentlyUsedPath(sProjectFileName);
        }

        private void WriteMostRecentlyUsedFilesToRegistryKey()
        {
            try
            {
                // Write access is needed because old values are deleted and new ones are set.
                OpenRegistryKey(true);
                // Delete all keynames in the registry
                foreach (string keyName in MyRegistryKey.GetValueNames())
                {
                    // Any value whose name contains the prefix anywhere is deleted, not only names
                    // that start with it.
                    if (keyName.IndexOf(MyKeyValuePrefix, 0) != -1)
                    {
                        MyRegistryKey.DeleteValue(keyName, false);
                    }
                }

                if (MyRegistryKey != null)
                {

                    int count = 0;
                    // Fill in the path for all the recently used files
                    foreach (string file in MyMostRecentlyUsedProjectFiles)
                    {
                        // With a maximum of 2 and three files in the list, only File1 and File2
                        // are written before the method returns; the finally block still closes
                        // the key.
                        if (count >= MyMostRecentlyUsedMaxCount)
                        {
                            return;
                        }
                        // The counter is increased before it is used, so numbering starts at 1.
                        string path = MyKeyValuePrefix + ++count;
                        MyRegistryKey.SetValue(path, file);
                    }
                }
            }
            finally
            {
                if (MyRegistryKey != null)
                {
                    MyRegistryKey.Close();
                }
            }
        }

        public string GetMostRecentlyUsedRoadModelFile()
        {
            structure.ProjectFile sProject = structure.ProjectFile.LoadMostRecentlyUsed();
            // No recent project gives an empty string, not null.
            if (sProject == null)
            {
                return "";
            }
            // The road model path comes from the structure paths the project used most recently;
            // if there are none, an empty string is returned.
            structure.StructurePaths sStructurePaths = sProject.GetMostRecentlyUsedStructurePaths();

            if ((sStructurePaths == null))
            {
                return "";
            }
            else
            {
                return sStructurePaths.GetRoadModelPath();
            }

        }

        public string GetMostRecentlyUsedProjectFile()
        {
            System.Collections.Generic.List<string> sList = structure.ProjectFile.GetRecentlyUsedPaths();
            if (sList.Count > 0)
            {
                // The first path in the list is taken as the most recent one; an empty list gives
                // an empty string.
                return sList[0];
            }

            return "";
        }
        #endregion
    }
}
