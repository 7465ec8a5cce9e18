using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriDateTimeAttribute: its value, a date and time, kept as yyyymmddhhmmss.
    /// </summary>
    public partial class QuadriDateTimeAttribute
    {
        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public QuadriDateTime Value
        {
            get
            {
                object v = NativeValue;
                return null == v ? new QuadriDateTime(0, 0) : new QuadriDateTime((int)((long)v / 1000000L), (int)((long)v % 1000000L));
            }
            set
            {
                NativeValue = (long)value.Date * 1000000L + value.Time;
            }
        }

        public override void SetValue(object value)
        {
            if (value is QuadriDateTime)
            {
                Value = (QuadriDateTime)value;
            }
            else
            {
                DateTime = Convert.ToDateTime(value);
            }
        }
    }
}
