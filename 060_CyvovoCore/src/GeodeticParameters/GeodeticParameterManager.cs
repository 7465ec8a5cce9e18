namespace Quadri.GeodeticParameters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Cyvovo.Core.CoordinateOperations;
    using log4net;

    /// <summary>
    /// The geodetic parameter registries: XML files in the registries folder, each listing the
    /// coordinate reference systems of one library (e.g. EPSG), and the pre-selection files with
    /// the factory default selections. Also holds which parameters the user has hidden.
    /// </summary>
    public class GeodeticParameterManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string RegistryElement = "GeodeticParameterRegistry";
        private const string PreSelectionsElement = "PreSelections";

        private static readonly object m_Lock = new object();
        private static GeodeticParameterManager m_Instance;

        private static string[] m_RegistriesToIgnore = new string[0];

        private static List<int> m_ProjectedToHide = new List<int>();
        private static List<int> m_VerticalToHide = new List<int>();
        private static List<int> m_CompoundToHide = new List<int>();

        private readonly List<GeodeticParameter_Projected> m_Projected = new List<GeodeticParameter_Projected>();
        private readonly List<GeodeticParameter_Vertical> m_Vertical = new List<GeodeticParameter_Vertical>();
        private readonly List<GeodeticParameter_Compound> m_Compound = new List<GeodeticParameter_Compound>();
        private readonly List<GeodeticParameter_Geodetic> m_Geodetic = new List<GeodeticParameter_Geodetic>();
        private readonly List<PreSelectedParametersDefinition> m_PreSelections = new List<PreSelectedParametersDefinition>();
        private readonly List<string> m_Registries = new List<string>();
        private readonly List<string> m_Libraries = new List<string>();

        private GeodeticParameterManager()
        {
        }

        /// <summary>
        /// The folder the registries are read from: the installed registries of the configuration
        /// beside the program, Configuration\Default\GeodeticParameterRegistries.
        /// </summary>
        public static string RegistriesFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "GeodeticParameterRegistries"); }
        }

        /// <summary>
        /// The registries as read, loaded on first use.
        /// </summary>
        public static GeodeticParameterManager Instance
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_Instance == null)
                        m_Instance = Load(RegistriesFolder);
                    return m_Instance;
                }
            }
        }

        /// <summary>
        /// Reads the registries again, e.g. after the files in the folder changed.
        /// </summary>
        internal static void Reload()
        {
            lock (m_Lock)
            {
                m_Instance = null;
            }
        }

        #region Registries on disc

        /// <summary>
        /// File names of the registries in the folder, pre-selection files not included.
        /// </summary>
        public static string[] GeodeticParameterRegistriesOnDiscExceptPreSelections
        {
            get
            {
                if (!Directory.Exists(RegistriesFolder))
                    return new string[0];
                return Directory.GetFiles(RegistriesFolder, "*.xml")
                    .Where(file => RootName(file) == RegistryElement)
                    .Select(Path.GetFileName)
                    .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                    .ToArray();
            }
        }

        /// <summary>
        /// File names of the registries the user chose not to use, separated by ';'. Setting it
        /// reads the registries again.
        /// </summary>
        public static string GeodeticParameterRegistriesToIgnore
        {
            get { return string.Join(";", m_RegistriesToIgnore); }
            set
            {
                m_RegistriesToIgnore = (value ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Reload();
            }
        }

        /// <summary>
        /// File names of the registries in use.
        /// </summary>
        public static string[] GeodeticParameterRegistries
        {
            get { return Instance.m_Registries.ToArray(); }
        }

        private static string RootName(string file)
        {
            try
            {
                using (var reader = System.Xml.XmlReader.Create(file))
                {
                    reader.MoveToContent();
                    return reader.LocalName;
                }
            }
            catch (Exception ex)
            {
                m_Log.Warn("Not a geodetic parameter file: " + file, ex);
                return null;
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// The libraries (authorities) of the registries in use, e.g. "EPSG".
        /// </summary>
        public IEnumerable<string> Libraries
        {
            get { return m_Libraries; }
        }

        public IEnumerable<GeodeticParameter_Projected> AllProjectedGeodeticParameters
        {
            get { return m_Projected; }
        }

        public IEnumerable<GeodeticParameter_Vertical> AllVerticalGeodeticParameters
        {
            get { return m_Vertical; }
        }

        public IEnumerable<GeodeticParameter_Compound> AllCompoundGeodeticParameters
        {
            get { return m_Compound; }
        }

        public IEnumerable<GeodeticParameter_Geodetic> AllGeodeticGeodeticParameters
        {
            get { return m_Geodetic; }
        }

        /// <summary>
        /// The projected parameters the user has not hidden.
        /// </summary>
        public IEnumerable<GeodeticParameter_Projected> ProjectedGeodeticParameters
        {
            get { return m_Projected.Where(p => !ProjectedGeodeticParametersToHide.Contains(p.Id)); }
        }

        public IEnumerable<GeodeticParameter_Vertical> VerticalGeodeticParameters
        {
            get { return m_Vertical.Where(p => !VerticalGeodeticParametersToHide.Contains(p.Id)); }
        }

        public IEnumerable<GeodeticParameter_Compound> CompoundGeodeticParameters
        {
            get { return m_Compound.Where(p => !CompoundGeodeticParametersToHide.Contains(p.Id)); }
        }

        public IEnumerable<GeodeticParameter_Geodetic> GeodeticGeodeticParameters
        {
            get { return m_Geodetic; }
        }

        #endregion

        #region Hidden parameters and factory defaults

        /// <summary>
        /// Ids of the projected parameters the user has hidden.
        /// </summary>
        public static List<int> ProjectedGeodeticParametersToHide
        {
            get { return m_ProjectedToHide; }
            set { m_ProjectedToHide = value ?? new List<int>(); }
        }

        public static List<int> VerticalGeodeticParametersToHide
        {
            get { return m_VerticalToHide; }
            set { m_VerticalToHide = value ?? new List<int>(); }
        }

        public static List<int> CompoundGeodeticParametersToHide
        {
            get { return m_CompoundToHide; }
            set { m_CompoundToHide = value ?? new List<int>(); }
        }

        /// <summary>
        /// The factory default selections of the pre-selection files.
        /// </summary>
        public static List<PreSelectedParametersDefinition> FactoryDefaultsDefinitions
        {
            get { return Instance.m_PreSelections; }
        }

        /// <summary>
        /// Hides every parameter the definition does not list. A kind the definition lists
        /// nothing of is shown in full.
        /// </summary>
        public static void SetFactoryDefaultsToGeodeticParameterValues(PreSelectedParametersDefinition definition)
        {
            GeodeticParameterManager manager = Instance;
            ProjectedGeodeticParametersToHide = HideAllBut(manager.m_Projected, definition.ProjectedGeodeticParameterValuesToShow);
            VerticalGeodeticParametersToHide = HideAllBut(manager.m_Vertical, definition.VerticalGeodeticParameterValuesToShow);
            CompoundGeodeticParametersToHide = HideAllBut(manager.m_Compound, definition.CompoundGeodeticParameterValuesToShow);
        }

        private static List<int> HideAllBut(IEnumerable<GeodeticParameter_BaseClass> parameters, List<int> toShow)
        {
            if (toShow.Count == 0)
                return new List<int>();
            return parameters.Select(p => p.Id).Where(id => !toShow.Contains(id)).Distinct().ToList();
        }

        #endregion

        #region Reading

        private static GeodeticParameterManager Load(string folder)
        {
            var manager = new GeodeticParameterManager();
            if (!Directory.Exists(folder))
            {
                m_Log.Warn("Geodetic parameter registries folder not found: " + folder);
                return manager;
            }

            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    XElement root = XDocument.Load(file).Root;
                    if (root == null)
                        continue;
                    if (root.Name.LocalName == RegistryElement)
                    {
                        if (m_RegistriesToIgnore.Contains(Path.GetFileName(file), StringComparer.OrdinalIgnoreCase))
                            continue;
                        manager.ReadRegistry(root, Path.GetFileName(file));
                        manager.m_Registries.Add(Path.GetFileName(file));
                    }
                    else if (root.Name.LocalName == PreSelectionsElement)
                    {
                        manager.ReadPreSelections(root);
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Error("Failed to read geodetic parameter file " + file, ex);
                }
            }

            foreach (GeodeticParameter_Compound compound in manager.m_Compound)
            {
                compound.ProjectedGeodeticParameter = manager.m_Projected.FirstOrDefault(p => p.Library == compound.Library && p.Id == compound.ReferencedProjectedGeodeticParameterId);
                compound.VerticalGeodeticParameter = manager.m_Vertical.FirstOrDefault(p => p.Library == compound.Library && p.Id == compound.ReferencedVerticalGeodeticParameterId);
            }
            return manager;
        }

        private void ReadRegistry(XElement root, string fileName)
        {
            string library = (string)root.Attribute("Library") ?? "EPSG";
            if (!m_Libraries.Contains(library, StringComparer.OrdinalIgnoreCase))
                m_Libraries.Add(library);

            foreach (XElement element in root.Elements())
            {
                int id = (int?)element.Attribute("Id") ?? 0;
                string name = (string)element.Attribute("Name");
                switch (element.Name.LocalName)
                {
                    case "Projected":
                        m_Projected.Add(new GeodeticParameter_Projected
                        {
                            Id = id, Name = name, Library = library, Origin = fileName,
                            GroupName = (string)element.Attribute("GroupName"),
                            Unit = ReadUnit(element),
                            EpsgId = (int?)element.Attribute("Epsg") ?? id,
                            Wkt = ((string)element.Element("Wkt"))?.Trim(),
                        });
                        break;
                    case "Vertical":
                        m_Vertical.Add(new GeodeticParameter_Vertical
                        {
                            Id = id, Name = name, Library = library, Origin = fileName,
                            Datum = (string)element.Attribute("Datum"),
                            Unit = ReadUnit(element),
                            EpsgId = (int?)element.Attribute("Epsg") ?? id,
                        });
                        break;
                    case "Compound":
                        m_Compound.Add(new GeodeticParameter_Compound
                        {
                            Id = id, Name = name, Library = library, Origin = fileName,
                            ReferencedProjectedGeodeticParameterId = (int?)element.Attribute("Projected") ?? 0,
                            ReferencedVerticalGeodeticParameterId = (int?)element.Attribute("Vertical") ?? 0,
                        });
                        break;
                    case "Geodetic":
                        m_Geodetic.Add(new GeodeticParameter_Geodetic
                        {
                            Id = id, Name = name, Library = library, Origin = fileName,
                            Wkt = ((string)element.Element("Wkt"))?.Trim(),
                        });
                        break;
                }
            }
        }

        private static Unit ReadUnit(XElement element)
        {
            Unit unit;
            return Enum.TryParse((string)element.Attribute("Unit"), true, out unit) ? unit : Unit.Unknown;
        }

        private void ReadPreSelections(XElement root)
        {
            foreach (XElement element in root.Elements("PreSelection"))
            {
                var definition = new PreSelectedParametersDefinition
                {
                    Name = (string)element.Attribute("Name") ?? string.Empty,
                    Description = ((string)element.Element("Description"))?.Trim() ?? string.Empty,
                    VisibleInConfiguration = (string)element.Attribute("VisibleInConfiguration") ?? string.Empty,
                    DefaultToConfiguration = (string)element.Attribute("DefaultToConfiguration") ?? string.Empty,
                };
                definition.ProjectedGeodeticParameterValuesToShow.AddRange(ReadIds(element.Element("Projected")));
                definition.VerticalGeodeticParameterValuesToShow.AddRange(ReadIds(element.Element("Vertical")));
                definition.CompoundGeodeticParameterValuesToShow.AddRange(ReadIds(element.Element("Compound")));
                m_PreSelections.Add(definition);
            }
        }

        private static IEnumerable<int> ReadIds(XElement element)
        {
            if (element == null)
                yield break;
            foreach (string part in element.Value.Split(new[] { ';', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    yield return id;
            }
        }

        #endregion
    }
}
