/*
 * xUnit tests of the object render system, built on small test types: a feature with a kind and an
 * id, a list-backed object set, a kind condition, colour-name attributes and handlers that record
 * what they draw as strings. Two tests load drawing rules from XML into a render manager or a 3D
 * view, render four features and compare the sorted recorded strings. The other tests drive one
 * part directly and compare what it recorded: attributes saved with the Saved helper and read into
 * fresh objects, filter chains, a line-style handler, a polygon visitor, a section filter and a
 * view's zoom. RenderManager.RenderPluginTypes and ViewDrawn are static and shared across tests.
 * Each test that adds a plug-in type removes it again in a finally block, and the view test
 * empties ViewDrawn before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Configuration;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The render system: the plug-ins named in the RenderManager section of the configuration
    /// supply the handlers of the drawing rules; each object of a set is matched to its rules and
    /// handed to their handlers, which draw it with the rule's drawing attributes; the attributes
    /// of a rule are edited in the property grid and saved with the rule.
    /// </summary>
    public class RenderSystemTests
    {
        /// <summary>
        /// An object item identified by Id alone: equality, hash code, ordering and RuntimeId all
        /// derive from Id, while Kind is what KindCondition matches on. It has no model or bounding
        /// box, reports itself alive and is inside every query.
        /// </summary>
        public sealed class Feature : IObjectItem
        {
            public Feature(string kind, int id)
            {
                Kind = kind;
                Id = id;
            }

            public string Kind { get; }
            public int Id { get; }
            public IModel Model { get { return null; } }
            public bool IsAlive { get { return true; } }
            public BoundingBox3D BoundingBox { get { return null; } }
            public ulong RuntimeId { get { return (ulong)Id; } }

            public bool IsInsideQuery(IQuery query)
            {
                return true;
            }

            public int CompareTo(IObjectBase other)
            {
                // Orders by Id; other must be a Feature, since the cast throws otherwise.
                return Id.CompareTo(((Feature)other).Id);
            }

            public bool Equals(IObjectBase other)
            {
                // Two features with the same Id are equal whatever their Kind; a null or
                // non-Feature other is never equal.
                return other is Feature feature && feature.Id == Id;
            }

            public override bool Equals(object obj)
            {
                // An argument that is not an IObjectBase becomes null through as, and so compares
                // unequal.
                return Equals(obj as IObjectBase);
            }

            public override int GetHashCode()
            {
                // Id itself serves as hash, consistent with Equals, which compares only Id.
                return Id;
            }
        }

        /// <summary>
        /// An object set kept in a list in insertion order, so Count and GetItem index it directly.
        /// The spatial query and snap members throw NotSupportedException, so a rendering path that
        /// calls one on this set fails the test.
        /// </summary>
        private sealed class FeatureSet : IObjectSet
        {
            private readonly List<IObjectBase> m_Items = new List<IObjectBase>();

            public IModel Model { get { return null; } }
            public int Count { get { return m_Items.Count; } }
            public BoundingBox3D BoundingBox { get { return null; } }
            public IObjectBase GetItem(int index) { return m_Items[index]; }
            public void AddItem(IObjectBase objectItem) { m_Items.Add(objectItem); }
            /// <summary>
            /// Uses Feature.Equals, so containment is decided by Id.
            /// </summary>
            public bool ContainsItem(IObjectBase objectItem) { return m_Items.Contains(objectItem); }
            public IObjectBase FindNearestItem(Point2D point, double distance) { throw new NotSupportedException(); }
            public IObjectSet FindNearItems(Point2D point, double distance) { throw new NotSupportedException(); }
            public IObjectSet FindItemsInsideWindow(BoundingBox2D window) { throw new NotSupportedException(); }
            public IObjectSet FindItemsCrossingWindow(BoundingBox2D window) { throw new NotSupportedException(); }
            public ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance) { throw new NotSupportedException(); }
            public bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint) { throw new NotSupportedException(); }
        }

        /// <summary>Matches the features of the kind its XML names.</summary>
        public sealed class KindCondition : BaseCondition
        {
            /// <summary>
            /// Null until ReadFromXML runs; it is set only from the Kind attribute of the
            /// condition's XML element.
            /// </summary>
            private string m_Kind;

            public override bool Match(object item)
            {
                // Exact, case-sensitive comparison; an item of another type never matches, and in
                // the tests a River feature matches no rule.
                return item is Feature feature && feature.Kind == m_Kind;
            }

            public override string Description { get { return m_Kind; } }

            public override void WriteToXML(XmlWriter xmlWriter)
            {
                // Written as an attribute of the condition element, the same place ReadFromXML
                // reads it from, so a rule saved and reloaded keeps its kind.
                xmlWriter.WriteAttributeString("Kind", m_Kind);
            }

            public override void ReadFromXML(XmlNode xmlNode)
            {
                // XmlElement.GetAttribute returns an empty string when the attribute is absent, so
                // a condition without Kind matches only features whose Kind is empty.
                m_Kind = ((XmlElement)xmlNode).GetAttribute("Kind");
            }
        }

        /// <summary>
        /// Attributes holding one colour name as text, kept in the Color attribute of the rule's
        /// RenderHandler element, where the test rules set Red or Blue.
        /// </summary>
        public sealed class LineAttributes : DrawingAttributes
        {
            public string Color { get; set; }

            /// <summary>
            /// Copies the colour; source must be a LineAttributes, or the cast throws.
            /// </summary>
            public override void Assign(DrawingAttributes source) { Color = ((LineAttributes)source).Color; }
            public override void Reset() { Color = null; }
            public override void WriteToXML(XmlWriter xmlWriter) { xmlWriter.WriteAttributeString("Color", Color); }
            public override void ReadFromXML(XmlNode xmlNode) { Color = ((XmlElement)xmlNode).GetAttribute("Color"); }
        }

        /// <summary>
        /// A render target whose only state is the Drawn list that LineHandler fills; its rendering
        /// brackets do nothing. LinePlugin reports that it applies to this type only.
        /// </summary>
        private sealed class Target : IRenderTarget
        {
            /// <summary>
            /// Filled by line handlers while rendering to this target, and read by the first test
            /// after Render returns.
            /// </summary>
            public readonly List<string> Drawn = new List<string>();
            public DrawingArea DrawingArea { get; set; }
            public ViewportBase Viewport { get; set; }
            public IDrawingCache DrawingCacheRegister { get { return null; } }
            public CancelRendering CancelRendering { get; } = new DefaultCancelRenderingImpl();
            public void BeginRendering() { }
            public void EndRendering() { }
        }

        /// <summary>
        /// Records each rendered feature as id:colour, taking the colour from the attributes its
        /// rule gave it. It writes to the Drawn list of a Target, or to the static ViewDrawn list
        /// for any other target, such as the 3D view's.
        /// </summary>
        private sealed class LineHandler : IRenderHandler
        {
            /// <summary>
            /// Set by BeginRendering and cleared by EndRendering, so Render must fall between the
            /// two or it throws on a null list.
            /// </summary>
            private List<string> m_Drawn;

            public string Name { get { return "Line"; } }
            public string Description { get { return "Line"; } }
            public int DrawOrder { get; set; }
            public bool Enabled { get; set; }
            public DrawingAttributes DrawingAttributes { get; set; }
            public ICollection<IObjectItem> AllDrawnObjects { get; set; }
            public DrawingRuleTreeNode DrawingRuleNode { get; set; }
            public void BeginRendering(IRenderTarget renderTarget) { m_Drawn = renderTarget is Target target ? target.Drawn : ViewDrawn; }
            public void EndRendering() { m_Drawn = null; }
            public bool CanRender(IObjectItem objectItem) { return true; }
            public void Dispose() { }

            public void Render(IObjectItem objectItem, RenderArgs args)
            {
                // Example: feature 1 under the Road rule with Color Red yields 1:Red.
                // DrawingAttributes must be a LineAttributes, the type LinePlugin creates for
                // TestLine.
                m_Drawn.Add(((Feature)objectItem).Id + ":" + ((LineAttributes)DrawingAttributes).Color);
            }
        }

        /// <summary>
        /// Creates a new LineHandler on each call. Its handler type, TestLine, is the Type named by
        /// the RenderHandler elements of the test rules.
        /// </summary>
        private sealed class LineHandlerFactory : IRenderHandlerFactory
        {
            public IRenderHandler CreateRenderHandler() { return new LineHandler(); }
            public string RenderHandlerType { get { return "TestLine"; } }
            public string RenderHandlerDescription { get { return "Line"; } }
        }

        /// <summary>A render plug-in as the configuration names it: it draws lines on our target.</summary>
        public class LinePlugin : RenderPluginBase
        {
            /// <summary>
            /// Reports that it applies only to Target instances.
            /// </summary>
            public override bool AppliesTo(IRenderTarget target) { return target is Target; }

            public override DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType)
            {
                // Only the TestLine type gets attributes, a fresh LineAttributes whose Color is
                // null; any other type gets null.
                return renderHandlerType == "TestLine" ? new LineAttributes() : null;
            }

            protected override void ensureFactoriesInitialized()
            {
                // Builds the factory list once, on first need, and keeps it; later calls leave it
                // as is.
                if (m_Factories == null)
                    m_Factories = new List<IRenderHandlerFactory> { new LineHandlerFactory() };
            }
        }

        /// <summary>What the line handlers drew into the views (the OSG render targets).</summary>
        private static readonly List<string> ViewDrawn = new List<string>();

        /// <summary>The line plug-in of the 3D view: its handlers draw into the view's scene.</summary>
        public sealed class ViewLinePlugin : LinePlugin
        {
            /// <summary>
            /// The only change from LinePlugin: it applies to the 3D view's render target instead
            /// of Target, so its LineHandlers see a target that is not a Target and write to
            /// ViewDrawn.
            /// </summary>
            public override bool AppliesTo(IRenderTarget target) { return target is Cyvovo.Novapoint.Core.UI.OSG.Osg3DRenderTarget; }
        }

        /// <summary>
        /// A query that carries only a model id; Clone copies the id into a new query.
        /// </summary>
        private sealed class ModelQuery : IQuery
        {
            public Guid ModelId { get; set; }
            public IQuery Clone() { return new ModelQuery { ModelId = ModelId }; }
        }

        private static XmlElement Xml(string text)
        {
            // Parses the whole string as one document and returns its root element; text that is
            // not well-formed XML throws XmlException.
            var document = new XmlDocument();
            document.LoadXml(text);
            return document.DocumentElement;
        }

        /// <summary>
        /// Follows the whole path from configuration to drawing: the RenderManager section names
        /// LinePlugin, two rules map Road to Red and Rail to Blue, and rendering four features must
        /// record the strings of the three that match.
        /// </summary>
        [Fact]
        public void EachObjectReachesTheHandlerOfItsRuleWithTheRulesAttributes()
        {
            // The section handlers the program ships register the reader of the RenderManager section.
            var application = new XmlDocument();
            // Read from Configuration/Default under the test's base directory, so that file must
            // sit in the test output.
            application.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml"));
            // Only the SectionHandlers child of the root is read; First throws if the file has
            // none.
            SectionHandlersConfiguration.Instance.Read(application.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "SectionHandlers"), "Application.xml");
            // The section handler is created by its name from the handlers just read, then fed a
            // Plugins list that names LinePlugin by its assembly-qualified type name.
            SectionHandlersConfiguration.Instance.CreateSectionHandler("RenderManager").Read(
                Xml("<RenderManager><Plugins><Plugin ClassID=\"" + typeof(LinePlugin).AssemblyQualifiedName + "\"/></Plugins></RenderManager>"), "test");
            // Reading the section must have put LinePlugin into the static plug-in type list.
            Assert.Contains(typeof(LinePlugin), RenderManager.RenderPluginTypes);

            // The list is static, so the finally block takes the plug-in type out again whatever
            // the outcome, and later tests see the list as it was.
            try
            {
                using (var manager = new RenderManager())
                {
                    // Kind={0} ends up inside the rule template, so one string.Format call fills
                    // the rule's Text and the condition's kind with the same argument.
                    string condition = "<Condition ClassID=\"" + typeof(KindCondition).AssemblyQualifiedName + "\" Kind=\"{0}\"/>";
                    // In the template, {0} is the rule's text and the kind it matches, and {1} is
                    // the Color on its RenderHandler element. Example: Road and Red give a rule
                    // named Road that matches Road features and draws with Color Red.
                    string rule = "<RuleNode ClassID=\"Cyvovo.Core.UI.ObjectRenderSystem.DrawingRuleTreeNode, Cyvovo.Novapoint\" Text=\"{0}\">"
                                  + condition + "<RenderHandler Type=\"TestLine\" Color=\"{1}\"/></RuleNode>";
                    // The read arguments carry the manager's own factory registry, the one that
                    // holds LinePlugin's TestLine factory.
                    manager.DrawingRuleTree.ReadFromXMLString(
                        "<RuleTree>" + string.Format(rule, "Road", "Red") + string.Format(rule, "Rail", "Blue") + "</RuleTree>",
                        new DrawingRuleTreeReadArgs { FactoryRegistry = manager.RenderFactoryRegistry });
                    var features = new FeatureSet();
                    features.AddItem(new Feature("Road", 1));
                    features.AddItem(new Feature("Rail", 2));
                    features.AddItem(new Feature("Road", 3));
                    features.AddItem(new Feature("River", 4));

                    manager.BuildDrawing(features, true);
                    var target = new Target();
                    // The drawing is built from the set first, then rendered to a Target, the only
                    // target LinePlugin applies to.
                    manager.Render(target);

                    // Sorted before comparing, since the test checks only which strings were
                    // recorded, not their order. Feature 4 is missing because River matches
                    // neither rule.
                    Assert.Equal(new[] { "1:Red", "2:Blue", "3:Red" }, target.Drawn.OrderBy(s => s).ToArray());
                }
            }
            finally
            {
                RenderManager.RenderPluginTypes.Remove(typeof(LinePlugin));
            }
        }

        /// <summary>
        /// Opens a real 3D view on an already queried model with a rule file holding the same two
        /// rules, and checks what the view's line handlers recorded in ViewDrawn.
        /// </summary>
        [Fact]
        public void AViewOpenedOnAModelHandsEachObjectToItsRulesHandlerWithTheRulesAttributes()
        {
            // The viewer's configuration defines the views the program opens.
            ApplicationBase application = ApplicationBase.Instance;
            // Reuses the running application if it has a UI; otherwise it starts a test
            // application, whose Start must report success.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            const string view3D = "Cyvovo.Novapoint.Core.UI.OSG.Window3D";
            // The viewer configuration is loaded only while the 3D window definition is unknown,
            // so a later run in the same process does not load it again.
            if (application.UI.WindowManager.FindWindowDefinitionByType(view3D) == null)
                Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            UiWindowDefinition definition = application.UI.WindowManager.FindWindowDefinitionByType(view3D);

            // The view is opened with a rule file path, so the rules go into a temporary file,
            // which the finally block deletes.
            string ruleFile = Path.GetTempFileName();
            // Added straight to the static list rather than through configuration, and removed in
            // finally.
            RenderManager.RenderPluginTypes.Add(typeof(ViewLinePlugin));
            // ViewDrawn is static and may hold strings from an earlier run, so it is emptied
            // before the view draws.
            ViewDrawn.Clear();
            UiWindowBase window = null;
            System.Windows.Forms.Form host = null;
            try
            {
                string condition = "<Condition ClassID=\"" + typeof(KindCondition).AssemblyQualifiedName + "\" Kind=\"{0}\"/>";
                string rule = "<RuleNode ClassID=\"Cyvovo.Core.UI.ObjectRenderSystem.DrawingRuleTreeNode, Cyvovo.Novapoint\" Text=\"{0}\">"
                              + condition + "<RenderHandler Type=\"TestLine\" Color=\"{1}\"/></RuleNode>";
                File.WriteAllText(ruleFile, "<RuleTree>" + string.Format(rule, "Road", "Red") + string.Format(rule, "Rail", "Blue") + "</RuleTree>");

                // A model of four objects, already queried: the view shows what the query found.
                var features = new FeatureSet();
                features.AddItem(new Feature("Road", 1));
                features.AddItem(new Feature("Rail", 2));
                features.AddItem(new Feature("Road", 3));
                features.AddItem(new Feature("River", 4));
                var query = new ModelQuery { ModelId = Guid.NewGuid() };
                var found = new QueryObjectSetPair(query, features) { NeedUpdate = false };
                // Each data item pairs a source, a pair made from the query alone, with its
                // display data, the query together with the four features and NeedUpdate cleared.
                var data = new[] { new SourceDisplayDataPair(new QueryObjectSetPair(query), found) };

                // The rule file path is the last argument; the assertion below depends on the view
                // taking its rules from that file.
                window = Cyvovo.Novapoint.Core.NovapointCreator.Instance.OpenNewWindow(definition, data, "Roads", ruleFile);
                Assert.IsType<Cyvovo.Novapoint.Core.UI.OSG.Window3D>(window);
                // Shown in the main window's documents, as the window driver does.
                host = new System.Windows.Forms.Form();
                window.Dock = System.Windows.Forms.DockStyle.Fill;
                host.Controls.Add(window);
                // The window sits in a shown form before Open is called, and the assertion runs
                // right after Open, so the drawing must be done by the time Open returns.
                host.Show();
                window.Open();

                // Sorted as in the first test; here the strings come from ViewLinePlugin's
                // handlers, since no Target takes part.
                Assert.Equal(new[] { "1:Red", "2:Blue", "3:Red" }, ViewDrawn.OrderBy(s => s).ToArray());
            }
            finally
            {
                // Cleanup order: plug-in type, then the window (taken out of the window manager's
                // list, then disposed), the host form and the rule file. Window and host may still
                // be null if opening failed.
                RenderManager.RenderPluginTypes.Remove(typeof(ViewLinePlugin));
                if (window != null)
                {
                    application.UI.WindowManager.Windows.Remove(window);
                    window.Dispose();
                }
                host?.Dispose();
                File.Delete(ruleFile);
            }
        }

        /// <summary>
        /// Attributes with no members of their own: each override forwards to its Common
        /// counterpart, so the tests exercise only the shared part of DrawingAttrsBase.
        /// </summary>
        public sealed class RuleAttributes : DrawingAttrsBase
        {
            public override void Assign(DrawingAttributes source) { AssignCommon(source); }
            public override void Reset() { ResetCommon(); }
            public override void WriteToXML(XmlWriter xmlWriter) { WriteToXMLCommon(xmlWriter); }
            public override void ReadFromXML(XmlNode xmlNode) { ReadFromXMLCommon(xmlNode); }
        }

        /// <summary>
        /// Writes the attributes inside a RenderHandler element, the element rules keep them in,
        /// and returns that element as text. The XML declaration is left out, so the text holds
        /// just the element.
        /// </summary>
        private static string Saved(DrawingAttributes attributes)
        {
            var text = new StringWriter();
            // Disposing the writer flushes it, so the text is complete only after the using block
            // ends.
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("RenderHandler");
                attributes.WriteToXML(writer);
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        /// <summary>
        /// A colour set through the property grid must reach the attributes and survive saving and
        /// reading back into a new object.
        /// </summary>
        [Fact]
        public void AColourEditedInThePropertyGridIsSavedWithTheRule()
        {
            var attributes = new RuleAttributes();
            // Before any edit the saved XML has no Color element, so the later round trip reflects
            // the edit and not a default.
            Assert.DoesNotContain("<Color", Saved(attributes));

            using (var grid = new VisualHint.SmartPropertyGrid.PropertyGrid())
            {
                grid.SelectedObject = attributes;
                // The edit is made on the object the grid reports as selected, through its Color
                // property descriptor, not on attributes directly. The round trip below reads
                // attributes itself, so it passes only if the edit reached them.
                object shown = ((System.Windows.Forms.PropertyGrid)grid).SelectedObject;
                TypeDescriptor.GetProperties(shown)["Color"].SetValue(shown, Color.FromArgb(255, 200, 30, 40));
            }

            var document = new XmlDocument();
            document.LoadXml(Saved(attributes));
            var read = new RuleAttributes();
            read.ReadFromXML(document.DocumentElement);
            // Compared by ToArgb, because Color equality also depends on how a colour was made,
            // not only on its channels.
            Assert.Equal(Color.FromArgb(255, 200, 30, 40).ToArgb(), read.Color.ToArgb());
        }

        /// <summary>A drawing filter that moves every vertex it passes on along x.</summary>
        private sealed class ShiftFilter : Cyvovo.Novapoint.Core.UI.RenderFilter
        {
            /// <summary>
            /// Added to the x of every vertex this filter passes on; 10 and 100 in the chain test.
            /// </summary>
            private readonly double m_Shift;

            public ShiftFilter(double shift)
            {
                m_Shift = shift;
            }

            /// <summary>Draws the feature as one line from (id, 0, 0) to (id, 1, 0).</summary>
            public override void Process(IObjectItem objectItem, RenderArgs args)
            {
                int id = ((Feature)objectItem).Id;
                // The strip is drawn through this filter's own virtual vertex3D, so even the
                // vertices it makes itself get shifted.
                beginDrawPrimitive(DrawPrimitiveType.LINE_STRIP);
                vertex3D(id, 0, 0);
                vertex3D(id, 1, 0);
                endDrawPrimitive();
                // VertexHandler records no text, so this call leaves no entry in the expected
                // output.
                textString("not drawn: the handler takes no text");
            }

            public override void vertex3D(double x, double y, double z)
            {
                // Shifts x, then hands the vertex on through the base class to the next stage.
                // Example: id 7 leaves the first filter at 17 and the second at 117.
                base.vertex3D(x + m_Shift, y, z);
            }
        }

        /// <summary>A render handler that keeps the vertices its filter chain hands it.</summary>
        private sealed class VertexHandler : Cyvovo.Novapoint.Core.UI.RenderHandlerBase, Cyvovo.Novapoint.Core.UI.IDrawBasicPrimitive
        {
            /// <summary>
            /// Primitive starts, vertices and ends in call order: strip or other, then x y, then
            /// end.
            /// </summary>
            public readonly List<string> Drawn = new List<string>();

            public override string Name { get { return "Vertices"; } }
            public override string Description { get { return Name; } }
            public override DrawingAttributes DrawingAttributes { get; set; }
            public override bool CanRender(IObjectItem objectItem) { return true; }
            public override void BeginRendering(IRenderTarget renderTarget) { }
            public override void EndRendering() { }
            public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { return true; }
            public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
            public void beginDrawPrimitive(DrawPrimitiveType primitiveType) { Drawn.Add(primitiveType == DrawPrimitiveType.LINE_STRIP ? "strip" : "other"); }
            /// <summary>
            /// Every vertex form funnels into vertex3D, which leaves z and w out of the record.
            /// </summary>
            public void vertex2D(double x, double y) { vertex3D(x, y, 0); }
            public void vertex3D(double x, double y, double z) { Drawn.Add(x + " " + y); }
            public void vertex3DWithUndefinedZ(double x, double y, double z) { vertex3D(x, y, z); }
            public void vertex4D(double x, double y, double z, double w) { vertex3D(x, y, z); }
            public void index(uint index) { }
            public void endDrawPrimitive() { Drawn.Add("end"); }
            /// <summary>
            /// Exposes the base's protected AppendFilter to the test.
            /// </summary>
            public void Add(Cyvovo.Novapoint.Core.UI.RenderFilter filter) { AppendFilter(filter); }
        }

        /// <summary>
        /// Builds the chain first, second, handler and checks that one render yields one strip
        /// whose vertices were shifted by both filters.
        /// </summary>
        [Fact]
        public void AnObjectIsDrawnThroughTheHandlersFilterChainOnceForEachFilter()
        {
            VertexHandler handler = new VertexHandler();
            Feature feature = new Feature("Road", 7);
            // With an empty chain, Render records nothing at all.
            handler.Render(feature, new RenderArgs(false, false));
            Assert.Empty(handler.Drawn); // no filter: nothing drawn

            ShiftFilter first = new ShiftFilter(10);
            ShiftFilter second = new ShiftFilter(100);
            handler.Add(first);
            handler.Add(second);
            // Adding first again must leave the chain checked below unchanged.
            handler.Add(first); // already in the chain: not added again

            // GetFilter returns the head; each filter's Next is the one appended after it, and the
            // last one's Next is the handler, which ends the chain.
            Assert.Same(first, handler.GetFilter());
            Assert.Same(second, first.Next);
            Assert.Same(handler, second.Next);
            Assert.True(handler.HasFilter(second));

            handler.Render(feature, new RenderArgs(false, false));

            // A single strip: the object enters at the head's Process, and second adds its shift
            // to the vertices that first passes on. So x = 7 + 10 + 100 = 117, while y stays 0 and
            // 1.
            Assert.Equal(new[] { "strip", "117 0", "117 1", "end" }, handler.Drawn);
        }

        /// <summary>
        /// The cut and fill colour maps, keyed by value, must keep each key and its colour through
        /// saving and reading.
        /// </summary>
        [Fact]
        public void ACutFillRulesColourBandsAreSavedAndReadBackIntoANewRule()
        {
            var attributes = new Cyvovo.Novapoint.Core.UI.CutFillDrawingAttrs();
            attributes.TinCutFillColorMap.CutMapColors.Add(0.5, Color.FromArgb(255, 200, 0, 0));
            attributes.TinCutFillColorMap.CutMapColors.Add(2.0, Color.FromArgb(255, 120, 0, 0));
            attributes.TinCutFillColorMap.FillMapColors.Add(1.0, Color.FromArgb(255, 0, 0, 200));

            var document = new XmlDocument();
            document.LoadXml(Saved(attributes));
            var read = new Cyvovo.Novapoint.Core.UI.CutFillDrawingAttrs();
            read.ReadFromXML(document.DocumentElement);

            // Keys are sorted, since the test does not check the order the map holds them in after
            // reading.
            Assert.Equal(new[] { 0.5, 2.0 }, read.TinCutFillColorMap.CutMapColors.Keys.OrderBy(k => k));
            Assert.Equal(Color.FromArgb(255, 120, 0, 0).ToArgb(), read.TinCutFillColorMap.CutMapColors[2.0].ToArgb());
            Assert.Equal(Color.FromArgb(255, 0, 0, 200).ToArgb(), read.TinCutFillColorMap.FillMapColors[1.0].ToArgb());
        }

        [Fact]
        public void ASymbolRulesImageSizeAndPlacementAreSavedAndReadBackIntoANewRule()
        {
            // Every value set here is checked after the round trip: the doubles as one array, with
            // TextureFile and IsInWorldUnits checked separately.
            var attributes = new Cyvovo.Novapoint.Core.UI.SymbolDrawingAttrs
            {
                TextureFile = "tree.png", AbsoluteWidth = 2.5, AbsoluteHeight = 4, HorizontalAlign = -0.5,
                VerticalAlign = 0, IsInWorldUnits = true, PointSize = 7, VerticalDistanceToObject = 1.5
            };

            var document = new XmlDocument();
            document.LoadXml(Saved(attributes));
            var read = new Cyvovo.Novapoint.Core.UI.SymbolDrawingAttrs();
            read.ReadFromXML(document.DocumentElement);

            Assert.Equal("tree.png", read.TextureFile);
            Assert.Equal(new[] { 2.5, 4, -0.5, 0, 7, 1.5 },
                new[] { read.AbsoluteWidth, read.AbsoluteHeight, read.HorizontalAlign, read.VerticalAlign, read.PointSize, read.VerticalDistanceToObject });
            Assert.True(read.IsInWorldUnits);
        }

        [Fact]
        public void ALineStyleRuleOfTheRenderPluginIsDrawnWithTheDashesOfItsDefinitionAtItsScale()
        {
            // The main render plug-in gives a rule of the LineStyle type its attributes; the definition
            // is in the AutoCAD line type notation: the alignment field and a complex text element are no lengths.
            var attributes = (Cyvovo.Novapoint.Core.UI.LineStyleDrawingAttrs)new Cyvovo.Novapoint.Core.UI.RenderPlugin().CreateDefaultDrawingAttributesForType("LineStyle");
            var document = new XmlDocument();
            document.LoadXml("<RenderHandler><Scale>2</Scale><LineStyle>A,2,-1,[\"GAS\",STANDARD,S=.1],-0.5</LineStyle></RenderHandler>");
            attributes.ReadFromXML(document.DocumentElement);

            // The lengths are kept as written, unscaled and in definition order; the bracketed
            // element is skipped, so the -0.5 after it is the third entry. The scale is held
            // apart.
            Assert.Equal(new[] { 2.0, -1.0, -0.5 }, attributes.LineStyle.Dashes);
            Assert.Equal(2.0, attributes.LineStyle.Scale);

            // Saved with the rule and read back into a new one.
            document.LoadXml(Saved(attributes));
            var read = new Cyvovo.Novapoint.Core.UI.LineStyleDrawingAttrs();
            read.ReadFromXML(document.DocumentElement);
            // The same three lengths and the same scale must come back from the saved form.
            Assert.Equal(new[] { 2.0, -1.0, -0.5 }, read.LineStyle.Dashes);
            Assert.Equal(2.0, read.LineStyle.Scale);
        }

        /// <summary>A line handler that keeps the line strips it is handed.</summary>
        private sealed class StripHandler : Cyvovo.Novapoint.Core.UI.LineRenderHandlerBase
        {
            /// <summary>
            /// One string per primitive: beginDrawPrimitive adds an empty string, and each vertex
            /// appends (x y) to the last one, so vertices must follow a primitive start.
            /// </summary>
            public readonly List<string> Strips = new List<string>();
            public override string Description { get { return Name; } }
            public override bool CanRender(IObjectItem objectItem) { return true; }
            public override void EndRendering() { }
            public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { return true; }
            public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
            public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { Strips.Add(""); }
            public override void vertex2D(double x, double y) { vertex3D(x, y, 0); }
            public override void vertex3D(double x, double y, double z) { Strips[Strips.Count - 1] += "(" + x + " " + y + ")"; }
            public override void vertex3DWithUndefinedZ(double x, double y, double z) { vertex3D(x, y, z); }
            public override void vertex4D(double x, double y, double z, double w) { vertex3D(x, y, z); }
            public override void index(uint index) { }
            public override void endDrawPrimitive() { }
            /// <summary>
            /// No symbol or text sub-handlers: both factory methods return null.
            /// </summary>
            protected override Cyvovo.Novapoint.Core.UI.SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler() { return null; }
            protected override Cyvovo.Novapoint.Core.UI.TextRenderHandlerBase createNewInstanceOfTextRenderHandler() { return null; }
        }

        /// <summary>
        /// A line-style handler whose inner line handler is a StripHandler, so the dashes the style
        /// produces can be read back as strips.
        /// </summary>
        private sealed class DashedLineHandler : Cyvovo.Beldalio.Core.UI.LineStyleRenderHandlerBase
        {
            /// <summary>
            /// m_LineRenderHandler must hold the StripHandler made by CreateLineHandler, or the
            /// cast throws.
            /// </summary>
            public StripHandler Lines { get { return (StripHandler)m_LineRenderHandler; } }
            public override string Description { get { return Name; } }
            public override bool CanRender(IObjectItem objectItem) { return true; }
            public override void BeginRendering(IRenderTarget renderTarget) { }
            protected override Cyvovo.Novapoint.Core.UI.LineRenderHandlerBase CreateLineHandler() { return new StripHandler(); }
            protected override Cyvovo.Novapoint.Core.UI.PointRenderHandlerBase CreatePointHandler() { return null; }
        }

        [Fact]
        public void ALineOfALineStyleRuleReachesTheLineHandlerAsTheDashesOfItsPattern()
        {
            var handler = new DashedLineHandler();
            var document = new XmlDocument();
            document.LoadXml("<RenderHandler><Scale>2</Scale><LineStyle>A,1.5,-0.5</LineStyle></RenderHandler>");
            // Read straight into the handler's own attributes, the ones its line style filter
            // draws with.
            handler.DrawAttrs.ReadFromXML(document.DocumentElement);

            // The line (0 0)-(10 0)-(10 2), as the geometry visitor hands it to the line style filter.
            Cyvovo.Novapoint.Core.UI.RenderFilter lineStyleFilter = (Cyvovo.Novapoint.Core.UI.RenderFilter)handler.GetFilter().Next;
            lineStyleFilter.beginDrawPrimitive(DrawPrimitiveType.LINE_STRIP);
            lineStyleFilter.vertex3D(0, 0, 0);
            lineStyleFilter.vertex3D(10, 0, 0);
            lineStyleFilter.vertex3D(10, 2, 0);
            // Measured along the line's length of 12: dashes cover 0–3, 4–7 and 8–11, so the third
            // runs 2 along x to the corner and then 1 up; the stretch from 11 to 12 is a gap.
            lineStyleFilter.endDrawPrimitive();

            // Dashes of 3 with gaps of 1 (the pattern at scale 2), the third one round the corner;
            // what is left after the last gap is no dash.
            Assert.Equal(new[] { "(0 0)(3 0)", "(4 0)(7 0)", "(8 0)(10 0)(10 1)" }, handler.Lines.Strips);
        }

        [Fact]
        public void AHatchRuleIsSavedAsItsPatternDefinitionAndReadBackFromIt()
        {
            var attributes = new Cyvovo.Beldalio.Core.UI.PatternStyleDrawingAttrs { Rotation = 30, YDelta = 0.5, Scale = 2 };
            // Right after construction, the attributes already carry a one-line pattern with a
            // dash of 2 and a gap of 2.
            Assert.Equal(new[] { 2.0, -2.0 }, attributes.PatternStyle.Lines.Single().Dashes);

            var document = new XmlDocument();
            document.LoadXml(Saved(attributes));
            // With the saved Rotation element gone, the rotation read back can only come from the
            // saved pattern definition, whose line angle is checked below to be 30.
            document.DocumentElement.RemoveChild(document.DocumentElement["Rotation"]);
            var read = new Cyvovo.Beldalio.Core.UI.PatternStyleDrawingAttrs();
            read.ReadFromXML(document.DocumentElement);

            Assert.Equal(30, read.Rotation);
            Assert.Equal(0.5, read.YDelta);
            Assert.Equal(30, read.PatternStyle.Lines.Single().Angle);
            // A definition of only the three fields 45, 0, 0 makes the loader return null instead
            // of a pattern.
            Assert.Null(Cyvovo.Novapoint.Core.UI.CadStyles.ManagedACADStyleLoader.LoadPatternStyle("45, 0,0"));
        }

        /// <summary>The end of a filter chain that keeps the primitives handed to it.</summary>
        private sealed class PrimitiveRecorder : Cyvovo.Novapoint.Core.UI.RenderFilter
        {
            /// <summary>
            /// Records primitive starts by type name, 2D vertices as x y, 3D vertices as x y z, and
            /// ends as end. The number of coordinates in a record shows which vertex call the
            /// visitor used.
            /// </summary>
            public readonly List<string> Drawn = new List<string>();

            /// <summary>
            /// Draws nothing of its own; it only records what earlier stages hand it.
            /// </summary>
            public override void Process(IObjectItem objectItem, RenderArgs args) { }
            public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { Drawn.Add(primitiveType.ToString()); }
            public override void vertex2D(double x, double y) { Drawn.Add(x + " " + y); }
            public override void vertex3D(double x, double y, double z) { Drawn.Add(x + " " + y + " " + z); }
            public override void endDrawPrimitive() { Drawn.Add("end"); }
        }

        private sealed class PolygonVisitor : Cyvovo.Novapoint.Core.UI.QuadriDrawPolygonNVDBVisitor
        {
            /// <summary>
            /// Exposes the base's protected DrawGeometry, so the test can draw one geometry under a
            /// chosen spatial type.
            /// </summary>
            public void Draw(Cyvovo.Novapoint.Core.QuadriSpatialType spatialType, double[][][] parts, Cyvovo.Novapoint.Core.UI.RenderFilter target)
            {
                DrawGeometry(spatialType, parts, target);
            }
        }

        [Fact]
        public void AnAreaIsDrawnAsItsOutlineAndHolesWhileOtherGeometryIsLeftToOtherVisitors()
        {
            var recorder = new PrimitiveRecorder();
            // Two rings at height 5: an outer triangle and a smaller triangle inside it.
            double[][][] area =
            {
                new[] { new[] { 0.0, 0.0, 5.0 }, new[] { 4.0, 0.0, 5.0 }, new[] { 0.0, 4.0, 5.0 } },
                new[] { new[] { 1.0, 1.0, 5.0 }, new[] { 2.0, 1.0, 5.0 }, new[] { 1.0, 2.0, 5.0 } }
            };
            using (var visitor = new PolygonVisitor())
            {
                // As a 3D surface, the first ring becomes an outline and the later ring a hole,
                // both with 3D vertices.
                visitor.Draw(Cyvovo.Novapoint.Core.QuadriSpatialType.SURFACE3D_T, area, recorder);
                // A 3D curve is not an area, and this visitor adds nothing for it.
                visitor.Draw(Cyvovo.Novapoint.Core.QuadriSpatialType.CURVE3D_T, area, recorder);
                // As a 2D multisurface, each ring becomes its own POLYGON, drawn with 2D vertices
                // and no z.
                visitor.Draw(Cyvovo.Novapoint.Core.QuadriSpatialType.MULTISURFACE_2D, area, recorder);
            }

            Assert.Equal(new[]
            {
                "POLYGON", "0 0 5", "4 0 5", "0 4 5", "end", "POLYGON_HOLE", "1 1 5", "2 1 5", "1 2 5", "end",
                "POLYGON", "0 0", "4 0", "0 4", "end", "POLYGON", "1 1", "2 1", "1 2", "end"
            }, recorder.Drawn);
        }

        /// <summary>
        /// A render target that is also its own section model. Its counts and items come from the
        /// Sections list, whatever the object asked about.
        /// </summary>
        private sealed class SectionTarget : Cyvovo.Novapoint.Core.UI.ISectionRenderTarget, Cyvovo.Novapoint.Core.UI.ISectionModel
        {
            /// <summary>The kinds of the items the drawn object is cut into, section by section.</summary>
            public readonly List<Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem.SectionItemType[]> Sections =
                new List<Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem.SectionItemType[]>();

            public Cyvovo.Novapoint.Core.UI.ISectionModel SectionModel { get { return this; } }
            public int CurrentSectionIndex { get; set; }
            public Cyvovo.Novapoint.Core.UI.BaseLineObjectItem BaseLineItem { get { return null; } }
            public DrawingArea DrawingArea { get; set; }
            public ViewportBase Viewport { get; set; }
            public IDrawingCache DrawingCacheRegister { get { return null; } }
            public CancelRendering CancelRendering { get; } = new DefaultCancelRenderingImpl();
            public void BeginRendering() { }
            public void EndRendering() { }
            public uint NumSections() { return (uint)Sections.Count; }
            /// <summary>
            /// Ignores obj; an index past the list throws.
            /// </summary>
            public uint NumItemsByObject(IObjectItem obj, uint sectionIndex) { return (uint)Sections[(int)sectionIndex].Length; }

            /// <summary>
            /// Each call wraps a new natively allocated section item of the kind stored at that
            /// position.
            /// </summary>
            public unsafe Cyvovo.Novapoint.Core.UI.ISectionItemWrapper GetSectionItemFor(IObjectItem obj, uint sectionIndex, uint sectionItemIndex)
            {
                return new Cyvovo.Novapoint.Core.UI.ISectionItemWrapper(
                    nvdb.NativeStore.Allocate<Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem>(Sections[(int)sectionIndex][sectionItemIndex]));
            }
        }

        /// <summary>The end of a section filter chain: it keeps the sections and items handed to it, and refuses one section.</summary>
        private sealed class SectionRecorder : Cyvovo.Novapoint.Core.UI.RenderFilter
        {
            public readonly List<string> Drawn = new List<string>();
            /// <summary>
            /// uint.MaxValue means no section is refused unless a test sets another index.
            /// </summary>
            public uint Refused = uint.MaxValue;

            public override void Process(IObjectItem objectItem, RenderArgs args) { }
            public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { return true; }
            /// <summary>
            /// Records each section announced to it and refuses only the Refused index by returning
            /// false.
            /// </summary>
            public override bool sectionIndex(uint sectionIndex) { Drawn.Add("section " + sectionIndex); return sectionIndex != Refused; }

            public override unsafe void currentSectionItem(Cyvovo.Novapoint.Core.UI.ISectionItemWrapper sectionItem)
            {
                // Records the kind of each item handed on, read from the native item.
                Drawn.Add(Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem.GetItemType(sectionItem.GetItem()).ToString());
            }
        }

        [Fact]
        public void AnObjectIsDrawnInTheSectionsThatCutItWithItsItemsOfTheHandlersKind()
        {
            var poly = Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem.SectionItemType.Poly;
            var line = Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem.SectionItemType.LINE_CROSS_SECTION;
            var target = new SectionTarget();
            target.Sections.Add(new[] { line });
            target.Sections.Add(new Cyvovo.Novapoint.Core.Modeler.Sections.ISectionItem.SectionItemType[0]);
            target.Sections.Add(new[] { poly, line, poly });
            target.Sections.Add(new[] { poly });
            // Section 3 is the one refused.
            var recorder = new SectionRecorder { Refused = 3 };
            // The filter hands on only items of kind Poly, with the recorder as its next stage.
            var filter = new Cyvovo.Novapoint.Core.UI.SectionRenderFilter(target, poly) { Next = recorder };

            filter.Process(new Feature("Road", 1), new RenderArgs(false, false));

            // Section 0 is announced even though none of its items is Poly. Section 1 has no items
            // and is never announced. Section 2 passes its two Poly items and drops the line.
            // Section 3 is announced and refused, so its Poly item never arrives.
            Assert.Equal(new[] { "section 0", "section 2", "Poly", "Poly", "section 3" }, recorder.Drawn);
        }
    

        [Fact]
        public void AViewZoomedToABoxWritesASightThatLooksAtTheBoxCentreFromFarEnoughToSeeIt()
        {
            using (var window = new Cyvovo.Novapoint.Core.UI.OSG.Window3D())
            {
                IZoom zoom = window;
                // The box runs from (0,0,0) to (100,40,10), so its centre is (50,20,5).
                zoom.ZoomToExtent(new BoundingBox3D(new Point3D(0, 0, 0), new Point3D(100, 40, 10)));
                var text = new StringWriter();
                using (XmlWriter writer = XmlWriter.Create(text))
                    zoom.WriteSightToXML(writer);

                XmlElement sight = Xml(text.ToString());
                // Eye and Direction are space-separated triples, parsed with the invariant culture
                // so the result does not depend on the machine's locale.
                double[] eye = sight.GetAttribute("Eye").Split(' ').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                double[] direction = sight.GetAttribute("Direction").Split(' ').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                double distance = double.Parse(sight.GetAttribute("Distance"), System.Globalization.CultureInfo.InvariantCulture);
                // The point at Distance along Direction from Eye; it is the point looked at when
                // Direction has unit length.
                double[] seen = Enumerable.Range(0, 3).Select(i => eye[i] + direction[i] * distance).ToArray();
                // Rounded to 6 decimals to absorb floating-point error.
                Assert.Equal(new[] { 50.0, 20.0, 5.0 }, seen.Select(v => System.Math.Round(v, 6)).ToArray());
                // The box's half diagonal seen within half the 45 degree field of view.
                double halfDiagonal = System.Math.Sqrt(100 * 100 + 40 * 40 + 10 * 10) / 2.0;
                // Worked numbers: the half diagonal is sqrt(11700)/2 ≈ 54.08 and sin 22.5° ≈
                // 0.3827, so Distance must be at least about 141.3; the 1e-9 allows for rounding
                // at that limit.
                Assert.True(halfDiagonal / distance <= System.Math.Sin(22.5 * System.Math.PI / 180.0) + 1e-9);
            }
        }
    }
}
