/*
 * Wraps a boolean attribute: GetValue boxes the typed Value, and SetValue accepts anything
 * Convert.ToBoolean handles, such as true, a nonzero number or the string "True".
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriBoolAttribute : QuadriBaseAttribute
	{
		public override object GetValue()
		{
			return Value;
		}
		
		public override void SetValue(object value)
		{
			// Input that cannot be converted, such as the string "yes", makes Convert.ToBoolean
			// throw and Value is left unchanged.
			Value = Convert.ToBoolean(value);
		}
		
		#region Internal Constructors

		internal unsafe QuadriBoolAttribute(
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
