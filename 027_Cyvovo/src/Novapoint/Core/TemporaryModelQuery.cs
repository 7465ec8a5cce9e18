#nullable disable annotations

using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The query for the temporary objects of a model: all of them, or those each object says are inside it.
    /// </summary>
    public class TemporaryModelQuery : QuadriBaseQuery
    {
        public TemporaryModelQuery()
        {
        }

        public TemporaryModelQuery(Guid modelId)
            : base(modelId)
        {
        }

        public override IQuery Clone()
        {
            TemporaryModelQuery clone = new TemporaryModelQuery(ModelId);
            clone.IsResultQuery = IsResultQuery;
            return clone;
        }
    }
}
