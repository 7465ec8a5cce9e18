using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TcConnect;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
   /// <summary>
   /// A collection of helper methods for integrating Brimeto Connect 
   /// functionalities in the software.
   /// </summary>
   public class ExternalConnectionHelper
   {
      /// <summary>
      /// Retrieves a list of features and their URL from a cloud-based service if it exists.
      /// </summary>
      /// <param name="fileOptions"> The user-provided options required to connect with the service.</param>
      /// <param name="policy">Their default behaviour to a Novapoint task.</param>
      internal static void GetFileWithFeaturesFromService(ref OpenFileToolOptions fileOptions, FileHandlingPolicies policy)
      {
         // The client must also be a feature service client; any other provider type counts as a
         // fatal error, not a silent skip.
         var con = ApplicationBase.DataManager.GetConnectionServiceClient(fileOptions.ConnectedServiceProvider) as IFeatureServiceConnectionClient;
         if (con == null)
         {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .ErrorFormat(Resources.UnableToGetConnection, "");
            fileOptions.FatalError = true;
            return;
         }

         // currently only supports one file at a time
         if (fileOptions.SerializedSubToolOptionsFromExtension == null || fileOptions.SerializedSubToolOptionsFromExtension.Count != 1)
         {
            return;
         }
         var first = fileOptions.SerializedSubToolOptionsFromExtension.First();
         var probeFile = con.GetFeaturesFromExternalService(first.Value);
         // An empty or missing file list from the service is treated as fatal rather than
         // importing nothing.
         if (probeFile.Files == null || !probeFile.Files.Any())
         {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .ErrorFormat(Resources.UnableToGetFeaturesFromWFS);
            fileOptions.FatalError = true;
            return;
         }

         // The files are now local copies from the feature service, so the import no longer goes
         // through the file connection, and the provider and format switch to what the service
         // reported.
         fileOptions.ImportFromConnection = false;
         fileOptions.IsFeatureService = true;
         fileOptions.ConnectedServiceProvider = probeFile.ConnectedServiceProvider;
         fileOptions.Format = probeFile.Format;

         // Filenames and OriginalFiles are replaced, not merged, so they always hold exactly the
         // service's files in the same order.
         fileOptions.Filenames.Clear();
         fileOptions.OriginalFiles.Clear();
         var filesToRead = new Collection<string>();
         foreach (var file in probeFile.Files)
         {
            fileOptions.Filenames.Add(file);
            fileOptions.OriginalFiles.Add(file);
            filesToRead.Add(file);
         }

         if (fileOptions.ReaderOptions != null)
         {
            // ReaderOptions.Files is rebuilt from Filenames and FileInfo points at the first
            // entry; with no files FileInfo keeps its old value.
            fileOptions.ReaderOptions.Files = fileOptions.Filenames.Select(file => new FileInfo(file)).ToList();
            if (fileOptions.ReaderOptions.Files.Any())
            {
               fileOptions.ReaderOptions.FileInfo = fileOptions.ReaderOptions.Files.First();
            }
         }
      }

      /// <summary>
      /// Fetches missing files from external connection if needed.
      /// </summary>
      /// <param name="fileOptions">File handling options.</param>
      internal static void FetchMissingFilesFromExternalConnection(OpenFileToolOptions fileOptions)
      {
         // Without a reader file there is nothing to check for existence, so nothing is fetched.
         if (fileOptions?.ReaderOptions?.FileInfo == null)
         {
            return;
         }

         // Files are fetched only when the local copy is gone and the task was imported from a
         // connection; existing local files are reused.
         if (!fileOptions.ReaderOptions.FileInfo.Exists && fileOptions.ImportFromConnection)
         {
            // The fetch is forced as a task rerun because PreReadFromConnection does nothing in
            // any other execution mode.
            PreReadFromConnection(fileOptions, ImportExecutionMode.TASK_RERUN, new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance));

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

      /// <summary>
      /// Pre-reads all the files from an external connection if required.
      /// </summary>
      /// <param name="fileOptions">Options per file containing the input file(s) for the data import processing.</param>
      /// <param name="executionMode">The execution mode at which the tool runs.</param>
      /// <param name="policy">The collection of requested default Task policies.</param>      
      /// <param name="isBatch">A flag to get the RunSilentMode of Novapoint.</param>
      internal static void PreReadFromConnection(OpenFileToolOptions fileOptions, ImportExecutionMode executionMode, FileHandlingPolicies policy, bool isBatch = false)
      {
         // The wait cursor covers the blocking connection calls below and is restored on every
         // return path.
         using (new WaitCursor())
         {
            // Files already fetched for these options are not fetched again, so repeated calls are
            // cheap.
            if (fileOptions.IsFetchedFromExternal)
            {
               return;
            }
            if (!fileOptions.AreFilesRead &&
                 fileOptions.ImportFromConnection &&
                 executionMode == ImportExecutionMode.TASK_RERUN)
            {
               // Only a rerun of a connection import with unread files is re-fetched; first runs
               // and already read files pass through.
               var adapterFilters = policy.FileToolkit.GetAdapterFilters();

               var options = ConnectOptionsHelper.SetAccessControllerOptions(adapterFilters, fileOptions);

               var con = ApplicationBase.DataManager.GetConnectionServiceClient(fileOptions.ConnectedServiceProvider) as IFileConnectionServiceClient;
               if (con == null)
               {
                  ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                      .ErrorFormat(Resources.UnableToGetConnection, "");
                  return;
               }
               var accessController = new ConnectAccessController(con, options);

               List<SelectedFileInfo> selectedFilesInfo;

               if (isBatch)
               {
                  // The async fetch is run on the thread pool and blocked on with Result, which
                  // keeps it off the UI synchronization context; a failed fetch surfaces here as
                  // an AggregateException.
                  selectedFilesInfo = Task.Run(accessController.GetFilesToReImportSilentAsync).Result;
               }
               else
               {
                  selectedFilesInfo = Task.Run(accessController.GetFilesToReImportAsync).Result;
               }

               // IsFetchedFromExternal is set only on success, so an empty selection is logged and
               // retried on the next call.
               if (selectedFilesInfo != null && selectedFilesInfo.Any())
               {
                  AccessControllerHelper.UpdatePropertiesWithSelectedFileInfo(ref fileOptions, selectedFilesInfo);
                  fileOptions.SelectedRoot = accessController.GetSelectedRootInfo();
                  fileOptions.IsFetchedFromExternal = true;
               }
               else
               {
                  ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                      .ErrorFormat(Resources.NoConnectedFilesFound, con.ServiceClientType);
               }
            }
         }
      }

      /// <summary>
      /// Pre-reads all the files from an external connection if required.
      /// </summary>
      /// <param name="fileOptions">Options per file containing the input file(s) for the data import processing.</param>
      /// <param name="executionMode">The execution mode at which the tool runs.</param>
      /// <param name="policy">The collection of requested default Task policies.</param>      
      /// <param name="isBatch">A flag to get the RunSilentMode of Novapoint.</param>
      internal static void PreReadFilesFromConnection(OpenFileToolOptions fileOptions, ImportExecutionMode executionMode, FileHandlingPolicies policy, bool isBatch = false)
      {
         // Same flow as PreReadFromConnection but uses the V2 fetch calls and lets
         // AccessControllerHelper update every property, including the fetched flag and selected
         // root.
         using (new WaitCursor())
         {
            if (fileOptions.IsFetchedFromExternal)
            {
               return;
            }
            if (!fileOptions.AreFilesRead &&
                 fileOptions.ImportFromConnection &&
                 executionMode == ImportExecutionMode.TASK_RERUN)
            {
               var adapterFilters = policy.FileToolkit.GetAdapterFilters();

               var options = ConnectOptionsHelper.SetAccessControllerOptions(adapterFilters, fileOptions);

               var con = ApplicationBase.DataManager.GetConnectionServiceClient(fileOptions.ConnectedServiceProvider) as IFileConnectionServiceClient;
               if (con == null)
               {
                  ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                      .ErrorFormat(Resources.UnableToGetConnection, "");
                  return;
               }
               var accessController = new ConnectAccessController(con, options);

               List<SelectedFileInfo> selectedFilesInfo;

               if (isBatch)
               {
                  selectedFilesInfo = Task.Run(accessController.GetFilesToReImportSilentV2Async).Result;
               }
               else
               {
                  selectedFilesInfo = Task.Run(accessController.GetFilesToReImportAsyncV2).Result;
               }

               if (selectedFilesInfo != null && selectedFilesInfo.Any())
               {
                  AccessControllerHelper.UpdateAllPropertiesFromSelectedFilesInfo(ref fileOptions, selectedFilesInfo, accessController);
               }
               else
               {
                  ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                      .ErrorFormat(Resources.NoConnectedFilesFound, con.ServiceClientType);
               }
            }
         }
      }

      /// <summary>
      /// Configures and returns the accessController to filter files from Brimeto Connect.
      /// </summary>
      /// <param name="adapterFilter"> The adapter filter to determine the file formats to be selected </param>
      /// <param name="options"> The export tool options</param>
      /// <param name="outputFileName"> The name of the output file name</param>
      /// <returns> A completed ConnectAccessController with proper filtered options</returns>
      public static ConnectAccessController GetConnectAccessController(string adapterFilter, ExternalDeliveryToolOptions options, string outputFileName)
      {
         var accessControllerOptions = ConnectOptionsHelper.SetAccessControllerExportOptions(adapterFilter, options, outputFileName);

         // Returns null when the provider has no file connection client; callers must check before
         // use.
         var con = ApplicationBase.DataManager.GetConnectionServiceClient(options.ConnectedServiceProvider) as IFileConnectionServiceClient;

         if (con == null)
         {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .ErrorFormat(Resources.UnableToGetConnection, "");
            return null;
         }
         var accessController = new ConnectAccessController(con, accessControllerOptions);

         return accessController;
      }
   }
}
