using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Server.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Opens a new window of one window definition (a sub action of <see cref="CreateWindowGroupAction"/>) on what it
    /// is run on: a model (all it holds), a query, a task (the objects of its last result) or a list of models and
    /// queries; without a target, on the active model.
    /// </summary>
    public class CreateWindowAction : ActionBase
    {
        public CreateWindowAction(UiWindowDefinition definition, string parentActionId)
            : base(definition.WindowType.FullName, definition.Text, definition.Tooltip, parentActionId)
        {
            Definition = definition;
        }

        /// <summary>Gets the definition the windows are made from.</summary>
        public UiWindowDefinition Definition { get; }

        public override void Execute()
        {
            Execute(null);
        }

        public override void Execute(object target)
        {
            if (target == null)
            {
                target = ApplicationBase.DataManager.ActiveModel;
            }
            IModel model = target as IModel;
            if (model != null)
            {
                NovapointCreator.Instance.OpenNewWindow(Definition, model, model.Name);
                return;
            }
            QuadriTaskDefinition task = target as QuadriTaskDefinition;
            if (task != null)
            {
                if (task.LastExecution?.ResultQuery != null)
                {
                    NovapointCreator.Instance.OpenNewWindow(Definition, task.LastExecution.ResultQuery, task.Name);
                }
                return;
            }
            List<IQuery> queries = QueriesOf(target);
            if (queries.Count > 0)
            {
                NovapointCreator.Instance.OpenNewWindow(Definition, queries.Select(query => new SourceDisplayDataPair(new QueryObjectSetPair(query))).ToList(), null, null);
            }
        }

        /// <summary>
        /// A window can be opened on a model, a task with a result, or queries; without a target, when a model is active.
        /// </summary>
        public override bool IsAllowedToRun(object target)
        {
            if (target == null)
            {
                return ApplicationBase.DataManager?.ActiveModel != null;
            }
            if (target is IModel)
            {
                return true;
            }
            QuadriTaskDefinition task = target as QuadriTaskDefinition;
            if (task != null)
            {
                return task.LastExecution?.ResultQuery != null;
            }
            return QueriesOf(target).Count > 0;
        }

        /// <summary>The queries of a query, or of a list of models and queries.</summary>
        private static List<IQuery> QueriesOf(object target)
        {
            IQuery query = target as IQuery;
            if (query != null)
            {
                return new List<IQuery> { query };
            }
            IEnumerable sources = target as IEnumerable;
            return sources == null ? new List<IQuery>() : ContextActionHelper.CollectQueriesFromMultipleSources(sources.Cast<object>().ToList());
        }
    }
}
