/*
 * Wraps a struct attribute whose value is its collection of sub-attributes and which cannot be
 * assigned a value through SetValue.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriStructAttribute : QuadriBaseAttribute
	{
		private QuadriAttributeSet m_SubAttributes;

		override public object GetValue()
		{
			return SubAttributes;
		}

		override public void SetValue(object value)
		{
			// Any call throws InvalidOperationException.
			throw new InvalidOperationException();
		}

		#region Internal Constructors

		internal unsafe QuadriStructAttribute(
			QuadriModel quadriModel,
			QuadriProjectBase project,
			nvdb.AttributeSet* attributeSet,
			QuadriBaseAttribute.EnsureAttributeCurrent ensureAttributeCurrent
		) : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
		{
		}
		
		#endregion
	}
}
