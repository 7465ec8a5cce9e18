using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The import tests' shared steps: the model open in a binder, as in the window, and a stored import task of a file
    /// (its format, the format's file dialog filter, the file, the conversion rules, as the wizard stores them) run by the
    /// Import button's tool and Finish; likewise a stored export task run by the Export button's tool.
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

        /// <summary>
        /// Runs <paramref name="import"/> on another model of the <paramref name="catalogue"/>, added to the binder and made its
        /// active model (an import into another model of the project); then cancels the active tool and disposes the model.
        /// </summary>
        public static void InAnotherModel(ApplicationBase application, Binder binder, string catalogue, Action<QuadriModel> import)
        {
            QuadriModel again = QuadriModel.CreateNew(Path.Combine(Path.GetDirectoryName(catalogue), "Again" + QuadriModel.FileExtension),
                new QuadriProjectCreateArgs { TypeRegistryFileName = catalogue }, QuadriModelCategory.Local);
            binder.Models.Add(again);
            binder.ActiveModel = again;
            try
            {
                import(again);
            }
            finally
            {
                application.ToolManager.CancelActiveTool();
                again.Dispose();
            }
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

        /// <summary>
        /// Stores an export task of all the model's objects to the file in the format by the rules (with the adapter's
        /// options) and runs it by the Export button's tool and the finish chunk's asynchronous Finish (the export confirms
        /// only asynchronously), the stored file name written to without the save dialog, as in a console session.
        /// </summary>
        public static void RunStoredExport(ApplicationBase application, XmlDocument configuration, QuadriModel model, string format, string file, string rules, string adapterOptions)
        {
            var export = (ExportProcessComprehensiveTool)application.ToolManager.Get(configuration.GetElementsByTagName("RibbonButton").OfType<XmlElement>()
                .Single(b => b.GetAttribute("ID") == "TasksExportButton").GetAttribute("ActionID"));
            QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(new ExportProcessTaskSerializer().Definition, Path.GetFileName(file));
            var stored = new ExportProcessTaskSerializer();
            stored.Initialize(task);
            stored.Format = format;
            stored.FileName = file;
            stored.AdapterOptions = adapterOptions;
            stored.SelectedConversionFile = rules + ";";
            stored.SelectionQuery = new QuadriSelection { FeatureQuery = new QuadriFeatureQuery { SelectAll = true } };
            task.CreateTaskExecution(stored);
            ImportExportProcessTests.ShippedAdapters();
            export.PerformTask(task);
            Assert.Same(export, application.ToolManager.ActiveTool);
            ((SaveFileTool)export.FindToolOfType(typeof(SaveFileTool))).Options.AutomaticSaveFileDialog = false;
            Assert.True(UiRibbonToolManager.FinishComprehensiveActionAsync.IsAllowedToRun());
            UiRibbonToolManager.FinishComprehensiveActionAsync.Execute();
            DateTime end = DateTime.Now.AddSeconds(30);
            while (application.ToolManager.ActiveTool != null && DateTime.Now < end)
                System.Windows.Forms.Application.DoEvents();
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
