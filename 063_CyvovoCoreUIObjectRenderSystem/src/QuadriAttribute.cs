using System;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
	/// <summary>
	/// Marks a drawing attributes property with the kind of Quadri data it holds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class QuadriAttribute : Attribute
	{
		/// <summary>
		/// The kinds of Quadri data a property can hold.
		/// </summary>
		public enum QuadriType
		{
			/// <summary>
			/// Which spatial attributes the object rendering uses
			/// </summary>
			ObjectRenderingSpatialUsage
		}

		public QuadriAttribute(QuadriType type)
		{
			Type = type;
		}

		public QuadriType Type { get; private set; }
	}
}
