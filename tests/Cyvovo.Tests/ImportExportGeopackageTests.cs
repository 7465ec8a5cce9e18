using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The GeoPackage format: its adapter registered from the shipped import/export configuration, a model's points
    /// and line written as a GeoPackage and read back into a model of the catalogue the adapter makes from the file.
    /// </summary>
    public class ImportExportGeopackageTests : IDisposable
    {
        private readonly bool m_Configured;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "ImportExportGeopackageTests_" + Guid.NewGuid().ToString("N"));
        private readonly List<QuadriModel> m_Models = new List<QuadriModel>();

        public ImportExportGeopackageTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ImportExportGeopackageTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            m_Models.ForEach(m => m.Dispose());
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            Directory.Delete(m_Folder, true);
        }

        private static string Shipped(params string[] path)
        {
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(path).ToArray());
        }

        private static ImExNovapointFormatAdapterBase Adapter(string config, string extension)
        {
            var manager = new ImExAdapterManager();
            foreach (object adapter in new ImExSectionHandler().Read(Shipped("Plugins", "ImportExport", config)))
            {
                manager.RegisterAdapter(adapter as ImExFormatAdapterBase);
            }
            return (ImExNovapointFormatAdapterBase)Assert.Single(manager.FindAdaptersForExtension(extension));
        }

        private QuadriModel NewModel(QuadriProjectCreateArgs args)
        {
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "M" + Guid.NewGuid().ToString("N") + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
            m_Models.Add(model);
            return model;
        }

        private static List<QuadriFeatureItem> Read(ImExFormatAdapterBase adapter, QuadriModel model, ImExFormatAdapterOptionsBase options, string file)
        {
            ImExFormatReaderBase reader = adapter.CreateReader();
            reader.Model = model;
            options.FileInfo = new FileInfo(file);
            return ImportFileTaskAndFeatureToolkit.FeatureSetToList((QuadriFeatureSet)reader.Read(options));
        }

        [Fact]
        public void AModelsPointsAndLineWrittenAsGeopackageAreReadBackIntoAModelOfTheCatalogueMadeFromTheFile()
        {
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
            model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
            List<QuadriFeatureItem> written = Read(kofAdapter, model, kofAdapter.CreateReaderOptions(string.Empty), kof);

            ImExNovapointFormatAdapterBase gpkg = Adapter("GPKGConfig.xml", ".gpkg");
            ImExFormatWriterBase writer = gpkg.CreateWriter();
            writer.Model = model;
            ImExNovapointWriterOptions writeOptions = gpkg.CreateWriterOptions();
            writeOptions.FileInfo = new FileInfo(Path.Combine(m_Folder, "Survey.gpkg"));
            Assert.True(writer.Write(writeOptions));

            // As the import makes its model: the adapter installs the catalogue of the files read.
            ImExFormatAdapterOptionsBase readOptions = gpkg.CreateReaderOptions(string.Empty);
            readOptions.Files = new List<FileInfo> { writeOptions.FileInfo };
            gpkg.ReaderOptions = readOptions;
            ((Cyvovo.Beldalio.ImExBeldalio.IDynamicFeatureCatalog)gpkg).InstallOrUpdateFeatureCatalog();
            gpkg.ReaderOptions = null;
            Assert.NotEqual(0, gpkg.TypeRegistryID);
            QuadriModel again = NewModel(new QuadriProjectCreateArgs { TypeRegistryId = gpkg.TypeRegistryID, Owner = QuadriProjectCreateArgs.DefaultOwner, Producer = "GPKG" });
            List<QuadriFeatureItem> back = Read(gpkg, again, gpkg.CreateReaderOptions(string.Empty), writeOptions.FileInfo.FullName);

            Assert.Equal(new[] { "P1", "P2", "L1" }, back.Select(f => f.Name));
            Assert.Equal(new[] { "Point", "Point", "Line" }, back.Select(f => f.FeatureType.Name));
            Assert.Equal(written[0].GetPoint3DFromSpatialAttribute(102), back[0].GetPoint3DFromSpatialAttribute(back[0].FeatureType.SpatialAttributeTypes[0].Id));
            Assert.Equal(written[2].GetCurve3DFromSpatialAttribute(202), back[2].GetCurve3DFromSpatialAttribute(back[2].FeatureType.SpatialAttributeTypes[0].Id));
            Assert.Equal("2001", back[1].Attributes.GetAttribute(Cyvovo.Novapoint.ImportExport.KOF.Reader.FindAttributeType(back[1].FeatureType, "Code").Id).GetValue());
            int projected = 0, vertical = 0;
            Assert.True(gpkg.CreateReader().PreReadCrs(ref projected, ref vertical, writeOptions.FileInfo.FullName));
            Assert.Equal(25832, projected);
        }
    }
}
