using System;
using System.Linq;
using System.Xml;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// Reads what a GML file tells before its import: the document itself (a file that is no XML is refused here,
    /// before the settings open) and the coordinate reference system its srsName declares (an EPSG code), which the
    /// read settings take.
    /// </summary>
    public class GMLPreImport
    {
        private string m_ProjectedCrs;

        /// <summary>Reads the file's document and the EPSG code of its first srsName (none when it names no EPSG system).</summary>
        public void ReadSchema(string fileName)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(fileName);
            XmlAttribute srsName = Module1.FindAttributeRecursive(doc.DocumentElement, "srsName");
            string[] tokens = srsName == null ? new string[0] : srsName.Value.ToUpperInvariant().Split(new[] { ':', '/' }, StringSplitOptions.RemoveEmptyEntries);
            m_ProjectedCrs = tokens.Contains("EPSG") && tokens.Last().All(char.IsDigit) ? tokens.Last() : null;
        }

        /// <summary>Gives the options the coordinate reference system read from the file, when it declared one.</summary>
        public void UpdateDataFromFileToOptions(ReadOptions options)
        {
            if (m_ProjectedCrs != null)
                options.CrsProjectedId = m_ProjectedCrs;
        }
    }
}
