/*
 * Static helpers for the reference model tool copy its options to and from a task serializer, read
 * the chosen files into the reference model, and fetch files again from a BrimetoConnect
 * connection. The options object is the shared state: the methods read Files, Adapter,
 * ReaderOptions and FileCrs from it and write back IsTransformed, FileCrs, CrsOptions and Files.
 * Files are read either straight into the reference model or into a temporary model. A temporary
 * model is transformed to the project CRS, copied into the reference model and then disposed.
 * EvaluateFileCrs stores the CrsOptions that ReadTransformAndCopyFiles later uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
  public class ReferenceModelHelper
  {
    /// <summary>
    /// Expects FileCrs and Adapter to be set, and at least one entry in Files when the import is
    /// local.
    /// </summary>
    internal static void SerializeOptions(ReferenceModelToolOptions options, ref ReferenceModelTaskSerializer taskSerializer)
    {
      taskSerializer.ApplyInputFile(options.LocalFilePath);
      if (!options.ImportFromConnection)
      {
        // Only the directory of the first file is stored, which DeserializeOptions later joins
        // with the input file name.
        taskSerializer.OriginalFilePath = Path.GetDirectoryName(options.Files[0]);
      }
      taskSerializer.ProjectedCrsId = options.FileCrs.ProjectedCrsId;
      taskSerializer.VerticalCrsId = options.FileCrs.VerticalCrsId;
      taskSerializer.IsTransformed = options.IsTransformed;
      taskSerializer.AdapterFilter = options.Adapter.Filter;
      taskSerializer.ModelName = options.ModelName;
      taskSerializer.ImportFromConnection = options.ImportFromConnection;
      taskSerializer.ConnectedProject = options.ConnectedProject;
      taskSerializer.ConnectedServiceProvider = options.ConnectedServiceProvider;
      if (options.ConnectedFolders != null && options.ConnectedFolders.Count > 0)
      {
        // Folder names are joined with the platform separator, e.g. {"A","B"} becomes "A\B" on
        // Windows, and DeserializeBrimetoConnectFolders splits this back on the backslash.
        taskSerializer.ConnectedFolderPath = Path.Combine(options.ConnectedFolders.ToArray());
      }
      SerializeAdapterOptions(taskSerializer, options);
    }

    internal static void DeserializeOptions(ReferenceModelToolOptions options, ReferenceModelTaskSerializer taskSerializer)
    {
      // This test reads the ImportFromConnection value the options already hold, because it is
      // assigned from the serializer further down. An edit task first tries the input file name
      // inside the stored original directory, and falls back to the serialized input path if that
      // file does not exist.
      if (options.IsEditTask && !options.ImportFromConnection)
      {
        options.LocalFilePath = taskSerializer.OriginalFilePath + "\\" + Path.GetFileName(taskSerializer.InputFile);
        if (!File.Exists(options.LocalFilePath))
        {
          options.LocalFilePath = taskSerializer.InputFile;
        }
      }
      else
      {
        options.LocalFilePath = taskSerializer.InputFile;
      }
      options.Files = ImportSerializeDeserializeToolkit.DeserializeFilenames(options.LocalFilePath);

      options.FileCrs = new CrsData();
      options.FileCrs.ProjectedCrsId = taskSerializer.ProjectedCrsId;
      options.FileCrs.VerticalCrsId = taskSerializer.VerticalCrsId;
      options.IsTransformed = taskSerializer.IsTransformed;
      options.ModelName = taskSerializer.ModelName;
      options.TaskName = CreateTaskName(options.Files);
      ImExFormatAdapterBase adapter = new FileHandlingPolicies(ServiceManager.Instance).FileToolkit.AdapterManager.FindAdapterWithFilter(taskSerializer.AdapterFilter);
      // The cast with "as" gives null when the adapter found for the filter is not a Novapoint
      // format adapter.
      options.Adapter = adapter as ImExNovapointFormatAdapterBase;

      options.ImportFromConnection = taskSerializer.ImportFromConnection;
      options.ConnectedProject = taskSerializer.ConnectedProject;
      options.ConnectedServiceProvider = taskSerializer.ConnectedServiceProvider;
      DeserializeBrimetoConnectFolders(taskSerializer, options);
      // Runs after Adapter is assigned because the reader options are built from the adapter.
      DeserializeAdapterOptions(taskSerializer, options);
    }

    internal static void DeserializeBrimetoConnectFolders(ReferenceModelTaskSerializer serializer, ReferenceModelToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }

      // A null or empty path leaves ConnectedFolders as it was.
      string folderPath = serializer.ConnectedFolderPath ?? string.Empty;
      if (folderPath == string.Empty)
      {
        return;
      }

      // Splitting "A\B" gives ["A","B"], which matches the join in SerializeOptions.
      string[] result = folderPath.Split('\\');
      options.ConnectedFolders = new List<string>(result);
    }
    public static void SerializeAdapterOptions(ReferenceModelTaskSerializer serializer, ReferenceModelToolOptions options)
    {
      if (serializer == null || options == null)
      {
        return;
      }
      // Reader options that have no serialized adapter-specific options leave the serializer's
      // AdapterOptions unchanged.
      if (options.ReaderOptions?.SerializedAdapterSpecificOptions != null)
      {
        serializer.AdapterOptions = options.ReaderOptions.SerializedAdapterSpecificOptions;
      }
    }
    public static void DeserializeAdapterOptions(ReferenceModelTaskSerializer serializer, ReferenceModelToolOptions options)
    {
      if (serializer?.AdapterOptions == null)
      {
        return;
      }
      // Existing reader options are kept. New ones are created only when an adapter exists, and
      // they also keep the serialized string so a later serialize writes it back.
      if (options.ReaderOptions == null && options.Adapter != null)
      {
        options.ReaderOptions = (ReadOptionsBase)options.Adapter.CreateReaderOptions(serializer.AdapterOptions);
        options.ReaderOptions.SerializedAdapterSpecificOptions = serializer.AdapterOptions;
      }
    }

    /// <summary>
    /// Always marks a transformation as needed and available, targeting the CRS of the reference
    /// model's project.
    /// </summary>
    internal static CrsOptions SetCrsOptionsFromOptions(ReferenceModelToolOptions options, QuadriModel tempModel)
    {
      CrsOptions crsOptions = new CrsOptions()
      {
        IsTransformationNeeded = true,
        IsTransformationAvailable = true,
        Model = tempModel,
        ToCrs = options.RefModel.Project.CRS,
      };
      return crsOptions;
    }

    /// <summary>
    /// Gives the full path of the first file, or an empty string for a null or empty collection.
    /// </summary>
    internal static string GetFilePath(Collection<string> files)
    {
      if (files == null)
      {
        return string.Empty;
      }
      if (!files.Any())
      {
        return string.Empty;
      }
      return Path.GetFullPath(files[0]);
    }

    /// <summary>
    /// With doTransform, the files go into a temporary model built with the file CRS, are
    /// transformed, and are copied into RefModel. Without it, they are read straight into RefModel.
    /// When no CrsOptions are given, default ones aimed at the project CRS are made. Returns false
    /// if the temporary model can't be created, the transformation fails, the copy fails, or the
    /// direct read fails.
    /// </summary>
    internal static bool ReadFileIntoModel(ReferenceModelToolOptions options, bool doTransform, CrsOptions crsOptions = null)
    {
      IUserLog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
      if (doTransform)
      {
        QuadriModel tempModel = CreateTempModel(options);
        if (tempModel == null)
        {
          return false;
        }
        FileToModelUtilities.ReadFiles(options.Files, options.Adapter, options.ReaderOptions, tempModel);
        logger.InfoFormat(Properties.Resources.FileReadIntoModelForTransformation, options.LocalFilePath);

        if (crsOptions == null)
        {
          crsOptions = SetCrsOptionsFromOptions(options, tempModel);
        }
        // The transformation result is stored on the options even when it is false, so a
        // serialized task records it.
        options.IsTransformed = FileToModelUtilities.PerformTransformation(ref tempModel, ref crsOptions);

        if (options.IsTransformed == false)
        {
          return false;
        }

        if (!FileToModelUtilities.CopyModel(tempModel, options.RefModel))
        {
          logger.Info(Properties.Resources.UnableToCopyTransformedModelIntoReference);
          tempModel.Dispose();
          return false;
        }
        tempModel.Dispose();
        return true;
      }
      if (!FileToModelUtilities.ReadFiles(options.Files, options.Adapter, options.ReaderOptions, options.RefModel))
      {
        return false;
      }
      logger.InfoFormat(Properties.Resources.FileReadIntoReferenceModel, options.LocalFilePath);
      return true;
    }

    /// <summary>
    /// For example, a first file "C:\x\road.dwg" gives "Reference_Model_road". An empty collection
    /// gives an empty string.
    /// </summary>
    public static string CreateTaskName(Collection<string> files)
    {
      if (!files.Any())
      {
        return string.Empty;
      }

      return "Reference_Model_" + Path.GetFileNameWithoutExtension(files[0]);
    }

    private static QuadriModel CreateTempModel(ReferenceModelToolOptions options)
    {
      // The model is named after the first file, keeps its extension, and uses the adapter's type
      // registry and the file's CRS.
      string modelname = "Temp Model_" + Path.GetFileName(options.Files[0]);
      QuadriProjectCreateArgs projectArgs = new QuadriProjectCreateArgs()
      {
        TypeRegistryId = options.Adapter.TypeRegistryID,
      };
      projectArgs.CRS = options.FileCrs;
      return QuadriModel.CreateTemporary(modelname, projectArgs);
    }

    /// <summary>
    /// Null options give controller options with defaults. Otherwise each selected file is paired
    /// with an empty second value.
    /// </summary>
    internal static ConnectAccessControllerOptions SetAccessControllerOptions(List<string> adapterFilters, ReferenceModelToolOptions options)
    {
      ConnectAccessControllerOptions controllerOptions = new ConnectAccessControllerOptions();
      if (options == null)
      {
        return controllerOptions;
      }

      controllerOptions.SelectedFiles = new List<Tuple<string, string>>();
      foreach (string file in options.Files)
      {
        controllerOptions.SelectedFiles.Add(new Tuple<string, string>(file, string.Empty));
      }
      controllerOptions.SelectedFilter = options.Adapter.Filter;
      controllerOptions.SelectedProject = options.ConnectedProject;
      controllerOptions.SelectedServiceProvider = options.ConnectedServiceProvider;
      controllerOptions.SelectedObjectList = options.ConnectedFolders;
      controllerOptions.AdapterFilterList = adapterFilters;
      return controllerOptions;
    }

    /// <summary>
    /// Looks up the client by the "BrimetoConnect" type name and logs an error when it is missing.
    /// Files is replaced only when the controller returns at least one file. Otherwise the list is
    /// left untouched and false is returned.
    /// </summary>
    internal static async Task<bool> ReReadFilesFromBrimetoConnect(ReferenceModelToolOptions options)
    {
      ConnectAccessControllerOptions controllerOptions = SetAccessControllerOptions(new FileHandlingPolicies(ServiceManager.Instance).FileToolkit.GetAdapterFilters(), options);
      var client = ApplicationBase.DataManager.GetConnectionServiceClient("BrimetoConnect");
      if (client == null)
      {
        var log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.ErrorFormat(Properties.Resources.UnableToGetConnection, "BrimetoConnect");
        return false;
      }
      var fileAccessController = new ConnectAccessController(client, controllerOptions);

      var result = await fileAccessController.GetFilesToReImportAsync();
      if (result == null || result.Count == 0)
      {
        return false;
      }

      // Clearing and refilling keeps the same collection instance that other holders of
      // options.Files see.
      options.Files.Clear();
      foreach (var file in result.Select(file => file.FilePath).ToList())
      {
        options.Files.Add(file);
      }
      return true;
    }

    /// <summary>
    /// Follows the same steps as the transform path of ReadFileIntoModel, but it uses the
    /// CrsOptions stored by EvaluateFileCrs. It writes them back afterwards because
    /// PerformTransformation takes them by reference.
    /// </summary>
    internal static bool ReadTransformAndCopyFiles(ReferenceModelToolOptions options)
    {
      QuadriModel tempModel = ReferenceModelHelper.CreateTempModel(options);
      if (tempModel == null)
      {
        return false;
      }
      FileToModelUtilities.ReadFiles(options.Files, options.Adapter, options.ReaderOptions, tempModel);
      IUserLog logger = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
      logger.InfoFormat(Properties.Resources.FileReadIntoModelForTransformation, options.Files[0]);

      CrsOptions crsOptions = options.CrsOptions;
      options.IsTransformed = FileToModelUtilities.PerformTransformation(ref tempModel, ref crsOptions);
      options.CrsOptions = crsOptions;
      if (options.IsTransformed == false)
      {
        return false;
      }

      if (!FileToModelUtilities.CopyModel(tempModel, options.RefModel))
      {
        logger.Info(Properties.Resources.UnableToCopyTransformedModelIntoReference);
        tempModel.Dispose();
        return false;
      }
      logger.Info(Properties.Resources.TransformedModelCopiedIntoReference);
      tempModel.Dispose();
      return true;
    }

    /// <summary>
    /// Returns false when the CRS can't be evaluated. When a transformation is needed but none is
    /// available, it also clears Files so nothing is read, and logs both CRS ids. On success it
    /// stores the file CRS and the CrsOptions for the later read.
    /// </summary>
    internal static bool EvaluateFileCrs(string file, ReferenceModelToolOptions options)
    {
      CrsOptions crsOptions = new CrsOptions();
      Cyvovo.Core.CoordinateOperations.ICrsData fileCrs = new CrsData();
      if (FileToModelUtilities.EvaluateCRS(file, options.Adapter, ref crsOptions, ref fileCrs) == false)
      {
        return false;
      }

      if (crsOptions.IsTransformationNeeded && !crsOptions.IsTransformationAvailable)
      {
        options.Files.Clear();
        var log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.ErrorFormat(Properties.Resources.NoTransformationAvailable,
          fileCrs.ProjectedCrsId.ToString(), fileCrs.VerticalCrsId.ToString());
        return false;
      }
      options.FileCrs = (CrsData)fileCrs;
      options.CrsOptions = crsOptions;
      return true;
    }
  }
}
