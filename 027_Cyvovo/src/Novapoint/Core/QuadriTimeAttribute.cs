/*
 * Wraps a time attribute whose stored integer packs the time as hhmm or hhmmss. The constructor
 * picks the form from the attribute type's format string and maximum value. Time converts between
 * that integer and DateTime, and ToString shows a short or long time to match.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriTimeAttribute : QuadriBaseAttribute
	{
		/// <summary>
		/// Get/Set the attribute value as a System.DateTime (Day part ignored).
		/// </summary>
		public DateTime Time
		{
			get
			{
				int timeInteger = Value;
				// A stored 0 decodes to DateTime.MinValue, which is also midnight, so midnight
				// always reads back the same.
				if (0 != timeInteger)
				{
					int hour, minute, second;
					// Without seconds, 1430 gives 14:30:00; a value above 9999 falls to the hhmmss
					// branch even here.
					if (!UseSeconds && timeInteger <= 9999)
					{
						int full = timeInteger / 100;
						hour = full;
						minute = timeInteger - full * 100;
						second = 0;
					}
					else
					{
						// For 143015, hour is 14, full is 1430, minute 30 and second 143015 -
						// 143000 = 15.
						hour = timeInteger / 10000;
						int full = timeInteger / 100;
						minute = full % 100;
						second = timeInteger - full * 100;
					}
					DateTime result = new DateTime(1, 1, 1, hour, minute, second);
					return result;
				}
				else
					return DateTime.MinValue;
			}
			set
			{
				// With seconds, 14:30:15 is stored as (14*100 + 30)*100 + 15 = 143015; without
				// seconds it is 1430 and the seconds are dropped.
				if (UseSeconds)
				{
					int full = value.Hour * 100;
					full += value.Minute;
					full *= 100;
					Value = value.Second + full;
				}
				else
				{
					int full = value.Hour * 100;
					Value = value.Minute + full;
				}
			}
		}

		public override object GetValue()
		{
			return Value;
		}

		public bool UseSeconds { get; set; }

		public override string ToString()
		{
			if (!UseSeconds)
				return Time.ToShortTimeString();
			else
				return Time.ToLongTimeString();
		}
		
		#region Internal Constructors

		internal unsafe QuadriTimeAttribute(
			QuadriModel quadriModel,
			QuadriProjectBase project,
			nvdb.AttributeSet* attributeSet,
			QuadriBaseAttribute.EnsureAttributeCurrent ensureAttributeCurrent
		) : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
		{
			bool success = false;
			try
			{
				// The format comparison ignores case.
				var formatString = AttributeType.GetTimeFormatString();
				if (formatString.ToLower() == "hhmm")
					UseSeconds = false;
				else
				{
					// if TimeMaxValue == 23:59 (and not some 24:XX style) use HH:MM style
					int? timeMaxValue = AttributeType.GetTimeMaxValue();
					// UseSeconds is true unless a maximum is known and at most 2359, so a maximum
					// of 2359 selects hhmm and 235959 selects hhmmss.
					UseSeconds = !(timeMaxValue.HasValue && timeMaxValue.Value <= 2359);
				}
				success = true;
			}
			finally
			{
				// If reading the attribute type throws, the base part is disposed before the
				// exception leaves the constructor.
				if (!success)
					base.Dispose(true);
			}
		}
		
		#endregion
	}
}
