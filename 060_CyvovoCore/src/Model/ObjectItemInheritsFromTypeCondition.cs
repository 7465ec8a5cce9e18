using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Condition that is true if the object item is of the same type or inherits from the specified type.
	/// </summary>
	public class ObjectItemInheritsFromTypeCondition : ObjectItemTypeConditionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectItemInheritsFromTypeCondition"/> class.
		/// </summary>
		public ObjectItemInheritsFromTypeCondition()
			: base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectItemInheritsFromTypeCondition"/> class.
		/// </summary>
		/// <param name="objectItemType">Type of the object item to evaluate.</param>
		public ObjectItemInheritsFromTypeCondition(Type objectItemType)
			: base(objectItemType)
		{
		}

		/// <summary>
		/// Matches the specified item.
		/// </summary>
		/// <param name="item">Item to match with the condition.</param>
		/// <returns>True if the condition is true.</returns>
		public override bool Match(object item)
		{
			var match = false;
			if (null != item && null != ObjectItemType)
			{
				Type itemType = item.GetType();
				// IsSubclassOf covers base classes only; an item that merely implements an
				// interface given as ObjectItemType does not match.
				if (itemType == ObjectItemType || itemType.IsSubclassOf(ObjectItemType))
				{
					match = true;
				}
			}

			return match;
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public override string Description
		{
			get
			{
				string desc = string.Format("Object item type equals or inherits from '{0}'", null != ObjectItemType ? ObjectItemType.ToString() : "<unspecified>");
				return desc;
			}
		}
	}
}
