/*
 * Tests of the volume and surface intersection engines on real models built from a four-type
 * terrain catalogue. The constructor and Dispose clear the shared VolumeManager instance, so that
 * no state from another test remains in it. WithModel writes the catalogue into m_Folder and
 * points the model factory at it through InitNVDB. It then creates a model, runs the test's action
 * on it, and restores the previous factory defaults whatever happens. Surface, Boundary,
 * TwoSurfaces and Set build the features and feature sets. Most expected values follow from a flat
 * surface over the square 0..10 lying against a base plane z = 10 + x / 10, which reaches 10.5 at
 * x = 5.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The volume surface tool's engine: from a comparison and a base surface of a model, the heights of
    /// the one above the other, made in a new model (and dumped as DXF when asked); the outer boundaries it
    /// verifies and keeps limit the part it is made over.
    /// </summary>
    public class DesignVolumeTests : ModelTestBase
    {
        public DesignVolumeTests()
        {
            // VolumeManager keeps verified outer boundaries between calls, so it is cleared before
            // each test as well as after it.
            VolumeManager.GetInstance().Clear();
        }

        public override void Dispose()
        {
            // Cleared before the base class disposes, while the test's state is still in place.
            VolumeManager.GetInstance().Clear();
            base.Dispose();
        }

        /// <summary>Runs the action on a new model of a terrain catalogue (surfaces, boundary lines) installed as the program does.</summary>
        private void WithModel(Action<QuadriModel> action)
        {
            // Type 1 holds surface attribute 101, type 2 line attribute 201, type 3 value 301 and
            // region 302, and type 4 surface 401. The tests below use these ids directly.
            File.WriteAllText(Path.Combine(m_Folder, "Terrain.xml"), "<TypeRegistry id=\"41\" name=\"Terrain\" standard=\"Test\" owner=\"Qg4\" producer=\"DesignVolumeTests\">" +
                "<FeatureType id=\"1\" name=\"Terrain surface\"><AttributeType id=\"101\" name=\"Surface\" spatialType=\"5\" /></FeatureType>" +
                "<FeatureType id=\"2\" name=\"Boundary\"><AttributeType id=\"201\" name=\"Line\" spatialType=\"3\" /></FeatureType>" +
                "<FeatureType id=\"3\" name=\"Volume\"><AttributeType id=\"301\" name=\"Volume\" valueType=\"VALUE_DOUBLE_T\" /><AttributeType id=\"302\" name=\"Region\" spatialType=\"5\" /></FeatureType>" +
                "<FeatureType id=\"4\" name=\"Formation\"><AttributeType id=\"401\" name=\"Surface\" spatialType=\"5\" /></FeatureType></TypeRegistry>");
            // The current factory defaults are saved so the finally below can restore them for
            // other tests.
            int defaultTypeRegistryId = QuadriProjectCreateArgs.DefaultTypeRegistryId;
            string defaultOwner = QuadriProjectCreateArgs.DefaultOwner, defaultProducer = QuadriProjectCreateArgs.DefaultProducer;
            // Registers owner, producer and registry 41 with the factory and names m_Folder, where
            // Terrain.xml was just written, so CreateNew with TypeRegistryId 41 can use it.
            QuadriModelFactory.InitNVDB("Qg4", "DesignVolumeTests", 41, m_Folder, "", "", "");
            try
            {
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Terrain" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryId = 41 }, QuadriModelCategory.Local))
                {
                    action(model);
                }
            }
            finally
            {
                // Restores the saved owner, producer and registry id, with no folder.
                QuadriModelFactory.InitNVDB(defaultOwner, defaultProducer, defaultTypeRegistryId, null, "", "", "");
            }
        }

        /// <summary>
        /// Feature type 1, the terrain surface, is the default for surfaces.
        /// </summary>
        private static QuadriFeatureItem Surface(QuadriModel model, params Point3D[] ring)
        {
            return Surface(model, 1, ring);
        }

        /// <summary>
        /// The ring goes into the type's first spatial attribute; callers repeat the first corner
        /// at the end so the polygon closes.
        /// </summary>
        private static QuadriFeatureItem Surface(QuadriModel model, int featureTypeId, params Point3D[] ring)
        {
            QuadriFeatureItem surface = model.Project.GetEmptyFeatureSet().CreateNewFeature(featureTypeId);
            var polygon = new Polygon3D();
            polygon.AddRange(ring);
            new ApplyPolygonGeometryCommand(surface, surface.FeatureType.SpatialAttributeTypes[0], polygon).Execute();
            return surface;
        }

        /// <summary>
        /// Coordinates come in x, y pairs at z 0, so the count must be even. With none the feature
        /// is made without geometry, which gives the boundary-definition status below.
        /// </summary>
        private static QuadriFeatureItem Boundary(QuadriModel model, params double[] xy)
        {
            QuadriFeatureItem boundary = model.Project.GetEmptyFeatureSet().CreateNewFeature(2);
            if (xy.Length > 0)
            {
                var line = new LineString3D();
                for (int i = 0; i < xy.Length; i += 2)
                    line.Add(new Point3D(xy[i], xy[i + 1], 0));
                new ApplyLineGeometryCommand(boundary, boundary.FeatureType.SpatialAttributeTypes[0], line).Execute();
            }
            return boundary;
        }

        /// <summary>A flat comparison surface at 12 over 0..10 and a base plane z = 10 + x / 10 reaching beyond it.</summary>
        private static void TwoSurfaces(QuadriModel model, out QuadriFeatureItem comparison, out QuadriFeatureItem basis)
        {
            // The comparison surface stands at height 12 over the square 0..10.
            comparison = Surface(model, new Point3D(0, 0, 12), new Point3D(10, 0, 12), new Point3D(10, 10, 12), new Point3D(0, 10, 12), new Point3D(0, 0, 12));
            // Heights 9.5 at x = -5 and 11.5 at x = 15 give z = 10 + x / 10; for example x = 5
            // gives 10.5. The plane overhangs the comparison square by 5 on every side.
            basis = Surface(model, new Point3D(-5, -5, 9.5), new Point3D(15, -5, 11.5), new Point3D(15, 15, 11.5), new Point3D(-5, 15, 9.5), new Point3D(-5, -5, 9.5));
        }

        private static QuadriFeatureSet Set(QuadriModel model, params QuadriFeatureItem[] features)
        {
            // An instance query over exactly the given features, read back as a feature set from
            // the project.
            return model.Project.GetFeatures(QuadriFeatureQuery.CreateInstanceQuery(features), true);
        }

        [Fact]
        public void TheVolumeSurfaceOfTwoSurfacesHoldsTheHeightsOfOneAboveTheOtherInANewModel()
        {
            string resultFile = Path.Combine(m_Folder, "Volume" + QuadriModel.FileExtension);
            string dxfFile = Path.Combine(m_Folder, "Volume.dxf");
            var resultQuery = new QuadriFeatureQuery();
            Guid resultModelId = Guid.Empty;
            WithModel(model =>
            {
                QuadriFeatureItem comparison, basis;
                TwoSurfaces(model, out comparison, out basis);
                VolumeManager manager = VolumeManager.GetInstance();
                // Asking for the DXF dump before the volume surface is created makes that call
                // write the file.
                manager.SetToDumpDXFFile(dxfFile);
                // Through the ref argument, resultQuery comes back referring to the new model
                // written to resultFile.
                manager.CreateVolumeSurface(comparison, basis, ref resultQuery, model, resultFile);
            });

            // The result model is opened only after WithModel has disposed the source model.
            using (QuadriModel result = QuadriModel.CreateFromExisting(resultFile))
            {
                Assert.Equal(result.ModelId, resultQuery.ModelId);
                QuadriFeatureSet features = result.Project.GetCompleteFeatureSet();
                // Two features whose areas add up to 100 cover the 10 by 10 overlap, one triangle
                // each, matching the two DXF faces checked at the end.
                Assert.Equal(2, features.Count);
                double area = 0.0;
                for (int i = 0; i < features.Count; i++)
                {
                    var surface = (QuadriSurface3DAttribute)features.GetItem(i).SpatialAttributes.GetAttribute(101);
                    LineString3D ring = surface.Surfaces.GetSurfaceAt(0).GetPolygonAsLineString3D();
                    foreach (Point3D corner in ring)
                        Assert.Equal(12.0 - (10.0 + corner.X / 10.0), corner.Z, 9);
                    // Half the cross product of the first two edges is the area of the triangle on
                    // the first three corners.
                    area += System.Math.Abs((ring[1].X - ring[0].X) * (ring[2].Y - ring[0].Y) - (ring[2].X - ring[0].X) * (ring[1].Y - ring[0].Y)) / 2.0;
                }
                Assert.Equal(100.0, area, 9);
            }
            // Counts DXF lines that are exactly "3DFACE", one per face written.
            Assert.Equal(2, File.ReadAllLines(dxfFile).Count(line => line == "3DFACE"));
        }

        [Fact]
        public void OuterBoundariesAreVerifiedAndOnlyTheValidOnesLimitTheVolumeSurface()
        {
            WithModel(model =>
            {
                QuadriFeatureItem comparison, basis;
                TwoSurfaces(model, out comparison, out basis);
                // Corners (20,20), (20,30) and (30,30) have a negative shoelace sum, which makes
                // this ring clockwise. It lies wholly outside the surfaces, which end at 15.
                QuadriFeatureItem clockwise = Boundary(model, 20, 20, 20, 30, 30, 30, 20, 20);
                // A square from -1 to 11 traversed counter-clockwise, enclosing the whole
                // comparison square.
                QuadriFeatureItem counterClockwise = Boundary(model, -1, -1, 11, -1, 11, 11, -1, 11, -1, -1);
                // Three corners that never return to the start, so the ring is open.
                QuadriFeatureItem open = Boundary(model, -1, -1, 11, -1, 11, 11);
                // Corners taken diagonally, so two of the edges cross each other.
                QuadriFeatureItem bowTie = Boundary(model, -1, -1, 11, 11, 11, -1, -1, 11, -1, -1);
                QuadriFeatureItem none = Boundary(model);

                VolumeManager manager = VolumeManager.GetInstance();
                var statuses = new Dictionary<QuadriFeatureItem, BoundariesStatus>();
                // Fills one status per boundary and keeps only the valid ones for the next
                // CreateVolumeSurface.
                manager.VerifyAndKeepOuterBoundaries(ref statuses, Set(model, clockwise, counterClockwise, open, bowTie, none));
                // Keys come from the queried set rather than from the items created above, so they
                // are matched by FeatureId.
                Assert.Equal(BoundariesStatus.ValidBoundaries, statuses.Single(s => s.Key.FeatureId == clockwise.FeatureId).Value);
                Assert.Equal(BoundariesStatus.ValidNotClockwise, statuses.Single(s => s.Key.FeatureId == counterClockwise.FeatureId).Value);
                Assert.Equal(BoundariesStatus.Unclosed, statuses.Single(s => s.Key.FeatureId == open.FeatureId).Value);
                Assert.Equal(BoundariesStatus.SelfIntersected, statuses.Single(s => s.Key.FeatureId == bowTie.FeatureId).Value);
                Assert.Equal(BoundariesStatus.BoundaryDefinitionProblem, statuses.Single(s => s.Key.FeatureId == none.FeatureId).Value);

                // Both valid rings are kept: the surfaces lie inside the counter-clockwise one.
                var resultQuery = new QuadriFeatureQuery();
                // With both valid rings kept, the result still holds the two triangles of the
                // unlimited case.
                manager.CreateVolumeSurface(comparison, basis, ref resultQuery, model, Path.Combine(m_Folder, "Inside" + QuadriModel.FileExtension));
                Assert.Equal(2, resultQuery.GetFeatureInstances().Count);

                // Only a ring away from the surfaces: nothing lies inside it.
                statuses.Clear();
                // Verifying again replaces the kept boundaries, as the empty result two lines
                // below shows.
                manager.VerifyAndKeepOuterBoundaries(ref statuses, Set(model, clockwise));
                Assert.Equal(BoundariesStatus.ValidBoundaries, statuses.Single().Value);
                manager.CreateVolumeSurface(comparison, basis, ref resultQuery, model, Path.Combine(m_Folder, "Outside" + QuadriModel.FileExtension));
                // Only the ring at 20..30 limits the surface, and no part of the overlap lies
                // inside it, so nothing is made.
                Assert.Empty(resultQuery.GetFeatureInstances());
            });
        }
        [Fact]
        public void TheIntersectionLineOfTwoSurfacesIsMadeWhereTheirHeightsMeet()
        {
            WithModel(model =>
            {
                QuadriFeatureItem comparison, basis;
                TwoSurfaces(model, out comparison, out basis);
                // A flat surface at 10.5 over 0..10 meets the base plane z = 10 + x / 10 along x = 5.
                QuadriFeatureItem flat = Surface(model, new Point3D(0, 0, 10.5), new Point3D(10, 0, 10.5), new Point3D(10, 10, 10.5), new Point3D(0, 10, 10.5), new Point3D(0, 0, 10.5));
                Cyvovo.Beldalio.Core.Modeler.Quantity.SurfaceIntersectionLineHandler handler = Cyvovo.Beldalio.Core.Modeler.Quantity.SurfaceIntersectionLineHandler.GetInstance();
                Dictionary<QuadriFeatureItem, Cyvovo.Beldalio.Core.Modeler.Quantity.IntersectionSurfaceStatus> first, second;
                handler.VerifyFirstInputSurfaces(out first, Set(model, flat));
                handler.VerifySecondInputSurfaces(out second, Set(model, basis));
                Assert.Equal(Cyvovo.Beldalio.Core.Modeler.Quantity.IntersectionSurfaceStatus.OK, first.Single().Value);
                Assert.Equal(Cyvovo.Beldalio.Core.Modeler.Quantity.IntersectionSurfaceStatus.OK, second.Single().Value);

                // The input surfaces verified above still produce the line, even though both lists
                // given here are empty.
                handler.SetInputSurfaces(new List<int>(), new List<int>());
                // Feature type 2 is the boundary type, whose line attribute 201 is read back
                // below.
                handler.GenerateIntersectionLines(2, model.Project);
                QuadriFeatureQuery result = handler.CreateOutputQuery(model);
                // The query was taken before Clear, so the line can still be read from the project
                // afterwards.
                handler.Clear();

                QuadriFeatureItem line = model.Project.GetFeatures(result, true).GetItem(0);
                Assert.Single(result.GetFeatureInstances());
                LineString3D points = ((QuadriCurve3DAttribute)line.SpatialAttributes.GetAttribute(201)).Curves.GetCurveAt(0).GetLineString3D();
                Assert.All(points, p => Assert.Equal(5.0, p.X, 9));
                Assert.All(points, p => Assert.Equal(10.5, p.Z, 9));
                // The line spans y 0 to 10, the flat surface's extent along y.
                Assert.Equal(new[] { 0.0, 10.0 }, new[] { points.Min(p => p.Y), points.Max(p => p.Y) });

                // The comparison surface at 12 lies above the base plane wherever both are: no line.
                handler.VerifyFirstInputSurfaces(out first, Set(model, comparison));
                handler.VerifySecondInputSurfaces(out second, Set(model, basis));
                handler.GenerateIntersectionLines(2, model.Project);
                Assert.Empty(handler.CreateOutputQuery(model).GetFeatureInstances());
                // Cleared again so this run leaves nothing in the handler for the next.
                handler.Clear();
            });
        }

        [Fact]
        public void TheTinIntersectionMakesTheRegionWhereTheFirstSurfacesLieAboveAndTheLineWhereTheyMeet()
        {
            WithModel(model =>
            {
                QuadriFeatureItem comparison, basis;
                TwoSurfaces(model, out comparison, out basis);
                // A flat surface at 10.5 over 0..10 lies above the base plane z = 10 + x / 10 where x < 5.
                QuadriFeatureItem flat = Surface(model, new Point3D(0, 0, 10.5), new Point3D(10, 0, 10.5), new Point3D(10, 10, 10.5), new Point3D(0, 10, 10.5), new Point3D(0, 0, 10.5));
                // New features are appended after those already there, so the count before indexes
                // them.
                int before = model.Project.GetCompleteFeatureSet().Count;

                // The region goes to feature type 1, the line to type 2, matching the attributes
                // read back below.
                VolumeServiceWrapper.CreateRegionFromSurfaces(Set(model, flat), Set(model, basis), 1);
                VolumeServiceWrapper.CreateIntersectionLineStringFromSurfaces(Set(model, flat), Set(model, basis), 2);

                QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                Assert.Equal(before + 2, features.Count);
                // The region is at index before and the line after it, in the order of the two
                // calls.
                QuadriFeatureItem region = features.GetItem(before), line = features.GetItem(before + 1);
                LineString3D ring = ((QuadriSurface3DAttribute)region.SpatialAttributes.GetAttribute(101)).Surfaces.GetSurfaceAt(0).GetPolygonAsLineString3D();
                // Rounding to 9 places lets the corner bounds x 0 to 5 and y 0 to 10 compare
                // exactly.
                Assert.Equal(new[] { 0.0, 5.0, 0.0, 10.0 }, new[] { ring.Min(p => p.X), ring.Max(p => p.X), ring.Min(p => p.Y), ring.Max(p => p.Y) }.Select(v => System.Math.Round(v, 9)));
                Assert.All(ring, p => Assert.Equal(10.5, p.Z, 9));
                LineString3D points = ((QuadriCurve3DAttribute)line.SpatialAttributes.GetAttribute(201)).Curves.GetCurveAt(0).GetLineString3D();
                Assert.All(points, p => Assert.Equal(5.0, p.X, 9));
                Assert.Equal(new[] { 0.0, 10.0 }, new[] { points.Min(p => p.Y), points.Max(p => p.Y) }.Select(v => System.Math.Round(v, 9)));

                // The comparison surface at 12 lies above the base plane wherever both are: one region, no line.
                VolumeServiceWrapper.CreateIntersectionLineStringFromSurfaces(Set(model, comparison), Set(model, basis), 2);
                Assert.Equal(before + 2, model.Project.GetCompleteFeatureSet().Count);
            });
        }
    

        /// <summary>The volume tool's computation, open to the test.</summary>
        private class TestVolumeTool : Cyvovo.Novapoint.Extensions.Design.Tools.VolumeTool
        {
            public bool Compute(List<SegmentVolumes> result, QuadriFeatureSet features, double gridSize, string report, List<Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity.VolumeDefinition> definitions, QuadriFeatureItem alignment, double step)
            {
                return CreateVolumes(result, features, gridSize, gridSize > 0, report, definitions, alignment, step, alignment != null, true, true, new Moq.Mock<Cyvovo.Core.UI.Progress.IProgressItem>().Object);
            }
        }

        [Fact]
        public void TheVolumeToolComputesTheFillAndCutOfTwoSurfacesOfAVolumeDefinitionFileIntoItsReportAndVolumeFeatures()
        {
            // The file is named with the definition file extension so the scan below picks it up.
            string definitionFile = Path.Combine(m_Folder, "Terrain" + Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.FileExtension);
            // "Fill" takes the terrain (type 1) over the formation (type 4) and "Cut" the reverse.
            // Both write volume features of type 3, with the value in 301 and the region in 302.
            File.WriteAllText(definitionFile, "<VolumeDefinitionFile ShortDescription=\"Terrain\" Group=\"Road\">" +
                "<VolumeDefinition Name=\"Fill\"><VolumeFeature FeatureTypeID=\"3\" ValueAttributeTypeID=\"301\" SpatialAttributeTypeID=\"302\" /><TopSurface FeatureTypeID=\"1\" /><BottomSurface FeatureTypeID=\"4\" /></VolumeDefinition>" +
                "<VolumeDefinition Name=\"Cut\"><VolumeFeature FeatureTypeID=\"3\" ValueAttributeTypeID=\"301\" SpatialAttributeTypeID=\"302\" /><TopSurface FeatureTypeID=\"4\" /><BottomSurface FeatureTypeID=\"1\" /></VolumeDefinition></VolumeDefinitionFile>");
            // Scans m_Folder as a project folder; the result groups files by their Group
            // attribute, here "Road".
            var found = Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.VolumeDefinitionFileScanner.ScanVolumeDefinitionFiles(
                new Dictionary<string, Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.VolumeDefinitionFileType> { { m_Folder, Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.VolumeDefinitionFileType.ProjectFolder } });
            Assert.Equal(definitionFile, found.VolumeDefinitionInfos["Road"].Single().FilePath);
            var definitions = new Cyvovo.Novapoint.Core.IO.XmlVolumeDefinitionReader().CreateVolumeDefinitions(definitionFile);
            string report = Path.Combine(m_Folder, "Volumes.csv");
            WithModel(model =>
            {
                // A flat surface at 10.5 over 0..10 above a formation z = 10 + x / 10: fill where x < 5, cut where x > 5.
                QuadriFeatureItem flat = Surface(model, 1, new Point3D(0, 0, 10.5), new Point3D(10, 0, 10.5), new Point3D(10, 10, 10.5), new Point3D(0, 10, 10.5), new Point3D(0, 0, 10.5));
                QuadriFeatureItem formation = Surface(model, 4, new Point3D(-5, -5, 9.5), new Point3D(15, -5, 11.5), new Point3D(15, 15, 11.5), new Point3D(-5, 15, 9.5), new Point3D(-5, -5, 9.5));
                var tool = new TestVolumeTool();
                var result = new List<SegmentVolumes>();
                // With grid size 0 and no alignment, the whole overlap is one segment.
                Assert.True(tool.Compute(result, Set(model, flat, formation), 0.0, report, definitions, null, 0.0));

                // Fill is 10 times the integral of 0.5 - x/10 over x 0..5, which is 10 × 1.25 =
                // 12.5; cut over 5..10 is the same by symmetry.
                Assert.Equal(new[] { 12.5, 12.5 }, result.Single().Volumes.Select(v => System.Math.Round(v.Value, 9)));
                // Without an alignment, Start and End are empty, and Total is fill plus cut.
                Assert.Equal(new[] { "Segment;Start;End;Fill;Cut;Total", "1;;;12.500;12.500;25.000" }, File.ReadAllLines(report));
                // Each definition yields one type-3 feature holding its volume.
                Assert.Equal(2, result.Single().VolumeFeatureIds.Count);
                QuadriFeatureSet all = model.Project.GetCompleteFeatureSet();
                var volumes = Enumerable.Range(0, all.Count).Select(all.GetItem).Where(f => f.FeatureTypeId == 3).ToList();
                Assert.Equal(new[] { 12.5, 12.5 }, volumes.Select(f => System.Math.Round(((QuadriDoubleAttribute)f.Attributes.GetAttribute(301)).Value, 9)));

                // The grid method reads the heights at the cells' centres; segments of 5 along a line at y = 5 split the fill from the cut.
                QuadriFeatureItem alignment = Boundary(model, 0, 5, 10, 5);
                result.Clear();
                // With cells of 1, the centres x = 0.5..4.5 give per row 5 × 0.5 - 12.5 / 10 =
                // 1.25, times 10 rows = 12.5. The linear plane makes this exact.
                Assert.True(tool.Compute(result, Set(model, flat, formation), 1.0, report, definitions, alignment, 5.0));
                Assert.Equal(2, result.Count);
                Assert.Equal(new[] { 12.5, 0.0 }, result[0].Volumes.Select(v => System.Math.Round(v.Value, 9)));
                Assert.Equal(new[] { 0.0, 12.5 }, result[1].Volumes.Select(v => System.Math.Round(v.Value, 9)));
                // The third report line is the second segment's row, with stations 5 to 10 holding
                // only the cut.
                Assert.Equal("2;5.000;10.000;0.000;12.500;12.500", File.ReadAllLines(report)[2]);
            });
        }

        [Fact]
        public void TheQuantityTakeoffOfTwoSurfacesAndALineFillsTheTemplatesDefinitionsSegmentBySegment()
        {
            // A GUID-made name keeps the report, which goes to the shared temp folder under this
            // name, apart from other runs.
            string name = "QuantityTakeoffTest" + Guid.NewGuid().ToString("N");
            string template = Path.Combine(m_Folder, name + ".xlsx");
            using (var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook())
            {
                // Row 1, the sheet's second row, is the template row whose Qfunc texts the takeoff
                // replaces segment by segment.
                var row = workbook.CreateSheet("Quantities").CreateRow(1);
                row.CreateCell(0).SetCellValue("=Qfunc(SegmentNo)");
                row.CreateCell(1).SetCellValue("=Qfunc(Volume,FTID_1,FTID_4)");
                row.CreateCell(2).SetCellValue("=Qfunc(Area2D,FTID_1)");
                // The multiplier outside Qfunc stays in the written formula, as the last assertion
                // shows.
                row.CreateCell(3).SetCellValue("=Qfunc(Length2D,FTID_2)*2");
                using (var stream = File.Create(template))
                    workbook.Write(stream);
            }
            // The path the takeoff is expected to write: the temp folder, the name and
            // "_Quantity-report.xlsx".
            string report = Path.Combine(Path.GetTempPath(), name + "_Quantity-report.xlsx");
            try
            {
                WithModel(model =>
                {
                    // The flat surface at 10.5 lies above the formation z = 10 + x / 10 where x < 5; the line along y = 2 splits 0..10 at 5.
                    QuadriFeatureItem flat = Surface(model, 1, new Point3D(0, 0, 10.5), new Point3D(10, 0, 10.5), new Point3D(10, 10, 10.5), new Point3D(0, 10, 10.5), new Point3D(0, 0, 10.5));
                    QuadriFeatureItem formation = Surface(model, 4, new Point3D(-5, -5, 9.5), new Point3D(15, -5, 11.5), new Point3D(15, 15, 11.5), new Point3D(-5, 15, 9.5), new Point3D(-5, -5, 9.5));
                    // A line along y = 2 from x 0 to 10, with a vertex at 4; with a step of 5 it
                    // gives two segments.
                    QuadriFeatureItem line = Boundary(model, 0, 2, 4, 2, 10, 2);
                    var info = new Cyvovo.Novapoint.Core.Modeler.Quantity.Engine.QuantityReportInfo { InterestingFeatures = Set(model, flat, formation, line), AlignmentFeature = line, SegmentationStep = 5.0 };
                    Assert.True(Cyvovo.Novapoint.Core.Modeler.Quantity.Engine.QuantityServiceWrapper.BuildQuantityReport(template, name, new List<Cyvovo.Novapoint.Core.Modeler.Quantity.Engine.QuantityReportInfo> { info }, null));
                });

                using (var stream = File.OpenRead(report))
                {
                    var sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(stream).GetSheetAt(0);
                    // The one template row becomes rows 1 and 2, numbered 1 and 2 by SegmentNo.
                    Assert.Equal(new[] { 1.0, 2.0 }, new[] { sheet.GetRow(1).GetCell(0).NumericCellValue, sheet.GetRow(2).GetCell(0).NumericCellValue });
                    // Fill of terrain over formation: the whole 12.5 in the first segment and none
                    // in the second.
                    Assert.Equal(new[] { 12.5, 0.0 }, new[] { sheet.GetRow(1).GetCell(1).NumericCellValue, sheet.GetRow(2).GetCell(1).NumericCellValue }.Select(v => System.Math.Round(v, 9)));
                    // Only the sum is checked: the two segments' 2D areas of type 1 cover the
                    // whole 10 by 10 square.
                    Assert.Equal(100.0, sheet.GetRow(1).GetCell(2).NumericCellValue + sheet.GetRow(2).GetCell(2).NumericCellValue, 9);
                    // Length2D is replaced by each segment's length of the line, 4 and 6 adding up
                    // to 10, and the "*2" is kept.
                    Assert.Equal(new[] { "4*2", "6*2" }, new[] { sheet.GetRow(1).GetCell(3).CellFormula, sheet.GetRow(2).GetCell(3).CellFormula });
                }
            }
            finally
            {
                // The report is in the temp folder, outside m_Folder, so it is deleted here even
                // if an assertion failed.
                File.Delete(report);
            }
        }
}
}
