/*
 * KOF files are read into models built from the shipped KOF catalogue, through the one adapter
 * that the shipped KOFConfig.xml registers for ".kof". The tests then check names, coordinates and
 * codes, a write and re-read, doublet rules loaded from a conversion file, closed lines and group
 * tasks, a CRS transformation, and clipping to an area. NewKofModel gives each read a model of its
 * own in the base class's m_Folder and records it in m_Models, so Dispose can release it. Read
 * builds a fresh reader and options on every call, and the model must be set on the reader before
 * Read runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.DoubletChecker;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Tools.Common;
using Cyvovo.Novapoint.Core.Toolkits;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The KOF format: its adapter registered from the shipped import/export configuration, a KOF file read into a
    /// model of the shipped KOF feature catalogue, written back and read again.
    /// </summary>
    public class ImportExportKofTests : ModelTestBase
    {
        /// <summary>
        /// Every model that NewKofModel creates, so that Dispose can release all of them, including
        /// models from tests that fail partway.
        /// </summary>
        private readonly List<QuadriModel> m_Models = new List<QuadriModel>();

        /// <summary>
        /// The created models are disposed first, then the base class's own cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            m_Models.ForEach(m => m.Dispose());
            base.Dispose();
        }

        /// <summary>
        /// Joins the test binaries' base directory with the given parts, e.g. Shipped("Plugins",
        /// "ImportExport", "KOFConfig.xml") gives that file under the base directory.
        /// </summary>
        private static string Shipped(params string[] path)
        {
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(path).ToArray());
        }

        private QuadriModel NewKofModel()
        {
            // The GUID in "N" form makes each model file name unique, so two models in one test
            // never share a file.
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Kof" + Guid.NewGuid().ToString("N") + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local);
            m_Models.Add(model);
            return model;
        }

        private static ImExFormatAdapterBase KofAdapter()
        {
            // A fresh manager rather than the application's service, so only the entries of
            // KOFConfig.xml are registered here.
            var manager = new ImExAdapterManager();
            // An entry that is not a format adapter becomes null through the "as" cast.
            foreach (object adapter in new ImExSectionHandler().Read(Shipped("Plugins", "ImportExport", "KOFConfig.xml")))
            {
                manager.RegisterAdapter(adapter as ImExFormatAdapterBase);
            }
            // Fails unless exactly one registered adapter claims ".kof", and returns that adapter.
            return Assert.Single(manager.FindAdaptersForExtension(".kof"));
        }

        private static List<QuadriFeatureItem> Read(ImExFormatAdapterBase adapter, QuadriModel model, string file)
        {
            // The model goes on the reader and the file on the options. The result is cast to a
            // feature set and flattened into a list in the order the toolkit returns.
            ImExFormatReaderBase reader = adapter.CreateReader();
            reader.Model = model;
            ImExFormatAdapterOptionsBase options = adapter.CreateReaderOptions();
            options.FileInfo = new FileInfo(file);
            return ImportFileTaskAndFeatureToolkit.FeatureSetToList((QuadriFeatureSet)reader.Read(options));
        }

        [Fact]
        public void AKofFileIsReadIntoAModelWrittenBackAndReadAgain()
        {
            ImExFormatAdapterBase adapter = KofAdapter();
            Assert.Equal(9002, adapter.TypeRegistryID);
            Assert.True(adapter.ReadEnabled && adapter.WriteEnabled);
            string file = Path.Combine(m_Folder, "Survey.kof");
            // The "-05" row is a column template and yields no feature. Each "05" row holds a
            // name, a code, then north, east and height. The rows between 09_91 and 09_99 form one
            // line feature that takes its first row's name.
            File.WriteAllLines(file, new[]
            {
                "-05 PPPPPPPPPP KKKKKKKK XXXXXXXX.XXX YYYYYYY.YYY ZZZZ.ZZZ",
                " 05 P1         2000     6649000.125  599000.250   12.500",
                " 09_91",
                " 05 L1         3100     6649010.000  599010.000   10.000",
                " 05 L2         3100     6649020.000  599015.000   11.000",
                " 09_99",
            });

            QuadriModel model = NewKofModel();
            List<QuadriFeatureItem> read = Read(adapter, model, file);

            // Only two features come out: the template row gives none, and L2 becomes L1's second
            // vertex.
            Assert.Equal(new[] { "P1", "L1" }, read.Select(f => f.Name));
            // North goes to Y and east to X, so north 6649000.125 and east 599000.250 become
            // (599000.25, 6649000.125, 12.5). Points keep their geometry in attribute 102, lines
            // in 202, and a line's code in 201.
            Assert.Equal(new Point3D(599000.25, 6649000.125, 12.5), read[0].GetPoint3DFromSpatialAttribute(102));
            Assert.Equal(new[] { new Point3D(599010, 6649010, 10), new Point3D(599015, 6649020, 11) }, read[1].GetCurve3DFromSpatialAttribute(202));
            Assert.Equal("3100", read[1].Attributes.GetAttribute(201).GetValue());

            ImExFormatWriterBase writer = adapter.CreateWriter();
            writer.Model = model;
            // The writer options come from the Novapoint adapter base, so the adapter is cast to
            // it. The writer writes the same model the file was read into.
            ImExNovapointWriterOptions writeOptions = ((ImExNovapointFormatAdapterBase)adapter).CreateWriterOptions();
            writeOptions.FileInfo = new FileInfo(Path.Combine(m_Folder, "Written.kof"));
            Assert.True(writer.Write(writeOptions));

            // The written file is read into a second new model, and the names, the point's code
            // 2000, the point and the line's vertices must all come back unchanged.
            List<QuadriFeatureItem> again = Read(adapter, NewKofModel(), writeOptions.FileInfo.FullName);
            Assert.Equal(new[] { "P1", "L1" }, again.Select(f => f.Name));
            Assert.Equal("2000", again[0].Attributes.GetAttribute(101).GetValue());
            Assert.Equal(new Point3D(599000.25, 6649000.125, 12.5), again[0].GetPoint3DFromSpatialAttribute(102));
            Assert.Equal(read[1].GetCurve3DFromSpatialAttribute(202), again[1].GetCurve3DFromSpatialAttribute(202));
        }

        [Fact]
        public void AConversionFilesDoubletRulesForKofMatchAReadPointWithTheExistingOneOfTheSameCode()
        {
            string conversionFile = Path.Combine(m_Folder, "Rules.xml");
            // The conversion file has doublet blocks for two adapters. Loading it for "KOF" keeps
            // only the KOF block, with its rules in file order: the general list rule first, then
            // the multiple string attribute rule with its Enable="false".
            File.WriteAllText(conversionFile,
                "<ConversionRules><DoubletCheck Enable=\"true\">" +
                "<Adapter Name=\"DWG\"><NameRule FeatureTypeId=\"1\" /></Adapter>" +
                "<Adapter Name=\"KOF\"><GeneralListRule FeatureTypeId=\"1\" ElementName=\"Code\" NameId=\"101\" />" +
                "<MultipleStringAttributeRule FeatureTypeId=\"1\" AttributeTypeIds=\"101\" Enable=\"false\" /></Adapter>" +
                "</DoubletCheck></ConversionRules>");
            var settings = new DoubletSettings();
            settings.LoadFromConversionFiles(new[] { conversionFile }, "KOF", true);

            Assert.True(settings.HasDoubletCheck);
            AdapterSetting kof = Assert.Single(settings.AdapterSettings);
            Assert.Equal("KOF", kof.AdapterName);
            var listSetting = Assert.IsType<FeatureRuleGeneralListSetting>(kof.RuleSettings[0]);
            Assert.Equal("Code", listSetting.ElementName);
            Assert.Equal(101, listSetting.NameId);
            var multipleSetting = Assert.IsType<FeatureRuleMultipleStringAttributeSetting>(kof.RuleSettings[1]);
            Assert.False(multipleSetting.Enable);

            ImExFormatAdapterBase adapter = KofAdapter();
            string existingFile = Path.Combine(m_Folder, "Existing.kof");
            // Existing points P1 (code 2000) and P2 (2001). Imported points P9 (2001) and P8
            // (2002). Each file is read into its own model.
            File.WriteAllLines(existingFile, new[] { " 05 P1         2000     6649000.000  599000.000   12.000", " 05 P2         2001     6649001.000  599001.000   12.000" });
            string importFile = Path.Combine(m_Folder, "Import.kof");
            File.WriteAllLines(importFile, new[] { " 05 P9         2001     6649002.000  599002.000   12.000", " 05 P8         2002     6649003.000  599003.000   12.000" });
            List<QuadriFeatureItem> existing = Read(adapter, NewKofModel(), existingFile);
            List<QuadriFeatureItem> imported = Read(adapter, NewKofModel(), importFile);

            // Matching on the "Code" element, P9's 2001 finds P2 and sets the out flag; P8's 2002
            // finds nothing and clears the flag.
            var byCode = new FeatureRuleGeneralList(listSetting, RuleTypeEnum.StandardReplace, listSetting.ElementName, StringComparison.OrdinalIgnoreCase);
            Assert.Equal(new[] { "P2" }, byCode.Filter(imported[0], existing, out bool more).Select(f => f.Name));
            Assert.True(more);
            Assert.Empty(byCode.Filter(imported[1], existing, out more));
            Assert.False(more);

            // A rule built directly from the disabled setting still matches P9 to P2 by attribute
            // 101.
            var byCodes = new FeatureRuleMultipleStringAttribute(multipleSetting, RuleTypeEnum.OrReplace, multipleSetting.AttributeTypeIdList, StringComparison.OrdinalIgnoreCase);
            Assert.Equal(new[] { "P2" }, byCodes.Filter(imported[0], existing, out more).Select(f => f.Name));
        }

        [Fact]
        public void AClosedLineEndsAtItsFirstPointAndAGroupsFeaturesGetTheGroupsTask()
        {
            string file = Path.Combine(m_Folder, "Groups.kof");
            // "08 100" puts the features after it in group 100, and 09_96 closes the line through
            // A, B and C. The "Bad" row has text in place of coordinates.
            File.WriteAllLines(file, new[]
            {
                " 05 Outside    2000     100.000      200.000      1.000",
                " 08 100",
                " 09_91",
                " 05 A          4000     0.000        0.000        0.000",
                " 05 B          4000     0.000        10.000       0.000",
                " 05 C          4000     10.000       10.000       0.000",
                " 09_96",
                " 05 Bad        4000     north        east",
            });
            QuadriModel model = NewKofModel();

            List<QuadriFeatureItem> read = Read(KofAdapter(), model, file);

            // No feature comes from the "Bad" row, and the closed line takes its name from its
            // first row, A.
            Assert.Equal(new[] { "Outside", "A" }, read.Select(f => f.Name));
            LineString3D closed = read[1].GetCurve3DFromSpatialAttribute(202);
            // A closing row is added: the vertices are A, B, C and A again.
            Assert.Equal(4, closed.Count);
            Assert.Equal(closed[0], closed[3]);
            // Reading creates a "Groups from KOF" task folder with one task per group. Group 100's
            // last execution selects only A within A's feature type, and no task exists for group
            // 101, which the file never names.
            ITaskFolder groups = model.TaskRoot.FindSubTaskFolder("Groups from KOF");
            var group = (QuadriTaskDefinition)groups.FindSubTaskType("Group 100");
            QuadriFeatureQuery query = group.LastExecution.ResultQuery;
            Assert.Equal(new List<int> { read[1].FeatureId }, query.SelectedFeatureTypes[read[1].FeatureType.FeatureTypeId].FeatureInstanceIDs);
            Assert.Null(groups.FindSubTaskType("Group 101"));
        }

        [Fact]
        public void AReadKofFileIsTransformedIntoTheCrsChosenForIt()
        {
            string file = Path.Combine(m_Folder, "Utm32.kof");
            File.WriteAllLines(file, new[] { " 05 P1         2000     6650000.000  600000.000   123.400" });
            QuadriModel model = NewKofModel();
            // The model is in EPSG 25832 with vertical 5941 when the point is read, and the
            // options ask for 25833 with the same vertical CRS.
            model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
            QuadriFeatureItem point = Read(KofAdapter(), model, file).Single();
            var options = new CrsOptions { ToCrs = new CrsData(25833, 5941, 0, "EPSG") };

            // Both arguments go by ref. Success also marks the options completed and changes the
            // model's projected CRS to 25833.
            Assert.True(FileToModelUtilities.PerformTransformation(ref model, ref options));

            Assert.True(options.TransformationCompleted);
            Assert.Equal(25833, model.Project.CRS.ProjectedCrsId);
            // The geometry is fetched after the transformation. Only a range is checked for the
            // easting, while the height must stay 123.4, because the vertical CRS does not change.
            Point3D moved = point.GetPoint3DFromSpatialAttribute(102).Value;
            Assert.InRange(moved.X, 100000.0, 500000.0);
            Assert.Equal(123.4, moved.Z, 9);
        }
        [Fact]
        public void ClippingToAnAreaKeepsWhatIsInsideCutsALineAtTheEdgeAndDropsWhatIsOutside()
        {
            string file = Path.Combine(m_Folder, "Clip.kof");
            // "In" is at east 50, north 50, inside the square. "Out" is at east 150, outside it.
            // The line runs from (50, 50, 0) to (150, 50, 10).
            File.WriteAllLines(file, new[]
            {
                " 05 In         2000     50.000       50.000       1.000",
                " 05 Out        2000     50.000       150.000      1.000",
                " 09_91",
                " 05 L1         3100     50.000       50.000       0.000",
                " 05 L2         3100     50.000       150.000      10.000",
                " 09_99",
            });
            QuadriModel model = NewKofModel();
            Read(KofAdapter(), model, file);
            var area = new QuadriSelection { FeatureQuery = new QuadriFeatureQuery() };
            // The clip area is the square from 0 to 100 on both axes, given as a free location
            // shape in the model's own CRS.
            area.FeatureQuery.LocationShapes.Add(new QuadriLocationFreeShape(new Polygon2D(new[] { new Point2D(0, 0), new Point2D(100, 0), new Point2D(100, 100), new Point2D(0, 100) }), model.Project.CRS));

            List<QuadriFeatureItem> clipped = ImportFileTaskAndFeatureToolkit.FeatureSetToList(ImExClipper.ClipAllFeatures(model, area));

            Assert.Equal(new[] { "In", "L1" }, clipped.Select(f => f.Name).OrderBy(n => n));
            // The line is cut where x reaches 100, halfway from 50 to 150, so its height there is
            // 0 + 10 × 0.5 = 5.
            Assert.Equal(new[] { new Point3D(50, 50, 0), new Point3D(100, 50, 5) }, clipped.Single(f => f.Name == "L1").GetCurve3DFromSpatialAttribute(202));
            // The model itself also holds only In and L1 afterwards, so clipping removes Out from
            // the model, not just from the returned set.
            Assert.Equal(new[] { "In", "L1" }, ImportFileTaskAndFeatureToolkit.FeatureSetToList(model.Project.GetCompleteFeatureSet()).Select(f => f.Name).OrderBy(n => n));
        }
    }
}
