using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A list extent attribute holds a list of LocationalAttributes. This data structure is used if a feature is located in several
	/// non-consecutive location intervals.
	/// 
	//  For example a street lamp may be situated on both sides of the road. In this case the street lamp object will have a list extent
	//  with two locational attributes pointing out two locational intervals, one on the each side of the road. When a list extent is
	//  created within Core API it may only include line extent attributes.
	//
	// The list extent attribute will also have its own LocationalAttributeType that defines what feature lifecycle this list extent
	// belongs to. In this case the street lamp will only have one feature lifecycle that will change over time.
	/// </summary>
	public partial class QuadriListExtentAttribute : QuadriBaseLocationalAttribute
	{
		#region Data members
		private QuadriLocationalAttributeList m_SubLocationalAttributes;
		#endregion //Data members

		#region Private functions
		#endregion  Private functions

		#region Internal functions
		#endregion

		#region Public functions
		#endregion

		#region Properties
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriListExtentAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet, EnsureLocationalAttributeCurrent ensureLocationalAttributeCurrent)
			: base(quadriModel, project, locationalAttributeSet, ensureLocationalAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		public override unsafe object GetValue()
		{
			return List;
		}
		public override unsafe void SetValue(object value)
		{
			// The list cannot be replaced as one value; this always throws.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Checks if this instance can be considered equal to another ListExtentAttribute
		/// </summary>
		/// <param name="other">the other instance to compare with</param>
		/// <returns>true if the instances match otherwise false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(QuadriBaseLocationalAttribute other)
		{
			int i;
			QuadriLocationalAttributeList v_ThisLocationalAttributeList, v_OtherLocationalAttributeList;
			// Null or any other attribute type is never equal.
			QuadriListExtentAttribute otherInstance = other as QuadriListExtentAttribute;
			if (otherInstance != null)
			{
				v_ThisLocationalAttributeList = List;
				v_OtherLocationalAttributeList = otherInstance.List;
				// Equality is by count and then position by position, so [A, B] and [B, A] differ.
				// Two empty lists are equal.
				if (v_ThisLocationalAttributeList.Count == v_OtherLocationalAttributeList.Count)
				{
					for (i = 0; i < v_ThisLocationalAttributeList.Count; i++)
					{
						QuadriBaseLocationalAttribute locAtt = v_ThisLocationalAttributeList.GetLocationalAttributeAt(i);
						// The element from the other list is the receiver, so its own Equals
						// decides each pair.
						if (0 >= v_OtherLocationalAttributeList.Count || !v_OtherLocationalAttributeList.GetLocationalAttributeAt(i).Equals(locAtt))
							return false;
					}
					// If we reached here all the vals are same
					return true;
				}
			}

			return false;
		}
		#endregion
	}
}
