/*
 * Drives the KML render plug-in by hand. Each test imports KOF lines into a new local model, takes
 * a handler from the plug-in by type name and runs the render protocol itself. That protocol is:
 * target then handler BeginRendering, BeginRenderObject for a traversal, vertices through
 * IDrawBasicPrimitive, EndRenderObject, then handler and target EndRendering in reverse order. The
 * written file is then loaded and queried with XPath in the KML 2.2 namespace for placemarks,
 * style ids and coordinates. Models are collected in a list so Dispose can release them, since the
 * tests keep only the imported features.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Present as KML: the objects of a model drawn by the KML render plug-in's handlers into a
    /// KML file, in geographic coordinates, each with the style of its drawing rule's colour.
    /// </summary>
    public class PresentAsKmlTests : ModelTestBase
    {
        /// <summary>
        /// Filled by NewModelWith; the tests hold only features, so the models themselves would
        /// otherwise never be disposed.
        /// </summary>
        private readonly List<QuadriModel> m_Models = new List<QuadriModel>();

        /// <summary>
        /// Models are disposed before the base class's own cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            m_Models.ForEach(m => m.Dispose());
            base.Dispose();
        }

        /// <summary>
        /// Path.Combine takes one array, so the base directory is put in front of the segments; for
        /// example ("Plugins", "ImportExport", "KOFConfig.xml") gives that relative path under the
        /// application's base directory.
        /// </summary>
        private static string Shipped(params string[] path)
        {
            return Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }.Concat(path).ToArray());
        }

        /// <summary>A model in UTM zone 32 holding the points of the given KOF lines.</summary>
        private List<QuadriFeatureItem> NewModelWith(params string[] kofLines)
        {
            // A GUID in the file name lets one test create several models in the same folder
            // without name clashes.
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Kml" + Guid.NewGuid().ToString("N") + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = Shipped("Configuration", "Default", "FeatureCatalogs", "KOF.xml") }, QuadriModelCategory.Local);
            m_Models.Add(model);
            // The longitude and latitude ranges the tests assert are worked out from UTM zone 32
            // positions, so they depend on this CRS.
            model.Project.CRS.SetEqual(new CrsData(25832, 5941, 0, "EPSG"));
            // The reader takes its input as a FileInfo, so the KOF lines are written to a uniquely
            // named file first.
            string file = Path.Combine(m_Folder, Guid.NewGuid().ToString("N") + ".kof");
            File.WriteAllLines(file, kofLines);
            var manager = new ImExAdapterManager();
            foreach (object adapter in new ImExSectionHandler().Read(Shipped("Plugins", "ImportExport", "KOFConfig.xml")))
            {
                manager.RegisterAdapter(adapter as ImExFormatAdapterBase);
            }
            // Single throws unless the shipped configuration registers exactly one adapter for
            // ".kof".
            ImExFormatAdapterBase kof = manager.FindAdaptersForExtension(".kof").Single();
            ImExFormatReaderBase reader = kof.CreateReader();
            // Set before Read, so the imported features land in this model.
            reader.Model = model;
            ImExFormatAdapterOptionsBase options = kof.CreateReaderOptions();
            options.FileInfo = new FileInfo(file);
            // Callers take Single on the list, so their KOF lines must yield exactly one feature.
            return ImportFileTaskAndFeatureToolkit.FeatureSetToList((QuadriFeatureSet)reader.Read(options));
        }

        /// <summary>
        /// XPath cannot match a default namespace without a prefix, so "k" is bound to the KML 2.2
        /// namespace used in every query.
        /// </summary>
        private static XmlNamespaceManager Kml(XmlDocument document)
        {
            var names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("k", "http://www.opengis.net/kml/2.2");
            return names;
        }

        [Fact]
        public void APointOfTheModelIsWrittenAsAPlacemarkInLongitudeAndLatitudeWithItsRulesColour()
        {
            // The vertex drawn later repeats this position, easting first: 600000, 6650000, 123.4.
            QuadriFeatureItem point = NewModelWith(" 05 P1         2000     6650000.000  600000.000   123.400").Single();
            var plugin = new KMLPlugin();
            var target = new KMLRenderTarget { FilePath = Path.Combine(m_Folder, "points.kml") };
            Assert.True(plugin.AppliesTo(target));
            var handler = (RenderHandlerBase)plugin.GetRenderHandlerFactoryForType("Point").CreateRenderHandler();
            // Argb(255, 10, 20, 30) written as KML alpha-blue-green-red hex gives FF, 1E (30), 14
            // (20), 0A (10), that is "FF1E140A", the id asserted below.
            handler.DrawingAttributes = new PointDrawingAttrs { Color = Color.FromArgb(255, 10, 20, 30) };

            // The target is begun before the handler and ended after it.
            target.BeginRendering();
            handler.BeginRendering(target);
            Assert.True(handler.CanRender(point));
            // Only what the alignment and pattern style traversals reach is written.
            Assert.False(handler.BeginRenderObject(point, new RenderArgs(false, false), TraversalType.FEATURE_TRAVERSAL));
            // The Alignment traversal is accepted, so the primitives drawn next belong to this
            // object.
            Assert.True(handler.BeginRenderObject(point, new RenderArgs(false, false), TraversalType.Alignment));
            var draw = (IDrawBasicPrimitive)handler;
            // One POINTS primitive with a single vertex yields the Point geometry read back below.
            draw.beginDrawPrimitive(DrawPrimitiveType.POINTS);
            draw.vertex3D(600000.0, 6650000.0, 123.4);
            draw.endDrawPrimitive();
            handler.EndRenderObject(point, TraversalType.Alignment);
            // An object reached again in the same run is not written twice.
            Assert.False(handler.BeginRenderObject(point, new RenderArgs(false, false), TraversalType.PatternStyle));
            handler.EndRendering();
            target.EndRendering();

            var document = new XmlDocument();
            document.Load(target.FilePath);
            XmlNamespaceManager kml = Kml(document);
            // Placemarks are expected inside the document's Folder; SelectSingleNode takes the
            // first one.
            XmlNode placemark = document.SelectSingleNode("/k:kml/k:Document/k:Folder/k:Placemark", kml);
            Assert.Equal(point.ToString(), placemark.SelectSingleNode("k:name", kml).InnerText);
            // KML colours are alpha, blue, green, red.
            Assert.Equal("#FF1E140A", placemark.SelectSingleNode("k:styleUrl", kml).InnerText);
            // The shared Style carries the id without the '#', and its colour sits under LineStyle
            // even though the object drawn is a point.
            Assert.Equal("FF1E140A", document.SelectSingleNode("/k:kml/k:Document/k:Style[@id='FF1E140A']/k:LineStyle/k:color", kml).InnerText);
            // Coordinates are "longitude,latitude,height"; they are parsed with the invariant
            // culture because KML uses a dot as the decimal separator.
            double[] coordinates = placemark.SelectSingleNode("k:Point/k:coordinates", kml).InnerText.Trim()
                .Split(',').Select(c => double.Parse(c, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            // 600 km east in UTM zone 32 lies east of its central meridian (9 degrees), near 60 degrees north.
            Assert.InRange(coordinates[0], 9.5, 12.0);
            Assert.InRange(coordinates[1], 59.5, 60.5);
            // Compared to 6 decimal places, so the height passes through unchanged.
            Assert.Equal(123.4, coordinates[2], 6);
        }

        [Fact]
        public void ALineOfTheModelIsWrittenAsALineStringPlacemarkWithItsRulesColour()
        {
            // The two points sit between the 09_91 and 09_99 lines, so they are read as one
            // feature, which Single requires.
            QuadriFeatureItem line = NewModelWith(" 09_91",
                " 05 L1         3100     6650000.000  600000.000   10.000",
                " 05 L2         3100     6650100.000  600050.000   12.000",
                " 09_99").Single();
            var plugin = new KMLPlugin();
            var target = new KMLRenderTarget { FilePath = Path.Combine(m_Folder, "lines.kml") };
            var handler = (RenderHandlerBase)plugin.GetRenderHandlerFactoryForType("Line").CreateRenderHandler();
            // Argb(255, 200, 100, 0) in alpha-blue-green-red order is FF, 00, 64 (100), C8 (200),
            // giving the "#FF0064C8" asserted below.
            handler.DrawingAttributes = new LineDrawingAttrs { Color = Color.FromArgb(255, 200, 100, 0) };

            target.BeginRendering();
            handler.BeginRendering(target);
            Assert.True(handler.CanRender(line));
            // As with the point, the feature traversal writes nothing.
            Assert.False(handler.BeginRenderObject(line, new RenderArgs(false, false), TraversalType.FEATURE_TRAVERSAL));
            // A line no reference link was made from has no stations to mark.
            Assert.True(handler.BeginRenderObject(line, new RenderArgs(false, false), TraversalType.Alignment));
            var draw = (IDrawBasicPrimitive)handler;
            // A PolyLines primitive with two vertices becomes one LineString.
            draw.beginDrawPrimitive(DrawPrimitiveType.PolyLines);
            draw.vertex3D(600000.0, 6650000.0, 10.0);
            draw.vertex3D(600050.0, 6650100.0, 12.0);
            draw.endDrawPrimitive();
            handler.EndRenderObject(line, TraversalType.Alignment);
            handler.EndRendering();
            target.EndRendering();

            var document = new XmlDocument();
            document.Load(target.FilePath);
            XmlNamespaceManager kml = Kml(document);
            XmlNode placemark = document.SelectSingleNode("/k:kml/k:Document/k:Folder/k:Placemark", kml);
            Assert.Equal(line.ToString(), placemark.SelectSingleNode("k:name", kml).InnerText);
            Assert.Equal("#FF0064C8", placemark.SelectSingleNode("k:styleUrl", kml).InnerText);
            // The coordinates text holds one vertex per line, so splitting on '\n' counts the
            // vertices.
            string[] vertices = placemark.SelectSingleNode("k:LineString/k:coordinates", kml).InnerText.Trim().Split('\n');
            Assert.Equal(2, vertices.Length);
            // The second vertex drawn, 600050, 6650100, 12.
            double[] last = vertices[1].Trim().Split(',').Select(c => double.Parse(c, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.InRange(last[0], 9.5, 12.0);
            Assert.InRange(last[1], 59.5, 60.5);
            Assert.Equal(12.0, last[2], 6);
            // Only one placemark exists, so the line is written once.
            Assert.Single(document.SelectNodes("/k:kml/k:Document/k:Folder/k:Placemark", kml).Cast<XmlNode>());
        }

        [Fact]
        public void AWorldSymbolOfAPatternStyleIsWrittenAsOneLineForEachPairOfItsVertices()
        {
            QuadriFeatureItem point = NewModelWith(" 05 S1         2000     6650000.000  600000.000   10.000").Single();
            var plugin = new KMLPlugin();
            var target = new KMLRenderTarget { FilePath = Path.Combine(m_Folder, "pattern.kml") };
            var handler = (RenderHandlerBase)plugin.GetRenderHandlerFactoryForType("PatternStyle").CreateRenderHandler();
            // The plug-in supplies the drawing attributes here, rather than the test building
            // them.
            handler.DrawingAttributes = plugin.CreateDefaultDrawingAttributesForType("PatternStyle");

            target.BeginRendering();
            handler.BeginRendering(target);
            // A PatternStyle handler accepts the PatternStyle traversal directly.
            Assert.True(handler.BeginRenderObject(point, new RenderArgs(false, false), TraversalType.PatternStyle));
            var draw = (IDrawBasicPrimitive)handler;
            // SymbolWorld takes vertices in pairs, one segment per pair: the five vertices give
            // pairs (1,2) and (3,4), and the fifth is dropped, so two LineStrings are expected.
            draw.beginDrawPrimitive(DrawPrimitiveType.SymbolWorld);
            draw.vertex3D(600000.0, 6650000.0, 10.0);
            draw.vertex3D(600010.0, 6650000.0, 10.0);
            draw.vertex3D(600000.0, 6650010.0, 10.0);
            draw.vertex3D(600010.0, 6650010.0, 10.0);
            draw.vertex3D(600020.0, 6650020.0, 10.0); // a vertex without its pair draws nothing
            draw.endDrawPrimitive();
            handler.EndRenderObject(point, TraversalType.PatternStyle);
            handler.EndRendering();
            target.EndRendering();

            var document = new XmlDocument();
            document.Load(target.FilePath);
            XmlNamespaceManager kml = Kml(document);
            XmlNodeList lines = document.SelectNodes("/k:kml/k:Document/k:Folder/k:Placemark/k:MultiGeometry/k:LineString/k:coordinates", kml);
            // Both segments sit in one placemark's MultiGeometry.
            Assert.Equal(2, lines.Count);
            foreach (XmlNode line in lines)
            {
                // Each segment has exactly its two vertices.
                Assert.Equal(2, line.InnerText.Trim().Split('\n').Length);
            }
        }

        [Fact]
        public void TheStripesOfAColourStripeAreWrittenAsPolygonsInTurnOfThePatternsColours()
        {
            QuadriFeatureItem point = NewModelWith(" 05 C1         2000     6650000.000  600000.000   10.000").Single();
            var plugin = new KMLPlugin();
            var target = new KMLRenderTarget { FilePath = Path.Combine(m_Folder, "stripes.kml") };
            var handler = (RenderHandlerBase)plugin.GetRenderHandlerFactoryForType("ColorStripe").CreateRenderHandler();
            // Two stripe colours, red then blue; the widths do not affect what the asserts check.
            handler.DrawingAttributes = new ColorStripeDrawingAttrs
            {
                ColorStripes = new List<ColorStripeItem> { new ColorStripeItem { Width = 1, Color = Color.Red }, new ColorStripeItem { Width = 2, Color = Color.Blue } }
            };

            target.BeginRendering();
            handler.BeginRendering(target);
            Assert.True(handler.BeginRenderObject(point, new RenderArgs(false, false), TraversalType.PatternStyle));
            var draw = (IDrawBasicPrimitive)handler;
            // Three triangles, each shifted 1 m north, one primitive per stripe.
            for (int stripe = 0; stripe < 3; stripe++)
            {
                draw.beginDrawPrimitive(DrawPrimitiveType.PolyLines);
                draw.vertex3D(600000.0, 6650000.0 + stripe, 10.0);
                draw.vertex3D(600010.0, 6650000.0 + stripe, 10.0);
                draw.vertex3D(600010.0, 6650001.0 + stripe, 10.0);
                draw.endDrawPrimitive();
            }
            handler.EndRenderObject(point, TraversalType.PatternStyle);
            handler.EndRendering();
            target.EndRendering();

            var document = new XmlDocument();
            document.Load(target.FilePath);
            XmlNamespaceManager kml = Kml(document);
            XmlNodeList placemarks = document.SelectNodes("/k:kml/k:Document/k:Folder/k:Placemark", kml);
            // The colours repeat in turn. Stripe 0 is red (255, 0, 0), written "#FF0000FF". Stripe
            // 1 is blue, written "#FFFF0000". Stripe 2 wraps back to red.
            Assert.Equal(new[] { "#FF0000FF", "#FFFF0000", "#FF0000FF" }, placemarks.Cast<XmlNode>().Select(p => p.SelectSingleNode("k:styleUrl", kml).InnerText).ToArray());
            // The ring holds just the three vertices drawn; no closing vertex is added.
            Assert.Equal(3, placemarks[0].SelectSingleNode("k:Polygon/k:outerBoundaryIs/k:LinearRing/k:coordinates", kml).InnerText.Trim().Split('\n').Length);
            // Stripe styles carry a PolyStyle, unlike the LineStyle the point test checks.
            Assert.NotNull(document.SelectSingleNode("/k:kml/k:Document/k:Style[@id='FFFF0000']/k:PolyStyle", kml));
        }
    }
}
