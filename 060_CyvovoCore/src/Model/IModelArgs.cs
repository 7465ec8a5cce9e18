using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for Model arguments.
	/// </summary>
	public interface IModelArgs
	{
		/// <summary>
		/// The Model type.
		/// </summary>
		Type ModelType { get; }
	}
}
