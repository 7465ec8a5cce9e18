/*
 * Makes a project through the wizard's template steps and checks what the saved model holds. A
 * template with CRS, area of interest and features containers is read from a temporary folder. It
 * is applied first to the creation arguments, then to the model made from them, and the model is
 * saved and reopened so each value is checked from the file.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Wizard;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A new project made through the wizard: the template's CRS, area of interest and features sections, read by their
    /// data containers, are applied to the creation settings and to the model made from them, and are in the model saved.
    /// </summary>
    public class NewProjectWizardTests : ModelTestBase
    {
        /// <summary>
        /// The area of interest is a triangle with legs of 100 and 50, and the features container
        /// names its file without a folder.
        /// </summary>
        private const string Template =
            "<Template Name=\"Road\"><Containers>" +
            "<Container ClassID=\"Cyvovo.Novapoint.Wizard.CrsContainer, Cyvovo.Novapoint\"><World coordSys=\"25832\" compoundCRS=\"0\" verticalCRS=\"5776\" library=\"EPSG\" /></Container>" +
            "<Container ClassID=\"Cyvovo.Novapoint.Wizard.AreaOfInterestContainer, Cyvovo.Novapoint\"><AreaOfInterest><Vertex x=\"0\" y=\"0\" /><Vertex x=\"100\" y=\"0\" /><Vertex x=\"100\" y=\"50\" /></AreaOfInterest></Container>" +
            "<Container ClassID=\"Cyvovo.Novapoint.Wizard.FeatureFileContainer, Cyvovo.Novapoint\"><Features><File>Features.xml</File></Features></Container>" +
            "</Containers></Template>";

        [Fact]
        public void ANewProjectHasTheCrsAreaOfInterestAndFeaturesOfItsTemplate()
        {
            string folder = Path.Combine(Path.GetTempPath(), "NewProjectWizardTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Catalogue.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"8\" name=\"Catalogue\" standard=\"Test\" owner=\"Qg4\" producer=\"NewProjectWizardTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            // Written beside the template, since the features container gives only the file name.
            File.WriteAllText(Path.Combine(folder, "Features.xml"), "<Project><Feature id=\"7\" type=\"1\" guid=\"" + Guid.NewGuid() + "\" name=\"Main road\" /></Project>");
            string templateFile = Path.Combine(folder, "Road.xml");
            File.WriteAllText(templateFile, Template);
            string modelFile = Path.Combine(folder, "Project" + QuadriModel.FileExtension);

            Template template = new TemplateManager().ReadTemplate(templateFile);
            QuadriCreateModelArgs args = new QuadriCreateModelArgs(QuadriCreateModelArgs.CreationMethod.NewLocal, modelFile);
            args.ProjectArgs.TypeRegistryFileName = registryFile;
            // Applied to the arguments before CreateModel uses them, and to the model only once it
            // exists; the two calls cannot change places.
            template.Apply(args);
            using (QuadriModel model = (QuadriModel)new QuadriModelFactory().CreateModel(args))
            {
                template.Apply(model);
                // Saved, then disposed, so the checks below read what was written rather than the
                // model in memory.
                model.Save(false);
            }

            using (QuadriModel model = QuadriModel.CreateFromExisting(modelFile))
            {
                Assert.Equal(25832, model.Project.CRS.ProjectedCrsId);
                Assert.Equal(5776, model.Project.CRS.VerticalCrsId);
                Assert.Equal("EPSG", model.Project.CRS.Library);
                // The triangle (0,0), (100,0), (100,50) has area 100 × 50 / 2 = 2500; Abs keeps
                // the check independent of the sign GetArea gives for the vertex order.
                Assert.Equal(2500.0, Math.Abs(model.Information.AreaOfInterest.GetArea()), 6);
                Assert.Equal(1, model.Project.GetFeatureCount(false));
                // The feature from the file is found under id 1, not the 7 it has in Features.xml.
                Assert.Equal("Main road", model.Project.GetFeatureItemFromId(1).Name);
            }
            Directory.Delete(folder, true);
        }
    }
}
