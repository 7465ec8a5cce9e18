/*
 * Two tests carry survey points and a line through a GeoPackage file. The first works directly on
 * format adapters registered from the shipped plugin configurations. It reads a KOF file into a
 * model and writes that model as a GeoPackage. It then appends a polygon table over SQLite,
 * installs the catalogue the adapter builds from the file, and reads the file into a second model
 * of that catalogue. The second test makes the same round trip through the ribbon's stored export
 * and import tasks, using a hand-written catalogue and conversion rules. Each instance owns a
 * fresh temporary folder; the models made in a Configured run are disposed when that run ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The GeoPackage format: its adapter registered from the shipped import/export configuration, a model's points
    /// and line written as a GeoPackage (and a polygon added to it) and read back into a model of the catalogue the adapter makes from the file.
    /// </summary>
    public class ImportExportGeopackageTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder under the
        /// temp path; Dispose deletes it recursively.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "ImportExportGeopackageTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Models created through NewModel are collected here so that Configured can dispose them
        /// and clear the list after its test.
        /// </summary>
        private readonly List<QuadriModel> m_Models = new List<QuadriModel>();

        public ImportExportGeopackageTests()
        {
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        /// <summary>Runs <paramref name="test"/> with the model engine configured; the models it made are closed after.</summary>
        private void Configured(ApplicationBase application, Action test)
        {
            // The models are disposed inside the using block, so they close while the model engine
            // is still configured, even when the test throws.
            using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
            {
                try
                {
                    test();
                }
                finally
                {
                    m_Models.ForEach(m => m.Dispose());
                    m_Models.Clear();
                }
            }
        }

        private static string Shipped(params string[] path)
        {
            // Puts the base directory in front of the given segments; for example
            // Shipped("Plugins", "ImportExport", "GPKGConfig.xml") gives
            // <base>/Plugins/ImportExport/GPKGConfig.xml.
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(path).ToArray());
        }

        private static ImExNovapointFormatAdapterBase Adapter(string config, string extension)
        {
            // Every adapter listed in the configuration section is registered. Assert.Single then
            // requires exactly one adapter for the extension; zero or several fail the test.
            var manager = new ImExAdapterManager();
            foreach (object adapter in new ImExSectionHandler().Read(Shipped("Plugins", "ImportExport", config)))
            {
                manager.RegisterAdapter(adapter as ImExFormatAdapterBase);
            }
            return (ImExNovapointFormatAdapterBase)Assert.Single(manager.FindAdaptersForExtension(extension));
        }

        private QuadriModel NewModel(QuadriProjectCreateArgs args)
        {
            // A unique file name in the test folder keeps models apart. Registering the model in
            // m_Models ties its lifetime to Configured.
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "M" + Guid.NewGuid().ToString("N") + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
            m_Models.Add(model);
            return model;
        }

        private static List<QuadriFeatureItem> Read(ImExFormatAdapterBase adapter, QuadriModel model, ImExFormatAdapterOptionsBase options, string file)
        {
            // The reader fills the given model. The file reaches the reader only through the
            // options' FileInfo, which is why this helper sets it.
            ImExFormatReaderBase reader = adapter.CreateReader();
            reader.Model = model;
            options.FileInfo = new FileInfo(file);
            return ImportFileTaskAndFeatureToolkit.FeatureSetToList((QuadriFeatureSet)reader.Read(options));
        }

        [Fact]
        public void AModelsPointsAndLineWrittenAsGeopackageAreReadBackIntoAModelOfTheCatalogueMadeFromTheFile()
        {
            Configured(null, () =>
            {
            // Two point rows, then two rows between the marker lines that are read as a single
            // line: the read-back expects only the names P1, P2 and L1, so written[2] is that
            // line.
            string kof = Path.Combine(m_Folder, "Survey.kof");
            File.WriteAllLines(kof, new[]
            {
                " 05 P1         2000     6649000.125  599000.250   12.500",
                " 05 P2         2001     6649001.000  599001.000   13.000",
                " 09_91",
                " 05 L1         3100     6649010.000  599010.000   10.000",
                " 05 L2         3100     6649020.000  599015.000   11.000",
                " 09_99",
            });
            ImExNovapointFormatAdapterBase kofAdapter = Adapter("KOFConfig.xml", ".kof");
            QuadriModel model = NewModel(new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") });
            // The CRS is set before writing, so the GeoPackage carries it; PreReadCrs at the end
            // expects the projected code 25832 back from the file.
            model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
            // Holds the KOF model's features in file order. Its spatial ids 102 and 202 belong to
            // the KOF catalogue and are used by the final geometry asserts.
            List<QuadriFeatureItem> written = Read(kofAdapter, model, kofAdapter.CreateReaderOptions(string.Empty), kof);

            ImExNovapointFormatAdapterBase gpkg = Adapter("GPKGConfig.xml", ".gpkg");
            ImExFormatWriterBase writer = gpkg.CreateWriter();
            writer.Model = model;
            ImExNovapointWriterOptions writeOptions = gpkg.CreateWriterOptions();
            writeOptions.FileInfo = new FileInfo(Path.Combine(m_Folder, "Survey.gpkg"));
            // The file has to exist at this point, because the SQLite step below adds a table to
            // the GeoPackage the writer made.
            Assert.True(writer.Write(writeOptions));
            // An area table as another program writes one: a 3D polygon.
            var ring = new[] { new Point3D(599000, 6649000, 10), new Point3D(599010, 6649000, 11), new Point3D(599010, 6649010, 12), new Point3D(599000, 6649000, 10) };
            // The ring is closed (its first and last points are equal), and its Z values differ,
            // so the read-back checks real 3D coordinates.
            var area = new NetTopologySuite.Geometries.GeometryFactory().CreatePolygon(ring.Select(p => new NetTopologySuite.Geometries.CoordinateZ(p.X, p.Y, p.Z)).ToArray());
            // With Pooling=False, disposing the connection closes the file, so the adapter can
            // open it next and Dispose can delete the folder.
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + writeOptions.FileInfo.FullName + ";Pooling=False"))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // GeoPackage readers find feature tables through gpkg_contents and
                // gpkg_geometry_columns, so the Area table is registered in both. Its srs_id is
                // copied from a row the writer made. The z flag 1 and m flag 0 declare mandatory Z
                // values and no M values.
                command.CommandText = "CREATE TABLE Area (fid INTEGER PRIMARY KEY AUTOINCREMENT, geom BLOB, name TEXT); INSERT INTO Area (geom, name) VALUES (@geom, 'A1');" +
                    "INSERT INTO gpkg_contents (table_name, data_type, identifier, srs_id) SELECT 'Area', 'features', 'Area', srs_id FROM gpkg_contents LIMIT 1;" +
                    "INSERT INTO gpkg_geometry_columns SELECT 'Area', 'geom', 'POLYGON', srs_id, 1, 0 FROM gpkg_contents LIMIT 1";
                // The polygon is encoded as GeoPackage geometry with XYZ ordinates, so the heights
                // survive the write.
                command.Parameters.AddWithValue("@geom", new NetTopologySuite.IO.GeoPackageGeoWriter { HandleOrdinates = NetTopologySuite.Geometries.Ordinates.XYZ }.Write(area));
                command.ExecuteNonQuery();
            }

            // As the import makes its model: the adapter installs the catalogue of the files read.
            ImExFormatAdapterOptionsBase readOptions = gpkg.CreateReaderOptions(string.Empty);
            // The adapter builds its catalogue from the reader options' Files. The options are
            // therefore set only for the install and cleared afterwards. A nonzero TypeRegistryID
            // shows that a catalogue was installed.
            readOptions.Files = new List<FileInfo> { writeOptions.FileInfo };
            gpkg.ReaderOptions = readOptions;
            ((Cyvovo.Beldalio.ImExBeldalio.IDynamicFeatureCatalog)gpkg).InstallOrUpdateFeatureCatalog();
            gpkg.ReaderOptions = null;
            Assert.NotEqual(0, gpkg.TypeRegistryID);
            // The second model uses the catalogue just built from the file, so its feature types
            // follow the file's tables.
            QuadriModel again = NewModel(new QuadriProjectCreateArgs { TypeRegistryId = gpkg.TypeRegistryID, Owner = QuadriProjectCreateArgs.DefaultOwner, Producer = "GPKG" });
            // Fresh reader options are used; the Read helper fills in the file to read.
            List<QuadriFeatureItem> back = Read(gpkg, again, gpkg.CreateReaderOptions(string.Empty), writeOptions.FileInfo.FullName);

            // The written points and line come back first and the added Area row last, named from
            // its name column.
            Assert.Equal(new[] { "P1", "P2", "L1", "A1" }, back.Select(f => f.Name));
            Assert.Equal(new[] { "Point", "Point", "Line", "Area" }, back.Select(f => f.FeatureType.Name));
            var surface = (QuadriSurface3DAttribute)back[3].SpatialAttributes.GetAttributeAt(0);
            Assert.Equal(ring, surface.Surfaces.GetSurfaceAt(0).GetPolygonAsLineString3D());
            // Spatial ids in the file's catalogue are assigned by the adapter, so they are looked
            // up as the type's first spatial attribute instead of being written out as numbers.
            Assert.Equal(written[0].GetPoint3DFromSpatialAttribute(102), back[0].GetPoint3DFromSpatialAttribute(back[0].FeatureType.SpatialAttributeTypes[0].Id));
            Assert.Equal(written[2].GetCurve3DFromSpatialAttribute(202), back[2].GetCurve3DFromSpatialAttribute(back[2].FeatureType.SpatialAttributeTypes[0].Id));
            // The Code attribute's id in the built catalogue is found by name through the KOF
            // reader's lookup; P2's code 2001 comes through as text.
            Assert.Equal("2001", back[1].Attributes.GetAttribute(Cyvovo.Novapoint.ImportExport.KOF.Reader.FindAttributeType(back[1].FeatureType, "Code").Id).GetValue());
            int projected = 0, vertical = 0;
            // PreReadCrs reads the CRS codes straight from the file, without a model, and returns
            // true when it finds them.
            Assert.True(gpkg.CreateReader().PreReadCrs(ref projected, ref vertical, writeOptions.FileInfo.FullName));
            Assert.Equal(25832, projected);
            });
        }

        /// <summary>
        /// The Export button's tool runs a stored GeoPackage export task of the active model's points and line by an
        /// installed GeoPackage catalogue, converting by the task's rules, and Finish writes the file; the Import button's
        /// tool reads it by a stored import task (the catalogue made from the file, the rules back) into another model,
        /// and Finish gives that model the same objects.
        /// </summary>
        [Fact]
        public void TheExportAndImportButtonsFinishCarryAModelsPointsAndLineThroughAGeopackageIntoAnotherModel()
        {
            // The shipped configuration document is kept because RunStoredExport takes it.
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            // The Tasks tab with the steps' options: the save step's format list hands it the stored format's adapter.
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Survey",
                "<FeatureType id=\"1\" name=\"Point\"><AttributeType id=\"101\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"103\" name=\"Number\" valueType=\"VALUE_INT_T\" /><AttributeType id=\"102\" name=\"Position\" spatialType=\"1\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Line\"><AttributeType id=\"201\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"202\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
                // The binder is kept so the import can later run into another model of the same
                // binder.
                Binder binder = ImportTasks.InBinder(model, folder, "Survey");
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                // Each point gets a Code, a Number (7 for P1, 8 for P2) and a position; Number
                // checks that an integer attribute survives the round trip.
                foreach (var point in new[] { Tuple.Create("P1", "2000", new Point3D(599000.25, 6649000.125, 12.5)), Tuple.Create("P2", "2001", new Point3D(599001, 6649001, 13)) })
                {
                    QuadriFeatureItem feature = features.CreateNewFeature(1);
                    feature.Name = point.Item1;
                    feature.Attributes.CreateNewAttribute(101).SetValue(point.Item2);
                    feature.Attributes.CreateNewAttribute(103).SetValue(point.Item1 == "P1" ? 7 : 8);
                    new ApplyPointGeometryCommand(feature, feature.FeatureType.SpatialAttributeTypes[0], point.Item3).Execute();
                }
                QuadriFeatureItem line = features.CreateNewFeature(2);
                line.Name = "L1";
                line.Attributes.CreateNewAttribute(201).SetValue("3100");
                var centre = new LineString3D(new[] { new Point3D(599010, 6649010, 10), new Point3D(599015, 6649020, 11) });
                new ApplyLineGeometryCommand(line, line.FeatureType.SpatialAttributeTypes[0], centre).Execute();

                // The GeoPackage catalogue chosen, installed as an earlier import installs one.
                string catalogue = Path.Combine(folder, "Survey_Gpkg.xml");
                // Catalogue id 190001 is the fcId named in the export options below. Its attribute
                // ids 1001 to 2002 are the targets of the export rules.
                File.WriteAllText(catalogue, "<TypeRegistry id=\"190001\" name=\"Survey GPKG\" standard=\"GeoPackage\" owner=\"Qg4\" producer=\"GPKG\">" +
                    "<FeatureType id=\"1\" name=\"Point\"><AttributeType id=\"1001\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"1002\" name=\"Number\" valueType=\"VALUE_INT_T\" /><AttributeType id=\"1003\" name=\"geom\" spatialType=\"1\" /></FeatureType>" +
                    "<FeatureType id=\"2\" name=\"Line\"><AttributeType id=\"2001\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"2002\" name=\"geom\" spatialType=\"3\" /></FeatureType></TypeRegistry>");
                QuadriModel.InstallTypeRegistry(catalogue, QuadriProjectCreateArgs.DefaultOwner, "GPKG", false, true);
                string rules = Path.Combine(folder, "SurveyToGpkg.xml");
                // The export rules map the model's ids to the catalogue's: Code 101→1001, Number
                // 103→1002, Code 201→2001, and the geometries 102→1003 and 202→2002.
                File.WriteAllText(rules, "<ConversionFile name=\"Survey to GPKG\"><Feature2FeatureTable>" +
                    "<F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry>" +
                    "<F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>2</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                    "<FeatureAttribute2FeatureAttributeTable>" + ImportTasks.AttributeRule(1, 101, 1001) + ImportTasks.AttributeRule(1, 103, 1002) + ImportTasks.AttributeRule(2, 201, 2001) + "</FeatureAttribute2FeatureAttributeTable>" +
                    "<SpatialAttribute2SpatialAttributeTable>" + SpatialRule(1, 102, 1003) + SpatialRule(2, 202, 2002) + "</SpatialAttribute2SpatialAttributeTable></ConversionFile>");

                string file = Path.Combine(folder, "Survey.gpkg");
                // The export's format options name catalogue 190001, so the features are converted
                // into the types installed above before the file is written.
                ImportTasks.RunStoredExport(application, configuration, model, "Geopackage", file, rules, "<Gpkg><FeatureCatalog fcId=\"190001\" /></Gpkg>");

                // A stored import task of the file and the rules back, run by the Import button's tool into another model, and Finish.
                string back = Path.Combine(folder, "GpkgToSurvey.xml");
                // These are the export rules reversed, taking the catalogue's ids back to the
                // model's ids, so the imported features land in the original types.
                File.WriteAllText(back, "<ConversionFile name=\"GPKG to Survey\" sourceFormat=\"Geopackage\" destinationFormat=\"Geopackage\"><Feature2FeatureTable>" +
                    "<F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry>" +
                    "<F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>2</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                    "<FeatureAttribute2FeatureAttributeTable>" + ImportTasks.AttributeRule(1, 1001, 101) + ImportTasks.AttributeRule(1, 1002, 103) + ImportTasks.AttributeRule(2, 2001, 201) + "</FeatureAttribute2FeatureAttributeTable>" +
                    "<SpatialAttribute2SpatialAttributeTable>" + SpatialRule(1, 1003, 102) + SpatialRule(2, 2002, 202) + "</SpatialAttribute2SpatialAttributeTable></ConversionFile>");
                // The import runs into a separate model built from Survey.xml, so the asserts see
                // only the features the import brought in.
                ImportTasks.InAnotherModel(application, binder, Path.Combine(folder, "Survey.xml"), again =>
                {
                    ImportTasks.RunStored(application, tasks, again, "Geopackage", file, back);
                    List<QuadriFeatureItem> imported = ImportFileTaskAndFeatureToolkit.FeatureSetToList(again.Project.GetCompleteFeatureSet());
                    Assert.Equal(new[] { "P1", "P2", "L1" }, imported.Select(f => f.Name));
                    Assert.Equal(new Point3D(599000.25, 6649000.125, 12.5), imported[0].GetPoint3DFromSpatialAttribute(102));
                    Assert.Equal(centre, imported[2].GetCurve3DFromSpatialAttribute(202));
                    Assert.Equal("3100", imported[2].Attributes.GetAttribute(201).GetValue());
                    // An integer attribute is an integer column of the file and an integer value again.
                    Assert.Equal(7, imported[0].Attributes.GetAttribute(103).GetValue());
                    // The file is opened read-only to check that the Number column of the Point
                    // table was declared INTEGER.
                    using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + file + ";Mode=ReadOnly;Pooling=False"))
                    {
                        connection.Open();
                        var column = connection.CreateCommand();
                        column.CommandText = "SELECT type FROM pragma_table_info('Point') WHERE name = 'Number'";
                        Assert.Equal("INTEGER", column.ExecuteScalar());
                    }
                });
            });
        }

        /// <summary>
        /// Maps one spatial attribute between two types with the same id; for example,
        /// SpatialRule(1, 102, 1003) maps attribute 102 of type 1 to attribute 1003 of type 1.
        /// </summary>
        private static string SpatialRule(int featureType, int source, int destination)
        {
            return "<SA2SATableEntry><SourceFeatureTypeId>" + featureType + "</SourceFeatureTypeId><SourceSpatialAttributeTypeId>" + source + "</SourceSpatialAttributeTypeId>" +
                "<DestinationFeatureTypeId>" + featureType + "</DestinationFeatureTypeId><DestinationSpatialAttributeTypeId>" + destination + "</DestinationSpatialAttributeTypeId></SA2SATableEntry>";
        }
    }
}
