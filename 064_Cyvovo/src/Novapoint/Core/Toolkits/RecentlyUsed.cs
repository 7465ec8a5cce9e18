using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Properties;
using log4net;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    /// <summary>
    /// What the user used last: binders, folders, file filters and coordinate systems, newest first,
    /// kept in the user's settings.
    /// </summary>
    public static class RecentlyUsed
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The most entries a list keeps; older ones drop off its end.
        /// </summary>
        private const int MaxEntries = 10;

        private static List<string> m_CustomCrsLocations;

        /// <summary>
        /// Raised when the list of recently used binders has changed.
        /// </summary>
        public static event EventHandler RecentlyUsedBindersChanged;

        /// <summary>
        /// The recently used binders, the most recent first. Binders whose file is gone are left out.
        /// </summary>
        public static List<DocumentInformation> RecentlyUsedBinders
        {
            get
            {
                var result = new List<DocumentInformation>();
                if (string.IsNullOrEmpty(Settings.Default.RecentlyUsedBinders))
                    return result;

                var doc = new XmlDocument();
                try
                {
                    doc.LoadXml(Settings.Default.RecentlyUsedBinders);
                }
                catch (XmlException e)
                {
                    m_Log.Warn("Recently used binders could not be read", e);
                    return result;
                }
                foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    if (File.Exists(element.GetAttribute("Path")))
                        result.Add(DocumentInformation.CreateFromXml(element));
                }
                return result;
            }
        }

        /// <summary>
        /// Puts a binder first in the recently used binders.
        /// </summary>
        /// <param name="filename">The binder file.</param>
        /// <param name="name">The binder's name.</param>
        public static void AddRecentlyUsedBinder(string filename, string name)
        {
            var binders = RecentlyUsedBinders;
            binders.RemoveAll(b => string.Equals(b.Path, filename, StringComparison.OrdinalIgnoreCase));
            binders.Insert(0, new DocumentInformation(filename, name));

            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("RecentlyUsedBinders");
                foreach (var binder in binders.Take(MaxEntries))
                {
                    writer.WriteStartElement("Binder");
                    binder.WriteToXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            Settings.Default.RecentlyUsedBinders = text.ToString();
            Settings.Default.Save();

            RecentlyUsedBindersChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// The filter last chosen when opening a workset.
        /// </summary>
        public static string WorksetFilter
        {
            get { return Settings.Default.RecentlyUsedWorksetFilter; }
            set { Settings.Default.RecentlyUsedWorksetFilter = value; Settings.Default.Save(); }
        }

        /// <summary>
        /// The filter last chosen when importing or exporting a file.
        /// </summary>
        public static string AdapterFilter
        {
            get { return Settings.Default.RecentlyUsedAdapterFilter; }
            set { Settings.Default.RecentlyUsedAdapterFilter = value; Settings.Default.Save(); }
        }

        /// <summary>
        /// The folder a workset was last opened from.
        /// </summary>
        public static string WorksetFolder
        {
            get { return Settings.Default.RecentlyUsedWorksetFolder; }
            set { Settings.Default.RecentlyUsedWorksetFolder = value; Settings.Default.Save(); }
        }

        /// <summary>
        /// The folder a file was last imported from or exported to.
        /// </summary>
        public static string FileFolder
        {
            get { return Settings.Default.RecentlyUsedFileFolder; }
            set { Settings.Default.RecentlyUsedFileFolder = value; Settings.Default.Save(); }
        }

        /// <summary>
        /// The folder a binder was last opened from or saved to.
        /// </summary>
        public static string BinderFolder
        {
            get { return Settings.Default.RecentlyUsedBinderFolder; }
            set { Settings.Default.RecentlyUsedBinderFolder = value; Settings.Default.Save(); }
        }

        /// <summary>
        /// The custom CRS files last imported, the most recent first.
        /// </summary>
        public static IEnumerable<string> CustomCrsImportFiles
        {
            get { return Read(Settings.Default.RecentlyUsedCustomCrsImportFiles); }
        }

        /// <summary>
        /// Puts a custom CRS file first in the recently imported ones.
        /// </summary>
        public static void CustomCrsImportFile(string filename)
        {
            Settings.Default.RecentlyUsedCustomCrsImportFiles = PutFirst(Settings.Default.RecentlyUsedCustomCrsImportFiles, filename);
            Settings.Default.Save();
        }

        /// <summary>
        /// The coordinate systems of the coordinate system library last used, each encoded as its CRS
        /// packages, the most recent first.
        /// </summary>
        public static IEnumerable<string> TglCoordinateSystems
        {
            get { return Read(Settings.Default.RecentlyUsedTglCoordinateSystems); }
        }

        /// <summary>
        /// Puts a coordinate system (its CRS packages encoded) first in the recently used ones.
        /// </summary>
        public static void TglCoordinateSystem(string encodedCrsPackages)
        {
            Settings.Default.RecentlyUsedTglCoordinateSystems = PutFirst(Settings.Default.RecentlyUsedTglCoordinateSystems, encodedCrsPackages);
            Settings.Default.Save();
        }

        /// <summary>
        /// The custom CRS files last used, the most recent first. A caller that changes the list
        /// stores it with <see cref="UpdateCustomCrsLocation"/>.
        /// </summary>
        public static List<string> CustomCrsLocations
        {
            get { return m_CustomCrsLocations ?? (m_CustomCrsLocations = Read(Settings.Default.RecentlyUsedCustomCrsLocations).ToList()); }
        }

        /// <summary>
        /// Puts a custom CRS file first in the recently used ones.
        /// </summary>
        public static void CustomCrsLocation(string filename)
        {
            CustomCrsLocations.RemoveAll(f => string.Equals(f, filename, StringComparison.OrdinalIgnoreCase));
            CustomCrsLocations.Insert(0, filename);
            UpdateCustomCrsLocation();
        }

        /// <summary>
        /// Stores the list of <see cref="CustomCrsLocations"/> as it is now.
        /// </summary>
        public static void UpdateCustomCrsLocation()
        {
            var locations = new StringCollection();
            locations.AddRange(CustomCrsLocations.Take(MaxEntries).ToArray());
            Settings.Default.RecentlyUsedCustomCrsLocations = locations;
            Settings.Default.Save();
        }

        private static IEnumerable<string> Read(StringCollection values)
        {
            return values == null ? new string[0] : values.Cast<string>().ToArray();
        }

        private static StringCollection PutFirst(StringCollection values, string value)
        {
            var result = new StringCollection { value };
            result.AddRange(Read(values).Where(v => v != value).Take(MaxEntries - 1).ToArray());
            return result;
        }
    }
}
