/*
 * Wraps a date attribute whose stored integer packs the date as year*10000 + month*100 + day. Date
 * converts between that integer and DateTime, using 0 for DateTime.MinValue, and ToString formats
 * the decoded date.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriDateAttribute : QuadriBaseAttribute
	{
		/// <summary>
		/// Get/Set the attribute value as a System.DateTime.
		/// </summary>
		public DateTime Date
		{
			get
			{
				int dateInteger = Value;
				if (0 != dateInteger)
				{
					int full = dateInteger / 100;
					// For 20240315, full is 202403, so the year is 2024, the month 202403 % 100 =
					// 3 and the day 20240315 - 20240300 = 15.
					DateTime result = new DateTime(dateInteger / 10000, full % 100, dateInteger - full * 100);
					return result;
				}
				else
					return DateTime.MinValue;
			}
			set
			{
				// MinValue is stored as 0, matching the getter's mapping of 0 back to MinValue.
				if (DateTime.MinValue != value)
				{
					int year = value.Year * 100;
					int full = year + value.Month;
					full *= 100;
					Value = value.Day + full;
				}
				else
					Value = 0;
			}
		}

		public override object GetValue()
		{
			// Returns the packed integer, not a DateTime.
			return Value;
		}

		public override string ToString()
		{
			return Date.ToShortDateString();
		}

		#region Internal Constructors

		internal unsafe QuadriDateAttribute(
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
