/*
 * Works out which SketchUp file version to use and keeps it in a Version value that is cast to and
 * from int. The value can come from a config string, where Deserialize reads the last
 * underscore-separated token as a year, or from the static ReadFromFile. ReadFromFile weighs a
 * number saved by WriteToFile against the version read from the .skp default value in
 * HKEY_LOCAL_MACHINE. The static path helpers build config file locations under the user data
 * folder for the current country code. Version_2019 is the fallback whenever input is missing or
 * unreadable.
 */
using System;
using System.IO;
using Cyvovo.Core.Application;
using Microsoft.Win32;

/// <summary>
/// see www.sketchup.com
/// </summary>
namespace Cyvovo.Novapoint.ImportExport
{

    /// <summary>
    /// Representation of the version of the SketchUp file.
    /// Supports serializing and de-serializing, reading from the registry, etc..
    /// </summary>
    public class SKPVersion
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SKPVersion(Version version)
        {
            FileVersion = version;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SKPVersion(string version)
        {
            FileVersion = Deserialize(version);
        }

        #endregion Constructors

        #region Properties

        /// <Summary>Gets or sets the file version</summary>
        public Version FileVersion
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Simple implementation of the ToString method
        /// </summary>
        /// <returns>Returns human readable version</returns>
        public override string ToString()
        {
            string desc = FileVersion.ToString();
            // Only the last underscore-separated part is shown, so if the value's text is
            // Version_2019 the result is SketchUp 2019.
            string[] splitted = desc.Split('_');
            int last = splitted.Length - 1;
            return string.Format("SketchUp {0}", splitted[last]);
        }


        /// <summary>
        /// Stream the skp version as string
        /// </summary>
        /// <param name="desc">Description as stored in the configuration files</param>
        protected Version Deserialize(string desc)
        {
            // Null or empty text falls back to Version_2019 instead of failing.
            if (desc == null)
                return Version.Version_2019;

            if (desc.Length == 0)
                return Version.Version_2019;

            string[] splitted = desc.Split('_');

            // get last element
            int last = splitted.Length - 1;
            if (last < 0)
                return Version.Version_2019;
            // For a description such as SketchUp_2017, the last token is 2017, which maps to
            // Version_2017.
            string numberStr = splitted[last];

            int number = 0;
            if (int.TryParse(numberStr, out number))
            {
                switch (number)
                {
                    case 2013:
                        return Version.Version_2013;
                    case 2014:
                        return Version.Version_2014;
                    case 2015:
                        return Version.Version_2015;
                    case 2016:
                        return Version.Version_2016;
                    case 2017:
                        return Version.Version_2017;
                    case 2018:
                        return Version.Version_2018;
                    case 2019:
                        return Version.Version_2019;
                    case 2020:
                        return Version.Version_2020;
                    case 2021:
                        return Version.Version_2021;
                    // A year outside 2013 to 2021 gets the fallback, and so does a token that is
                    // not a number, through the return after the if.
                    default:
                        return Version.Version_2019;
                }
            }

            return Version.Version_2019;
        }
        #endregion Methods

        #region Static methods

        public static Version ReadFromFile(string filePath)
        {
            // The registry is read before the file, so its value is the result when no file exists
            // and is the lower bound otherwise.
            Version versionFromRegistry = GetVersionFromRegistry();

            if (!File.Exists(filePath))
            {
                return versionFromRegistry;
            }

            String referenceStr = File.ReadAllText(filePath);

            int referenceInt = 12;
            // When parsing fails, TryParse sets referenceInt to 0, so the starting value of 12 is
            // never kept.
            int.TryParse(referenceStr, out referenceInt);

            // A registry value of 2021 is returned whatever the file says.
            if (versionFromRegistry == Version.Version_2021)
                return versionFromRegistry;

            // Otherwise the larger of the two int values wins, so the file can raise the version
            // but never lower it below the registry's.
            if (referenceInt < (int)versionFromRegistry)
                return versionFromRegistry;

            return (Version)referenceInt;
        }

        public static void WriteToFile(string filePath, Version version)
        {
            // The version is stored as its int value, the form ReadFromFile parses back.
            int reference = (int)version;
            File.WriteAllText(filePath, reference.ToString());
        }

        /// <summary>
        /// Get the paths to the default configuration directory.
        /// </summary>
        public static String GetUserDataPath()
        {
            String userdataPath = EnvironmentBase.UserDataPath;
            String countryCode = ApplicationBase.Instance.Environment.CountryCode;
            // The result is the user data path followed by Configuration and the country code as a
            // subfolder.
            return Path.Combine(userdataPath, $@"Configuration\{countryCode}");
        }

        /// <summary>
        /// Method to return a .xml path based on the current context
        /// </summary>
        public static string MakeConfigFilePath(String fileName)
        {
            return Path.Combine(GetUserDataPath(), fileName);
        }



        protected static Version GetVersionFromRegistry()
        {
            RegistryKey localMachine = Registry.LocalMachine;

            try
            {
                // Only the machine-wide file class registration is read, not the user's.
                RegistryKey localMachineSoftwareClasses = localMachine.OpenSubKey(@"SOFTWARE\Classes");

                if (localMachineSoftwareClasses == null)
                    return Version.Version_2019;

                RegistryKey skpFile = localMachineSoftwareClasses.OpenSubKey(@".skp");

                string[] names = skpFile.GetValueNames();
                // select default key
                object skpDefault = skpFile?.GetValue(string.Empty);

                if (skpDefault != null)
                {
                    // The default value loses its skpfile text, and the rest is parsed as a
                    // two-digit year, so skpfile20 gives 20 and then Version_2020.
                    string skpStr = skpDefault.ToString().Replace("skpfile", "");
                    int skpVersion = 19;
                    int.TryParse(skpStr, out skpVersion);

                    // An unparsed suffix leaves skpVersion at 0, which falls to the default case
                    // like any number outside 17 to 21.
                    switch (skpVersion)
                    {
                        case 17:
                            return Version.Version_2017;
                        case 18:
                            return Version.Version_2018;
                        case 19:
                            return Version.Version_2019;
                        case 20:
                            return Version.Version_2020;
                        case 21:
                            return Version.Version_2021;
                        default:
                            return Version.Version_2019;
                    }
                }
                else
                {
                    return Version.Version_2019;
                }
            }
            catch
            {
                // Any exception raised while opening or reading the keys, such as a missing .skp
                // key or denied access, gives Version_2019.
                return Version.Version_2019;
            }
        }
        #endregion Static methods

    }
}
