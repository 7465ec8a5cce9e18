namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Subtract enumeration.
	/// </summary>
	public enum SubtractResult
	{
		/// <summary>
		/// Query is empty after succesfull subtraction.
		/// </summary>
		QueryEmptyAfterSubtractOk = 0,			
		/// <summary>
		/// Subtraction ok.
		/// </summary>
		QuerySubtractedOk = 1,
		/// <summary>
		/// Subtraction not ok.
		/// </summary>
		NotSubtracted = 2,
		/// <summary>
		/// The names the Quadri selection uses: nothing left (NO_CHANGE), part subtracted (CLOSE_TO_EQUAL), not
		/// subtracted (UNABLE_TO_SUBSTRACT).
		/// </summary>
		NO_CHANGE = QueryEmptyAfterSubtractOk,
		CLOSE_TO_EQUAL = QuerySubtractedOk,
		UNABLE_TO_SUBSTRACT = NotSubtracted
	}

	/// <summary>
	/// Interface for queries where subtration is ok.
	/// </summary>
	public interface IQueryOkToSubtract
	{
		/// <summary>
		/// Lets a query say whether subtraction may be applied to it.
		/// </summary>
		bool QueryOkToSubtract ();
	}

	/// <summary>
	/// Interface for queries that can perform subtraction.
	/// </summary>
	public interface ISubtractableQuery
	{
		/// <summary>
		/// Zero means the query is now empty, not that it failed. Only NotSubtracted, which is 2,
		/// means nothing was subtracted.
		/// </summary>
		SubtractResult Subtract (IQuery query);
	}
}
