using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Group action with one sub action per task type definition of the task performer registry, made by the
    /// derived class; with includeAll, also one sub action for no definition (any task type).
    /// </summary>
    public abstract class ByTaskTypeDefinitionGroupActionBase : GroupAction
    {
        /// <summary>
        /// Sub actions by task type tag; the one for no definition stands under the empty tag.
        /// </summary>
        private readonly Dictionary<string, ActionBase> m_SubActionsByTag = new Dictionary<string, ActionBase>();
        private readonly bool m_IncludeAll;

        protected ByTaskTypeDefinitionGroupActionBase(string id, bool includeAll)
            : base(id)
        {
            m_IncludeAll = includeAll;
        }

        /// <summary>
        /// Makes the sub action of a task type definition (null: of any task type).
        /// </summary>
        protected abstract ActionBase CreateSubAction(TaskTypeDefinition taskTypeDefinition);

        /// <summary>
        /// A sub action is looked up by its id among the definitions registered now.
        /// </summary>
        public override ActionBase GetSubAction(string subActionId)
        {
            SubActionsRequested();
            return base.GetSubAction(subActionId);
        }

        /// <summary>
        /// Brings the sub actions in step with the definitions registered now: a new definition gets its sub action,
        /// an unregistered one loses it.
        /// </summary>
        protected override void SubActionsRequested()
        {
            var registry = Novapoint.TaskPerformerRegistry as TaskPerformerRegistry;
            var definitions = registry == null
                ? new List<TaskTypeDefinition>()
                : registry.Entries.Select(entry => entry.Definition).Where(definition => definition != null).ToList();
            var tags = new HashSet<string>(definitions.Select(definition => definition.Tag));
            if (m_IncludeAll)
                tags.Add(string.Empty);

            BeginUpdate();
            try
            {
                foreach (var tag in m_SubActionsByTag.Keys.Where(tag => !tags.Contains(tag)).ToList())
                {
                    SubActionList.Remove(m_SubActionsByTag[tag]);
                    m_SubActionsByTag.Remove(tag);
                }
                if (m_IncludeAll && !m_SubActionsByTag.ContainsKey(string.Empty))
                    Add(string.Empty, null);
                foreach (var definition in definitions.Where(definition => !m_SubActionsByTag.ContainsKey(definition.Tag)))
                    Add(definition.Tag, definition);
            }
            finally
            {
                EndUpdate();
            }
        }

        private void Add(string tag, TaskTypeDefinition taskTypeDefinition)
        {
            ActionBase subAction = CreateSubAction(taskTypeDefinition);
            m_SubActionsByTag.Add(tag, subAction);
            SubActionList.Add(subAction);
        }
    }
}
