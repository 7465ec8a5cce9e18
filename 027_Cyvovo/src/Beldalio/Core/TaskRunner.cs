/*
 * Base for task performers that build: Verb is fixed to Build, while TaskBeingPerformed returns
 * null and Prepare returns false unless overridden, leaving subclasses to supply the tag, the type
 * definition, and the check and run of a task.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	public abstract class TaskRunner : ITaskPerformer
	{
		// Implementation of property

		public TaskPerformerVerb Verb
		{
			get
			{
				return TaskPerformerVerb.Build;
			}
		}

		public virtual QuadriTaskDefinition TaskBeingPerformed
		{
			get
			{
				return null;
			}
		}

		public abstract string Tag
		{
			get;
		}


		public abstract TaskTypeDefinition Definition
		{
			get;
		}

		// Implementation of methods

		public virtual bool Prepare(TaskPerformerPrepareMode mode, QuadriTaskDefinition taskDefinition)
		{
			return false;
		}

		public abstract void PerformTask(QuadriTaskDefinition taskDefinition);

		public abstract bool CanPerformTask(QuadriTaskDefinition taskDefinition);
	}
}
