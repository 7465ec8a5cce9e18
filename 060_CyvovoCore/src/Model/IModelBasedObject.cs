using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for ModelBasedObject. This interface combine the interface for
	/// objects with the interface for objects related to a model.
	/// </summary>
	public interface IModelBasedObject : IObjectBase, IComparable<IObjectBase>, IEquatable<IObjectBase>
	{
		/// <summary>
		/// Get the Model that the ModelBasedObject belongs to.
		/// </summary>
        IModel Model { get; }

		/// <summary>
		/// Tells whether the object is still alive in its Model. Check it before using the object.
		/// </summary>
		bool IsAlive { get; }
	}
}
