using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyvovo.Novapoint.ImExNovapoint;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The settings of a GML export: the application schemas (their addresses) the file is written by, whose feature
    /// catalogue the export converts into; stored in the export task as their adapter specific options
    /// (&lt;GmlWriterOptions&gt;&lt;Schema&gt;address&lt;/Schema&gt;...).
    /// </summary>
    public class WriteOptions : ImExNovapointWriterOptions
    {
        private const string RootTag = "GmlWriterOptions";
        private const string SchemaTag = "Schema";

        /// <summary>The schemas of the export, in their order.</summary>
        public List<SchemaHolder> Schemas { get; } = new List<SchemaHolder>();

        public override void Dispose()
        {
        }

        /// <summary>Back to no schemas (and the general writer defaults).</summary>
        public override void Reset()
        {
            base.Reset();
            Schemas.Clear();
        }

        /// <summary>Stores the schemas in the adapter specific options.</summary>
        public void SerializeAdapterSpecificOptions()
        {
            SerializedAdapterSpecificOptions = new XElement(RootTag, Schemas.Select(s => new XElement(SchemaTag, s.Schema))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Takes the schemas of the adapter specific options, when they hold any.</summary>
        public void DeserializeAdapterSpecificOptions()
        {
            if (string.IsNullOrEmpty(SerializedAdapterSpecificOptions))
                return;
            Schemas.Clear();
            Schemas.AddRange(XElement.Parse(SerializedAdapterSpecificOptions).Elements(SchemaTag).Select(e => new SchemaHolder { Schema = e.Value.Trim() }));
        }
    }
}
