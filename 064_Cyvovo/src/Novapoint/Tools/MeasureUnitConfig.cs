/*
 * Maps QuadriMeasure values to MEASURE_XXX names and translated display names, and supplies the
 * unit strings offered for each measure in the current environment's country. A shared instance is
 * created at type initialization. Its constructor builds the name-to-measure index from the enum
 * names, then reads MeasureUnitConfiguration.csv from the default config folder into a per-country
 * table. GetAvailableUnits returns a fixed unit for distance, area and volume, and falls back to
 * the CSV table only for other measures. AvailableMeasures builds a sorted list of Measure entries
 * on first access and caches it, and ParseQuadriMeasure looks names up in that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// A measure in this class is a translation between QuadriMeasure enum and MEASURE_XXX_x string constants, defined in CommonTaskSerializer-class.
    /// 
    /// The pair QuadriMeasure and "MEASURE_XXX_x" string constant defines the supported geodetic measures.
    /// A list of these measures are dynamically created by that QuadriMeasure enum values are used to create a "MEASURE_XXX_x" string constant.
    /// </summary>
    public class MeasureUnitConfig
    {
        #region Private Attributes

        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance is
        /// built while m_measure2DisplayPriority is still null; the instance constructor must not
        /// read it.
        /// </summary>
        private static MeasureUnitConfig m_ins = new MeasureUnitConfig();
        /// <summary>
        /// Keyed by country column header, then by measure, giving unit strings. Country keys
        /// compare case-insensitively, and the whole table is replaced each time Load runs.
        /// </summary>
        private Dictionary<string, Dictionary<QuadriMeasure, List<string>>> m_measureConfig;
        /// <summary>
        /// Built by AvailableMeasures on its first read and never rebuilt, so the translated names
        /// are fixed at that moment.
        /// </summary>
        private List<Measure> m_availableMeasures;
        /// <summary>
        /// Maps each MEASURE_XXX name to its enum value; ParseLine uses it to recognise the first
        /// cell of each CSV row.
        /// </summary>
        private Dictionary<string, QuadriMeasure> m_indexedQuadriMeasureType;
        /// <summary>
        /// Sort rank used by AvailableMeasures: lower numbers come first, and measures not listed
        /// go last.
        /// </summary>
        private static Dictionary<QuadriMeasure, int> m_measure2DisplayPriority;

        #endregion

        /// <summary>
        /// Cells are split on every comma with no quote handling, so a comma inside a cell starts a
        /// new column.
        /// </summary>
        private char[] SplitDelimiter = new[] { ',' };
        /// <summary>
        /// Units within one cell are separated by semicolons.
        /// </summary>
        private char[] UnitDelimiter = new[] { ';' };
        protected Units m_units = new Units();
        #region Construction Methods

        static MeasureUnitConfig()
        {
            m_measure2DisplayPriority = new Dictionary<QuadriMeasure, int>();
            // Ranks follow insertion order, from 0 for NOT_DEFINED_D to 7 for WIDTH_D.
            int i = 0;
            m_measure2DisplayPriority.Add(QuadriMeasure.NOT_DEFINED_D, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.MAREA_PROJECTED_G, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.length_I, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.DISTANCE_D, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.AREA_I, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.VOLUME_D, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.HEIGHT_D, i++);
            m_measure2DisplayPriority.Add(QuadriMeasure.WIDTH_D, i++);
        }


        protected MeasureUnitConfig()
        {

            m_indexedQuadriMeasureType = new Dictionary<string, QuadriMeasure>();
            Array enumArray = Enum.GetValues(typeof(QuadriMeasure));
            foreach (var value in enumArray)
            {
                string s = Enum.GetName(typeof(QuadriMeasure), value);
                // For example, DISTANCE_D becomes MEASURE_DISTANCE. Dictionary.Add throws if two
                // enum names produce the same key.
                s = "MEASURE_" + s.Substring(0, s.Length - 2); // Removes trailing "_D" or "_I" or "_G": the MEASURE_XXX string constant
                m_indexedQuadriMeasureType.Add(s, (QuadriMeasure)value);
            }

            // Add the two "missing" QuadriMeasure->MEASURE_XXX_X translations
            m_indexedQuadriMeasureType.Add("MEASURE_LENGTH_2D", QuadriMeasure.DISTANCE_D);
            // These are extra names the CSV's first column may use for the 2D and 3D variants;
            // each one maps to an existing enum value.
            m_indexedQuadriMeasureType.Add("MEASURE_LENGTH_3D", QuadriMeasure.DISTANCE_D);
            m_indexedQuadriMeasureType.Add("MEASURE_AREA_2D", QuadriMeasure.AREA_I);
            m_indexedQuadriMeasureType.Add("MEASURE_AREA_3D", QuadriMeasure.DISTANCE_D);

            // Load runs after the index is complete, because ParseLine needs the index to
            // recognise each row's measure.
            Load();
        }

        #endregion Construction Methods


        #region Public Properties

        /// <summary/>
        public static MeasureUnitConfig Instance
        {
            get { return m_ins; }
        }

        /// <summary/>
        public bool DoesCurrentConfigSupportUnit
        {
            get
            {
                // True when the CSV header had a column matching the environment's country code,
                // ignoring case; it says nothing about whether that column holds any units.
                return m_measureConfig != null &&
                       m_measureConfig.ContainsKey(Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode);
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Load the measure and unit settings from configuration
        /// </summary>
        protected void Load()
        {
            // A fresh, empty table exists even when the file is missing or empty, so later lookups
            // simply find nothing instead of meeting null.
            m_measureConfig = new Dictionary<string, Dictionary<QuadriMeasure, List<string>>>(StringComparer.InvariantCultureIgnoreCase);
            String filename = Path.Combine(Core.NovapointConfiguration.DefaultConfigFolder, "MeasureUnitConfiguration.csv");
            if (File.Exists(filename))
            {
                using (StreamReader sr = File.OpenText(filename))
                {
                    if (!sr.EndOfStream)
                    {
                        string header = sr.ReadLine();
                        string[] headerParts = header.Split(SplitDelimiter);
                        // A header with a single column has no country columns, so the rest of the
                        // file is skipped. Every header cell, including the first one above the
                        // measure names, becomes a key, and duplicate headers share one entry.
                        if (headerParts.Length > 1)
                        {
                            for (int i = 0; i < headerParts.Length;i++)
                            {
                                if (!m_measureConfig.ContainsKey(headerParts[i]))
                                {
                                    m_measureConfig.Add(headerParts[i], new Dictionary<QuadriMeasure, List<string>>());
                                }
                            }

                            while (!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();
                                // For example, the header Measure,XX,YY with the row
                                // MEASURE_HEIGHT,m;mm,m gives XX the units [m, mm] and YY the
                                // units [m].
                                ParseLine(line, headerParts);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Parse a line and add units to m_measureConfig
        /// </summary>
        /// <param name="line">one line in the .csv</param>
        /// <param name="headerParts">Available countries</param>
        protected void ParseLine(string line, string[] headerParts)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return;
            }

            string[] parts = line.Split(SplitDelimiter);
            if (parts.Length < 2)
            {
                // Not at least one quadri measure and one unit
                return;
            }

            string type = parts[0].Trim();
            if (string.IsNullOrEmpty(type))
            {
                return;
            }

            QuadriMeasure quadriMeasure;
            // A row whose trimmed first cell is not a known MEASURE_XXX name is skipped silently.
            if (!m_indexedQuadriMeasureType.TryGetValue(type, out quadriMeasure))
            {
                return;
            }
            // j starts at 1 to skip the measure column and stops at the shorter of the header and
            // the row, so extra cells are ignored and a short row fills only its leading
            // countries.
            for (int i = Math.Min(headerParts.Length, parts.Length), j = 1; j < i; j++)
            {
                List<string> units = ParseUnits(parts[j]);
                if (units != null && units.Count > 0)
                {
                    Dictionary<QuadriMeasure, List<string>> measureDic = m_measureConfig[headerParts[j]];
                    // The first row that gives units for a measure in a country wins; later rows
                    // for the same measure and country are ignored.
                    if (!measureDic.ContainsKey(quadriMeasure))
                    {
                        measureDic.Add(quadriMeasure, units);
                    }
                }
            }
        }

        /// <summary>
        /// Parse a unit string and split it by ;
        /// </summary>
        /// <param name="unitPart">unit string</param>
        /// <returns>A list of unit strings</returns>
        protected List<string> ParseUnits(string unitPart)
        {
            if (string.IsNullOrEmpty(unitPart))
            {
                return null;
            }

            // Empty pieces, such as those from m;;mm or a trailing semicolon, are dropped, but
            // whitespace-only pieces survive and become empty strings after trimming.
            string[] units = unitPart.Split(UnitDelimiter, StringSplitOptions.RemoveEmptyEntries);
            if (units == null || units.Length == 0)
            {
                return null;
            }

            List<string> unitList = new List<string>(units.Length);
            foreach (string unit in units)
            {
                unitList.Add(unit.Trim());
            }

            return unitList;
        }

        /// <summary>
        /// Get the available units for one measure. Use the country of current user environment.
        /// </summary>
        /// <param name="measure">Measure, e.g. DISTANCE_D</param>
        /// <returns>List of units in string format</returns>
        protected List<string> GetUIUnit(QuadriMeasure measure)
        {
            // Distance, area and volume each get a single unit text from the unit wrapper, for
            // LineDistanceM, AreaM2 and VolumeM3. Every other measure returns null, so callers
            // fall back to the CSV.
            List<string> unitStrings = null;
            switch (measure)
            {
                case QuadriMeasure.DISTANCE_D:
                    unitStrings = new List<string>();
                    unitStrings.Add(m_units.Distance.GetUnitText(DistanceType.LineDistanceM));
                    break;
                case QuadriMeasure.AREA_I:
                    unitStrings = new List<string>();
                    unitStrings.Add(m_units.Area.GetUnitText(AreaType.AreaM2));
                    break;
                case QuadriMeasure.VOLUME_D:
                    unitStrings = new List<string>();
                    unitStrings.Add(m_units.Volume.GetUnitText(VolumeType.VolumeM3));
                    break;
            }

            return unitStrings;
        }
        /// <summary>
        /// Get the available units for one measure. Use the country of current user environment.
        /// </summary>
        /// <param name="measure">Measure, e.g. DISTANCE_D</param>
        /// <returns>List of units in string format</returns>
        public List<string> GetAvailableUnits(QuadriMeasure measure)
        {
            // A non-null result from GetUIUnit takes precedence, so CSV entries for distance, area
            // and volume are never returned from here.
            List<string> units = GetUIUnit(measure);
            if (units != null)
            {
                return units;
            }

            Dictionary<QuadriMeasure, List<string>> dic;
            // The stored list is returned as it is, so a caller that modifies it also modifies the
            // table. Null means no units are known for this country and measure.
            if (m_measureConfig.TryGetValue(Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode, out dic))
            {
                if (dic.TryGetValue(measure, out units))
                {
                    return units;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the available units for one measure. Use the country of current user environment.
        /// </summary>
        /// <param name="measure">measure, e.g. DISTANCE_D</param>
        /// <returns>List of units in string format</returns>
        public List<string> GetAvailableUnits(Measure measure)
        {
            // Same lookup as the QuadriMeasure overload, keyed by the measure's Type; a null
            // measure gives null.
            if (measure == null)
            {
                return null;
            }

            List<string> units = GetUIUnit(measure.Type);
            if (units != null)
            {
                return units;
            }

            Dictionary<QuadriMeasure, List<string>> dic;
            if (m_measureConfig.TryGetValue(Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode, out dic))
            {
                if (dic.TryGetValue(measure.Type, out units))
                {
                    return units;
                }
            }

            return null;

        }

        /// <summary>
        /// Get the translation of one measure in current locale
        /// </summary>
        /// <param name="quadriMeasure">MEASURE_XXX string, e.g. MEASURE_LENGTH</param>
        /// <returns>Translation in current locale</returns>
        public static string GetName(string quadriMeasure)
        {
            // Accepts a name with or without the _T suffix; for example, MEASURE_AREA_2D is looked
            // up as MEASURE_AREA_2D_T. ResourceManager.GetString returns null when no resource has
            // that key.
            if (!quadriMeasure.EndsWith("_T"))
            {
                quadriMeasure = quadriMeasure + "_T";
            }

            return Properties.Resources.ResourceManager.GetString(quadriMeasure);
        }

        /// <summary>
        /// Get the translation of one measure in current locale
        /// </summary>
        /// <param name="quadriMeasure">Too be displayed measure</param>
        /// <returns>Translation in current locale</returns>
        public static string GetName(QuadriMeasure quadriMeasure)
        {
            // Resources are keyed by the MEASURE_XXX string constant with "_T", in capitals: the enum name
            // without its suffix ("_D", "_I" or "_G"; Sloping has none).
            string s = typeof(QuadriMeasure).GetEnumName(quadriMeasure);
            // For example, length_I becomes length, is upper-cased into MEASURE_LENGTH, and
            // GetName(string) then looks up MEASURE_LENGTH_T.
            return GetName("MEASURE_" + (s[s.Length - 2] == '_' ? s.Substring(0, s.Length - 2) : s).ToUpperInvariant());
        }

        public List<Measure> AvailableMeasures
        {
            get
            {
                if (m_availableMeasures == null)
                {
                    Type enumType = typeof(QuadriMeasure);
                    Array enumArray = Enum.GetValues(enumType);
                    m_availableMeasures = new List<Measure>(enumArray.Length);
                    foreach (var value in enumArray)
                    {
                        QuadriMeasure type = (QuadriMeasure)value;

                        // Area and distance each become two entries, 2D and 3D, which share one
                        // Type but have distinct TypeNames; every other value becomes a single
                        // entry.
                        if (type == QuadriMeasure.AREA_I)
                        {
                            m_availableMeasures.Add(new Measure((QuadriMeasure)value, "MEASURE_AREA_2D", GetName("MEASURE_AREA_2D_T")));
                            m_availableMeasures.Add(new Measure((QuadriMeasure)value, "MEASURE_AREA_3D", GetName("MEASURE_AREA_3D_T")));
                        }
                        else if (type == QuadriMeasure.DISTANCE_D)
                        {
                            m_availableMeasures.Add(new Measure((QuadriMeasure)value, "MEASURE_LENGTH_2D", GetName("MEASURE_LENGTH_2D_T")));
                            m_availableMeasures.Add(new Measure((QuadriMeasure)value, "MEASURE_LENGTH_3D", GetName("MEASURE_LENGTH_3D_T")));
                        }
                        else
                        {
                            string s = type.ToString();
                            // Unlike GetName(QuadriMeasure), this always strips two characters and
                            // keeps the case. For example, length_I gets the TypeName
                            // MEASURE_length, while its display name is looked up under
                            // MEASURE_LENGTH_T.
                            s = "MEASURE_" + s.Substring(0, s.Length - 2); // Removes trailing "_D" or "_I" or "_G": the MEASURE_XXX string constant
                            m_availableMeasures.Add(new Measure((QuadriMeasure)value, s, GetName((QuadriMeasure)value)));
                        }

                    }

                    // Sorted by display rank, where unlisted types count as Int32.MaxValue and go
                    // last. Ties, such as the two AREA_I entries at rank 4, are broken by
                    // translated Name with the default string comparer.
                    m_availableMeasures.Sort((l, r) =>
                    {
                        int lP;
                        if (!m_measure2DisplayPriority.TryGetValue(l.Type, out lP))
                        {
                            lP = Int32.MaxValue;
                        }

                        int rP;
                        if (!m_measure2DisplayPriority.TryGetValue(r.Type, out rP))
                        {
                            rP = Int32.MaxValue;
                        }

                        int res = Comparer<int>.Default.Compare(lP, rP);

                        if (res == 0)
                        {
                            return Comparer<string>.Default.Compare(l.Name, r.Name);
                        }
                        else
                        {
                            return res;
                        }
                    });
                }

                return m_availableMeasures;
            }
        }

        public Measure ParseQuadriMeasure(string name)
        {
            if (name == null)
            {
                return null;
            }

            // A bare MEASURE_LENGTH or MEASURE_AREA is read as its 3D form, because
            // AvailableMeasures holds only the 2D and 3D names for those types.
            if (name == "MEASURE_LENGTH")
            {
                name = "MEASURE_LENGTH_3D";
            }
            else if (name == "MEASURE_AREA")
            {
                name = "MEASURE_AREA_3D";
            }

            // The match on TypeName is exact and case-sensitive, and the result is null when no
            // entry matches.
            Measure measure = AvailableMeasures.Find(delegate (Measure m) { return m.TypeName == name; });
            return measure;
        }

        #endregion

        /// <summary>
        /// Entries are equal when their TypeName matches, so Type and Name play no part in equality
        /// or hashing.
        /// </summary>
        public class Measure
        {
            public QuadriMeasure Type;
            public string TypeName;
            public string Name;

            public Measure(QuadriMeasure type, string typeName, string name)
            {
                Type = type;
                Name = name;
                TypeName = typeName;
            }

            public override string ToString()
            {
                return Name;
            }

            public override bool Equals(object obj)
            {
                Measure m = obj as Measure; 
                if (m == null)
                {
                    return false;
                }

                return TypeName == m.TypeName;
            }

            public override int GetHashCode()
            {
                return TypeName.GetHashCode();
            }
        }
    }
}
