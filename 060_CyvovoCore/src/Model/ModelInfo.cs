using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A standard (feature catalogue) and its version that a model, a rule tree or a template is
    /// made for, with the rules for which other versions of the standard it accepts.
    /// </summary>
    public class ModelInfo
    {
        private const string TAG_MODELINFO = "ModelInfo";
        private const string ATTR_STANDARD = "Standard";
        private const string ATTR_VERSION = "Version";
        private const string ATTR_COMPATIBILITY = "Compatibility";

        /// <summary>
        /// Which other versions of the same standard are accepted; the flags combine.
        /// </summary>
        [Flags]
        public enum CompatibilityFlags
        {
            /// <summary>Only the same version.</summary>
            None = 0,

            /// <summary>Only the same version, whatever other flags say.</summary>
            Strict = 1,

            /// <summary>Older versions are accepted.</summary>
            AllowOlderVersions = 2,

            /// <summary>Newer revisions of the same major, minor and build version are accepted.</summary>
            IgnoreNewerRevisions = 4,

            /// <summary>Versions with the same major and minor version hold the same data.</summary>
            DataCompatible = 8,

            /// <summary>Compared as feature catalogues: the same major and minor version is enough.</summary>
            Catalogue = 16,

            /// <summary>Older versions are accepted.</summary>
            Backward = 32,

            /// <summary>Older versions are accepted.</summary>
            FireBackward = 64,

            /// <summary>Newer versions are accepted.</summary>
            FireForward = 128,

            /// <summary>Made to be opened.</summary>
            Open = 256,

            /// <summary>Made to be merged into other models.</summary>
            Merge = 512
        }

        /// <summary>Initializes a new instance of the <see cref="ModelInfo"/> class.</summary>
        /// <param name="standard">The standard.</param>
        /// <param name="version">The version of the standard; null for any version.</param>
        /// <param name="compatibility">Which other versions are accepted (by default only the same version).</param>
        public ModelInfo(string standard, Version version, CompatibilityFlags compatibility = CompatibilityFlags.None)
        {
            Standard = standard ?? string.Empty;
            Version = version;
            Compatibility = compatibility;
        }

        /// <summary>Gets the standard.</summary>
        public string Standard { get; private set; }

        /// <summary>Gets the version of the standard; null for any version.</summary>
        public Version Version { get; private set; }

        /// <summary>Gets which other versions are accepted.</summary>
        public CompatibilityFlags Compatibility { get; private set; }

        /// <summary>Creates the info of a standard and version.</summary>
        public static ModelInfo CreateNew(string standard, Version version, CompatibilityFlags compatibility)
        {
            return new ModelInfo(standard, version, compatibility);
        }

        /// <summary>
        /// Tells whether another standard and version is accepted: the standards must be the same
        /// (case is ignored), and the versions the same or allowed by the flags.
        /// </summary>
        /// <param name="other">The other info.</param>
        public bool IsCompatible(ModelInfo other)
        {
            if (other == null || !string.Equals(Standard, other.Standard, StringComparison.OrdinalIgnoreCase))
                return false;

            if (Version == null || other.Version == null || Version == other.Version)
                return true;

            if (Has(CompatibilityFlags.Strict))
                return false;

            bool sameMinor = Version.Major == other.Version.Major && Version.Minor == other.Version.Minor;
            if (sameMinor && (Has(CompatibilityFlags.DataCompatible) || Has(CompatibilityFlags.Catalogue)))
                return true;

            if (sameMinor && Version.Build == other.Version.Build && other.Version.Revision > Version.Revision && Has(CompatibilityFlags.IgnoreNewerRevisions))
                return true;

            if (other.Version < Version)
                return Has(CompatibilityFlags.AllowOlderVersions) || Has(CompatibilityFlags.Backward) || Has(CompatibilityFlags.FireBackward);

            return Has(CompatibilityFlags.FireForward);
        }

        /// <summary>Tells whether any of the other infos is accepted.</summary>
        /// <param name="others">The other infos.</param>
        public bool IsCompatible(IEnumerable<ModelInfo> others)
        {
            return others != null && others.Any(IsCompatible);
        }

        /// <summary>Reads the ModelInfo elements below an element.</summary>
        /// <param name="parentElement">The element holding the ModelInfo elements.</param>
        /// <param name="skipInvalid">Whether an element without a standard is passed over rather than refused.</param>
        public static List<ModelInfo> CreateMultipleFromXml(XmlElement parentElement, bool skipInvalid)
        {
            var infos = new List<ModelInfo>();
            if (parentElement == null)
                return infos;

            foreach (XmlElement element in parentElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == TAG_MODELINFO))
            {
                string standard = element.GetAttribute(ATTR_STANDARD);
                if (string.IsNullOrWhiteSpace(standard))
                {
                    if (skipInvalid)
                        continue;
                    throw new FormatException("ModelInfo without a standard: " + element.OuterXml);
                }

                Version version;
                System.Version.TryParse(element.GetAttribute(ATTR_VERSION), out version);

                CompatibilityFlags compatibility;
                Enum.TryParse(element.GetAttribute(ATTR_COMPATIBILITY), true, out compatibility);

                infos.Add(new ModelInfo(standard, version, compatibility));
            }

            return infos;
        }

        /// <summary>Writes a ModelInfo element for each info.</summary>
        /// <param name="writer">The XML writer.</param>
        /// <param name="infos">The infos; null writes nothing.</param>
        public static void WriteMultipleToXml(XmlWriter writer, IEnumerable<ModelInfo> infos)
        {
            if (infos == null)
                return;

            foreach (ModelInfo info in infos)
            {
                writer.WriteStartElement(TAG_MODELINFO);
                writer.WriteAttributeString(ATTR_STANDARD, info.Standard);
                if (info.Version != null)
                    writer.WriteAttributeString(ATTR_VERSION, info.Version.ToString());
                writer.WriteAttributeString(ATTR_COMPATIBILITY, info.Compatibility.ToString());
                writer.WriteEndElement();
            }
        }

        public override string ToString()
        {
            return Version == null ? Standard : Standard + " " + Version;
        }

        private bool Has(CompatibilityFlags flag)
        {
            return (Compatibility & flag) == flag;
        }
    }
}
