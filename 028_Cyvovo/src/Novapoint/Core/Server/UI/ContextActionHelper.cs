using System.Collections.Generic;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The queries of what an action is given: a query as it is, a model by its default queries (all it holds).
    /// </summary>
    public static class ContextActionHelper
    {
        /// <summary>
        /// The queries of <paramref name="sources"/>, in their order; sources that are neither query nor model
        /// give none.
        /// </summary>
        public static List<IQuery> CollectQueriesFromMultipleSources(List<object> sources)
        {
            List<IQuery> queries = new List<IQuery>();
            foreach (object source in sources)
            {
                IQuery query = source as IQuery;
                if (query != null)
                {
                    queries.Add(query);
                    continue;
                }
                ObjectModel model = source as ObjectModel;
                if (model != null)
                {
                    queries.AddRange(model.CreateDefaultQueries());
                }
            }
            return queries;
        }
    }
}
