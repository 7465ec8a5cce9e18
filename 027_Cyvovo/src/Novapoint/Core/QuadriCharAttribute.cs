using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriCharAttribute object holds one Char value together with a QuadriAttributeType object that describes the attribute semantically.
	/// </summary>
	public partial class QuadriCharAttribute : QuadriBaseAttribute
	{

		public override unsafe object GetValue()
		{
			return Value;
		}

		public override unsafe void SetValue(object value)
		{
			// Convert.ToByte accepts only 0–255 and throws OverflowException outside that range.
			// The sbyte cast then wraps values above 127, for example 200 becomes -56.
			Value = (sbyte)Convert.ToByte(value);
		}

		#region Data members
		#endregion  Data members

		#region Private functions
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		#endregion

		#region Properties
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriCharAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, attributeSet, ensureAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
