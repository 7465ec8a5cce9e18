using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// Which imports are checked for doublets, by which rules: read from the configuration's DoubletCheck.xml
    /// and from the DoubletCheck element a conversion file may hold, e.g.
    /// <code>
    /// &lt;DoubletCheck Enable="true" AttributeTypeIds="10 11"&gt;
    ///   &lt;Adapter Name="KOF" Enable="true"&gt;
    ///     &lt;NameRule FeatureTypeId="1" NameId="0" /&gt;
    ///     &lt;StringAttributeRule FeatureTypeId="2" AttributeTypeId="10" NameId="10" /&gt;
    ///   &lt;/Adapter&gt;
    /// &lt;/DoubletCheck&gt;
    /// </code>
    /// </summary>
    public class DoubletSettings
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The name of the doublet settings file in the configuration folders.
        /// </summary>
        public const string ConfigFileName = "DoubletCheck.xml";

        /// <summary>
        /// Whether imports are checked for doublets at all.
        /// </summary>
        public bool HasDoubletCheck { get; private set; }

        /// <summary>
        /// The rules of each import format.
        /// </summary>
        public List<AdapterSetting> AdapterSettings { get; } = new List<AdapterSetting>();

        /// <summary>
        /// The attribute types a doublet is compared by; empty: all of them.
        /// </summary>
        public List<int> AttributeTypeIDs { get; } = new List<int>();

        /// <summary>
        /// Reads the settings of the configuration, replacing those read before; none when it has no
        /// doublet settings file.
        /// </summary>
        public void LoadFromConfig()
        {
            HasDoubletCheck = false;
            AdapterSettings.Clear();
            AttributeTypeIDs.Clear();
            string file = NovapointConfiguration.FindConfigurationFile(ConfigFileName);
            if (!File.Exists(file))
            {
                return;
            }
            var document = new XmlDocument();
            document.Load(file);
            Read(document.DocumentElement, null);
        }

        /// <summary>
        /// Reads the doublet rules of <paramref name="format"/> the conversion files hold: each replaces the
        /// rules of that format read before, and turns the check on or off as the file says. A file without
        /// them leaves the settings as they were. With <paramref name="onlyConversionFiles"/> the settings
        /// read before are dropped first.
        /// </summary>
        public void LoadFromConversionFiles(IEnumerable<string> conversionFiles, string format, bool onlyConversionFiles)
        {
            if (onlyConversionFiles)
            {
                HasDoubletCheck = false;
                AdapterSettings.Clear();
                AttributeTypeIDs.Clear();
            }
            if (conversionFiles == null)
            {
                return;
            }
            foreach (string file in conversionFiles.Where(File.Exists))
            {
                var document = new XmlDocument();
                try
                {
                    document.Load(file);
                }
                catch (XmlException e)
                {
                    m_Log.WarnFormat("Conversion file '{0}' not read for doublet rules: {1}", file, e.Message);
                    continue;
                }
                foreach (XmlElement element in document.GetElementsByTagName("DoubletCheck").OfType<XmlElement>())
                {
                    Read(element, format);
                }
            }
        }

        private void Read(XmlElement element, string format)
        {
            if (element == null || element.LocalName != "DoubletCheck")
            {
                return;
            }
            HasDoubletCheck = RuleSetting.ReadBool(element, "Enable", true);
            if (element.HasAttribute("AttributeTypeIds"))
            {
                AttributeTypeIDs.Clear();
                AttributeTypeIDs.AddRange(element.GetAttribute("AttributeTypeIds")
                    .Split(new[] { ' ', ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(id => int.Parse(id, CultureInfo.InvariantCulture)));
            }
            foreach (XmlElement adapterElement in element.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Adapter"))
            {
                AdapterSetting adapter = AdapterSetting.Read(adapterElement);
                if (format != null && adapter.AdapterName != format)
                {
                    continue;
                }
                AdapterSettings.RemoveAll(a => a.AdapterName == adapter.AdapterName);
                AdapterSettings.Add(adapter);
            }
        }
    }
}
