/*
 * Answers result requests only for task definitions tagged "ReferenceModel". It rebuilds tool
 * options from the task's last execution, or from the definition if the task has never run. It
 * then asks the shared ReferenceModelManager to load or create the reference model. The result is
 * the first of that model's default queries.
 */
using System;
using System.Linq;
using System.Reflection;

using log4net;
using System.Windows.Forms;

using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;

using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
  class ReferenceModelTaskResultProvider : ITaskResultProvider
  {
    private readonly ReferenceModelManager m_ReferenceModelManager;

    private static readonly ILog m_Log =
      LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #region Constructors
    public ReferenceModelTaskResultProvider(ReferenceModelManager refModelManager)
    {
      if (refModelManager == null)
        throw new ArgumentNullException("refModelManager");
      m_ReferenceModelManager = refModelManager;
    }
    #endregion

    #region Public Methods
    public bool HasResult(QuadriTaskDefinition taskDefinition)
    {
      return taskDefinition != null && taskDefinition.TaskTypeTag == TaskTypeDefinition;
    }

    public IQuery GetTaskResult(QuadriTaskDefinition taskDefinition)
    {
      if (taskDefinition == null)
        throw new ArgumentNullException("taskDefinition");

      ReferenceModelTaskSerializer serializer = new ReferenceModelTaskSerializer();

      // Settings from the most recent execution come first, so a task that has run reports the
      // model it produced.
      QuadriTaskExecution execution = taskDefinition.LastExecution;
      if (execution != null)
      {
        serializer.Initialize(execution);
      }
      else
      {
        serializer.Initialize(taskDefinition);
      }
      
      ReferenceModelToolOptions toolOptions = ReferenceModelToolOptions.CreateFromSerializer(serializer, taskDefinition.Model);

      m_Log.DebugFormat("Get model from ReferencModel task'{0}'", taskDefinition);

      // EnsureModel returns null if the options are of the wrong type or the file cannot be read
      // into the model; in either case no query is returned.
      toolOptions.RefModel = m_ReferenceModelManager.EnsureModel(toolOptions, taskDefinition);
      if (toolOptions.RefModel != null)
        return toolOptions.RefModel.CreateDefaultQueries(true).FirstOrDefault();
      return null;
    }
    #endregion

    #region Properties

    public string TaskTypeDefinition
    {
      get 
      { 
        // This value is compared with TaskTypeTag in HasResult.
        return "ReferenceModel";
      }
    }
    #endregion
    }
}
