/*
 * One test exports a model's point and line as GML through a stored export task and imports the
 * file back into another model. The test writes a minimal GML 3.2 base schema and an application
 * schema that imports it by relative location. It installs the catalogue built from that schema to
 * learn the ids it assigns, and builds rules in both directions with Rules. It then checks the
 * element names written and the imported values. The installed catalogue file and its hash file
 * are deleted afterwards, even when an assert fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Beldalio.Core.IO.Xsd2FeatureCatalog;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.ImportExport.GML;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The GML format: offered by the shipped import/export configuration; its export writes the features converted
    /// into the catalogue built from the export's application schema as a GML feature collection, and its import reads
    /// such a file into the catalogue built from the schema the file names.
    /// </summary>
    public class ImportExportGmlTests
    {
        /// <summary>The part of the GML 3.2 schema an application schema of points and lines derives from.</summary>
        private const string GmlSchema =
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:gml=\"http://www.opengis.net/gml/3.2\" targetNamespace=\"http://www.opengis.net/gml/3.2\" elementFormDefault=\"qualified\">" +
            "<xs:complexType name=\"AbstractGMLType\" abstract=\"true\"><xs:sequence><xs:element name=\"name\" type=\"xs:string\" minOccurs=\"0\" /></xs:sequence><xs:attribute name=\"id\" type=\"xs:ID\" /></xs:complexType>" +
            "<xs:complexType name=\"AbstractFeatureType\" abstract=\"true\"><xs:complexContent><xs:extension base=\"gml:AbstractGMLType\" /></xs:complexContent></xs:complexType>" +
            "<xs:complexType name=\"AbstractGeometryType\" abstract=\"true\"><xs:complexContent><xs:extension base=\"gml:AbstractGMLType\"><xs:attribute name=\"srsDimension\" type=\"xs:positiveInteger\" /></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:complexType name=\"PointType\"><xs:complexContent><xs:extension base=\"gml:AbstractGeometryType\"><xs:sequence><xs:element name=\"pos\" type=\"xs:string\" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:complexType name=\"LineStringType\"><xs:complexContent><xs:extension base=\"gml:AbstractGeometryType\"><xs:sequence><xs:element name=\"posList\" type=\"xs:string\" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:element name=\"Point\" type=\"gml:PointType\" /><xs:element name=\"LineString\" type=\"gml:LineStringType\" />" +
            "<xs:complexType name=\"PointPropertyType\"><xs:sequence><xs:element ref=\"gml:Point\" /></xs:sequence></xs:complexType>" +
            "<xs:complexType name=\"CurvePropertyType\"><xs:sequence><xs:element ref=\"gml:LineString\" /></xs:sequence></xs:complexType>" +
            "</xs:schema>";

        /// <summary>An application schema: survey markers (a code and a position) and kerbs (a code and a centre line).</summary>
        private const string SurveySchema =
            "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:gml=\"http://www.opengis.net/gml/3.2\" xmlns:sv=\"urn:test:survey\" targetNamespace=\"urn:test:survey\" elementFormDefault=\"qualified\">" +
            "<xs:import namespace=\"http://www.opengis.net/gml/3.2\" schemaLocation=\"gml.xsd\" />" +
            "<xs:complexType name=\"MarkerType\"><xs:complexContent><xs:extension base=\"gml:AbstractFeatureType\"><xs:sequence>" +
            "<xs:element name=\"code\" type=\"xs:string\" /><xs:element name=\"position\" type=\"gml:PointPropertyType\" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:complexType name=\"KerbType\"><xs:complexContent><xs:extension base=\"gml:AbstractFeatureType\"><xs:sequence>" +
            "<xs:element name=\"code\" type=\"xs:string\" /><xs:element name=\"centreLine\" type=\"gml:CurvePropertyType\" /></xs:sequence></xs:extension></xs:complexContent></xs:complexType>" +
            "<xs:element name=\"Marker\" type=\"sv:MarkerType\" /><xs:element name=\"Kerb\" type=\"sv:KerbType\" />" +
            "</xs:schema>";

        [Fact]
        public void TheExportAndImportButtonsFinishCarryAModelsPointsAndLineThroughAGmlFileIntoAnotherModel()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Survey",
                "<FeatureType id=\"1\" name=\"Point\"><AttributeType id=\"101\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"102\" name=\"Position\" spatialType=\"1\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Line\"><AttributeType id=\"201\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"202\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                Binder binder = ImportTasks.InBinder(model, folder, "Survey");
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                QuadriFeatureItem point = features.CreateNewFeature(1);
                point.Name = "P1";
                point.Attributes.CreateNewAttribute(101).SetValue("2000");
                new ApplyPointGeometryCommand(point, point.FeatureType.SpatialAttributeTypes[0], new Point3D(599000.25, 6649000.125, 12.5)).Execute();
                QuadriFeatureItem line = features.CreateNewFeature(2);
                line.Name = "L1";
                line.Attributes.CreateNewAttribute(201).SetValue("3100");
                var centre = new LineString3D(new[] { new Point3D(599010, 6649010, 10), new Point3D(599015, 6649020, 11) });
                new ApplyLineGeometryCommand(line, line.FeatureType.SpatialAttributeTypes[0], centre).Execute();

                // The survey schema imports the base schema with schemaLocation "gml.xsd", a
                // relative location resolved from the schema's own folder, so the file must sit
                // next to Survey.xsd.
                File.WriteAllText(Path.Combine(folder, "gml.xsd"), GmlSchema);
                string schema = Path.Combine(folder, "Survey.xsd");
                File.WriteAllText(schema, SurveySchema);
                // The catalogue the schema gives (the export and import build it alike): its ids for the rules.
                GeographicXMLFormatSchemaProcessor.FCPidAndPath installed = null;
                try
                {
                    var processor = new GMLSchemaProcessor();
                    processor.AddXsdSchemaLocation(new Uri(schema));
                    installed = processor.InstallOrUpdateFeatureCatalog();
                    var gml = new QuadriMetaModel("Qg4", "GML", installed.Pid);
                    // The catalogue's type names carry a prefix before ":Marker" and ":Kerb", so
                    // they are matched by suffix; Single fails unless exactly one type matches.
                    QuadriFeatureTypeItem marker = gml.FeatureTypes.Values.Single(f => f.Name.EndsWith(":Marker"));
                    QuadriFeatureTypeItem kerb = gml.FeatureTypes.Values.Single(f => f.Name.EndsWith(":Kerb"));
                    // The ids are ordered type, code, geometry for Marker and then for Kerb,
                    // matching the triples Rules expects and the model's list {1, 101, 102, 2,
                    // 201, 202}.
                    int[] ids = { marker.FeatureTypeId, Attribute(marker, "code"), marker.SpatialAttributeTypes[0].Id, kerb.FeatureTypeId, Attribute(kerb, "code"), kerb.SpatialAttributeTypes[0].Id };
                    string rules = Path.Combine(folder, "SurveyToGml.xml");
                    // An empty formats string leaves the export rules without source and
                    // destination format attributes.
                    File.WriteAllText(rules, Rules("Survey to GML", "", new[] { 1, 101, 102, 2, 201, 202 }, ids));

                    string file = Path.Combine(folder, "Survey.gml");
                    // The export options name the application schema by its file URI, so the
                    // export builds the same catalogue the ids were taken from.
                    ImportTasks.RunStoredExport(application, configuration, model, "GML", file, rules, "<GmlWriterOptions><Schema>" + new Uri(schema) + "</Schema></GmlWriterOptions>");
                    XmlDocument written = new XmlDocument();
                    written.Load(file);
                    // Elements are selected by the survey namespace and local name. The assert
                    // requires exactly one Marker followed by one Kerb.
                    Assert.Equal(new[] { "Marker", "Kerb" }, written.DocumentElement.SelectNodes("//*[namespace-uri()='urn:test:survey' and (local-name()='Marker' or local-name()='Kerb')]").OfType<XmlElement>().Select(e => e.LocalName));

                    string back = Path.Combine(folder, "GmlToSurvey.xml");
                    // The same two id lists are passed in swapped order, so the import maps the
                    // catalogue's ids back to the model's, with GML as both the source and the
                    // destination format.
                    File.WriteAllText(back, Rules("GML to survey", " sourceFormat=\"GML\" destinationFormat=\"GML\"", ids, new[] { 1, 101, 102, 2, 201, 202 }));
                    ImportTasks.InAnotherModel(application, binder, Path.Combine(folder, "Survey.xml"), again =>
                    {
                        ImportTasks.RunStored(application, tasks, again, "GML", file, back);
                        List<QuadriFeatureItem> imported = ImportFileTaskAndFeatureToolkit.FeatureSetToList(again.Project.GetCompleteFeatureSet());
                        Assert.Equal(new[] { "P1", "L1" }, imported.Select(f => f.Name));
                        Assert.Equal("2000", imported[0].Attributes.GetAttribute(101).GetValue());
                        Assert.Equal(new Point3D(599000.25, 6649000.125, 12.5), imported[0].GetPoint3DFromSpatialAttribute(102));
                        Assert.Equal(centre, imported[1].GetCurve3DFromSpatialAttribute(202));
                    });
                }
                finally
                {
                    // Installing the catalogue leaves its file and a ".hash" file beside it; both
                    // are removed so later runs start without them.
                    if (installed != null)
                    {
                        File.Delete(installed.Path);
                        File.Delete(installed.Path + ".hash");
                    }
                }
            });
        }

        private static int Attribute(QuadriFeatureTypeItem featureType, string name)
        {
            // Matches by name suffix, so "code" finds a prefixed name such as one ending in
            // ":code"; Single throws when no attribute matches, or more than one does.
            return Enumerable.Range(0, featureType.AttributeTypes.Count).Select(i => featureType.AttributeTypes[i]).Single(a => a.Name.EndsWith(name)).Id;
        }

        /// <summary>Conversion rules of the point and line types, their code and their geometry, from the ids of one catalogue to those of another (type, code, geometry, type, code, geometry).</summary>
        private static string Rules(string name, string formats, int[] from, int[] to)
        {
            string rules = "<ConversionFile name=\"" + name + "\"" + formats + "><Feature2FeatureTable>";
            // t takes the values 0 and 3, one step for each type triple. For example, from[0] = 1
            // and to[0] = the Marker type id give the first entry.
            for (int t = 0; t < 6; t += 3)
                rules += "<F2FTableEntry desFeatureTypeId=\"" + to[t] + "\"><SourceFeatureTypeId>" + from[t] + "</SourceFeatureTypeId></F2FTableEntry>";
            rules += "</Feature2FeatureTable><FeatureAttribute2FeatureAttributeTable>";
            // Each attribute entry pairs the code id at t + 1 of both lists, within the types at
            // t.
            for (int t = 0; t < 6; t += 3)
                rules += "<FA2FATableEntry><SourceFeatureTypeId>" + from[t] + "</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"" + from[t + 1] + "\" />" +
                    "<DestinationFeatureTypeId>" + to[t] + "</DestinationFeatureTypeId><DestinationFeatureAttributeTypeId typeID=\"" + to[t + 1] + "\" /></FA2FATableEntry>";
            rules += "</FeatureAttribute2FeatureAttributeTable><SpatialAttribute2SpatialAttributeTable>";
            // Each spatial entry pairs the geometry id at t + 2 of both lists, within the types at
            // t.
            for (int t = 0; t < 6; t += 3)
                rules += "<SA2SATableEntry><SourceFeatureTypeId>" + from[t] + "</SourceFeatureTypeId><SourceSpatialAttributeTypeId>" + from[t + 2] + "</SourceSpatialAttributeTypeId>" +
                    "<DestinationFeatureTypeId>" + to[t] + "</DestinationFeatureTypeId><DestinationSpatialAttributeTypeId>" + to[t + 2] + "</DestinationSpatialAttributeTypeId></SA2SATableEntry>";
            return rules + "</SpatialAttribute2SpatialAttributeTable></ConversionFile>";
        }
    }
}
