/*
 * Wraps a list attribute whose value is read through List and which cannot be assigned a value
 * through SetValue.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriListAttribute : QuadriBaseAttribute
	{
		private QuadriAttributeList m_SubAttributes;

		override public object GetValue()
		{
			return List;
		}

		override public void SetValue( object value )
		{
			// Setting a list as a whole is rejected; any call throws InvalidOperationException.
			throw new InvalidOperationException();
		}
		
		#region Internal Constructors

		internal unsafe QuadriListAttribute(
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
