using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for ObjectItem objects that act as a wrapper for object items
	/// of any type.
	/// </summary>
	public interface IObjectItem : IModelBasedObject, IObjectBase, IComparable<IObjectBase>, IEquatable<IObjectBase>
	{
		/// <summary>
		/// BoundingBox of the object.
		/// </summary>
		BoundingBox3D BoundingBox { get; }

		/// <summary>
		/// Decide if an object is inside a query.
		/// </summary>
		/// <param name="query">The Query to test against.</param>
		/// <returns>True if the object is inside the query, otherwise false.</returns>
		bool IsInsideQuery (IQuery query);

		/// <summary>
		/// Gets the numeric identifier for a run-time instance of the object.
		/// This identitfier is ensured unique and is at worst inconsistent between
		/// different runtime instances of the parent model.
		/// </summary>
		ulong RuntimeId { get; }

	}
}
