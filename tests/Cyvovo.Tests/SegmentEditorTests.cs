using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The segment editor's segments of a road's reference link: splitting a segment cuts the located features in two
    /// at the split.
    /// </summary>
    public class SegmentEditorTests : IDisposable
    {
        private readonly bool m_Configured;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "SegmentEditorTests_" + Guid.NewGuid().ToString("N"));

        public SegmentEditorTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "SegmentEditorTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
        }

        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            if (Directory.Exists(m_Folder))
            {
                Directory.Delete(m_Folder, true);
            }
        }

        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Q2\" producer=\"SegmentEditorTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>A model with a road 500 m long, its reference link, and a marking from 25 % to 75 % of it.</summary>
        private QuadriModel NewModel(out QuadriRefLink link, out QuadriFeatureItem marking)
        {
            Directory.CreateDirectory(m_Folder);
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local);
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
            link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
            marking = features.CreateNewFeature(2);
            QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.CreateNewLocationalAttribute(201);
            extent.RefLink = link;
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
            if (ApplicationBase.Instance == null)
            {
                new RibbonConfigurationTests.TestApplication();
            }
            using (SegmentEditorControl editor = new SegmentEditorControl())
            {
                Assert.Equal(DockStyle.Fill, editor.Grid.Dock);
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
                SegmentInfor segment = new SegmentInfor(link, null, 0.25, 0.75, marking);

                SegmentInfor after = segment.Split(0.5, true);

                Assert.Equal(0.5, segment.RelTo);
                Assert.Equal(0.5, after.RelFrom);
                Assert.Equal(0.75, after.RelTo);
                QuadriFeatureItem copy = Assert.Single(after.m_features[2]);
                Assert.NotEqual(marking.FeatureId, copy.FeatureId);
                QuadriLineExtentAttribute before = (QuadriLineExtentAttribute)marking.LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(0.25, before.Start, 6);
                Assert.Equal(0.5, before.End, 6);
                QuadriLineExtentAttribute rest = (QuadriLineExtentAttribute)copy.LocationalAttributes.GetLocationalAttributeAt(0);
                Assert.Equal(link.NetElementId, rest.RefLink.NetElementId);
                Assert.Equal(0.5, rest.Start, 6);
                Assert.Equal(0.75, rest.End, 6);
            }
        }
    }
}
