/*
 * Creates a model with one project rule task and checks the folder the helper gives for it, which
 * is the task's attachment folder beside the model file. A conversion rule is saved in a subfolder
 * there and stored on the task through the serializer. The test then checks that the rule is read
 * back and that the conversion folders include the subfolder while the drawing rule folders do
 * not. Everything is built in a temp folder that finally deletes.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Project rules stored on a model's project rule task: the task gives its rule folder, and a rule file saved
    /// there is listed on the task and its folder is among the model's project rule folders.
    /// </summary>
    public class ProjectRuleTaskHelperTests : ModelTestBase
    {
        [Fact]
        public void AProjectRuleTaskGivesItsRuleFolderAndListsARuleFileSavedToIt()
        {
            // The test makes its own folder here rather than using a shared one, and deletes it in
            // finally.
            string folder = Path.Combine(Path.GetTempPath(), "ProjectRuleTaskHelperTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Roads.xml");
                File.WriteAllText(registryFile, "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"ProjectRuleTaskHelperTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    model.TaskTree.Root.CreateTaskDefinition(new ProjectRuleTaskSerializer().Definition, "Design");
                    // Assert.Single both returns the task and fails if the model has anything
                    // other than one project rule task.
                    QuadriTaskDefinition task = Assert.Single(ProjectRuleTaskHelper.GetAllProjectRuleTasks(model));
                    string ruleFolder = ProjectRuleTaskHelper.GetProjectRuleFolder(task: task);
                    // Worked case: a model in folder F gives F combined with the task's attachment
                    // folder name.
                    Assert.Equal(Path.Combine(folder, TaskSerializerBase.GetAttachmentFolderName(task)), ruleFolder);

                    // The rule is placed one level down, in Sosi, so the folder list below must
                    // include that subfolder.
                    string rule = Path.Combine(ruleFolder, "Sosi", "Roads to Sosi.xml");
                    Directory.CreateDirectory(Path.GetDirectoryName(rule));
                    File.WriteAllText(rule, "<ConversionFile />");
                    var serializer = new ProjectRuleTaskSerializer();
                    serializer.Initialize(task);
                    serializer.ConversionRules = new[] { rule };

                    // Initialize is called again before the read, so the value checked comes
                    // through the task rather than straight back from the property set above.
                    serializer.Initialize(task);
                    Assert.Equal(new[] { rule }, serializer.ConversionRules);
                    // For conversion rules the list is the task's rule folder followed by the
                    // subfolder holding the saved rule.
                    Assert.Equal(new[] { ruleFolder, Path.GetDirectoryName(rule) }, ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.Conversion, model));
                    // No drawing rule was saved, so only the task's rule folder is listed for that
                    // type.
                    Assert.Equal(new[] { ruleFolder }, ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.DrawingRule, model));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
