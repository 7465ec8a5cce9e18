/*
 * Converts the features of a source model into a result model by running each selected conversion
 * file through one shared QuadriConverter, and reports whether any feature was converted.
 * doConvert first gets or creates the result model, then opens batch updates on both models around
 * the whole loop and again around each file, closing the outer ones in finally.
 * SetOptionsForConvert has to run before conversion, since it sets up the Policy and Args that
 * doConvert and GetConversionFile read. The result model is registered with the current binder
 * once conversion has finished.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    public class ConvertImportModelTool : ConvertModelTool
    {
        /// <summary>
        /// Logger for diagnostic traces; messages meant for the user go through ApplicationBase's
        /// user logger instead.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so the value set by the latest doConvert is shared across all instances of this
        /// tool.
        /// </summary>
        private static bool AutoDelete { get; set; }
        private int m_FeaturesCreated;
        public int FeaturesCreated { get { return m_FeaturesCreated; } }

        public ConvertImportModelTool() : base()
        {
            DidCreateDestinationModel = false;
        }

        /// <summary>
        /// Returns true only if the loop ends without an exception and at least one file's
        /// conversion left ConvertHelper reporting converted objects; otherwise it returns false.
        /// </summary>
        public override bool doConvert()
        {
            m_Log.DebugFormat("Start conversion [{0}]", Options.SelectedConversionFiles.Count);

            bool didConvertAnything = false;
            QuadriModel sourceModel = Options.Model;
            QuadriModel destinationModel;
            bool startWithSleep = true;

            m_FeaturesCreated = 0;
            // Reuses Options.ResultModel when it is already set, so repeated runs write into the
            // same model.
            destinationModel = GetDestinationModel(sourceModel, Options.ToCrs);
            if (destinationModel != null)
            {
                DidCreateDestinationModel = true;
            }

            QuadriConverter xmlConverter = new QuadriConverter();
            xmlConverter.setSimpleGeometriesTempFileName(this.SimpleGeometriesTempFileName);

            // Source objects may only be auto-deleted when the adapter allows it and no imported
            // file task or feature in the source is read-only.
            AutoDelete = !Options.Adapter.PreventAutoDelete() && !ImportFileTaskAndFeatureToolkit.AnyReadOnly(sourceModel);
            try
            {
                sourceModel.BeginBatchUpdate();
                destinationModel.BeginBatchUpdate();
                // Stays true until the first file that is actually converted, so files skipped
                // before it do not count as first.
                bool isFirst = true;
                Policy.HasTasksToConvert(sourceModel);

                Options.UpdateSelectedTasks();

                foreach (string conversionFilePath in Options.SelectedConversionFiles)
                {
                    if (AutoDelete)
                    {
                        // The source model gets a per-file batch only when auto-delete may remove
                        // its objects, so each file's deletions are grouped with that file.
                        sourceModel.BeginBatchUpdate();
                    }

                    destinationModel.BeginBatchUpdate();

                    if (AnyObjectsInModel() || Policy.HasTasksToConvert(sourceModel))
                    {
                        ShowConversionFileProcessInfo(conversionFilePath);

                        // Because startWithSleep is negated, the first converted file gets
                        // StartWithSleep false and every later one gets true; with three files
                        // this gives false, true, true.
                        QuadriConverterArgs converterArgs = new QuadriConverterArgs(conversionFilePath, AutoDelete, true, isFirst, this.SimpleGeometriesTempFileName)
                        {
                            HasTasksToConvert = Policy.ConvArgs.HasTasksToConvert,
                            StartWithSleep = !startWithSleep,
                            ImportTasksToFolder = this.Options.ImportTasksToFolder && Options.IsSourceSelectionModel,
                            FolderName = this.Options.ParallelFolderName,
                            UseSelection = this.Options.UseSelection
                        };

                        startWithSleep = false;

                        m_Log.DebugFormat("Convert from '{0}' to '{1}' using file '{2}' [StartWithSleep:{3}]", sourceModel.Name, destinationModel.Name, conversionFilePath, converterArgs.StartWithSleep);

                        // With a selection, only the selected features and task ids are converted;
                        // otherwise the whole source model is converted.
                        if (Options.UseSelection)
                        {
                            xmlConverter.Convert(sourceModel, Options.SelectedQuadriFeatures, Options.SelectedTaskIds, destinationModel, converterArgs);
                        }
                        else
                        {
                            xmlConverter.Convert((ObjectModel)sourceModel, (ObjectModel)destinationModel, converterArgs);
                        }

                        isFirst = false;
                        bool isConverted = ConvertHelper.IsAnyConverted(sourceModel);

                        // Using OR-assignment keeps the flag true once any file has converted
                        // something, even if later files convert nothing.
                        didConvertAnything |= isConverted;
                    }
                    else
                    {
                        m_Log.DebugFormat("Nothing to convert! Conversion file '{0}' skipped", conversionFilePath);
                    }

                    if (AutoDelete)
                    {
                        sourceModel.EndBatchUpdate();
                    }

                    destinationModel.EndBatchUpdate();
                }

                // Runs once after all files, so tasks are converted only after every file's
                // features are in place.
                xmlConverter.ConvertTasksForPreviousFeatureConversion();

                Options.DidLastConversionProdAnyFeatures = didConvertAnything;

                if (null!=Options.SelectedConversionFiles && Options.SelectedConversionFiles.Count > 0)
                {
                    // Only the first selected conversion file is written to the metadata, even
                    // when several were used.
                    SetSelectedConversionFileToMeta(Options.SelectedConversionFiles.First());
                }

                // The Contains check stops the result model from being added to the binder twice
                // when the tool is run again.
                if (!Novapoint.CurrentBinder.Models.Contains(Options.ResultModel))
                {
                    Novapoint.CurrentBinder.Models.Add(Options.ResultModel);
                }
            }
            catch (Exception exception)
            {
                m_Log.Error(string.Format("Unexpected error during conversion: {0}", exception.Message));
                var errMsg = string.Format(Resources.AllObjectsNotConverted, exception.Message);
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(errMsg);

                didConvertAnything = ConvertHelper.IsAnyConverted(sourceModel);
                didConvertAnything = false;
            }
            finally
            {
                // These calls close the batches opened before the loop, whether conversion
                // succeeded or threw.
                sourceModel.EndBatchUpdate();
                destinationModel.EndBatchUpdate();
            }
            return didConvertAnything;
        }

        /// <summary>
        /// Creates the conversion policy only on first use, then takes its conversion arguments and
        /// gives them the error log from the file-handling policy.
        /// </summary>
        public override void SetOptionsForConvert(FileHandlingPolicies fileHandlingPolicy)
        {
            if (Policy == null)
            {
                Policy = new ConversionPolicies(Cyvovo.Core.ServiceManager.Instance);
            }
            Args = Policy.ConvArgs;
            Args.ErrorLog = fileHandlingPolicy.FileArgs.ErrorLog;
        }

        /// <summary>
        /// Returns the path chosen by the policy from the import/export metadata if that file
        /// exists. A non-empty path to a missing file is logged as an error, and in both failure
        /// cases an empty string is returned.
        /// </summary>
        private string GetConversionFile(QuadriModel sourceModel)
        {
            ImExMetadata im = sourceModel.MetaData.FindOfType(typeof(ImExMetadata)) as ImExMetadata;
            ImExProcessMetaData prmd = sourceModel.MetaData.FindOfType(typeof(ImExProcessMetaData)) as ImExProcessMetaData;
            string conversionFile = Policy.SelectConversionFilePolicy(im);
            if (conversionFile.Length > 0 && System.IO.File.Exists(conversionFile))
            {
                return conversionFile;
            }
            if (conversionFile.Length > 0)
            {
                Args.ErrorLog.Error(Resources.ConversionFileNotFoundText + ": " + conversionFile);
            }

            return string.Empty;
        }

        /// <summary>
        /// Creates the result model in the destination CRS only when none exists yet, and marks
        /// that a destination model was created.
        /// </summary>
        private QuadriModel GetDestinationModel(QuadriModel sourceModel, Cyvovo.Core.CoordinateOperations.ICrsData destinationCRS)
        {
            if (Options.ResultModel == null)
            {
                Options.ResultModel = CreateModelForResult(sourceModel, destinationCRS);
                DidCreateDestinationModel = true;
            }

            return Options.ResultModel;
        }
    }
}
