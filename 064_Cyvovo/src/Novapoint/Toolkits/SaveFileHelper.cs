/*
 * Prepares and runs an export of a model to a file through the selected format adapter, with
 * SaveFileToolOptions carrying state between steps: Model, ExportModel, SelectedQuadriFeatures,
 * SelectedTaskIds, WriterOptions and ClippedFeatures. DoHandleSelection turns the user's selection
 * into a query plus a feature set and task ids. DoClippingFeatures can then clip that selection in
 * a separate copy model and redirect ExportModel to it. DoCreateOutputFile picks the newest
 * derived model, fills the writer options from the state built so far and runs the adapter's
 * writer inside a batch update. DoCreateOutputFile needs non-null WriterOptions and
 * SelectedQuadriFeatures, which the earlier steps set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Tools.Common;

namespace Cyvovo.Novapoint.Toolkits
{
  public class SaveFileHelper
  {
    public static void DoHandleSelection(ref SaveFileToolOptions saveFileOptions,
      FeatureQueryToolOptions featureQueryOptions)
    {
      // Task ids are gathered only for adapters that export tasks; for other adapters
      // SelectedTaskIds keeps its earlier value.
      saveFileOptions.CurrentQuery = GetSelectionModelQuery(featureQueryOptions, saveFileOptions);
      if (saveFileOptions.SelectedAdapter.DoExportTasks())
      {
        saveFileOptions.SelectedTaskIds = GetSelectedTaskIds(featureQueryOptions, saveFileOptions.Model);
      }
    }


    /// <summary>
    /// Returns the query to export and updates SelectedQuadriFeatures as a side effect, mirroring
    /// it into WriterOptions. Precedence runs from the adapter's own selection, to the user's
    /// selection when it belongs to the exported model, to a select-all query on that model. The
    /// result is null when the adapter is asked for a selection and returns none.
    /// </summary>
    private static IQuery GetSelectionModelQuery(FeatureQueryToolOptions featureQueryOptions,
      SaveFileToolOptions saveFileOptions)
    {
      var selection = featureQueryOptions.SelectionQuery;
      QuadriModel model = saveFileOptions.Model;
      if (selection.ModelId == model.ModelId)
      {
        if (saveFileOptions.SelectedAdapter.DoIncludeAllAssociatedFeatures())
        {
          selection.FeatureQuery.IncludeAssociatedFeaturesInQuery = IncludeAssociatedFeatures.All;
        }

        // The "as" cast stores null if the in-memory query returns something other than a
        // QuadriFeatureSet.
        saveFileOptions.SelectedQuadriFeatures =
          model.RunQueryInMemory(selection) as QuadriFeatureSet;
      }

      if (saveFileOptions.WriterOptions != null)
      {
        saveFileOptions.WriterOptions.SelectedQuadriFeatures = saveFileOptions.SelectedQuadriFeatures;
      }

      if (saveFileOptions.SelectedAdapter.HasAdapterSelection())
      {
        // A selection made in another model is not handed to the adapter, so it builds its
        // selection without a base query.
        if (selection.ModelId != model.ModelId)
        {
          selection = null;
        }

        QuadriFeatureQuery result = DoGetSelectionFromAdapter(selection, saveFileOptions);
        if (result == null)
        {
          // SelectedQuadriFeatures keeps the value set above, which may come from the user's
          // selection.
          return null;
        }

        saveFileOptions.SelectedQuadriFeatures =
          model.RunQueryInMemory(result) as QuadriFeatureSet;
        if (saveFileOptions.WriterOptions != null)
        {
          saveFileOptions.WriterOptions.SelectedQuadriFeatures = saveFileOptions.SelectedQuadriFeatures;
        }

        return result;
      }

      if (selection.ModelId == model.ModelId)
      {
        return selection;
      }

      // Reached only when the selection belongs to another model, in which case
      // SelectedQuadriFeatures was not refreshed here. The whole model, all locations included, is
      // exported, plus associated features when the adapter asks for them.
      return saveFileOptions.SelectedAdapter.DoIncludeAllAssociatedFeatures()
        ? new QuadriFeatureQuery(model.ModelId)
        {
          SelectAll = true,
          SelectAllLocations = true,
          IncludeAssociatedFeaturesInQuery = IncludeAssociatedFeatures.All,
        }
        : new QuadriFeatureQuery(model.ModelId)
        {
          SelectAll = true,
          SelectAllLocations = true
        };
    }


    private static QuadriFeatureQuery DoGetSelectionFromAdapter(QuadriSelection originalQuery,
      SaveFileToolOptions saveFileOptions)
    {
      // The adapter sees ExportModel when one is set, for example a clipped copy, and otherwise
      // the main model.
      QuadriFeatureQuery adapterQuery = saveFileOptions.SelectedAdapter.GetSelectionFromAdapter(
        saveFileOptions.ExportModel ?? saveFileOptions.Model, originalQuery,
        saveFileOptions.WriterOptions);

      return adapterQuery;
    }


    /// <summary>
    /// Uses the tasks chosen in the selection when it belongs to this model and chose at least one
    /// task. Otherwise it falls back to every task type in the model's task index. Example: a
    /// selection from another model with tasks 4 and 7 chosen still yields all task types of this
    /// model.
    /// </summary>
    private static List<int> GetSelectedTaskIds(FeatureQueryToolOptions featureQueryOptions, QuadriModel model)
    {
      List<int> taskIds = new List<int>();
      if (featureQueryOptions.SelectionQuery.ModelId == model.ModelId &&
          featureQueryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
      {
        foreach (int taskId in featureQueryOptions.SelectionQuery.ChoosenTaskDefinitionIds)
        {
          taskIds.Add(taskId);
        }

        return taskIds;
      }

      foreach (QuadriTaskType taskType in model.TaskTree.TaskIndex.All)
      {
        taskIds.Add(taskType.TaskTypeID);
      }

      return taskIds;
    }


    /// <summary>
    /// Null and query types other than QuadriSelection or QuadriFeatureQuery count as empty. A bare
    /// feature query is wrapped in a new QuadriSelection so that the same IsEmpty rule applies.
    /// </summary>
    public static bool IsSelectionEmpty(IQuery query)
    {
      if (query == null)
      {
        return true;
      }

      if (query is QuadriSelection selection)
      {
        return selection.IsEmpty();
      }

      if (!(query is QuadriFeatureQuery featureQuery))
      {
        return true;
      }

      var newSelection = new QuadriSelection {FeatureQuery = featureQuery};
      return newSelection.IsEmpty();
    }


    #region Clippin Feature methods

    public static QuadriModel CreateCopyModel(SaveFileToolOptions saveFileOptions)
    {
      QuadriModel originalModel = saveFileOptions.Model;
      QuadriModel newModel = ExportModelPolicies.CreateCopyModel(originalModel);
      return newModel;
    }

    /// <summary>
    /// Returns a model that can be edited without touching the main model. The copy model from the
    /// options is reused when it is already a different model. Otherwise a fresh copy receives the
    /// selected features, the network elements in the selection and only the tasks that define
    /// those features.
    /// </summary>
    public static QuadriModel GetEditModel(SaveFileToolOptions saveFileOptions)
    {
      QuadriModel copyModel = saveFileOptions.GetCopyModel();
      QuadriModel mainModel = saveFileOptions.Model;
      if (copyModel.ModelId != mainModel.ModelId)
      {
        return copyModel;
      }

      QuadriFeatureSet selectionFeatures = saveFileOptions.SelectedQuadriFeatures;
      copyModel = CreateCopyModel(saveFileOptions);
      QuadriModelCopyArgs copyArgs = GetCopyArgs(true, selectionFeatures);
      copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.SelectedTasks;
      copyArgs.NetworkElementCopyMethod = QuadriModelCopyArgs.CopyNetworkElementMethod.Selection;
      if (selectionFeatures.Count > 0)
      {
        // GetCopyArgs does not assign SelectedTaskIds, so the list is created here if the args
        // object left it null.
        if (copyArgs.SelectedTaskIds == null)
        {
          copyArgs.SelectedTaskIds = new List<int>();
        }

        // Collects distinct task type ids over all selected features. Example: features defined by
        // task types {3, 5} and {5} give [3, 5].
        for (int i = 0; i < selectionFeatures.Count; i++)
        {
          QuadriFeatureItem item = selectionFeatures.GetItem(i);
          List<QuadriTaskDefinition> taskDefinitions =
            mainModel.TaskTree.GetTaskDefinitions(item.FeatureId);
          if (taskDefinitions != null)
          {
            for (int j = 0; j < taskDefinitions.Count; j++)
            {
              int taskTypeId = taskDefinitions[j].TaskTypeID;
              if (!copyArgs.SelectedTaskIds.Contains(taskTypeId))
              {
                copyArgs.SelectedTaskIds.Add(taskTypeId);
              }
            }
          }
        }
      }

      copyModel.CopyModel(mainModel, copyArgs);
      return copyModel;
    }

    /// <summary>
    /// Defaults to copying all tasks and all removable features; GetEditModel then narrows the task
    /// and network element methods.
    /// </summary>
    public static QuadriModelCopyArgs
      GetCopyArgs(bool useSelection, QuadriFeatureSet selectedQuadriFeatures)
    {
      var copyArgs = new QuadriModelCopyArgs
      {
        SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.AllTasks,
        SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.AllRemovable,
        UseSelection = useSelection,
        SelectedQuadriFeatures = selectedQuadriFeatures
      };
      return copyArgs;
    }

    public static bool HasClippingFeatures(FeatureQueryToolOptions featureQueryOptions,
      SaveFileToolOptions saveFileOptions)
    {
      // Without writer options there are no clipping feature types to read, so clipping is
      // reported as unavailable.
      if (saveFileOptions.WriterOptions == null)
      {
        return false;
      }

      QuadriModel model = saveFileOptions.WriterOptions.Model;
      QuadriFeatureSet selectedFeatures = saveFileOptions.SelectedQuadriFeatures;
      QuadriSelection selectionQuery = featureQueryOptions.SelectionQuery;
      List<int> clippingFeatureTypeIds = saveFileOptions.WriterOptions.ClippingFeatureTypeIDs;

      return CanClipFeatures(model, selectedFeatures, selectionQuery, clippingFeatureTypeIds, saveFileOptions);
    }

    /// <summary>
    /// All four conditions must hold. The &amp;&amp; chain short-circuits, so ImExClipper is
    /// consulted only when both flags are set and at least one clipping feature type exists.
    /// WriterOptions must be non-null here.
    /// </summary>
    public static bool CanClipFeatures(QuadriModel targetModel, QuadriFeatureSet selectedFeatures,
      QuadriSelection selectionQuery, List<int> clippingFeatureTypeIds, SaveFileToolOptions saveFileOptions)
    {
      var areAllSelected = saveFileOptions.EnableFeatureClipping;
      var doCrsClipping = saveFileOptions.WriterOptions.DoFeatureClipping;
      var doClipping = areAllSelected && doCrsClipping && clippingFeatureTypeIds.Count > 0 &&
                       ImExClipper.CanClipFeatures(targetModel, selectedFeatures, selectionQuery);
      return doClipping;
    }

    public static void DoClippingFeatures(ref SaveFileToolOptions saveFileOptions,
      FeatureQueryToolOptions featureQueryOptions, ConvertModelToolOptions convertOptions)
    {
      // The original selection is remembered only while it still lives in the main model. After a
      // first pass has replaced it with the clipped set from the copy model, a repeated call keeps
      // the first original.
      if (saveFileOptions.SelectedQuadriFeatures.Model.ModelId == saveFileOptions.Model.ModelId)
      {
        saveFileOptions.OriginalSelectedFeatures = saveFileOptions.SelectedQuadriFeatures;
      }

      // Clipping runs at most once per options object; once ClippedFeatures is set, later calls
      // only reapply the result below.
      if (saveFileOptions.ClippedFeatures == null)
      {
        QuadriFeatureSet selectedFeatures = saveFileOptions.OriginalSelectedFeatures ?? saveFileOptions.SelectedQuadriFeatures;
        QuadriModel targetModel = saveFileOptions.GetCopyModel();
        QuadriSelection selectionQuery = featureQueryOptions.SelectionQuery;
        List<int> clippingFeatureTypeIds = saveFileOptions.WriterOptions.ClippingFeatureTypeIDs;
        var canClipFeatures =
          CanClipFeatures(targetModel, selectedFeatures, selectionQuery, clippingFeatureTypeIds, saveFileOptions);
        if (canClipFeatures)
        {
          QuadriModel mainModel = saveFileOptions.Model ?? Novapoint.CurrentBinder.ActiveModel;
          Guid mainModelid = mainModel?.ModelId ?? Novapoint.CurrentBinder.ActiveModel.ModelId;
          // Clipping the main model itself would edit it, so a separate edit copy is made first.
          if (targetModel.ModelId == mainModelid)
          {
            targetModel = GetEditModel(saveFileOptions);
          }

          try
          {
            saveFileOptions.ClippedFeatures =
              ImExClipper.ClipAllFeatures(targetModel, selectionQuery, clippingFeatureTypeIds);
          }
          catch (Exception ex)
          {
            // A failed clip is logged and leaves ClippedFeatures null, which skips all redirection
            // below and exports the unclipped selection.
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message);
          }
        }
      }

      if (saveFileOptions.ClippedFeatures != null)
      {
        if (saveFileOptions.SelectedQuadriFeatures.Model.ModelId == saveFileOptions.Model.ModelId)
        {
          saveFileOptions.SelectedQuadriFeatures = saveFileOptions.ClippedFeatures;
        }

        // An ExportModel that already points elsewhere, for example one set by another step, is
        // not replaced.
        if (saveFileOptions.ExportModel == null ||
            (saveFileOptions.ExportModel.ModelId == saveFileOptions.Model.ModelId))
        {
          saveFileOptions.ExportModel = saveFileOptions.ClippedFeatures.Model;
          if (saveFileOptions.SelectedAdapter.DoExportTasks())
          {
            // The clipped model has its own task tree, so task ids are rebuilt from all of its
            // task types instead of keeping ids from the main model.
            saveFileOptions.SelectedTaskIds = new List<int>();
            foreach (QuadriTaskType taskType in saveFileOptions.ExportModel.TaskTree.TaskIndex.All)
            {
              saveFileOptions.SelectedTaskIds.Add(taskType.TaskTypeID);
            }
          }

          ModelHelper.AddToBinder(saveFileOptions.ExportModel);
        }

        convertOptions.ClippedModel = saveFileOptions.ClippedFeatures.Model;
      }
    }

    #endregion

    /// <summary>
    /// Clearing TransformationCompleted keeps GetCurrentModel from picking up the transform model
    /// that was just cleaned up; the flag reset makes a second call a no-op.
    /// </summary>
    public static void DoHandleCrsChanged(ref SaveFileToolOptions saveFileOptions,
      ref SetCrsToolOptions setCrsOptions)
    {
      if (!saveFileOptions.IsCrsChanged)
      {
        return;
      }

      if (setCrsOptions != null)
      {
        setCrsOptions.CleanupModel();
        setCrsOptions.TransformationCompleted = false;
      }

      saveFileOptions.IsCrsChanged = false;
    }

    /// <summary>
    /// Returns false when the adapter has no writer or writing throws; both cases are logged.
    /// WriterOptions is updated before the writer is created, so it holds the new values even when
    /// false is returned. crsOptions must be non-null.
    /// </summary>
    public static bool DoCreateOutputFile(string outputFileName, SaveFileToolOptions saveFileOptions,
      SetCrsToolOptions crsOptions, ConvertModelToolOptions convertOptions)
    {
      string outputDirectory = Path.GetDirectoryName(outputFileName);
      QuadriModel model = GetCurrentModel(saveFileOptions, crsOptions, convertOptions);
      QuadriModel mainModel = saveFileOptions.Model;

      ImExNovapointWriterOptions writerOptions =
        UpdateWriterOptions(outputFileName, mainModel, model, ref saveFileOptions);

      ImExFormatWriterBase writer = CreateWriter(model, saveFileOptions, crsOptions);
      if (writer == null)
      {
        return false;
      }

      // writerOptions.Model is the model chosen by GetCurrentModel. The finally block ends its
      // batch update whether Write returns or throws.
      writerOptions.Model.BeginBatchUpdate();
      try
      {
        return writer.Write(writerOptions);
      }
      catch (Exception ex)
      {
        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(
          Properties.Resources.UnableToCreateOutputFile, ex.Message);
        return false;
      }
      finally
      {
        writerOptions.Model.EndBatchUpdate();
      }
    }

    private static ImExNovapointWriterOptions UpdateWriterOptions(string outputFile, QuadriModel mainModel,
      QuadriModel resultModel, ref SaveFileToolOptions saveFileOptions)
    {
      ImExNovapointWriterOptions writerOptions = saveFileOptions.WriterOptions;
      // Proxy features are stripped from the selection before it reaches the writer.
      writerOptions.SelectedQuadriFeatures = saveFileOptions.SelectedQuadriFeatures.GetNonProxyFeatures();
      writerOptions.SelectedTaskIds = saveFileOptions.SelectedTaskIds;
      writerOptions.MainModel = mainModel;
      writerOptions.Model = resultModel;
      writerOptions.ModelName = resultModel.Name;
      // For QLZ models UseSelection keeps whatever value it already had.
      if (writerOptions.Model.Category != QuadriModelCategory.QlzModel)
      {
        writerOptions.UseSelection = true;
      }
      
      writerOptions.FileInfo = new FileInfo(outputFile);

      // CRS codes are read from the main model's CRS, while the coordinate unit below comes from
      // the result model's CRS.
      SetCrsIfRequired(saveFileOptions, ref writerOptions);

      writerOptions.CoordinateUnit =
        (CrsImportSetting.GetUnitForProjected(resultModel.Project.CRS));

      // The same options object is written back so later steps see the updated values.
      saveFileOptions.WriterOptions = writerOptions;
      return writerOptions;
    }

    private static ImExFormatWriterBase CreateWriter(QuadriModel resultModel, SaveFileToolOptions saveFileOptions,
      SetCrsToolOptions crsOptions)
    {
      ImExFormatWriterBase writer = saveFileOptions.SelectedAdapter.CreateWriter();
      if (writer == null)
      {
        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(
          Properties.Resources.UnableToFindWriterForAdapter, saveFileOptions.SelectedAdapter);
        return null;
      }

      writer.Model = resultModel;
      return writer;
    }

    /// <summary>
    /// Picks the most derived model available, in this order: a completed CRS transform, then
    /// ExportModel (such as a clipped copy), then the conversion result, then the main model.
    /// Example: with clipping done and no CRS transform, ExportModel is returned.
    /// </summary>
    private static QuadriModel GetCurrentModel(SaveFileToolOptions saveFileOptions,
      SetCrsToolOptions crsOptions, ConvertModelToolOptions convertOptions)
    {
      if (crsOptions.TransformationCompleted && crsOptions.TransformModel != null)
      {
        return crsOptions.TransformModel;
      }

      if (saveFileOptions.ExportModel != null)
      {
        return saveFileOptions.ExportModel;
      }

      if (convertOptions.ResultModel != null)
      {
        return convertOptions.ResultModel;
      }

      return saveFileOptions.Model;
    }

    private static void SetCrsIfRequired(SaveFileToolOptions saveFileOptions,
      ref ImExNovapointWriterOptions writerOptions)
    {
      // Only adapters that store a CRS in the output file get CRS ids. Missing CRS info or a
      // missing horizontal or vertical part leaves that EPSG code at 0 before the adapter maps it
      // to its own code.
      if (saveFileOptions.SelectedAdapter.HasCrsInFile())
      {
        ICrsDataInfo crsInfo = ((ICrsData)saveFileOptions.Model.Project.CRS).GetInfo();
        CoordinateSystemInfo horizontal = crsInfo?.Projection;
        int horiCode = 0;
        if (horizontal != null)
        {
          horiCode = horizontal.EpsgId;
        }

        int vertCode = 0;
        CoordinateSystemInfo vertical = crsInfo?.Vertical;
        if (vertical != null)
        {
          vertCode = vertical.EpsgId;
        }

        // Invariant culture keeps the id's text independent of the user's locale.
        writerOptions.CrsProjectedId = saveFileOptions.SelectedAdapter.GetHorizontalSysCodeId(horiCode)
          .ToString(CultureInfo.InvariantCulture);
        string vertId = saveFileOptions.SelectedAdapter.GetVerticalSysCodeIdAsString(vertCode);
        writerOptions.CrsVerticalId = vertId;
      }
    }

    /// <summary>
    /// The extension test is exact and case-sensitive. Example: dir\a.zQuadriModelBackup gives
    /// dir\a.QuadriModel; any other extension gives an empty string, not the input path.
    /// </summary>
    public static string ExchangeExtensionIfZip(string file)
    {
      string ext = Path.GetExtension(file);
      string fName = Path.GetFileNameWithoutExtension(file);
      string dirName = Path.GetDirectoryName(file);
      return ext == ".zQuadriModelBackup" ? dirName + Path.DirectorySeparatorChar + fName + ".QuadriModel" : String.Empty;
    }
  }
}
