/*
 * Exposes an integer attribute that packs a date as year*10000 + month*100 + day, with 0 meaning
 * no date.
 */
using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriShortDateAttribute : QuadriBaseAttribute
    {
        public DateTime Date
        {
            get
            {
                // Example: 20010203 / 10000 gives year 2001. tempValue is 200102, so the month is
                // 200102 % 100 = 2 and the day is 20010203 - 20010200 = 3. A month or day out of
                // range makes the DateTime constructor throw.
                int intValue = Value;
                if (0 != intValue)
                {
                    int tempValue = intValue / 100;
                    DateTime dateValue = new DateTime((intValue / 10000), (tempValue % 100), intValue - tempValue * 100);
                    return dateValue;
                }
                return DateTime.MinValue;
            }
            set 
            {
                // DateTime.MinValue is stored as 0, which the getter turns back into MinValue; any
                // time of day is dropped.
                if (DateTime.MinValue != value)
                {
                    int yearMonthDate;
                    int yearMonth = value.Year * 100;
                    // With year 2001 and month 2: (2 + 200100) * 100 = 20010200, and adding day 3
                    // gives 20010203.
                    yearMonthDate = (value.Month + yearMonth) * 100;
                    Value = value.Day + yearMonthDate;
                }
                else
                {
                    Value = 0;
                }

            }
        }

        public override object GetValue()
        {
            return Value;
        }

        unsafe internal QuadriShortDateAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, QuadriBaseAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
        {
        }
    }
}
