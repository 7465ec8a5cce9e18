using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The import tests' shared steps: the model open in a binder, as in the window, and a stored import task of a file
    /// (its format, the format's file dialog filter, the file, the conversion rules, as the wizard stores them) run by the
    /// Import button's tool and Finish.
    /// </summary>
    internal static class ImportTasks
    {
        /// <summary>Opens the model in a binder of the folder and makes it the active model.</summary>
        public static Binder InBinder(QuadriModel model, string folder, string name)
        {
            var binder = new Binder(Path.Combine(folder, name + Binder.FileExtension));
            binder.Models.Add(model);
            binder.ActiveModel = model;
            ApplicationBase.DataManager.CurrentModelSet = binder;
            return binder;
        }

        /// <summary>Stores an import task of the file in the format by the rules in the model's task tree and runs it by the Import button's tool and the Tasks tab's Finish.</summary>
        public static void RunStored(ApplicationBase application, UiRibbonTab tasks, QuadriModel model, string format, string file, string rules)
        {
            QuadriTaskDefinition import = model.TaskTree.Root.CreateTaskDefinition(new ImportProcessTaskSerializer().Definition, Path.GetFileName(file));
            var stored = new ImportProcessTaskSerializer();
            stored.Initialize(import);
            stored.FileFormat = format;
            stored.Filter = ImportExportProcessTests.ShippedAdapters().FindAdapterWithSupportedFormatName(format).Filter;
            stored.FileNames = file;
            stored.SelectedConversionFile = rules + "?0;";
            import.CreateTaskExecution(stored);
            var tool = (ImportProcessComprehensiveTool)application.ToolManager.Get(typeof(ImportProcessComprehensiveTool).FullName);

            tool.PerformTask(import);
            Assert.Same(tool, application.ToolManager.ActiveTool);
            FinishChunkTests.Click(tasks, "FinishRibbonButton");
            Assert.Null(application.ToolManager.ActiveTool);
        }

        /// <summary>A conversion rule of an attribute of a feature type to one of the same feature type.</summary>
        public static string AttributeRule(int featureType, int source, int destination)
        {
            return "<FA2FATableEntry><SourceFeatureTypeId>" + featureType + "</SourceFeatureTypeId><SourceFeatureAttributeTypeId typeID=\"" + source + "\" />" +
                "<DestinationFeatureTypeId>" + featureType + "</DestinationFeatureTypeId><DestinationFeatureAttributeTypeId typeID=\"" + destination + "\" /></FA2FATableEntry>";
        }
    }
}
