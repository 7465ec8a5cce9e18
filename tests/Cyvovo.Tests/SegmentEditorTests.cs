/*
 * Tests the segment editor against a small model built on disk: a 500 m road, the reference link
 * made from it, and a road marking located from 0.25 to 0.75 along that link. Some tests call the
 * segment and numbering classes directly. Others run an EditorJob subclass through RunInViewer,
 * which builds the model inside a viewer domain, opens the editor, the forms or the shipped ribbon
 * actions on a shown form, and returns what it reads as strings for the test to compare.
 * RunInViewer swaps the user's segment editor settings file for the duration and restores it
 * afterwards. The selection manager and the current model set are shared, so jobs that use them
 * reset them in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The segment editor's segments of a road's reference link: splitting a segment cuts the located features in two
    /// at the split.
    /// </summary>
    public class SegmentEditorTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Q2\" producer=\"SegmentEditorTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><AttributeType id=\"202\" name=\"Colour\" valueType=\"VALUE_STRING_T\" /><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "<AttributeTypeGroup id=\"1\" name=\"Marking\"><Member id=\"202\" /></AttributeTypeGroup>" +
            "</TypeRegistry>";

        /// <summary>A model with a road 500 m long, its reference link, and a marking from 25 % to 75 % of it.</summary>
        private QuadriModel NewModel(out QuadriRefLink link, out QuadriFeatureItem marking)
        {
            // Passes the test's own folder to the static overload, which EditorJob also calls with
            // the viewer's folder.
            return NewModel(m_Folder, out link, out marking);
        }

        /// <summary>
        /// Static so that code running in the viewer domain can build the same model. The parameter
        /// m_Folder shadows the instance field of the same name.
        /// </summary>
        private static QuadriModel NewModel(string m_Folder, out QuadriRefLink link, out QuadriFeatureItem marking)
        {
            Directory.CreateDirectory(m_Folder);
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            // The registry is written to the folder before the model is created, because the model
            // reads its types from that file.
            File.WriteAllText(registryFile, Registry);
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            // The road gets its centre line from (0,0) to (300,400), which is 500 m long, before
            // the link is made from it.
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
            link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
            marking = features.CreateNewFeature(2);
            // 201 is the marking's Line-extent location type, so the new locational attribute
            // casts to QuadriLineExtentAttribute.
            QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.CreateNewLocationalAttribute(201);
            extent.RefLink = link;
            // Relative positions along the link: on 500 m, the marking runs from 125 m to 375 m.
            extent.Start = 0.25;
            extent.End = 0.75;
            return model;
        }

        /// <summary>
        /// The editor builds its grid and menus from its resources. Filling it with a link needs
        /// Assembly.GetEntryAssembly (its settings file), which a test domain does not have.
        /// </summary>
        [Fact]
        public void TheEditorOpensWithItsGridAndSplitCommand()
        {
            // The editor needs an application instance. One is created only when none exists yet,
            // so the tests in a run share a single instance.
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            using (SegmentEditorControl editor = new SegmentEditorControl())
            {
                Assert.Equal(DockStyle.Fill, editor.Grid.Dock);
                // false searches only the menu's top-level items. Single fails if the split item
                // is missing or appears twice.
                ToolStripItem split = Assert.Single(editor.Grid.ContextMenuStrip.Items.Find("m_mniSplitRow", false));
                Assert.Equal("Split row", split.Text);
            }
        }

        [Fact]
        public void SplittingASegmentCutsItsFeatureInTwoAtTheSplit()
        {
            QuadriRefLink link;
            QuadriFeatureItem marking;
            using (NewModel(out link, out marking))
            {
                // One segment of the link from 0.25 to 0.75 that carries the marking.
                SegmentInfor segment = new SegmentInfor(link, null, 0.25, 0.75, marking);

                // Split returns the piece after 0.5 and shortens the segment it is called on, as
                // the next asserts show.
                SegmentInfor after = segment.Split(0.5, true);

                Assert.Equal(0.5, segment.RelTo);
                Assert.Equal(0.5, after.RelFrom);
                Assert.Equal(0.75, after.RelTo);
                // The piece after the split holds, under key 2 (the marking's feature type id),
                // exactly one feature, and that feature is a new one.
                QuadriFeatureItem copy = Assert.Single(after.m_features[2]);
                Assert.NotEqual(marking.FeatureId, copy.FeatureId);
                // The original marking keeps its extent, now trimmed at the split from 0.25 to
                // 0.5. Comparisons are to 6 decimal places.
                QuadriLineExtentAttribute before = (QuadriLineExtentAttribute)marking.LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(0.25, before.Start, 6);
                Assert.Equal(0.5, before.End, 6);
                // The copy lies on the same link and covers the remaining 0.5 to 0.75.
                QuadriLineExtentAttribute rest = (QuadriLineExtentAttribute)copy.LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(link.NetElementId, rest.RefLink.NetElementId);
                Assert.Equal(0.5, rest.Start, 6);
                Assert.Equal(0.75, rest.End, 6);
            }
        }
            /// <summary>
        /// A job run in the viewer started in an application domain of its own (the viewer is then the entry
        /// assembly, under whose name the segment editor keeps its settings): once the main window is shown, it
        /// makes the model, runs the job on it and leaves by Exit. What the job reads comes back as text.
        /// </summary>
        public abstract class EditorJob : ViewerJob
        {
            /// <summary>
            /// Runs inside the viewer domain. The model is built under the job's Folder, and the
            /// form is shown before the job runs so that its controls are live. The using blocks
            /// dispose the form first and the model after it.
            /// </summary>
            protected override void Run()
            {
                QuadriRefLink link;
                QuadriFeatureItem marking;
                using (QuadriModel model = NewModel(Folder, out link, out marking))
                using (var form = new Form())
                {
                    form.Show();
                    Run(form, link, marking);
                }
            }

            /// <summary>The job, on a form shown to host its editor.</summary>
            protected abstract void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking);

            /// <summary>
            /// Gives a segment as "from-to names". For example, 0.25 to 0.75 carrying the marking
            /// reads "0.25-0.75 Road marking", and a segment with no features reads "0-0.25".
            /// </summary>
            protected static string Describe(SegmentInfor segment)
            {
                // Flattens every feature list of the segment and skips null entries. Feature type
                // names are joined with ";".
                string features = string.Join(";", segment.m_features.Values.SelectMany(f => f).Where(f => f != null).Select(f => f.FeatureType.Name));
                // The invariant culture makes the decimal separator a point, and "0.##" drops
                // trailing zeros, so 1.0 prints as "1". TrimEnd removes the space that follows the
                // numbers when there are no names.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}-{1:0.##} {2}", segment.RelFrom, segment.RelTo, features).TrimEnd();
            }

            protected static string[] Segments(SegmentEditorControl editor)
            {
                // Reads the grid's rows in display order. Rows whose Tag is not a SegmentInfor are
                // dropped by OfType.
                return editor.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<SegmentInfor>().Select(Describe).ToArray();
            }

            /// <summary>The action of the shipped configuration's ribbon button <paramref name="id"/>, with <paramref name="model"/> the active model.</summary>
            protected static Cyvovo.Core.Actions.ActionBase ShippedButtonAction(QuadriModel model, string id)
            {
                var configuration = new System.Xml.XmlDocument();
                // Reads the shipped Application.xml from the domain's base directory. Single
                // throws unless exactly one RibbonButton has the given ID.
                configuration.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml"));
                System.Xml.XmlElement button = configuration.GetElementsByTagName("RibbonButton").OfType<System.Xml.XmlElement>().Single(b => b.GetAttribute("ID") == id);
                var models = new ModelSet();
                models.Models.Add(model);
                models.ActiveModel = model;
                // Makes the model the active one in a fresh model set so the action works on it.
                // Callers set CurrentModelSet back to null in finally.
                ApplicationBase.DataManager.CurrentModelSet = models;
                // Returns the action registered under the button's ActionID attribute, not under
                // the button ID.
                return ApplicationBase.Instance.ActionManager.Find(button.GetAttribute("ActionID"));
            }

            /// <summary>The segment editor's view, its link sequence editor loaded with <paramref name="links"/>.</summary>
            protected static SegmentEditorControl OpenEditor(Form host, params QuadriRefLink[] links)
            {
                var view = new SegmentEditorView { Dock = DockStyle.Fill };
                // The view is added to the shown host form before its editor is used.
                host.Controls.Add(view);
                var linkSequence = (Cyvovo.Beldalio.Core.UI.SegmentEditor.LinkSequenceControl)view.GetActiveEditor();
                linkSequence.LoadFrom(links, false);
                // Searches recursively for the control named SegmentEditorControl. Single throws
                // if none or several are found.
                return linkSequence.Controls.Find("SegmentEditorControl", true).OfType<SegmentEditorControl>().Single();
            }
        }

        /// <summary>
        /// The user's segment editor settings, as the editor saves them under the program's name: the current one shows
        /// every feature type.
        /// </summary>
        private const string UserSettings =
            "<SegmentEditor><Settings currentSetting=\"All features\"><Setting name=\"All features\" /></Settings></SegmentEditor>";

        /// <summary>
        /// Runs job T in a new ViewerDomain and returns its Result. Before the run, the user's
        /// segment editor settings file is replaced with UserSettings so that every feature type
        /// shows; afterwards the old file is put back.
        /// </summary>
        internal static string[] RunInViewer<T>() where T : EditorJob
        {
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Cyvovo.Novapoint", "SegmentEditor", "Configuration.xml");
            // A null here means there was no file before the run, and the finally block then
            // deletes the one written here.
            string saved = File.Exists(settings) ? File.ReadAllText(settings) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            File.WriteAllText(settings, UserSettings);
            try
            {
                using (var viewer = new ViewerDomain())
                {
                    // The job is created inside the viewer domain and set to start once the main
                    // window is shown. Error and Result are read after Run returns.
                    var job = viewer.Create<T>();
                    job.RunWhenShown();
                    viewer.Run();
                    // A failed job fails the test with the job's error text as the message.
                    Assert.True(job.Error == null, job.Error);
                    return job.Result;
                }
            }
            finally
            {
                if (saved == null)
                    File.Delete(settings);
                else
                    File.WriteAllText(settings, saved);
            }
        }

        public class ListSegmentsJob : EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                // Opens the editor on the single link and records its segment rows.
                SegmentEditorControl editor = OpenEditor(host, link);
                Result = Segments(editor);
            }
        }

        /// <summary>
        /// The marking's ends at 0.25 and 0.75 cut the link's 0-1 range into three segments, and
        /// only the middle one carries the marking.
        /// </summary>
        [Fact]
        public void TheEditorOpenedOnARoadLinkListsItsSegmentsCutWhereTheMarkingStartsAndEnds()
        {
            string[] segments = RunInViewer<ListSegmentsJob>();

            Assert.Equal(new[] { "0-0.25", "0.25-0.75 Road marking", "0.75-1" }, segments);
        }
        public class SplitAndMergeJob : EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                SegmentEditorControl editor = OpenEditor(host, link);
                var result = new List<string>();

                // Splits the row at 0.5, which falls inside the marking's segment, so the marking
                // is cut in two as Split does.
                editor.DivideRowByStationNumber(link, 0.5, true);
                result.AddRange(Segments(editor));
                // The link's feature count after the split. The test expects 2 here and 1 after
                // the merge.
                result.Add(link.GetAllFeatures().Count.ToString());

                // The two pieces of the marking, selected in its column, merged by the grid's menu.
                DataGridView grid = editor.Grid;
                // Finds the column whose cell in row 1 reads "Colour". The test then takes rows 3
                // and 4 of that column as the two pieces of the marking.
                int colour = grid.Rows[1].Cells.Cast<DataGridViewCell>().First(c => "Colour".Equals(c.Value)).ColumnIndex;
                // A click in the grid begins with its mouse-down, which the editor's grid handles first (it threw under Mono).
                typeof(DataGridView).GetMethod("OnCellMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(colour, 3, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
                // Any selection left by the mouse-down is cleared so that exactly the two pieces
                // are selected when the merge runs.
                grid.ClearSelection();
                grid[colour, 3].Selected = true;
                grid[colour, 4].Selected = true;
                // Searches the menu including sub-items for the merge item and clicks it.
                grid.ContextMenuStrip.Items.Find("mergeSelectedFeaturesToolStripMenuItem", true).Single().PerformClick();
                result.AddRange(Segments(editor));
                result.Add(link.GetAllFeatures().Count.ToString());
                // After the merge the marking holds a single location again, per the expected "1".
                result.Add(marking.LocationalAttributes.Count.ToString());
                Result = result.ToArray();
            }
        }

        [Fact]
        public void ASegmentSplitInTheEditorCutsItsMarkingInTwoAndMergingThePiecesGivesOneMarkingAgain()
        {
            string[] result = RunInViewer<SplitAndMergeJob>();

            Assert.Equal(new[]
            {
                "0-0.25", "0.25-0.5 Road marking", "0.5-0.75 Road marking", "0.75-1", "2",
                "0-0.25", "0.25-0.75 Road marking", "0.75-1", "1", "1"
            }, result);
        }

        /// <summary>
        /// Opens the topology numbering form on a network set that holds only the road's link. It
        /// records the form's tool names, the tool selected at start, and whether the fixed-value
        /// box is visible.
        /// </summary>
        public class NumberingFormJob : EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                var view = new SegmentEditorView { Dock = DockStyle.Fill };
                host.Controls.Add(view);
                var linkSequence = (Cyvovo.Beldalio.Core.UI.SegmentEditor.LinkSequenceControl)view.GetActiveEditor();
                QuadriNetElementSet network = link.Project.GetEmptyNetElementSet();
                network.AddItem(link);
                using (var form = new Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering.TopologyNumberingForm(link.Model, linkSequence, null, network))
                {
                    form.Show();
                    ListView tools = form.Controls.Find("m_lstTools", true).OfType<ListView>().Single();
                    // SelectedItems[0] throws if no tool is selected when the form opens.
                    Result = tools.Items.Cast<ListViewItem>().Select(i => i.Text)
                        .Concat(new[] { tools.SelectedItems[0].Text, form.Controls.Find("m_txtFixValue", true).Single().Visible.ToString() }).ToArray();
                }
            }
        }

        [Fact]
        public void TheTopologyNumberingFormOpensOnTheEditorsNetworkWithItsSubsectionAndSequenceTools()
        {
            string[] tools = RunInViewer<NumberingFormJob>();

            // Two tools are listed, the subsection tool is selected at start, and the fixed-value
            // box is shown.
            Assert.Equal(new[] { "Number the sub sections", "Number the sequence", "Number the sub sections", "True" }, tools);
        }

        /// <summary>
        /// Types a colour into the property editor's feature grid for the marking. It records both
        /// the stored attribute 202 and the value the grid shows.
        /// </summary>
        public class EditAttributeJob : EditorJob
        {
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                var view = new Cyvovo.Beldalio.Core.UI.PropertyEditor.PropertyEditorView { Dock = DockStyle.Fill };
                host.Controls.Add(view);
                var editor = (Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor.FeatureEditorControl)view.Editor;
                QuadriFeatureSet features = marking.Project.GetEmptyFeatureSet();
                features.AddItem(marking);
                // Hands the editor a feature set holding only the marking, so the grid's row 0 is
                // the marking.
                editor.Features = features;
                var grid = (DevExpress.XtraGrid.Views.Grid.GridView)editor.FeatureTable.MainView;
                DevExpress.XtraGrid.Columns.GridColumn colour = grid.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.Caption == "Colour");

                grid.SetRowCellValue(0, colour, "White");

                // If the marking has no attribute 202, the ?. gives null and Convert.ToString
                // returns an empty string, so the first value would differ from "White".
                Result = new[] { Convert.ToString(marking.Attributes.GetAttribute(202)?.GetValue()), Convert.ToString(grid.GetRowCellValue(0, colour)) };
            }
        }

        [Fact]
        public void AColourTypedIntoTheFeatureEditorsGridIsTheMarkingsAttribute()
        {
            string[] values = RunInViewer<EditAttributeJob>();

            Assert.Equal(new[] { "White", "White" }, values);
        }
        /// <summary>
        /// The Tasks tab's Segment Editor button of the shipped configuration, run on a model: it starts the
        /// property tool on the segment editor view the configuration's Views section made, which turns to its feature editor.
        /// </summary>
        public class SegmentEditorButtonJob : EditorJob
        {
            /// <summary>
            /// Runs the shipped Tasks tab button and reports whether the property tool is active
            /// and can open the segment editor. It also reports the view's ID and the type of the
            /// editor the view shows.
            /// </summary>
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                ApplicationBase application = ApplicationBase.Instance;
                Cyvovo.Core.Actions.ActionBase action = ShippedButtonAction(link.Model, "TasksSegmentEditorButton");
                // The view is looked up before the action runs, so the view checked is the one the
                // configuration made.
                var view = (SegmentEditorView)application.UI.WindowManager.FindViewByType(typeof(SegmentEditorView));
                // Stays null if the action or the tool cast throws, so the finally block then
                // disposes nothing.
                Control editor = null;
                try
                {
                    action.Execute();
                    var tool = (Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool.PropertyTool)application.ToolManager.ActiveTool;
                    editor = view.GetActiveEditor();
                    Result = new[] { tool.IsActive.ToString(), tool.CanOpenSE().ToString(), view.ID, editor.GetType().Name };
                }
                finally
                {
                    // The tool is cancelled and the model set cleared before the view is switched
                    // back.
                    application.ToolManager.CancelActiveTool();
                    ApplicationBase.DataManager.CurrentModelSet = null;
                    // The tool's feature editor, taken off the view again, is disposed here: one finalized
                    // as the domain unloads fails under Mono.
                    view.ActivateLinkSeqControl(false);
                    // Disposes the editor only if it is no longer the view's active editor after
                    // the switch.
                    if (editor != null && editor != view.GetActiveEditor())
                        editor.Dispose();
                }
            }
        }

        /// <summary>
        /// The View tab's Segment Editor button of the shipped configuration, the road's link selected: the view
        /// opens on its link sequence editor, which lists the link's segments.
        /// </summary>
        public class SegmentEditorViewButtonJob : EditorJob
        {
            /// <summary>
            /// Runs the shipped View tab button after selecting the road's link, then lists the
            /// segments shown by the view's segment editor.
            /// </summary>
            protected override void Run(Form host, QuadriRefLink link, QuadriFeatureItem marking)
            {
                Cyvovo.Core.Actions.ActionBase action = ShippedButtonAction(link.Model, "Cyvovo.Core.UI.ViewGroupAction_SegmentEditorViewId");
                var view = (SegmentEditorView)ApplicationBase.Instance.UI.WindowManager.FindViewByType(typeof(SegmentEditorView));
                // Replace makes the link the whole selection, and the view opens on that link.
                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(link, Cyvovo.Core.Selection.ItemCombinationMethod.Replace);
                try
                {
                    action.Execute();
                    Control editor = view.GetActiveEditor();
                    // If the active editor holds no SegmentEditorControl, the result is that
                    // editor's type name, so a failed assert shows which editor came up instead.
                    Result = editor.Controls.Find("SegmentEditorControl", true).OfType<SegmentEditorControl>().Select(Segments).DefaultIfEmpty(new[] { editor.GetType().Name }).Single();
                }
                finally
                {
                    // The selection manager's instance is shared, so the link is deselected again.
                    Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
                    ApplicationBase.DataManager.CurrentModelSet = null;
                }
            }
        }

        [Fact]
        public void TheViewTabsSegmentEditorButtonListsTheSegmentsOfTheSelectedLink()
        {
            string[] segments = RunInViewer<SegmentEditorViewButtonJob>();

            // The View tab path gives the same three segments as loading the link directly.
            Assert.Equal(new[] { "0-0.25", "0.25-0.75 Road marking", "0.75-1" }, segments);
        }

        [Fact]
        public void TheShippedSegmentEditorButtonStartsThePropertyToolOnTheSegmentEditorViewOfTheConfiguration()
        {
            string[] result = RunInViewer<SegmentEditorButtonJob>();

            // Expects the active tool, the segment editor opening allowed, the configured view ID,
            // and the feature editor as the view's editor.
            Assert.Equal(new[] { "True", "True", "SegmentEditorViewId", "FeatureControl" }, result);
        }

        /// <summary>
        /// Ids used below: 915 is the road reference (category 11276, number 11277, location 9151),
        /// and 916 is the subsection (section 11281, sequence 11282, location 9161).
        /// </summary>
        private const string RoadNetworkRegistry =
            "<TypeRegistry id=\"8\" name=\"Road network\" standard=\"Test\" owner=\"Q8\" producer=\"SegmentEditorTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"915\" name=\"Road reference\"><AttributeType id=\"11276\" name=\"Category\" valueType=\"VALUE_STRING_T\" />" +
            "<AttributeType id=\"11277\" name=\"Number\" valueType=\"VALUE_INT_T\" /><AttributeType id=\"11278\" name=\"Phase\" valueType=\"VALUE_STRING_T\" />" +
            "<LocationalAttributeType id=\"9151\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<FeatureType id=\"916\" name=\"Subsection\"><AttributeType id=\"11281\" name=\"Section\" valueType=\"VALUE_INT_T\" />" +
            "<AttributeType id=\"11282\" name=\"Sequence\" valueType=\"VALUE_INT_T\" /><AttributeType id=\"11284\" name=\"Subsection\" valueType=\"VALUE_INT_T\" />" +
            "<LocationalAttributeType id=\"9161\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Creates a feature of the given type with one line extent on the link, from start to end
        /// as relative positions.
        /// </summary>
        private static QuadriFeatureItem Locate(QuadriFeatureSet features, int featureTypeId, int locationTypeId, QuadriRefLink link, double start, double end)
        {
            QuadriFeatureItem feature = features.CreateNewFeature(featureTypeId);
            var extent = (QuadriLineExtentAttribute)feature.LocationalAttributes.CreateNewLocationalAttribute(locationTypeId);
            extent.RefLink = link;
            extent.Start = start;
            extent.End = end;
            return feature;
        }

        /// <summary>A road's link with its road reference over it and two subsections (0-0.6, 0.6-1), made in reverse order.</summary>
        private QuadriModel NewNetwork(out QuadriRefLink link, out QuadriFeatureItem first, out QuadriFeatureItem second)
        {
            Directory.CreateDirectory(m_Folder);
            string registryFile = Path.Combine(m_Folder, "RoadNetwork.xml");
            File.WriteAllText(registryFile, RoadNetworkRegistry);
            var args = new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile };
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Network" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
            link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
            // One road reference spans the whole link, with category "E" and number 6.
            QuadriFeatureItem reference = Locate(features, 915, 9151, link, 0, 1);
            reference.Attributes.CreateNewAttribute(11276).SetValue("E");
            reference.Attributes.CreateNewAttribute(11277).SetValue(6);
            // The subsection at 0.6-1 is created before the one at 0-0.6, so creation order is the
            // opposite of link order.
            second = Locate(features, 916, 9161, link, 0.6, 1);
            first = Locate(features, 916, 9161, link, 0, 0.6);
            // Both subsections get section 1, so they differ only in where they lie on the link.
            first.Attributes.CreateNewAttribute(11281).SetValue(1);
            second.Attributes.CreateNewAttribute(11281).SetValue(1);
            return model;
        }

        /// <summary>
        /// The sequence numbering of the topology numbering form, run as its OK runs it: the road's subsections
        /// along its reference link are numbered from the tool's start by its step, in the order of the link.
        /// </summary>
        [Fact]
        public void TheSequenceNumberingNumbersARoadsSubsectionsInTheOrderOfItsLink()
        {
            QuadriRefLink link;
            QuadriFeatureItem first, second;
            using (QuadriModel model = NewNetwork(out link, out first, out second))
            {
                QuadriNetElementSet network = model.Project.GetEmptyNetElementSet();
                network.AddItem(link);

                // Sekvens is a shared tool instance whose visitor is an IncrementVisitor.
                Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering.NumberingTool tool = Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering.NumberingTool.Sekvens;
                // The visitor's start value is read before numbering, and the first subsection is
                // expected to receive it.
                object start = ((Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering.IncrementVisitor)tool.Visitor).Start;
                tool.Matcher.SetBaseRefLink(link);
                tool.VisitCondition.SetBaseFeature(link, first);
                // Keeps the base link fixed while the tree is walked.
                tool.Matcher.UpdateBaseRefLinkWhileNavigating = false;
                var tree = new Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.NetworkTree();
                // The tree is built from the network's roots using the tool's matcher, then walked
                // with the tool's options, condition and visitor, which writes the numbers.
                tree.BuildFromRoots(network, tool.Matcher);
                new Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering.TreeNavigator().Navigate(tree, tool.Options, tool.VisitCondition, tool.Visitor);

                Assert.Equal(start, first.Attributes.GetAttribute(11282).GetValue());
                // The first subsection is expected to get start and the second start + 1000, so
                // (int) assumes Start holds an int.
                Assert.Equal((int)start + 1000, second.Attributes.GetAttribute(11282).GetValue());
            }
        }

        /// <summary>
        /// The topology ordering form of the sequence tool: its OK walks the network as the numbering does and gives the
        /// subsections' stretches in the order met, the route the segment editor is then loaded with.
        /// </summary>
        [Fact]
        public void TheTopologyOrderingFormGivesTheSubsectionsStretchesInTheOrderOfTheLink()
        {
            QuadriRefLink link;
            QuadriFeatureItem first, second;
            using (QuadriModel model = NewNetwork(out link, out first, out second))
            {
                QuadriNetElementSet network = model.Project.GetEmptyNetElementSet();
                network.AddItem(link);
                var tool = Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering.NumberingTool.Sekvens;
                // Opens the ordering form on the network set holding the link, with the shared
                // Sekvens tool.
                using (var form = new Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering.TopologyOrderingForm(model, null, null, network, tool))
                {
                    form.Show();
                    form.Controls.Find("m_btnOk", true).OfType<Button>().Single().PerformClick();

                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    // The branches print with default double formatting under the invariant
                    // culture, such as "0.6". They are expected in link order, 0-0.6 first.
                    Assert.Equal(new[] { "0-0.6", "0.6-1" }, form.SortingOrder.OrderedBranches.Select(b => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}-{1}", b.StartPosition, b.EndPosition)));
                    form.Close();
                }
                // The shared tool's visitor is still an IncrementVisitor after the form has run.
                Assert.IsType<Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering.IncrementVisitor>(tool.Visitor);
            }
        }
}
}
