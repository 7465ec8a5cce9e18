/*
 * Runs a stored DWG import task through the shipped ribbon tools into an active model that has a
 * Point type and a Line type, then checks the features that Finish leaves in that model. The
 * drawing is written as DXF text. The conversion rules map each type to the type with the same id
 * and carry the Layer attribute (100) across. The asserts check each feature's layer, the point's
 * position and the polyline's vertices.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The DWG format: offered by the shipped import/export configuration, its import reads a drawing through the DWG
    /// import library (a stand-in that reads the points and lines of DXF drawings) into the DWG catalogue.
    /// </summary>
    public class ImportExportDwgTests
    {
        [Fact]
        public void AStoredDwgImportTaskOfTheImportButtonsToolReadsADrawingsPointsAndLinesWithTheirLayerOnFinish()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            UiRibbonTab tasks = FinishChunkTests.TasksTab(application);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Plan",
                "<FeatureType id=\"1\" name=\"Point\"><AttributeType id=\"100\" name=\"Layer\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"101\" name=\"Position\" spatialType=\"1\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Line\"><AttributeType id=\"100\" name=\"Layer\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"201\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>", (model, folder) =>
            {
                ImportTasks.InBinder(model, folder, "Plan");
                // The DWG catalogue is installed before the task runs, so the import has it ready
                // when it reads the drawing into a model of its own.
                QuadriModel.InstallTypeRegistry(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "DWG.xml"), "Qg4", "Novapoint", false, false);
                string file = Path.Combine(folder, "Plan.dxf");
                // DXF text comes as pairs of group code and value: 8 gives the layer, 10/20/30 the
                // X, Y and Z of the point, 38 the polyline's elevation and 90 its vertex count.
                // All three polyline vertices therefore get Z 10, as the last assert expects.
                File.WriteAllLines(file, new[]
                {
                    "0", "SECTION", "2", "ENTITIES",
                    "0", "POINT", "8", "Survey", "10", "599000.5", "20", "6649000.25", "30", "12.5",
                    "0", "LWPOLYLINE", "8", "Kerb", "38", "10", "90", "3", "10", "599010", "20", "6649010", "10", "599015", "20", "6649020", "10", "599020", "20", "6649021",
                    "0", "ENDSEC", "0", "EOF",
                });
                string rules = Path.Combine(folder, "DwgToPlan.xml");
                // Both types map to the type with the same id, and the two attribute rules carry
                // Layer (100) for each type; the first assert reads that attribute back.
                File.WriteAllText(rules, "<ConversionFile name=\"DWG to plan\"><Feature2FeatureTable>" +
                    "<F2FTableEntry desFeatureTypeId=\"1\"><SourceFeatureTypeId>1</SourceFeatureTypeId></F2FTableEntry>" +
                    "<F2FTableEntry desFeatureTypeId=\"2\"><SourceFeatureTypeId>2</SourceFeatureTypeId></F2FTableEntry></Feature2FeatureTable>" +
                    "<FeatureAttribute2FeatureAttributeTable>" + ImportTasks.AttributeRule(1, 100, 100) + ImportTasks.AttributeRule(2, 100, 100) + "</FeatureAttribute2FeatureAttributeTable></ConversionFile>");
                ImportTasks.RunStored(application, tasks, model, "DWG", file, rules);

                var imported = ImportFileTaskAndFeatureToolkit.FeatureSetToList(model.Project.GetCompleteFeatureSet());
                // The expected order follows the drawing's entity order, with the POINT before the
                // LWPOLYLINE, so imported[0] is the point and imported[1] the line.
                Assert.Equal(new[] { "Survey", "Kerb" }, imported.Select(f => f.Attributes.GetAttribute(100).GetValue()));
                Assert.Equal(new Point3D(599000.5, 6649000.25, 12.5), imported[0].GetPoint3DFromSpatialAttribute(101));
                Assert.Equal(new LineString3D(new[] { new Point3D(599010, 6649010, 10), new Point3D(599015, 6649020, 10), new Point3D(599020, 6649021, 10) }),
                    imported[1].GetCurve3DFromSpatialAttribute(201));
            });
        }
    }
}
