using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for queries to be used in QueryManager and Loader derived objects.
	/// </summary>
	public interface IQuery
	{
		/// <summary>
		/// Binds the query to one model. The clone keeps it, so the copy targets the same model.
		/// </summary>
		Guid ModelId { get; set; }
		/// <summary>
		/// Make a deep copy of the query.
		/// </summary>
		/// <returns>The cloned query.</returns>
		IQuery Clone ();
	}
}
