using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using Cyvovo.Novapoint.Core.IO.ConversionModel;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// What a conversion rule file tells of itself: its name and description, the formats and
    /// versions it converts from and to, and the feature catalogue of each side (its id, owner,
    /// producer, model version and compatibility). They are the attributes of the rule file's root
    /// element, read when the info is made and written back by <see cref="SaveConversionFileInfo"/>.
    /// </summary>
    public class ConversionFileInfo
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The catalogue versions a rule applies to, beside the one it was written for.</summary>
        public enum CompatibilityEnum
        {
            Exact,
            Forward,
            Backward,
            Both,
            Compatible,
            HighQuality,
            ActiveFeatureCatalog,
            Read,
            Write
        }

        /// <summary>The root element's attributes, by name.</summary>
        private Dictionary<string, string> m_Attributes = new Dictionary<string, string>();

        public ConversionFileInfo(string fullFilename)
        {
            FullFilename = fullFilename;
            if (!Exists)
            {
                return;
            }

            try
            {
                using (var reader = XmlReader.Create(fullFilename, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    reader.MoveToContent();
                    while (reader.MoveToNextAttribute())
                    {
                        m_Attributes[reader.Name] = reader.Value;
                    }
                }
            }
            catch (XmlException e)
            {
                m_Log.Warn($"Conversion rule file '{fullFilename}' could not be read", e);
            }
        }

        /// <summary>The info of a new rule file in <paramref name="folder"/> (not written until it is saved).</summary>
        public ConversionFileInfo(string folder, string sourceFormat, string sourceVersion, string destinationFormat, string destinationVersion, string filename)
        {
            Folder = folder ?? string.Empty;
            Filename = filename ?? string.Empty;
            SourceFormat = sourceFormat;
            SourceVersion = sourceVersion;
            DestinationFormat = destinationFormat;
            DestinationVersion = destinationVersion;
        }

        /// <summary>The info of a new rule file in <paramref name="folder"/> between formats without versions.</summary>
        public ConversionFileInfo(string folder, string sourceFormat, string destinationFormat, string filename)
            : this(folder, sourceFormat, null, destinationFormat, null, filename)
        {
        }

        /// <summary>The info of each file.</summary>
        public static List<ConversionFileInfo> GetConversionFileInfo(IEnumerable<string> files)
        {
            return files.Select(f => new ConversionFileInfo(f)).ToList();
        }

        /// <summary>The rule files of the category's folders (and the project rule folders given), by full name.</summary>
        public static SortedList<string, ConversionFileInfo> GetConversionFiles(ConversionFileFilter.ConversionRuleCategoryEnum category, IEnumerable<string> projectRuleFolders)
        {
            return GetConversionFiles(category, null, null, null, null, projectRuleFolders);
        }

        /// <summary>The rule files between the formats (and versions, where given) in every rule folder, by full name.</summary>
        public static SortedList<string, ConversionFileInfo> GetConversionFiles(string sourceFormat, string destinationFormat, string sourceVersion, string destinationVersion, IEnumerable<string> projectRuleFolders)
        {
            return GetConversionFiles(ConversionFileFilter.ConversionRuleCategoryEnum.All, sourceFormat, destinationFormat, sourceVersion, destinationVersion, projectRuleFolders);
        }

        /// <summary>The rule files between the formats (and versions, where given) in the category's folders, by full name.</summary>
        public static SortedList<string, ConversionFileInfo> GetConversionFiles(ConversionFileFilter.ConversionRuleCategoryEnum category, string sourceFormat, string destinationFormat,
            string sourceVersion, string destinationVersion, IEnumerable<string> projectRuleFolders)
        {
            var filter = new ConversionFileFilter(sourceFormat, destinationFormat, sourceVersion, destinationVersion, category);
            var files = new SortedList<string, ConversionFileInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in NovapointConfiguration.GetConversionFiles(filter, projectRuleFolders ?? Enumerable.Empty<string>()))
            {
                files[file] = new ConversionFileInfo(file);
            }

            return files;
        }

        /// <summary>The rule file: its folder and its name.</summary>
        public string FullFilename
        {
            get => Path.Combine(Folder, Filename);
            set
            {
                Folder = Path.GetDirectoryName(value) ?? string.Empty;
                Filename = Path.GetFileName(value) ?? string.Empty;
            }
        }

        /// <summary>The file the rule's settings (this info) are read from and saved to: the rule file itself.</summary>
        public string FullUserFilename => FullFilename;

        /// <summary>The folder the rule file is kept in.</summary>
        public string Folder { get; set; } = string.Empty;

        /// <summary>The file's name without its folder; empty while a new file has none yet.</summary>
        public string Filename { get; set; } = string.Empty;

        /// <summary>
        /// The rule file's full name, or for a file not named yet, a name in <see cref="Folder"/> made from <see cref="Name"/>.
        /// </summary>
        public string FullFilenameSuggestion =>
            !string.IsNullOrEmpty(Filename) ? FullFilename : NameSuggestion;

        /// <summary>A file name in <see cref="Folder"/> made from <see cref="Name"/>.</summary>
        private string NameSuggestion => Path.Combine(Folder, string.Concat(Name.Split(Path.GetInvalidFileNameChars())) + ".xml");

        /// <summary>True when the rule file's name no longer follows its <see cref="Name"/>.</summary>
        public bool ShouldChangeFilename =>
            !string.IsNullOrEmpty(Filename) && !string.Equals(FullFilename, NameSuggestion, StringComparison.OrdinalIgnoreCase);

        /// <summary>True when no other file holds the name made from <see cref="Name"/>.</summary>
        public bool CanChangeFilename => !File.Exists(NameSuggestion);

        /// <summary>Renames the rule file to the name made from <see cref="Name"/>.</summary>
        public void RenameFileToSuggestion()
        {
            string target = NameSuggestion;
            File.Move(FullFilename, target);
            FullFilename = target;
        }

        /// <summary>
        /// Copies the rule file to <paramref name="destination"/>'s file (the name suggested for it
        /// when it has none yet), which then names the copy.
        /// </summary>
        public void Copy(ConversionFileInfo destination)
        {
            string target = destination.FullFilenameSuggestion;
            File.Copy(FullFilename, target);
            destination.FullFilename = target;
        }

        /// <summary>True when the rule file is to be stored on <see cref="ProjectRuleTask"/> rather than in a folder.</summary>
        public bool SaveAsProjectRule { get; set; }

        /// <summary>The project rule task the rule file is stored on when <see cref="SaveAsProjectRule"/> is set.</summary>
        public QuadriTaskDefinition ProjectRuleTask { get; set; }

        public bool Exists => File.Exists(FullFilename);

        /// <summary>True when the rule file is write protected.</summary>
        public bool ReadOnly => Exists && (File.GetAttributes(FullFilename) & FileAttributes.ReadOnly) != 0;

        public string Name
        {
            get => Get("name");
            set => Set("name", value);
        }

        public string Description
        {
            get => Get("desc");
            set => Set("desc", value);
        }

        public string SourceFormat
        {
            get => Get("sourceFormat");
            set => Set("sourceFormat", value);
        }

        public string SourceVersion
        {
            get => Get("sourceVersion");
            set => Set("sourceVersion", value);
        }

        public string DestinationFormat
        {
            get => Get("destinationFormat");
            set => Set("destinationFormat", value);
        }

        public string DestinationVersion
        {
            get => Get("destinationVersion");
            set => Set("destinationVersion", value);
        }

        /// <summary>The version of the rule file's layout: 0 for a new file.</summary>
        public int FileVersion
        {
            get => GetInt("fileVersion");
            set => Set("fileVersion", value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The source side's local feature catalogue file, when it takes one rather than an installed one.</summary>
        public string SourceFeatureCatalogFileName
        {
            get => Get("sourceFeatureCatalogFileName");
            set => Set("sourceFeatureCatalogFileName", value);
        }

        /// <summary>The destination side's local feature catalogue file, when it takes one rather than an installed one.</summary>
        public string DestinationFeatureCatalogFileName
        {
            get => Get("destinationFeatureCatalogFileName");
            set => Set("destinationFeatureCatalogFileName", value);
        }

        /// <summary>The format of the program's own models, which a rule file can convert from or to.</summary>
        public const string QuadriModelFormat = "QuadriModel";

        /// <summary>The model formats a rule file can convert between beside those of the format adapters.</summary>
        public static List<string> GetDefaultModelFormats()
        {
            return new List<string> { QuadriModelFormat };
        }

        /// <summary>True when the source format is read in versions.</summary>
        public bool HasSourceVersion => ConversionAdapterFormat.HasReaderVersion(SourceFormat);

        /// <summary>The versions the source format is read in.</summary>
        public List<string> SourceVersions => ConversionAdapterFormat.ReaderVersions(SourceFormat);

        /// <summary>True when the destination format is written in versions.</summary>
        public bool HasDestinationVersion => ConversionAdapterFormat.HasWriterVersion(DestinationFormat);

        /// <summary>The versions the destination format is written in.</summary>
        public List<string> DestinationVersions => ConversionAdapterFormat.WriterVersion(DestinationFormat);

        /// <summary>The id of the source side's feature catalogue (type registry), as written.</summary>
        public string SourceFeatureCatalog => Get("sourceFeatureCatalog");

        /// <summary>The id of the destination side's feature catalogue (type registry), as written.</summary>
        public string DestinationFeatureCatalog => Get("destinationFeatureCatalog");

        /// <summary>The id of the source side's feature catalogue; 0 when none is set.</summary>
        public int SourceFeatureCatalogPid
        {
            get => GetInt("sourceFeatureCatalog");
            set => Set("sourceFeatureCatalog", value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The id of the destination side's feature catalogue; 0 when none is set.</summary>
        public int DestinationFeatureCatalogPid
        {
            get => GetInt("destinationFeatureCatalog");
            set => Set("destinationFeatureCatalog", value.ToString(CultureInfo.InvariantCulture));
        }

        public string SourceModelVersion
        {
            get => Get("sourceModelVersion");
            set => Set("sourceModelVersion", value);
        }

        public string DestinationModelVersion
        {
            get => Get("destinationModelVersion");
            set => Set("destinationModelVersion", value);
        }

        public CompatibilityEnum SourceCompatibility
        {
            get => GetCompatibility("sourceCompatibility");
            set => Set("sourceCompatibility", value.ToString());
        }

        public CompatibilityEnum DestinationCompatibility
        {
            get => GetCompatibility("destinationCompatibility");
            set => Set("destinationCompatibility", value.ToString());
        }

        /// <summary>The installed feature catalogues the source side can take (those serving its format).</summary>
        public List<FeatureCatalogInfo> SourceFeatureCatalogInfos =>
            FeatureCatalogInfo.GetFeatureCatalogInfos().Where(f => f.IsFor(SourceFormat)).ToList();

        /// <summary>The installed feature catalogues the destination side can take (those serving its format).</summary>
        public List<FeatureCatalogInfo> DestinationFeatureCatalogInfos =>
            FeatureCatalogInfo.GetFeatureCatalogInfos().Where(f => f.IsFor(DestinationFormat)).ToList();

        /// <summary>The owner of the destination side's feature catalogue.</summary>
        public string DestinationOwner => Get("destinationOwner");

        /// <summary>The producer of the destination side's feature catalogue.</summary>
        public string DestinationProducer => Get("destinationProducer");

        /// <summary>
        /// True when both formats are set and each side names its feature catalogue, by id or by
        /// owner and producer or by a local catalogue file: the editor needs both catalogues.
        /// </summary>
        public bool IsPropertiesSet =>
            !string.IsNullOrEmpty(SourceFormat) && !string.IsNullOrEmpty(DestinationFormat)
            && (SourceFeatureCatalogPid != 0 || HasOwnerAndProducer("source") || !string.IsNullOrEmpty(SourceFeatureCatalogFileName))
            && (DestinationFeatureCatalogPid != 0 || HasOwnerAndProducer("destination") || !string.IsNullOrEmpty(DestinationFeatureCatalogFileName));

        /// <summary>The owner of the source side's feature catalogue, when it is named by owner and producer.</summary>
        public string SourceDynamicOwner => Get("sourceOwner");

        /// <summary>The producer of the source side's feature catalogue, when it is named by owner and producer.</summary>
        public string SourceDynamicProducer => Get("sourceProducer");

        /// <summary>The owner of the destination side's feature catalogue, when it is named by owner and producer.</summary>
        public string DestinationDynamicOwner => Get("destinationOwner");

        /// <summary>The producer of the destination side's feature catalogue, when it is named by owner and producer.</summary>
        public string DestinationDynamicProducer => Get("destinationProducer");

        /// <summary>True when the source side's feature catalogue is named by owner and producer, not by id.</summary>
        public bool IsSourceFromDynamicFc => SourceFeatureCatalogPid == 0 && HasOwnerAndProducer("source");

        /// <summary>True when the destination side's feature catalogue is named by owner and producer, not by id.</summary>
        public bool IsDestinationFromDynamicFc => DestinationFeatureCatalogPid == 0 && HasOwnerAndProducer("destination");

        /// <summary>The source side takes the feature catalogue of this owner and producer.</summary>
        public void SetDynamicSourceFeatureCatalogue(string owner, string producer)
        {
            Set("sourceOwner", owner);
            Set("sourceProducer", producer);
        }

        /// <summary>The source side takes the feature catalogue of the owner and producer of <paramref name="featureCatalogue"/> (a model's).</summary>
        public void SetDynamicSourceFeatureCatalogue(FeatureCatalogueInfo featureCatalogue)
        {
            SetDynamicSourceFeatureCatalogue(featureCatalogue?.Owner, featureCatalogue?.Producer);
        }

        /// <summary>Each side whose format info names its feature catalogue by owner and producer takes that one.</summary>
        public void SetDynamicFeatureCatalogues(FormatInfo sourceInfo, FormatInfo destinationInfo)
        {
            if (!string.IsNullOrEmpty(sourceInfo?.Owner) && !string.IsNullOrEmpty(sourceInfo.Producer))
            {
                SetDynamicSourceFeatureCatalogue(sourceInfo.Owner, sourceInfo.Producer);
            }

            if (!string.IsNullOrEmpty(destinationInfo?.Owner) && !string.IsNullOrEmpty(destinationInfo.Producer))
            {
                SetDynamicDestinationFeatureCatalogue(destinationInfo.Owner, destinationInfo.Producer);
            }
        }

        /// <summary>Each side whose format info takes a local feature catalogue file takes that file.</summary>
        public void SetIfLocalFC(FormatInfo sourceInfo, FormatInfo destinationInfo)
        {
            if (!string.IsNullOrEmpty(sourceInfo?.FeatureCatalogFileName))
            {
                SourceFeatureCatalogFileName = sourceInfo.FeatureCatalogFileName;
            }

            if (!string.IsNullOrEmpty(destinationInfo?.FeatureCatalogFileName))
            {
                DestinationFeatureCatalogFileName = destinationInfo.FeatureCatalogFileName;
            }
        }

        /// <summary>The destination side takes the feature catalogue of this owner and producer.</summary>
        public void SetDynamicDestinationFeatureCatalogue(string owner, string producer)
        {
            Set("destinationOwner", owner);
            Set("destinationProducer", producer);
        }

        /// <summary>
        /// Writes the info into the rule file's root element, keeping its rules; a file that does
        /// not exist yet is made with no rules.
        /// </summary>
        public void SaveConversionFileInfo()
        {
            var document = new XmlDocument();
            if (Exists)
            {
                document.Load(FullFilename);
            }
            else
            {
                document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
                document.AppendChild(document.CreateElement("ConversionFile"));
            }

            foreach (var attribute in m_Attributes)
            {
                if (string.IsNullOrEmpty(attribute.Value))
                {
                    document.DocumentElement.RemoveAttribute(attribute.Key);
                }
                else
                {
                    document.DocumentElement.SetAttribute(attribute.Key, attribute.Value);
                }
            }

            document.Save(FullFilename);
        }

        /// <summary>A copy of the info, to be given another file.</summary>
        public ConversionFileInfo Clone()
        {
            var clone = (ConversionFileInfo)MemberwiseClone();
            clone.m_Attributes = new Dictionary<string, string>(m_Attributes);
            return clone;
        }

        /// <summary>Deletes the rule file.</summary>
        public void Delete()
        {
            File.Delete(FullFilename);
        }

        private bool HasOwnerAndProducer(string side) =>
            !string.IsNullOrEmpty(Get(side + "Owner")) && !string.IsNullOrEmpty(Get(side + "Producer"));

        private string Get(string name) => m_Attributes.TryGetValue(name, out var value) ? value : string.Empty;

        private int GetInt(string name) => int.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        private CompatibilityEnum GetCompatibility(string name) =>
            Enum.TryParse(Get(name), true, out CompatibilityEnum value) ? value : CompatibilityEnum.Exact;

        private void Set(string name, string value) => m_Attributes[name] = value ?? string.Empty;
    }
}
