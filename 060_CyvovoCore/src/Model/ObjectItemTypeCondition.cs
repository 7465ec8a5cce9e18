using System;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Condition that is true if the object item is the exact type specified.
	/// </summary>
	public class ObjectItemTypeCondition : ObjectItemTypeConditionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectItemTypeCondition"/> class.
		/// </summary>
		public ObjectItemTypeCondition()
			: base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectItemTypeCondition"/> class.
		/// </summary>
		/// <param name="objectItemType">Type of the object item to evaluate.</param>
		public ObjectItemTypeCondition(Type objectItemType)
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
			bool match = false;
			// A null ObjectItemType never matches, because GetType never returns null.
			if (item != null && item.GetType() == ObjectItemType)
			{
				match = true;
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
				string desc = string.Format("Object item type equals '{0}'", (null != ObjectItemType ? ObjectItemType.ToString() : "<unspecified>"));
				return desc;
			}
		}
	}
}
