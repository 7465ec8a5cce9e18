using Cyvovo.Core.Model;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for Condition objects.
	/// </summary>
	public interface ICondition : IObjectInspector
	{
		/// <summary>
		/// Determine if an item match the condition.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns>If the item match the condition.</returns>
		bool Match (object item);
	}
}
