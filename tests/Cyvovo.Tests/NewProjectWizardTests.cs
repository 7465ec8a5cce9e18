using System;
using System.IO;
using System.Threading;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Wizard;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A new project made through the wizard: the template's CRS and area of interest sections, read by their data
    /// containers, are applied to the creation settings and to the model made from them, and are in the model saved.
    /// </summary>
    public class NewProjectWizardTests : IDisposable
    {
        private readonly bool m_Configured;

        public NewProjectWizardTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "NewProjectWizardTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
        }

        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
        }

        private const string Template =
            "<Containers>" +
            "<World coordSys=\"25832\" compoundCRS=\"0\" verticalCRS=\"5776\" library=\"EPSG\" />" +
            "<AreaOfInterest><Vertex x=\"0\" y=\"0\" /><Vertex x=\"100\" y=\"0\" /><Vertex x=\"100\" y=\"50\" /></AreaOfInterest>" +
            "</Containers>";

        [Fact]
        public void ANewProjectHasTheCrsAndAreaOfInterestOfItsTemplate()
        {
            string folder = Path.Combine(Path.GetTempPath(), "NewProjectWizardTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Catalogue.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"8\" name=\"Catalogue\" standard=\"Test\" owner=\"Qg4\" producer=\"NewProjectWizardTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            string modelFile = Path.Combine(folder, "Project" + QuadriModel.FileExtension);

            XmlDocument template = new XmlDocument();
            template.LoadXml(Template);
            CrsContainer crs = new CrsContainer();
            crs.Read(template.SelectSingleNode("//World"));
            AreaOfInterestContainer areaOfInterest = new AreaOfInterestContainer();
            areaOfInterest.Read(template.SelectSingleNode("//AreaOfInterest"));

            QuadriCreateModelArgs args = new QuadriCreateModelArgs(QuadriCreateModelArgs.CreationMethod.NewLocal, modelFile);
            args.ProjectArgs.TypeRegistryFileName = registryFile;
            areaOfInterest.Apply(args);
            using (QuadriModel model = (QuadriModel)new QuadriModelFactory().CreateModel(args))
            {
                crs.Apply(model);
                model.Save(false);
            }

            using (QuadriModel model = QuadriModel.CreateFromExisting(modelFile))
            {
                Assert.Equal(25832, model.Project.CRS.ProjectedCrsId);
                Assert.Equal(5776, model.Project.CRS.VerticalCrsId);
                Assert.Equal("EPSG", model.Project.CRS.Library);
                Assert.Equal(2500.0, Math.Abs(model.Information.AreaOfInterest.GetArea()), 6);
            }
            Directory.Delete(folder, true);
        }
    }
}
