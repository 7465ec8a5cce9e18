/*
 * Holds state shared across the library in one lazily created instance that GetSingleton returns.
 * It keeps the current project, task, reference line, structure, chainage range and valid chainage
 * intervals. It also keeps a set of process codes, the execution mode, the task flags and the
 * design context flag. It provides a parser for upgrade version strings and checks of a chainage
 * against the stored intervals. Most members are plain get/set properties; the reference line and
 * the valid chainages must be set before the members that use them are called.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PriveLiaClassLibrary.Source
{
    /// <summary>
    /// For storing globally available information...
    /// </summary>
    public class GlobalData
    {
        #region Attributes
        /// <summary>
        /// Created on the first call to GetSingleton and kept for the life of the process.
        /// </summary>
        private static GlobalData singleInstance;

        /// <summary>
        /// Only the keys are used, as a set. StringDictionary stores keys in lowercase, so codes
        /// that differ only in case count as one.
        /// </summary>
        private StringDictionary m_processCodes;
        private structure.RefLine m_currRefLine;
        private structure.BaseDrawAtt m_DrawAtt;
        private string m_strProjectName;
        private string m_strTaskGUID;
        private string m_strRepository;
        private string m_strBackgrounditory;

        private double m_dFromChainage;
        private double m_dToChainage;

        private string m_strExportLocation;

        private string m_UpgradeVersion;

        /// <summary>
        /// Each pair is an inclusive interval, with First as the lower bound and Second as the
        /// upper one.
        /// </summary>
        private List<structure.CDoublePair> m_validChainages;

        private structure.Structure m_CurrentStructure;

        /// <summary>
        /// Has a getter and setter through IsDCM.
        /// </summary>
        private bool m_IsDCM;                   // true if in Design Context Mode
        private bool m_DevelopDebugMode;

        // Mode of execution
        private int m_ApplicationMode;

        // Task creation
        private UInt32 m_TaskFlags;

        /// <summary>
        /// Raw task creation flags; this class does not read them.
        /// </summary>
        public UInt32 TaskFlags
        {
            get { return m_TaskFlags; }
            set { m_TaskFlags = value; }
        }
        #region Various constants
        /// <summary>
        /// Task category identifiers for use elsewhere; this class does not compare against them.
        /// </summary>
        public const int TASKCATEGORY_UNDEFINED = -1;
        public const int TASKCATEGORY_TUNNELDESIGN = 24;
        public const int TASKCATEGORY_TUNNEL_GEOLOGYANDROCKSUPPORT = 36;
        public const int TASKCATEGORY_TUNNEL_LOGBOOK = 37;
        public const int TASKCATEGORY_TUNNEL_SCANNERDATASET = 35;
        public const int TASKCATEGORY_TUNNEL_VERSIONUPGRADE = 100;
        #endregion
        #endregion

        public int ApplicationMode
        {
            get { return m_ApplicationMode; }
            set { m_ApplicationMode = value; }
        }

        public List<structure.CDoublePair> ValidChainages
        {
            get
            {
                return m_validChainages;
            }
            set
            {
                m_validChainages = value;
            }
        }

        public double ToChainage
        {
            get
            {
                return m_dToChainage;
            }
            set
            {
                m_dToChainage = value;
            }
        }

        public double FromChainage
        {
            get
            {
                return m_dFromChainage;
            }
            set
            {
                m_dFromChainage = value;
            }
        }

        public string ExportLocation
        {
            get
            {
                return m_strExportLocation;
            }
            set
            {
                m_strExportLocation = value;
            }
        }

        public string UpgradeVersion
        {
            get
            {
                return m_UpgradeVersion;
            }
            set
            {
                m_UpgradeVersion = value;
            }
        }
        /// <summary>
        /// Attempts to extract the upgrade version information from a string.
        /// The string is expected to contain a major and a minor version, separated by a single dot, e. g. "1.1" or "2.4".
        /// Whitespace before or after the version string is permissible.
        /// </summary>
        /// <param name="sUpgradeVersion">The string containing the version information.</param>
        /// <param name="iMajor">[OUT] The major number of the upgrade version (should be 1 or 2). If parsing fails, this is 0.</param>
        /// <param name="iMinor">[OUT] The minor number of the upgrade version. If parsing fails, this is 0.</param>
        /// <returns>True iff parsing was successful.</returns>
        public static bool UpgradeVersionDeCode(string sUpgradeVersion, out int iMajor, out int iMinor)
        {
            // Both outputs are reset first, so an early return for a bad separator leaves them at
            // 0.
            iMajor = iMinor = 0;
            if ((sUpgradeVersion == null) || (sUpgradeVersion == ""))
            {
              // Null or empty is read as "1.1", so the method returns true with major 1 and minor
              // 1.
              sUpgradeVersion = "1.1";          // that's because old tasks created before Upgrade Project did not have upgrade version info in their data bag
            }
            int pos = sUpgradeVersion.IndexOf('.');
            // The dot must have at least one character on each side. ".5" gives position 0 and
            // "3." gives the last position, and both are rejected.
            if ((pos <= 0) || (pos >= sUpgradeVersion.Length - 1))
            {
                return false;   // then this string is not an upgrade version string
            }
            // For "2.4" the dot is at position 1, so "2" becomes the major number and "4" the
            // minor one.
            if (!int.TryParse(sUpgradeVersion.Substring(0, pos), out iMajor))
            {
                return false;   // string contains no parsable numerical info
            }
            if (!int.TryParse(sUpgradeVersion.Substring(pos + 1), out iMinor))
            {
                return false;   // string contains no parsable numerical info
            }
            return true;    // otherwise...
        }

        public string ProjectFilename
        {
            get
            {
                return m_strProjectName;
            }
            set
            {
                m_strProjectName = value;
            }
        }

        public string TaskGUID
        {
            get
            {
                return m_strTaskGUID;
            }
            set
            {
                m_strTaskGUID = value;
            }
        }

        public string Repository
        {
            get
            {
                return m_strRepository;
            }
            set
            {
                m_strRepository = value;
            }
        }

        public string Backgrounditory
        {
            get
            {
                return m_strBackgrounditory;
            }
            set
            {
                m_strBackgrounditory = value;
            }
        }

        public structure.RefLine CurrRefLine
        {
            get
            {
                return m_currRefLine;
            }
            set
            {
                m_currRefLine = value;
            }
        }

        public structure.BaseDrawAtt CurrDrawAtt
        {
            get
            {
                return m_DrawAtt;
            }
            set
            {
                m_DrawAtt = value;
            }
        }

        /// <summary>
        /// This reads the current reference line directly, so CurrRefLine must be set first; the
        /// constructor leaves it null.
        /// </summary>
        public bool IsBlastDirectionInverted
        {
            get
            {
                // Defer to reference line.
                return m_currRefLine.IsBlastDirectionInverted();
            }
        }

        public structure.Structure CurrentStructure
        {
            get
            {
                return m_CurrentStructure;
            }
            set
            {
                m_CurrentStructure = value;
            }
        }

        public List<string> ProcessCodes
        {
            get
            {
                // A new sorted list is built on each read. Changing it does not change the stored
                // codes, and the codes come back in lowercase.
                List<string> retList = new List<string>();

                foreach (System.Collections.DictionaryEntry entry in m_processCodes)
                {
                    retList.Add((string)entry.Key);
                }
                retList.Sort();
                return retList;
            }
        }

        public void AddProcessCode(string s)
        {
            // Adding a code that is already there just overwrites its null value, so there are no
            // duplicates.
            m_processCodes[s] = null;
        }

        private GlobalData()
        {
            m_processCodes = new StringDictionary();
            m_currRefLine = null;
            m_CurrentStructure = null;
            m_strProjectName = "";
            // Both chainage bounds start at Double.MaxValue rather than 0.
            m_dFromChainage = Double.MaxValue;
            m_dToChainage = Double.MaxValue;
            m_IsDCM = false;
            m_strExportLocation = "";
        }

        public static GlobalData GetSingleton()
        {
            if (singleInstance == null)
            {
                singleInstance = new GlobalData();
            }

            return singleInstance;
        }


        /// <summary>
        /// The value is valid if it falls in any interval, ends included. With (100,200) and
        /// (300,400), 200 is valid and 250 is not. ValidChainages must be set first, because the
        /// constructor leaves it unset.
        /// </summary>
        public bool IsValidChainage(double dChainage)
        {
            foreach (structure.CDoublePair chPair in m_validChainages)
            {
                if (dChainage >= chPair.First && dChainage <= chPair.Second)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the same inclusive interval test as IsValidChainage.
        /// </summary>
        public bool IsAcceptableChainage(double dChainage)
        {
            foreach (structure.CDoublePair chPair in m_validChainages)
            {
                if (dChainage >= chPair.First && dChainage <= chPair.Second)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsDCM
        {
            get
            {
                return m_IsDCM;
            }
            set
            {
                m_IsDCM = value;
            }
        }


        /// <summary>
        /// The value is not stored here; each read asks structure.Structure whether debug
        /// information is written.
        /// </summary>
        public bool DebugMode
        {
            get
            {
                return structure.Structure.DoWriteDebugInfo();
            }
        }
    }
}
