using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Class implementing data structures shared between multiple adapters and importers.
	/// </summary>
	public class IoObject
	{
		public IoObject()
		{
		}
	}

	/// <summary>
	/// Custom data structure for passing the query and the data to the output.
	/// </summary>
	/// <remarks>
	/// May not be thread safe, simply an aggregators.
	/// </remarks>
	public class QueryObjectSetPair
	{
		#region private properties & membervariables

		IQuery m_Query = null;
		IObjectSet m_ObjectSet = null;
		bool m_NeedUpdate = false;
		#endregion private properties & membervariables
		#region constructors
		private QueryObjectSetPair(){}

		/// <param name="query">
		/// The query.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when one or more required arguments are null.
		/// </exception>
		public QueryObjectSetPair(IQuery query)
		{
			// A query is required. The object set may stay null until EnsureData runs.
			if (query != null)
			{
				Query = query;
			}
			else
			{
				throw new ArgumentNullException("query");
			}
		}

		/// <exception cref="ArgumentNullException">
		/// Thrown when one or more required arguments are null.
		/// </exception>
		public QueryObjectSetPair(IQuery query, IObjectSet objectSet)
		{
			if (query != null)
			{
				Query = query;
				ObjectSet = objectSet;
			}
			else
			{
				throw new ArgumentNullException("query");
			}
		}
		#endregion constructors
		#region public properties
		public IQuery Query
		{
			get
			{
				return m_Query;
			}
			set
			{
				m_Query = value;
				// Setting a query, including in the constructor, marks the pair as stale. The next
				// EnsureData then runs it again.
				m_NeedUpdate = true;
			}
		}

		public IObjectSet ObjectSet
		{
			get
			{
				return m_ObjectSet;
			}
			set
			{
				m_ObjectSet = value;
			}
		}

		public bool NeedUpdate
		{
			get
			{
				return m_NeedUpdate;
			}
			set
			{
				m_NeedUpdate = value;
			}
		}
		#endregion public properties
		#region public methods
		public void EnsureData()
		{
			if (NeedUpdate)
			{
				ForceUpdate();
			}
		}

		public void ForceUpdate()
		{
			// This runs the query through the application's data manager. A null result throws,
			// and NeedUpdate then stays true.
			ObjectSet = Application.ApplicationBase.DataManager.RunQuery(Query);
			if(ObjectSet == null)
			{
				throw new NullReferenceException($"Result of the Query cannot be null [{Query}, ModelId:{Query?.ModelId.ToString()}]");
			}
			NeedUpdate = false;
		}
		#endregion public methods
	}

	/// <summary>
	/// Describes a pair of QueryObjectSetPairs where Source is the original query and display is a shallow nondestructive representation of it.
	/// </summary>
	public class SourceDisplayDataPair
	{
		/// <summary>
		/// Query that has a destructively connected objectset
		/// </summary>
		QueryObjectSetPair m_SourceData;

		/// <summary>
		/// Query that has a none-destructively connected objectset
		/// </summary>
		QueryObjectSetPair m_DisplayData;

		private SourceDisplayDataPair(){}

		/// <param name="source">
		/// Query that has a destructively connected objectset
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when source is null.
		/// </exception>
		public SourceDisplayDataPair(QueryObjectSetPair source)
		{
			if(source != null)
			{
				Source = source;
			}
			else
			{
				throw new ArgumentNullException("source");
			}
		}

		/// <param name="source">
		/// Query that has a destructively connected objectset
		/// </param>
		/// <param name="display">
		/// Query that has a none-destructively connected objectset
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when source is null.
		/// </exception>
		public SourceDisplayDataPair(QueryObjectSetPair source, QueryObjectSetPair display)
		{
			if(source != null)
			{
				Source = source;
				Display = display;
			}
			else
			{
				throw new ArgumentNullException("source");
			}
		}

		/// <summary>
		/// Query that has a destructively connected objectset
		/// </summary>
		public QueryObjectSetPair Source
		{
			get
			{
				return m_SourceData;
			}
			set
			{
				m_SourceData = value;
			}
		}

		/// <summary>
		/// Query that has a none-destructively connected objectset
		/// </summary>
		public QueryObjectSetPair Display
		{
			get
			{
				return m_DisplayData;
			}
			set
			{
				m_DisplayData = value;
			}
		}
		
		public void EnsureDisplayQuery()
		{
			// The display pair is rebuilt from a clone of the source query when it is missing or
			// when it belongs to another model. Source has to be set and has to have a query.
			if(m_DisplayData == null || m_DisplayData.Query.ModelId != m_SourceData.Query.ModelId)
			{
				Display = new QueryObjectSetPair(m_SourceData.Query.Clone());
			}
		}
	}
}
