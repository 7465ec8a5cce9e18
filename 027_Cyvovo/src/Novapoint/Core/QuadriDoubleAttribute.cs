using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriDoubleAttribute : QuadriBaseAttribute
	{
		public override object GetValue()
		{
			return Value;
		}
		
		public override void SetValue(object value)
		{
			Value = Convert.ToDouble(value);
		}
		
		public override string ToString()
		{
			// A new CultureInfo built from the current culture's name gives a writable
			// NumberFormat, so the decimal count can be set without touching the current culture.
			var info = new CultureInfo(CultureInfo.CurrentCulture.ToString());
			info.NumberFormat.NumberDecimalDigits = AttributeType.Decimals;
			double v = Value;
			// With Decimals 2, unit "m" and value 1234.5 in an en-US culture, the result is
			// "1,234.50 m".
			return string.Format("{0} {1}", v.ToString("N", info.NumberFormat), AttributeType.UnitShortName);
		}

		#region Internal Constructors

		internal unsafe QuadriDoubleAttribute(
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
