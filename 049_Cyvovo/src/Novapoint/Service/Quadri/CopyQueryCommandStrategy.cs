/*
 * Handles the copy-query server command. It copies a named query (selection) from one Quadri task
 * into a named query of another task, working in the active model of the current binder.
 * ExecuteCommand resolves both tasks and both queries through HelperMethods and assigns the source
 * query onto the target. It reports the outcome through the command's CopyQueryCommandResult error
 * code, which stays non-zero unless every step succeeds. Priority settings are then copied for
 * queries named CALCBASIS; the path depends on whether the source is a water-and-sewer task, and
 * both paths end in SetPrioritySettings.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public partial class CopyQueryCommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    public CopyQueryCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(CopyQueryCommandStrategy));
    }

    public override void ExecuteCommand(ICommand cmd)
    {
      // Commands with any other id are ignored, and their result is left untouched.
      if (cmd.CommandId == CommandIds.CopyQueryCommand)
      {
        CopyQueryCommandResult result = cmd.Result as CopyQueryCommandResult;
        m_log.DebugFormat("Executing CopyQueryCommandStrategy from query {0} on task {1} to query {2} on task {3}",
          ((CopyQueryCommand)cmd).SourceQueryName, ((CopyQueryCommand)cmd).SourceTaskGUID, ((CopyQueryCommand)cmd).TargetQueryName, ((CopyQueryCommand)cmd).TargetTaskGUID);
        //Set error code, just in case the code below crashes
        result.ErrorCode = ((int)CopyQueryCommandError.ErrorCopyingQuery);  //Default as if source task wasn't found

        // Without a current binder the method returns, and the error code set above stays in
        // place.
        Binder binder = Novapoint.CurrentBinder;
        if (null == binder)
        {
          return;
        }

        QuadriModel model = binder.ActiveModel; 

        // A null active model also leaves the preset error code in place.
        if (null != model)
        {
          try
          {
            // BeginUpdate here and EndUpdate in the finally block bracket the work, so every early
            // return below still ends the update.
            model.BeginUpdate();
            QuadriTaskDefinition sourceTaskDefinition = HelperMethods.GetTaskDefinitionById(((CopyQueryCommand)cmd).SourceTaskGUID, model);
            if(null == sourceTaskDefinition)
            {
              result.ErrorCode = ((int)CopyQueryCommandError.ErrorCopyingQuery);
              return;
            }
            QuadriSelection sourceQuery = GetSourceQuery(sourceTaskDefinition, ((CopyQueryCommand)cmd).SourceQueryName);
            if (null == sourceQuery)
            {
              result.ErrorCode = ((int)CopyQueryCommandError.SourceQueryNotFound);
              return;
            }

            QuadriTaskDefinition targetTaskDefinition = HelperMethods.GetTaskDefinitionById(((CopyQueryCommand)cmd).TargetTaskGUID, model);
            // A missing target task makes GetTargetQuery return null, so it is also reported as
            // TargetQueryNotFound. Past this check targetTaskDefinition is therefore non-null,
            // which the log call and the priority copy rely on.
            QuadriSelection targetQuery = GetTargetQuery(targetTaskDefinition, ((CopyQueryCommand)cmd).TargetQueryName);
            if (null == targetQuery)
            {
              result.ErrorCode = ((int)CopyQueryCommandError.TargetQueryNotFound);
              return;
            }

            // The source is assigned onto the existing target selection object rather than a new
            // query being added.
            targetQuery.Assign(sourceQuery);
            m_log.DebugFormat(
              "Queries copied \"{0}\" query on \"{1}\" task to \"{2}\" query on \"{3}\" task",
              ((CopyQueryCommand)cmd).SourceQueryName, sourceTaskDefinition.Name,
              ((CopyQueryCommand)cmd).TargetQueryName, targetTaskDefinition.Name);

            //Copy Task priority setting from source task
            CopyPrioritySettings(sourceTaskDefinition, ((CopyQueryCommand)cmd).SourceQueryName, targetTaskDefinition, ((CopyQueryCommand)cmd).TargetQueryName);

            // Zero marks success and is reached only when both the assignment and the priority
            // copy returned without throwing.
            result.ErrorCode = 0;
          }
          finally
          {
            model.EndUpdate();
          }
        }
      }
    }

    /// <summary>
    /// The query (selection property) of that name of the task's last execution, or of its first execution holding
    /// one; null when it has none.
    /// </summary>
    private QuadriSelection GetSourceQuery(QuadriTaskDefinition taskDefinition, string queryName)
    {
      return HelperMethods.GetSelectionFromTask(queryName, taskDefinition);
    }

    /// <summary>
    /// The query the source query is copied into, found as the source query is; null also when there is no task.
    /// </summary>
    private QuadriSelection GetTargetQuery(QuadriTaskDefinition taskDefinition, string queryName)
    {
      return null == taskDefinition ? null : HelperMethods.GetSelectionFromTask(queryName, taskDefinition);
    }

    /// <summary>
    /// For a water-and-sewer source the routine checks only the target query name. For other task
    /// types, both names must be CALCBASIS and both task serializers must implement
    /// IPrioritationBasisTask, or nothing is copied.
    /// </summary>
    private void CopyPrioritySettings(QuadriTaskDefinition sourceTaskDefinition, string sourceQueryName,
      QuadriTaskDefinition targetTaskDefinition, string targetQueryName)
    {

      WaterSewerTaskSerializer water = new WaterSewerTaskSerializer();
      // This serializer is built only to read the water-and-sewer type tag for comparison.
      if (sourceTaskDefinition.TaskTypeTag == water.Tag)
      {
        CopyPrioritySettingsWaterSewer(sourceTaskDefinition, sourceQueryName, targetTaskDefinition, targetQueryName);
      }
      else
      {
        if (sourceQueryName == "CALCBASIS" && targetQueryName == "CALCBASIS")
        {
          TaskSerializerBase targetTaskSerializer = HelperMethods.GetTaskSerializer(targetTaskDefinition.TaskTypeTag);
          TaskSerializerBase sourceTaskSerializer = HelperMethods.GetTaskSerializer(sourceTaskDefinition.TaskTypeTag);
          if (null != targetTaskSerializer && null != sourceTaskSerializer)
          {
            IPrioritationBasisTask targetAlignmentTaskSerializer = targetTaskSerializer as IPrioritationBasisTask;
            IPrioritationBasisTask sourceAlignmentTaskSerializer = sourceTaskSerializer as IPrioritationBasisTask;
            if (null != targetAlignmentTaskSerializer && null != sourceAlignmentTaskSerializer)
            {
              // Both serializers are initialized from their task definitions before the source
              // values are read and the target values are written.
              targetTaskSerializer.InitializeNormal(targetTaskDefinition);
              sourceTaskSerializer.InitializeNormal(sourceTaskDefinition);
              SetPrioritySettings(targetAlignmentTaskSerializer, sourceAlignmentTaskSerializer.RepriotizeFeatureListTaskBasis, sourceAlignmentTaskSerializer.UserDefinedOrderForOverlappingTaskBasis);
            }
          }
        }
      }
    }

    /// <summary>
    /// A water-and-sewer task keeps separate trench and basis priority pairs, and the target's type
    /// picks one. For example, a trench target gets the trench pair and an alignment target gets
    /// the basis pair. Any other target type is left unchanged.
    /// </summary>
    private void CopyPrioritySettingsWaterSewer(QuadriTaskDefinition sourceTaskDefinition, string sourceQueryName, QuadriTaskDefinition targetTaskDefinition, string targetQueryName)
    {
      if (targetQueryName == "CALCBASIS")
      {
        TaskSerializerBase targetTaskSerializer = HelperMethods.GetTaskSerializer(targetTaskDefinition.TaskTypeTag);
        if (null != targetTaskSerializer)
        {
          targetTaskSerializer.InitializeNormal(targetTaskDefinition);
          WaterSewerTaskSerializer waterSewerSerializer = new WaterSewerTaskSerializer();
          waterSewerSerializer.InitializeNormal(sourceTaskDefinition);
          // These two serializers exist only so their tags can be compared with the target's tag.
          TrenchTaskSerializer trenchSerializer = new TrenchTaskSerializer();
          AlignmentTaskSerializer alignmentSerializer = new AlignmentTaskSerializer();
          if (null != targetTaskSerializer)
          {
            IPrioritationBasisTask targettask = targetTaskSerializer as IPrioritationBasisTask;

            if (null != targettask)
            {
              if (targetTaskSerializer.Tag == trenchSerializer.Tag)
              {
                SetPrioritySettings(targettask, waterSewerSerializer.RepriotizeFeatureListTaskTrench, waterSewerSerializer.UserDefinedOrderForOverlappingTaskTrench);
              }
              else if (targetTaskSerializer.Tag == alignmentSerializer.Tag)
              {
                SetPrioritySettings(targettask, waterSewerSerializer.RepriotizeFeatureListTaskBasis, waterSewerSerializer.UserDefinedOrderForOverlappingTaskBasis);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Whichever pair the caller passes always lands in the target's basis properties. The flag
    /// goes into RepriotizeFeatureListTaskBasis and the list into
    /// UserDefinedOrderForOverlappingTaskBasis.
    /// </summary>
    private void SetPrioritySettings(IPrioritationBasisTask targetTaskSerialiser, bool useUserDefinedPriorities, string priorityList)
    {
      targetTaskSerialiser.UserDefinedOrderForOverlappingTaskBasis = priorityList;
      targetTaskSerialiser.RepriotizeFeatureListTaskBasis = useUserDefinedPriorities;
      m_log.DebugFormat("Task priorities copied: userDefined:{0}, priorityList:{1}", useUserDefinedPriorities, priorityList);
    }
  }
}
