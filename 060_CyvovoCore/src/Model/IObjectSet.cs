using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for ObjectSet objects. An ObjectSet contains a collection of ObjectItems.
	/// </summary>
	public interface IObjectSet
	{
		/// <summary>
		/// Model that object set belongs to.
		/// </summary>
		IModel Model { get; }
		/// <summary>
		/// No of items in object set.
		/// </summary>
		int Count { get; }
		/// <summary>
		/// BoundingBox of the object set.
		/// </summary>
		BoundingBox3D BoundingBox { get; }

		/// <summary>
		/// Sample an item from its index.
		/// </summary>
		/// <param name="index">The item index to sample.</param>
		/// <returns>The sampled item.</returns>
		IObjectBase GetItem (int index);
		/// <summary>
		/// Add an item to an object set.
		/// </summary>
		/// <param name="objectItem">The object item to add.</param>
		void AddItem (IObjectBase objectItem);

		/// <summary>
		/// Check if an objectItem exists in an object set.
		/// </summary>
		/// <param name="objectItem">The object item to check.</param>
		/// <returns>True if objectItem exists in the objectset, otherwise false.</returns>
		bool ContainsItem (IObjectBase objectItem);
		/// <summary>
		/// distance limits the search around point. Only items within it are considered.
		/// </summary>
		IObjectBase FindNearestItem (Point2D point, double distance);
		IObjectSet FindNearItems (Point2D point, double distance);
		IObjectSet FindItemsInsideWindow (BoundingBox2D window);
		IObjectSet FindItemsCrossingWindow (BoundingBox2D window);
		
		/// <summary>
		/// Selects segments near the line from startPoint to endPoint, within distance.
		/// </summary>
		ICollection<SelectedSegment> SelectSegment (Point2D startPoint, Point2D endPoint, double distance);

		/// <summary>
		/// Writes the snapped point through the ref outPoint. The bool tells whether a snap of one
		/// of snapTypes lay within maxDistance.
		/// </summary>
		bool GetSnapPoint2D (Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint);
	}
}
