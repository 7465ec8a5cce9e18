using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How a model of one model version and feature catalogue is upgraded: the feature catalogue (type registry)
    /// its database is moved to, and the task attachment files replaced by the editions the application installs.
    /// Read from an XML file of the configuration's Upgrade folder:
    /// <code>
    /// &lt;UpgradeScript ModelVersion="5.0"&gt;
    ///   &lt;ModelInfo Standard="NVDB" Version="2.0" Compatibility="None"/&gt;
    ///   &lt;TargetModel Standard="NVDB" Version="2.1" PID="1" Producer="Producer"/&gt;
    ///   &lt;FileReplacement Name="Rules.xml" File="Configuration\Default\Rules.xml"&gt;
    ///     &lt;Edition Crc="-1234" Length="2048"/&gt;
    ///     &lt;Edition Crc="5678" Length="2100" Current="true"/&gt;
    ///   &lt;/FileReplacement&gt;
    /// &lt;/UpgradeScript&gt;
    /// </code>
    /// </summary>
    public class UpgradeScript
    {
        private UpgradeScript()
        {
            FileReplacements = new FileReplacementCollection();
        }

        /// <summary>The model version the script upgrades from; null for any.</summary>
        public Version ModelVersion { get; private set; }

        /// <summary>The feature catalogues the script upgrades from.</summary>
        public List<ModelInfo> SourceFeatureCatalogues { get; private set; }

        /// <summary>The type registry the model's database is moved to; null to keep its own.</summary>
        public FeatureCatalog TargetFeatureCatalog { get; private set; }

        /// <summary>What the model is after the upgrade.</summary>
        public Target TargetModel { get; private set; }

        /// <summary>The task attachment files replaced, by file name.</summary>
        public FileReplacementCollection FileReplacements { get; private set; }

        /// <summary>Reads the script of <paramref name="fileName"/>.</summary>
        public static UpgradeScript Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            if (null == root || root.LocalName != "UpgradeScript")
            {
                throw new XmlException(string.Format("No <UpgradeScript> root tag found in '{0}'.", fileName));
            }

            UpgradeScript script = new UpgradeScript();
            script.ModelVersion = ParseVersion(root.GetAttribute("ModelVersion"));
            script.SourceFeatureCatalogues = ModelInfo.CreateMultipleFromXml(root, false);
            script.TargetModel = new Target();
            XmlElement target = root["TargetModel"];
            if (null != target)
            {
                if (target.HasAttribute("Standard"))
                {
                    script.TargetModel.FeatureCatalogue = new ModelInfo(target.GetAttribute("Standard"), ParseVersion(target.GetAttribute("Version")), ModelInfo.CompatibilityFlags.None);
                }
                if (target.HasAttribute("PID"))
                {
                    script.TargetFeatureCatalog = new FeatureCatalog(int.Parse(target.GetAttribute("PID"), CultureInfo.InvariantCulture), target.GetAttribute("Producer"));
                }
            }
            foreach (XmlElement element in root.SelectNodes("FileReplacement"))
            {
                FileReplacement replacement = new FileReplacement(element.GetAttribute("File"));
                foreach (XmlElement edition in element.SelectNodes("Edition"))
                {
                    replacement.Add(new FileEdition(int.Parse(edition.GetAttribute("Crc"), CultureInfo.InvariantCulture),
                                                    long.Parse(edition.GetAttribute("Length"), CultureInfo.InvariantCulture)),
                                    edition.GetAttribute("Current") == "true");
                }
                script.FileReplacements.Add(element.GetAttribute("Name"), replacement);
            }
            return script;
        }

        /// <summary>
        /// True when the script upgrades a model of <paramref name="modelVersion"/> whose feature catalogue
        /// accepts one the script upgrades from (a script naming none takes any).
        /// </summary>
        public bool IsFor(Version modelVersion, ModelInfo featureCatalogue)
        {
            if (null != ModelVersion && ModelVersion != modelVersion)
            {
                return false;
            }
            return 0 == SourceFeatureCatalogues.Count || featureCatalogue.IsCompatible(SourceFeatureCatalogues);
        }

        private static Version ParseVersion(string text)
        {
            Version version;
            return Version.TryParse(text, out version) ? version : null;
        }

        /// <summary>A type registry by its persistent id and producer.</summary>
        public class FeatureCatalog
        {
            public FeatureCatalog(int pid, string producer)
            {
                PID = pid;
                Producer = producer;
            }

            public int PID { get; private set; }

            public string Producer { get; private set; }
        }

        /// <summary>What the model is after the upgrade.</summary>
        public class Target
        {
            /// <summary>The standard and version of its feature catalogue; null when that is kept.</summary>
            public ModelInfo FeatureCatalogue { get; internal set; }
        }

        /// <summary>The content of a file, known by its CRC-32 and length.</summary>
        public struct FileEdition : IEquatable<FileEdition>
        {
            public FileEdition(int crc32, long length)
            {
                Crc32 = crc32;
                Length = length;
            }

            public int Crc32 { get; private set; }

            public long Length { get; private set; }

            public bool Equals(FileEdition other)
            {
                return Crc32 == other.Crc32 && Length == other.Length;
            }

            public override bool Equals(object obj)
            {
                return obj is FileEdition && Equals((FileEdition)obj);
            }

            public override int GetHashCode()
            {
                return Crc32 ^ Length.GetHashCode();
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "crc {0:X8}, {1} bytes", Crc32, Length);
            }
        }

        /// <summary>
        /// The editions of an attachment file that the application knows, and the file (relative to the application
        /// folder) that replaces the old ones.
        /// </summary>
        public class FileReplacement
        {
            private readonly HashSet<FileEdition> m_Editions = new HashSet<FileEdition>();
            private FileEdition? m_Current;
            private readonly string m_ReplacementFile;

            public FileReplacement(string replacementFile)
            {
                m_ReplacementFile = replacementFile;
            }

            public void Add(FileEdition edition, bool isCurrent)
            {
                m_Editions.Add(edition);
                if (isCurrent)
                {
                    m_Current = edition;
                }
            }

            public bool ContainsFileEdition(FileEdition edition)
            {
                return m_Editions.Contains(edition);
            }

            public bool IsCurrent(FileEdition edition)
            {
                return m_Current.HasValue && m_Current.Value.Equals(edition);
            }

            public string GetReplacementFile(FileEdition edition)
            {
                if (!ContainsFileEdition(edition))
                {
                    throw new ArgumentException(string.Format("Unknown edition ({0})", edition), "edition");
                }
                return m_ReplacementFile;
            }
        }

        /// <summary>The file replacements of a script by the file name they replace (case is ignored).</summary>
        public class FileReplacementCollection : Dictionary<string, FileReplacement>
        {
            public FileReplacementCollection()
                : base(StringComparer.OrdinalIgnoreCase)
            {
            }
        }

        /// <summary>The attachment files an upgrade left as they were because the user had changed them.</summary>
        public class FileReplacementReport
        {
            private readonly List<string> m_UnknownContent = new List<string>();

            public void AddUnknownContentItem(string file, FileEdition edition, string taskName)
            {
                m_UnknownContent.Add(string.Format("{0}\t{1}\t{2}", file, edition, taskName));
            }

            public void SaveReportForUnknownContent(FileInfo reportFile)
            {
                File.WriteAllLines(reportFile.FullName,
                    new[] { "Files modified by the user, not upgraded (file, content, task):" }.Concat(m_UnknownContent));
            }
        }
    }
}
