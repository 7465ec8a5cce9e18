/*
 * Builds a feature catalogue from an XML schema through a small schema processor, then reads it
 * back as the conversion editor does. RoadSchemaProcessor decides what is a feature, a geometry
 * and a spatial type from base types and type names alone. InstallOrUpdateFeatureCatalog writes
 * the catalogue and returns its pid and path, which QuadriMetaModel and
 * FeatureCatalog.PopulateFeatureCatalog then read. The second test imports the base types from a
 * web address and serves them from a loopback HttpListener set as SchemaServer. Each test
 * configures QuadriModel only when it is not yet configured, and undoes its configuration, files
 * and setting in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using Beldalio.Core.IO.Xsd2FeatureCatalog;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Schema;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO.Quadri;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A feature catalogue built from an XSD: its feature types with their plain, enumerated and spatial attribute
    /// types, saved, installed and read back as the conversion editor reads a catalogue.
    /// </summary>
    public class Xsd2FeatureCatalogTests
    {
        /// <summary>
        /// Road and Sign extend the abstract FeatureBaseType. Road has an integer lanes, an
        /// optional surface limited to Asphalt and Gravel, and a curve centreLine; Sign has a
        /// string text and a point position.
        /// </summary>
        private const string Schema =
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:r=\"urn:test:roads\" targetNamespace=\"urn:test:roads\" elementFormDefault=\"qualified\">" +
            "<xs:complexType name=\"FeatureBaseType\" abstract=\"true\"><xs:sequence /></xs:complexType>" +
            "<xs:complexType name=\"PointPropertyType\"><xs:sequence><xs:element name=\"pos\" type=\"xs:string\" /></xs:sequence></xs:complexType>" +
            "<xs:complexType name=\"CurvePropertyType\"><xs:sequence><xs:element name=\"posList\" type=\"xs:string\" /></xs:sequence></xs:complexType>" +
            "<xs:simpleType name=\"SurfaceKind\"><xs:restriction base=\"xs:string\"><xs:enumeration value=\"Asphalt\" /><xs:enumeration value=\"Gravel\" /></xs:restriction></xs:simpleType>" +
            "<xs:complexType name=\"RoadType\"><xs:complexContent><xs:extension base=\"r:FeatureBaseType\"><xs:sequence>" +
            "<xs:element name=\"lanes\" type=\"xs:integer\" /><xs:element name=\"surface\" type=\"r:SurfaceKind\" minOccurs=\"0\" />" +
            "<xs:element name=\"centreLine\" type=\"r:CurvePropertyType\" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:complexType name=\"SignType\"><xs:complexContent><xs:extension base=\"r:FeatureBaseType\"><xs:sequence>" +
            "<xs:element name=\"text\" type=\"xs:string\" /><xs:element name=\"position\" type=\"r:PointPropertyType\" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:element name=\"Road\" type=\"r:RoadType\" /><xs:element name=\"Sign\" type=\"r:SignType\" />" +
            "</xs:schema>";

        /// <summary>
        /// The schema format of the test: feature types extend FeatureBaseType, geometries are point or curve properties.
        /// </summary>
        private sealed class RoadSchemaProcessor : GeographicXMLFormatSchemaProcessor
        {
            public RoadSchemaProcessor() : base("XSDTEST") { }

            /// <summary>
            /// Walks from the type through its base types, starting with the type itself, until the
            /// chain ends in null; so FeatureBaseType counts as extending itself, and RoadType
            /// matches at the second step.
            /// </summary>
            private static bool Extends(XmlSchemaType type, string baseName)
            {
                for (; null != type; type = type.BaseXmlSchemaType)
                {
                    if (type.QualifiedName.Name == baseName)
                    {
                        return true;
                    }
                }
                return false;
            }

            protected override string GuessFromWellKnownPrefixes(string ns) { return null; }
            /// <summary>
            /// These answer false for any element, so the type predicates below decide what the
            /// catalogue holds.
            /// </summary>
            public override bool IsFeature(XmlElement element) { return false; }
            public override bool IsAssociationProperty(XmlElement element) { return false; }
            public override bool IsGeometry(XmlElement element) { return false; }
            public override bool IsGeometryProperty(XmlElement element) { return false; }
            public override bool IsAttribute(XmlElement element) { return false; }
            /// <summary>
            /// A name test only: PointPropertyType and CurvePropertyType qualify, as would any type
            /// whose name ends in "PropertyType", and null does not.
            /// </summary>
            public override bool isGeometryPropertyType(XmlQualifiedName xsdTypeName) { return null != xsdTypeName && xsdTypeName.Name.EndsWith("PropertyType"); }
            public override bool isAssociationPropertyType(XmlSchemaType typeName) { return false; }
            /// <summary>
            /// RoadType and SignType extend FeatureBaseType; the simple type SurfaceKind does not.
            /// </summary>
            public override bool isFeatureType(XmlSchemaType xsdType) { return Extends(xsdType, "FeatureBaseType"); }
            public override bool isGeometryType(XmlSchemaType xsdType) { return null != xsdType && isGeometryPropertyType(xsdType.QualifiedName); }
            public override bool isAssociationType(XmlSchemaType xsdType) { return false; }
            public override bool isNetElementType(XmlSchemaType xsdType) { return false; }
            protected override Type ToQuadriNetElementType(NetElementType net) { return null; }
            /// <summary>
            /// Any geometry whose short name lacks "Point" becomes a curve, so centreLine maps to a
            /// curve and position to a point.
            /// </summary>
            protected override Type ToQuadriSpatialAttributeType(GeometryType geomType) { return geomType.ShortName.Contains("Point") ? typeof(Ng_PointType) : typeof(Ng_CurveType); }
        }

        [Fact]
        public void AFeatureCatalogBuiltFromAnXsdHoldsItsFeatureTypesWithTheirAttributes()
        {
            // True only when this test does the configuring, so finally unconfigures only what the
            // test set up and leaves an existing configuration in place.
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "Xsd2FeatureCatalogTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            }
            string schemaFile = Path.Combine(Path.GetTempPath(), "Xsd2FeatureCatalogTests_" + Guid.NewGuid().ToString("N") + ".xsd");
            File.WriteAllText(schemaFile, Schema);
            // Stays null if the install throws, so finally deletes the catalogue file and its
            // .hash only when one was written.
            GeographicXMLFormatSchemaProcessor.FCPidAndPath installed = null;
            try
            {
                RoadSchemaProcessor processor = new RoadSchemaProcessor();
                // The schema is added by its file URI, and that same URI appears in the
                // catalogue's source entry checked below.
                processor.AddXsdSchemaLocation(new Uri(schemaFile));
                installed = processor.InstallOrUpdateFeatureCatalog();

                // "XSDTEST" is the format name the processor was built with, and the installed pid
                // selects the catalogue just written.
                QuadriMetaModel metaModel = new QuadriMetaModel("Qg4", "XSDTEST", installed.Pid);
                QuadriFeatureTypeItem roadType = metaModel.FeatureTypes.Values.Single(f => f.Name.EndsWith("Road"));
                // Road's first spatial attribute comes from centreLine, which
                // ToQuadriSpatialAttributeType maps to a curve.
                Assert.Equal(QuadriSpatialType.CURVE3D_T, roadType.SpatialAttributeTypes[0].SpatialType);
                FeatureCatalog catalog = FeatureCatalog.PopulateFeatureCatalog(metaModel);
                // The row with NoFeatureTypePid is left out.
                FeatureCatalog.FeatureTypesRow[] featureTypes = catalog.FeatureTypes.Where(f => f.FeatureTypePid != FeatureCatalog.NoFeatureTypePid).ToArray();
                // Names starting with "_____" are entries other than feature types and are
                // dropped; only the text after the last ':' is compared, sorted, so a namespace
                // prefix does not matter.
                Assert.Equal(new[] { "Road", "Sign" }, featureTypes.Select(f => f.FeatureTypeName).Where(n => !n.StartsWith("_____")).Select(n => n.Split(':').Last()).OrderBy(n => n).ToArray());
                Assert.Contains(featureTypes, f => f.FeatureTypeName == "_____CatalogueSource: " + new Uri(schemaFile));

                FeatureCatalog.FeatureTypesRow road = featureTypes.Single(f => f.FeatureTypeName.EndsWith("Road"));
                FeatureCatalog.AttributeTypesRow[] attributes = road.GetFeatureAttributeTypesRows().Select(r => r.AttributeTypesRow).ToArray();
                // xs:integer becomes an Integer attribute.
                Assert.Equal(FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Integer, attributes.Single(a => a.AttributeTypeName.EndsWith("lanes")).AttributeTypeEnum);
                FeatureCatalog.AttributeTypesRow surface = attributes.Single(a => a.AttributeTypeName.EndsWith("surface"));
                Assert.Equal(FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.Enumeration, surface.AttributeTypeEnum);
                // The enumeration values come back in schema order.
                Assert.Equal(new[] { "Asphalt", "Gravel" }, surface.GetEnumsRows().Select(e => e.Value).ToArray());
            }
            finally
            {
                File.Delete(schemaFile);
                if (null != installed)
                {
                    File.Delete(installed.Path);
                    File.Delete(installed.Path + ".hash");
                }
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
            }
        }
    

        [Fact]
        public void ASchemaImportedFromTheWebIsFetchedFromTheSchemaServerOfTheSettingAndCached()
        {
            // As in the first test, the configuration is undone only when this test made it.
            bool configured = !QuadriModel.IsConfigured;
            if (configured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "Xsd2FeatureCatalogTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
            }
            // A fresh address for each run, so the cache file it maps to is new and only the
            // server can supply the schema.
            string remote = "http://schemas.example.org/roads/" + Guid.NewGuid().ToString("N") + "/base.xsd";
            // The base types of the schema, imported from the web address; the roads themselves in a file here.
            string baseSchema = Schema.Replace("<xs:element name=\"Road\" type=\"r:RoadType\" /><xs:element name=\"Sign\" type=\"r:SignType\" />", string.Empty);
            string schemaFile = Path.Combine(Path.GetTempPath(), "Xsd2FeatureCatalogTests_" + Guid.NewGuid().ToString("N") + ".xsd");
            File.WriteAllText(schemaFile,
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:r=\"urn:test:roads\" xmlns:m=\"urn:test:main\" targetNamespace=\"urn:test:main\" elementFormDefault=\"qualified\">" +
                "<xs:import namespace=\"urn:test:roads\" schemaLocation=\"" + remote + "\" />" +
                "<xs:element name=\"Road\" type=\"r:RoadType\" /></xs:schema>");
            // Port 0 picks a free port, and the probe is released so that the HttpListener can
            // bind it.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new System.Net.HttpListener();
            server.Prefixes.Add("http://localhost:" + port + "/");
            server.Start();
            string asked = null;
            // A single BeginGetContext, so the server answers only the first request, with the
            // base schema, and records the path asked for.
            server.BeginGetContext(result =>
            {
                System.Net.HttpListenerContext context = server.EndGetContext(result);
                asked = context.Request.Url.AbsolutePath;
                byte[] body = System.Text.Encoding.UTF8.GetBytes(baseSchema);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);
            // SchemaServer is static, so the old value is kept here and restored in finally.
            string setting = GeographicXMLFormatSchemaProcessor.SchemaServer;
            GeographicXMLFormatSchemaProcessor.SchemaServer = "http://localhost:" + port + "/";
            GeographicXMLFormatSchemaProcessor.FCPidAndPath installed = null;
            try
            {
                RoadSchemaProcessor processor = new RoadSchemaProcessor();
                processor.AddXsdSchemaLocation(new Uri(schemaFile));
                installed = processor.InstallOrUpdateFeatureCatalog();

                // The fetch went to the SchemaServer host but kept the path of the imported
                // location.
                Assert.Equal(new Uri(remote).AbsolutePath, asked);
                // The fetched schema is cached under the local name that UriToLocalFileName gives
                // for the remote address.
                Assert.True(File.Exists(GeographicXMLFormatSchemaProcessor.UriToLocalFileName(new Uri(remote))));
                QuadriMetaModel metaModel = new QuadriMetaModel("Qg4", "XSDTEST", installed.Pid);
                // Road, declared in the local file, is built from RoadType fetched from the
                // server.
                Assert.Contains(metaModel.FeatureTypes.Values, f => f.Name.EndsWith("Road"));
            }
            finally
            {
                GeographicXMLFormatSchemaProcessor.SchemaServer = setting;
                server.Close();
                File.Delete(schemaFile);
                // The cached copy is removed so that it is not left in the cache.
                File.Delete(GeographicXMLFormatSchemaProcessor.UriToLocalFileName(new Uri(remote)));
                if (null != installed)
                {
                    File.Delete(installed.Path);
                    File.Delete(installed.Path + ".hash");
                }
                if (configured)
                {
                    QuadriModel.Unconfigure();
                }
            }
        }
    }
}
