/*
 * Reads and writes alignment-related task data through native buffers. The two query methods clear
 * their native output first and fill it only when the task has a last execution, so a task that
 * has never run yields an empty result. The save method finds a center line task from a GUID
 * string, makes sure the target task has an execution, and then records that center line task as
 * its alignment reference through the task's serializer. The last method returns the features of
 * an alignment task's latest result query.
 */
using System;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;


namespace Cyvovo.Beldalio.Service.Quadri
{
  public partial class AlignmentQueryTools
  {
    public static unsafe void QueryAllAlignmentFeaturesFromTask(QuadriTaskDefinition taskDefinition, 
          NativeFeatureIndex* out_featureIdWithVersionsByFeatureTypeIdIndex)
    {
      // Clearing before the check means callers get an empty index, not stale contents, when the
      // task has no execution.
      NativeInterop.ClearFeatureIndex((NativeBuffer2*)out_featureIdWithVersionsByFeatureTypeIdIndex);
      if (null != taskDefinition.LastExecution)
      {
        GetFeatureInfosFromQuery(taskDefinition.LastExecution, "DESIGNCURVES", out_featureIdWithVersionsByFeatureTypeIdIndex);
      }
    }

    public static unsafe void QueryAllAlignmentTasksFromTask(QuadriTaskDefinition taskDefinition, QuadriModel model, 
          NativeTaskGuidList* out_alignmentTaskGUIDs)
    {
      NativeInterop.ClearTaskGuidList(out_alignmentTaskGUIDs);
      if (null != taskDefinition.LastExecution)
      {
        GetTaskIDsFromQuery(taskDefinition.LastExecution, model, "DESIGNCURVES", out_alignmentTaskGUIDs);
      }
    }

    public static unsafe bool SaveCenterLineTaskQueryToTask(QuadriTaskDefinition taskDefinition, QuadriModel model, NativeGuidBuffer* centerLineTaskGUIDs)
    {
      // new Guid throws if the buffer's text is not a valid GUID, while an unknown task only
      // returns false.
      Guid centerLineTaskGUID = new Guid(NativeInterop.ToManagedString(centerLineTaskGUIDs));
      QuadriTaskDefinition centerLineTask = model.TaskTree.TaskIndex.FindTaskDefinition(centerLineTaskGUID);
      if (null == centerLineTask)
      {
        return false;
      }

      // The as cast gives null for other serializer kinds, so the method returns false before
      // anything changes.
      AlignmentBasedTaskSerializerBase serializer = HelperMethods.GetTaskSerializer(taskDefinition.TaskTypeTag) as AlignmentBasedTaskSerializerBase;
      if (null == serializer)
      {
        return false;
      }

      // A new execution is created only when none exists, stamped with local time, so the
      // serializer is initialized on a task that has an execution.
      if (null == taskDefinition.LastExecution)
      {
        DateTime now = DateTime.Now;
        taskDefinition.CreateNewExecution(now.ToString("yyyy-MM-dd HH:mm:ss"));
      }

      serializer.InitializeNormal(taskDefinition);

      // The center line task's type ID is stored, not the GUID that was passed in.
      serializer.ReferenceAlignmentTaskId = centerLineTask.TaskTypeID;

      return true;
    }

    public static QuadriFeatureSet QueryFeatureByAlignmentTask(Guid alignmentTaskGUID, QuadriModel model)
    {

      QuadriTaskDefinition taskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(alignmentTaskGUID);
      QuadriFeatureSet resultFeatureSet = null;

      // The method returns null if the task is not found, has never run, or has no result query.
      if (null != taskDefinition && null != taskDefinition.LastExecution && null != taskDefinition.LastExecution.ResultQuery)
      {
        resultFeatureSet = model.Project.GetFeatures(taskDefinition.LastExecution.ResultQuery, true);
      }

      return resultFeatureSet;

    }


  }
}
