using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for ValueProvider objects. The ValueProvider interface
	/// is used for querying all types of values.
	/// </summary>
	public interface IValueProvider : IObjectInspector
	{
		/// <summary>
		/// Get a value for an item.
		/// </summary>
		/// <param name="item">The item where the value is related to.</param>
		/// <returns>The requested value.</returns>
		object GetValue (object item);

		/// <summary>
		/// Gets the type of the value queried for.
		/// </summary>
		Type TypeOfValue { get; }
	}
}
