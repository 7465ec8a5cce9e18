using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriDateAttribute: its value, a date as yyyymmdd (0 when it holds none).
    /// </summary>
    public partial class QuadriDateAttribute
    {
        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public int Value
        {
            get
            {
                object v = NativeValue;
                return null == v ? 0 : (int)v;
            }
            set
            {
                NativeValue = value;
            }
        }

        public override void SetValue(object value)
        {
            if (value is DateTime)
            {
                Date = (DateTime)value;
            }
            else
            {
                Value = Convert.ToInt32(value);
            }
        }
    }
}
