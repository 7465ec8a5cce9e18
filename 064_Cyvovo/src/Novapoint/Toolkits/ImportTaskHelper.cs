/*
 * Helpers for import tasks, all working through one OpenFileToolOptions object. SetInputModel
 * builds a new destination model when the input is not imported directly as a Quadri model.
 * PreProcessImport passes the model's complete feature set to an adapter pre-processor.
 * HasSameStandardAndVersion, IsSameStandard and IsFilesAndDestinationModelEqual decide whether a
 * source model fits a destination model, and VerifiedVersions does the same check for a model file
 * on disk. EvaluateReadAndPreviewFiles records a new file selection in the options and, unless the
 * task is being rerun, reads the files and shows a feature preview.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;
using System.Reflection;
using Cyvovo.Core.Application;
using log4net;
using Cyvovo.Beldalio.ImExBeldalio;

namespace Cyvovo.Novapoint.Toolkits
{
   /// <summary>
   /// Helper class for Import tasks
   /// </summary>
   public class ImportTaskHelper
   {
      /// <summary>
      /// Creates a new instance of <see cref="QuadriModel"/> for the input files unless
      /// they are imported directly as a <see cref="QuadriModel"/>.
      /// </summary>
      /// <param name="policy">The collection of requested default Task policies.</param>
      /// <param name="options">Options per file containing the input file for the data import processing.</param>
      internal static QuadriModel SetInputModel(FileHandlingPolicies policy, OpenFileToolOptions options)
      {
         // The result stays null when there is no adapter, or when the adapter is a Quadri import
         // and the input is not a feature service, so callers must treat null as "no new model was
         // created".
         QuadriModel model = null;
         if (options.Adapter != null)
         {
            if (!options.Adapter.IsQuadriImport() || options.IsFeatureService)
            {
               // A model that already exists and is not disposed is kept as it is, and null is
               // returned so that no second model is created for it.
               if (options.Model != null && !options.Model.IsDisposed)  // valgt tilbake eller fra dropdown velges model-modell
               {
                  return null;
               }
               var dynamicCatalog = options.Adapter as IDynamicFeatureCatalog;

               if (dynamicCatalog != null)
               {
                  // The reader gets its files from OriginalFiles, the user's selection, not from
                  // Filenames. The options are handed to the adapter before the catalog is
                  // installed or updated, because the model is then created from the catalog's
                  // type registry, owner and producer.
                  var dynReader = options.ReaderOptions;
                  var tmpFiles = options.OriginalFiles.Select(filename => new FileInfo(filename)).ToList();
                  dynReader.Files = tmpFiles;
                  options.Adapter.ReaderOptions = dynReader;
                  dynamicCatalog.InstallOrUpdateFeatureCatalog();
                  // A user-defined CRS takes precedence over the CRS data detected from the input.
                  model = policy.CreateModelForFiles(options.Adapter.TypeRegistryID, dynamicCatalog.Owner, dynamicCatalog.Producer, options.HasUserDefinedCrs ? options.UserDefinedCrsData : options.CrsData);
               }
               else
               {
                  var projectArgs = ModelHelper.CreateQuadriProjectCreateArgsForAdpater(options);
                  model = policy.CreateModelForFiles(projectArgs, options.HasUserDefinedCrs ? options.UserDefinedCrsData : options.CrsData);
               }
            }
         }
         return model;
      }

      /// <summary>
      /// Finalize import by invoking pre-access processing of FeatureSet
      /// </summary>
      /// <param name="options">The options for the task</param>
      public static void PreProcessImport(OpenFileToolOptions options)
      {
         // Nothing happens unless the adapter implements the pre-process interface and the options
         // hold a QuadriModel.
         var preProcessor = options.Adapter as IImportPreProcess;

         if (preProcessor == null)
         {
            return;
         }

         var model = options.Model as QuadriModel;
         if (model == null)
         {
            return;
         }

         var fs = model.Project.GetCompleteFeatureSet();
         preProcessor.PreProcessImport(fs);
      }

      /// <summary>
      /// Generate a name for the simple geometries file in a consistent manner.
      /// </summary>
      /// <param name="model"></param>
      /// <returns></returns>
      internal static string SimpleGeometriesTempFileName(QuadriModel model)
      {
         // The path is the application log folder, a backslash and the model id with ".txt", so a
         // given model always maps to the same file name.
         string fileName = ApplicationBase.Instance.Configuration.ApplicationLogPath;
         string modelName = model.ModelId.ToString();
         return fileName + "\\" + modelName + ".txt";
      }

      /// <summary>
      /// Detect whether fc and fc version are the same (asbuilt exceptions are excluded)
      /// </summary>
      internal static bool HasSameStandardAndVersion(QuadriModel sourceModel, QuadriModel destinationModel)
      {
         // A missing model on either side counts as a mismatch.
         if (sourceModel == null)
         {
            return false;
         }

         if (destinationModel == null)
         {
            return false;
         }

         if (!IsSameStandard(sourceModel.Project.FeatureCatalogue.Standard,
                             destinationModel.Project.FeatureCatalogue.Standard))
         {
            return false;
         }

         // Major versions must be equal, and the destination minor must be at least the source
         // minor. Source 2.3 into destination 2.5 passes, 2.5 into 2.3 fails, and 2.9 into 3.0
         // fails on the major.
         if(destinationModel.Project.FeatureCatalogue.Ver.Major != sourceModel.Project.FeatureCatalogue.Ver.Major)
         {
            return false;
         }

         if(destinationModel.Project.FeatureCatalogue.Ver.Minor < sourceModel.Project.FeatureCatalogue.Ver.Minor)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Detect whether fc and fc version are the same (asbuilt exceptions are excluded)
      /// </summary>
      internal static bool IsSameStandard(string sourceStandard, string destinationStandard)
      {
         // The comparison ignores case through ToUpper, and a null standard throws here.
         var source = sourceStandard.ToUpper();
         var destination = destinationStandard.ToUpper();

         if (source == destination)
         {
            return true;
         }

         // QUADRIDCM and QUADRIMODEL are treated as equivalent in both directions. DBS is accepted
         // only as a source into either of them, never the other way round.
         if (source == "QUADRIDCM" && destination == "QUADRIMODEL")
         {
            return true;
         }

         if (source == "QUADRIMODEL" && destination == "QUADRIDCM")
         {
            return true;
         }

         if (source == "DBS" && destination == "QUADRIDCM")
         {
            return true;
         }

         if (source == "DBS" && destination == "QUADRIMODEL")
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Check if filoptions and model are same type and version in fixed models
      /// </summary>
      internal static bool IsFilesAndDestinationModelEqual(OpenFileToolOptions fileOptions, QuadriModel destinationModel)
      {
         if (fileOptions.Model == null)
         {
            return false;
         }

         if (fileOptions.Adapter == null)
         {
            return false;
         }
         var sourceModel = fileOptions.Model as QuadriModel;
         // An adapter can supply its own catalogue check; otherwise the generic standard and
         // version rules apply. A source model that is not a QuadriModel always gives false.
         if (fileOptions.Adapter.VerifFcVersionByAdapter())
         {
            return sourceModel != null && destinationModel != null && fileOptions.Adapter.HasSameStandardAndVersion(sourceModel.Project.FeatureCatalogue, destinationModel.Project.FeatureCatalogue);
         }
         return sourceModel != null && HasSameStandardAndVersion(sourceModel, destinationModel);
      }

      /// <summary>
      /// Checks whether model versions are compatible.
      /// </summary>
      /// <param name="destinationModel">Destination model</param>
      /// <param name="fileName">Quadri model file name</param>
      public static bool VerifiedVersions(QuadriModel destinationModel, string fileName)
      {
         Version fileModelVersion;
         ModelInfo searchedModel;
         try
         {
            // Only the file's model information is opened for reading. Any failure is logged to
            // both the developer log and the user log, and the file is rejected.
            using (var inFileInfo = QuadriModel.Info.CreateFromFile(fileName, FileAccess.Read))
            {
               fileModelVersion = inFileInfo.ModelVersion;
               searchedModel =
                   new ModelInfo(inFileInfo.FeatureCatalogueStandard, inFileInfo.FeatureCatalogueVersion,
                                 ModelInfo.CompatibilityFlags.Catalogue);
            }
         }
         catch (Exception ex)
         {
            m_Log.ErrorFormat("Unable to read quadri model file version file: {0},due to {1}", fileName, ex);
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.QuadriModelLoadErrorException, Path.GetFileName(fileName), Environment.NewLine, ex.Message);
            return false;
         }            
         // With the AllowLessOrEqualModelVersions setting on, a destination at version 5 accepts a
         // file at version 4 or 5 straight away, with no catalogue check.
         if (Novapoint.AllowLessOrEqualModelVersions && destinationModel.Information.ModelVersion >= fileModelVersion)
         {
            return true;
         }

         // Without that setting, or when the file is newer than the destination, the versions must
         // match exactly and the user is told to upgrade.
         if (destinationModel.Information.ModelVersion != fileModelVersion)
         {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UpgradeModelBeforeInsert, fileModelVersion, destinationModel.Information.ModelVersion);
            return false;
         }
         // The file's catalogue standard and version must be compatible with at least the
         // standards listed by the destination catalogue.
         if (!searchedModel.IsCompatible(destinationModel.Project.FeatureCatalogue.AllStandards))
         {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Resources.MinorVersjonNotCompatible);
            return false;
         }
         return true;
      }

      /// <summary>
      /// Handles the read file action to check if the file can give a preview of features to select for this task.
      /// </summary>
      /// <param name="files">The input file names for the import task.</param>
      /// <param name="fileTool">File tool instance containing the options for the toolkit</param>
      public static void EvaluateReadAndPreviewFiles(Collection<string> files, OpenFileTool fileTool)
      {
         // Nothing is done when there is no active model.
         if (ApplicationBase.DataManager.ActiveModel != null)
         {
            var fileOptions = fileTool.Options;
            if (fileOptions == null)
            {
               return;
            }
            var policies = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            var adapter = fileOptions.Adapter;

            // The task checkbox is enabled for the Quadri model format even when no files are
            // given.
            if(adapter != null && adapter.SupportedFormatName == "QuadriModel")
            {
               fileOptions.EnableTaskCheckBox = true;
            }

            if (files == null)
            {
               return;
            }
            // The user's selection always replaces OriginalFiles, while Filenames is cleared and
            // refilled here only for a rerun or a template.
            fileOptions.OriginalFiles.Clear();
            fileOptions.IsOriginalFilesChanged = true;
            fileOptions.OriginalFiles.AddRange(files.ToList());

            fileOptions.Filenames.Clear();

            if (fileOptions.IsTaskReRun || fileOptions.IsTemplate)
            {
               foreach (var filename in files)
               {
                  fileOptions.Filenames.Add(filename);
               }
            }

            // When files have not been read yet, only a rerun or template with at least one file
            // marks the files as changed and points the reader at them, with FileInfo set to the
            // first file.
            if (!fileOptions.AreFilesRead)
            {
               if (fileOptions.IsTaskReRun || fileOptions.IsTemplate)
               {
                  if (files.Count > 0)
                  {
                     fileOptions.IsFilesChanged = true;
                     if (fileOptions.ReaderOptions != null)
                     {
                        fileOptions.ReaderOptions.Files = fileOptions.Filenames.Select(file => new FileInfo(file)).ToList();
                        if (fileOptions.ReaderOptions.Files.Any())
                        {
                           fileOptions.ReaderOptions.FileInfo = fileOptions.ReaderOptions.Files.First();
                        }
                     }
                  }
               }
            }
            else if (fileOptions.AreFilesRead || fileOptions.IsTaskReRun || fileOptions.IsTemplate)
            {
               // This branch is reached only when the files have already been read, so any
               // non-empty selection is flagged as changed.
               if (files.Count > 0)
               {
                  fileOptions.IsFilesChanged = true;
               }
            }

            // A rerun stops after the options are updated, so nothing is read or previewed at this
            // point.
            if (fileOptions.IsTaskReRun)
            {
               return; // when rerunning task -> return
            }
            // Reading must come before the preview, which uses the drawing rule that matches the
            // adapter.
            fileTool.EvaluateAndReadFiles(adapter, policies, files);
            fileOptions.PreviewFeaturesIfRequested(null, fileOptions.GetDrawingRuleBasedOnAdapter());
         }
      }
      /// <summary>
      /// Developer-level log used when a model file cannot be read in VerifiedVersions.
      /// </summary>
      private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
   }
}
