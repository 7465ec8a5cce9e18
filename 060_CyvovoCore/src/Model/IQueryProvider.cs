using System.Collections.ObjectModel;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for QueryProvider.
	/// </summary>
	public interface IQueryProvider
	{
		/// <summary>
		/// Description of the class implementing the interface.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Returns this provider's queries, which IDataManager.RunQueries accepts as a Collection.
		/// </summary>
		Collection<IQuery> FindQueries ();
	}
}
