#nullable disable annotations

using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A query run on a sub-model of a model: the query it wraps decides what is in its result.
    /// </summary>
    public class QuadriSubModelQuery : QuadriBaseQuery
    {
        public QuadriSubModelQuery(Guid modelId, IQuery wrappedQuery)
            : base(modelId)
        {
            if (null == wrappedQuery)
            {
                throw new ArgumentNullException("wrappedQuery");
            }
            m_WrappedQuery = wrappedQuery;
        }

        /// <summary>
        /// The query run on the sub-model.
        /// </summary>
        public IQuery WrappedQuery
        {
            get
            {
                return m_WrappedQuery;
            }
        }

        public override IQuery Clone()
        {
            return new QuadriSubModelQuery(ModelId, m_WrappedQuery.Clone());
        }

        private readonly IQuery m_WrappedQuery;
    }
}
