using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;

namespace Cyvovo.Novapoint.Core.IO.ConversionModel
{
    /// <summary>
    /// An installed feature catalogue (type registry) a conversion rule file can convert from or to:
    /// what the root element of its file in the installed feature catalogue folders tells of it.
    /// </summary>
    public class FeatureCatalogInfo
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The id of the type registry.</summary>
        public int TypeRegistryId { get; private set; }

        public string Name { get; private set; }

        /// <summary>The model version of the catalogue.</summary>
        public string Version { get; private set; }

        public string Owner { get; private set; }

        public string Producer { get; private set; }

        /// <summary>The standard the catalogue's file names: the format of the files and models it describes; else null.</summary>
        public string Format { get; private set; }

        /// <summary>The catalogue's file.</summary>
        public string Filename { get; private set; }

        /// <summary>
        /// The catalogues installed with the configuration (every type registry file of
        /// <see cref="NovapointConfiguration.GetInstalledFeatureCatalogsFolders"/>), by id.
        /// </summary>
        public static List<FeatureCatalogInfo> GetFeatureCatalogInfos()
        {
            var infos = new List<FeatureCatalogInfo>();
            foreach (string folder in NovapointConfiguration.GetInstalledFeatureCatalogsFolders().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (string file in Directory.GetFiles(folder, "*.xml"))
                {
                    var info = Read(file);
                    if (info != null)
                    {
                        infos.Add(info);
                    }
                }
            }

            return infos.OrderBy(i => i.TypeRegistryId).ToList();
        }

        /// <summary>The catalogue a type registry file holds; null when the file is none.</summary>
        private static FeatureCatalogInfo Read(string file)
        {
            try
            {
                using (var reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != "TypeRegistry")
                    {
                        return null;
                    }

                    int.TryParse(reader.GetAttribute("id"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int id);
                    return new FeatureCatalogInfo
                    {
                        TypeRegistryId = id,
                        Name = reader.GetAttribute("name") ?? string.Empty,
                        Version = reader.GetAttribute("version"),
                        Owner = reader.GetAttribute("owner"),
                        Producer = reader.GetAttribute("producer"),
                        Format = reader.GetAttribute("standard"),
                        Filename = file
                    };
                }
            }
            catch (XmlException e)
            {
                m_Log.Warn($"Feature catalogue '{file}' could not be read", e);
                return null;
            }
        }

        /// <summary>
        /// True when the catalogue serves <paramref name="format"/>: it names no format, or that one; every
        /// catalogue serves "QuadriModel", the model whose catalogue gives the format.
        /// </summary>
        public bool IsFor(string format)
        {
            return string.IsNullOrEmpty(Format) || string.IsNullOrEmpty(format) || format == "QuadriModel" || string.Equals(Format, format, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return TypeRegistryId.ToString(CultureInfo.InvariantCulture) + " - " + Name;
        }
    }
}
