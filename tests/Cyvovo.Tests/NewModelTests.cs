/*
 * Checks the new model action end to end. A catalogue and a template are written to the test
 * folder, the model is made through BinderActions.CreateModel and reopened from the path it
 * returns. BinderActions.ValidateNewModel is then checked on the same arguments after the model
 * exists, and on inputs that each break one rule. The factory's type registry defaults point at
 * the test catalogue only while the model is made, and are put back afterwards.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Core.IO;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The new model action: a model made from a template in a binder folder of its own, and the checks of the new model form's input.
    /// </summary>
    public class NewModelTests : ModelTestBase
    {
        [Fact]
        public void ANewModelIsMadeFromItsTemplateInItsBinderFolderAndCannotBeMadeTwice()
        {
            // The catalogue of new models, installed as the program does at its start.
            File.WriteAllText(Path.Combine(m_Folder, "Catalogue.xml"), "<TypeRegistry id=\"11\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"NewModelTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            // The current defaults are kept for the finally below, since InitNVDB changes them for
            // the whole process and other tests make models with the defaults.
            int defaultTypeRegistryId = QuadriProjectCreateArgs.DefaultTypeRegistryId;
            string defaultOwner = QuadriProjectCreateArgs.DefaultOwner, defaultProducer = QuadriProjectCreateArgs.DefaultProducer;
            // Owner Qg4, producer NewModelTests and id 11 match the attributes of the catalogue
            // written just above, and m_Folder is the folder it lies in.
            QuadriModelFactory.InitNVDB("Qg4", "NewModelTests", 11, m_Folder, "", "", "");
            string templateFile = Path.Combine(m_Folder, "Road.xml");
            File.WriteAllText(templateFile, "<Template Name=\"Road\"><Containers>" +
                "<Container ClassID=\"Cyvovo.Novapoint.Wizard.CrsContainer, Cyvovo.Novapoint\"><World coordSys=\"25832\" compoundCRS=\"0\" verticalCRS=\"5776\" library=\"EPSG\" /></Container>" +
                "</Containers></Template>");
            // With CreateBinderFolder set, the model goes into a subfolder named by BinderName, so
            // the path expected below is m_Folder/Project/Roads plus the model extension.
            var args = new NewModelArgs { Name = "Roads", Location = m_Folder, CreateBinderFolder = true, BinderName = "Project", Template = new TemplateManager().ReadTemplate(templateFile) };

            string modelFile;
            try
            {
                modelFile = BinderActions.CreateModel(args);
            }
            finally
            {
                // Restored in finally, so a failing creation does not leave the test catalogue as
                // the default for later tests.
                QuadriModelFactory.InitNVDB(defaultOwner, defaultProducer, defaultTypeRegistryId, null, "", "", "");
            }

            Assert.Equal(Path.Combine(m_Folder, "Project", "Roads" + QuadriModel.FileExtension), modelFile);
            using (QuadriModel model = QuadriModel.CreateFromExisting(modelFile))
            {
                // 25832 is the coordSys of the template's CRS container, so this shows the
                // template reached the saved model.
                Assert.Equal(25832, model.Project.CRS.ProjectedCrsId);
            }
            // The same arguments now name the model just made, so validation refuses them.
            Assert.Equal(ModelValidationResult.ModelAlreadyExists, BinderActions.ValidateNewModel(args));
        }

        [Fact]
        public void TheNewModelFormsInputIsRefusedWithItsReason()
        {
            // Each case starts from valid values and breaks one input; here it is the slash in the
            // name.
            Assert.Equal(ModelValidationResult.InvalidCharacters, BinderActions.ValidateNewModel(new NewModelArgs { Name = "Ro/ads", Location = m_Folder, BinderName = "Project" }));
            Assert.Equal(ModelValidationResult.UNCPathNotSupported, BinderActions.ValidateNewModel(new NewModelArgs { Name = "Roads", Location = @"\\server\share", BinderName = "Project" }));
            // A name of 200 characters, joined with the folder and the extension, goes past the
            // path length the validation allows.
            Assert.Equal(ModelValidationResult.PathTooLong, BinderActions.ValidateNewModel(new NewModelArgs { Name = new string('r', 200), Location = m_Folder, BinderName = "Project" }));
            // An empty location cannot be read as a path at all.
            Assert.Equal(ModelValidationResult.InvalidPathFormat, BinderActions.ValidateNewModel(new NewModelArgs { Name = "Roads", Location = "", BinderName = "Project" }));
        }
    }
}
