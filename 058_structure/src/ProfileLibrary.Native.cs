using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;
using Microsoft.Win32;

namespace structure
{
    /// <summary>
    /// A library of named profiles, kept in a file (XML, the native records of its profiles); the
    /// library files used last are listed in the current user's registry.
    /// </summary>
    public partial class ProfileLibrary
    {
        private const string RecentLibrariesKey = @"Software\Brimeto\Novapoint\0.0\Tunnel";

        private const int RecentLibrariesCount = 10;

        /// <summary>
        /// A new, empty library (of no file yet).
        /// </summary>
        public ProfileLibrary() : this(null)
        {
        }

        /// <summary>
        /// The library of the file; empty when the file does not exist or cannot be read.
        /// </summary>
        public unsafe ProfileLibrary(string libraryFile)
        {
            m_native = NativeRecord.New<CProfileLibrary>();
            try
            {
                if (System.IO.File.Exists(libraryFile))
                    NativeXml.Read(XElement.Load(libraryFile).Element("Record"), m_native);
            }
            catch (System.Xml.XmlException)
            {
            }
        }

        private unsafe List<IntPtr> Profiles
        {
            get
            {
                List<IntPtr> profiles = NativeRecord.Get<List<IntPtr>>(m_native, "Profiles");
                if (profiles == null)
                    NativeRecord.Set(m_native, "Profiles", profiles = new List<IntPtr>());
                return profiles;
            }
        }

        private static unsafe string NameOf(IntPtr profile)
        {
            return NativeRecord.Get<string>((void*)profile, "Name") ?? "";
        }

        /// <summary>
        /// The library takes the profile (one of a name: it replaces a profile of that name).
        /// </summary>
        public void AddProfile(ILibraryProfileWrapper profile)
        {
            LibraryProfile libraryProfile = profile as LibraryProfile;
            if (libraryProfile == null)
                return;
            DeleteProfile(libraryProfile.Name);
            Profiles.Add(libraryProfile.NativeProfile);
        }

        public unsafe void DeleteProfile(string name)
        {
            foreach (IntPtr profile in Profiles.FindAll(p => NameOf(p) == name))
            {
                Profiles.Remove(profile);
                NativeHeap.Delete((void*)profile);
            }
        }

        /// <summary>
        /// The library's profile of the name (the library keeps it); null without one.
        /// </summary>
        public ILibraryProfileWrapper GetProfile(string name)
        {
            IntPtr found = Profiles.Find(p => NameOf(p) == name);
            if (found == IntPtr.Zero)
                return null;
            LibraryProfile profile = new LibraryProfile();
            profile.NativeProfile = found;
            return profile;
        }

        /// <summary>
        /// The names of the library's profiles, in the order added.
        /// </summary>
        public ArrayList GetProfilesInLibrary()
        {
            ArrayList names = new ArrayList();
            foreach (IntPtr profile in Profiles)
                names.Add(NameOf(profile));
            return names;
        }

        public unsafe bool WriteToFile(string libraryFile)
        {
            try
            {
                new XElement("ProfileLibrary", NativeXml.Write(m_native)).Save(libraryFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The library files used last, the last used first.
        /// </summary>
        public static List<string> GetMostRecentlyUsedFileNames()
        {
            return GetRecentFiles("RecentlyUsedProfileLibraries");
        }

        public static void SetMostRecentlyUsedFileName(string libraryFile)
        {
            SetRecentFile("RecentlyUsedProfileLibraries", libraryFile);
        }

        /// <summary>
        /// The library files of the registry value (profile or curb stone libraries), the last used first.
        /// </summary>
        internal static List<string> GetRecentFiles(string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RecentLibrariesKey))
            {
                string[] files = key == null ? null : key.GetValue(valueName) as string[];
                return files == null ? new List<string>() : new List<string>(files);
            }
        }

        /// <summary>
        /// Puts the file first in the registry value's list of library files, which keeps the last ten.
        /// </summary>
        internal static void SetRecentFile(string valueName, string libraryFile)
        {
            List<string> files = GetRecentFiles(valueName);
            files.RemoveAll(f => string.Equals(f, libraryFile, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, libraryFile);
            if (files.Count > RecentLibrariesCount)
                files.RemoveRange(RecentLibrariesCount, files.Count - RecentLibrariesCount);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RecentLibrariesKey))
                key.SetValue(valueName, files.ToArray(), RegistryValueKind.MultiString);
        }

        /// <summary>
        /// Frees the native profile library once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }
    }
}
