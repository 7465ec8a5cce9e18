using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// Reads the GML options file beside the adapter's configuration (GMLOptions.xml, when one is installed): the
    /// schemas an export is written by (&lt;Schema&gt;address&lt;/Schema&gt; elements), added to those of the options.
    /// </summary>
    public class GmlExportOptionsReader
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void Load(string fileName, ref WriteOptions options)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return;
            m_Log.InfoFormat("Reading GML export options from {0}", fileName);
            foreach (string schema in XDocument.Load(fileName).Descendants("Schema").Select(e => e.Value.Trim()))
            {
                if (schema.Length > 0 && !options.Schemas.Any(s => s.Schema == schema))
                    options.Schemas.Add(new SchemaHolder { Schema = schema });
            }
        }
    }
}
