using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriTimeAttribute: its value, a time as hhmmss or hhmm (0 when it holds none).
    /// </summary>
    public partial class QuadriTimeAttribute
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
                Time = (DateTime)value;
            }
            else
            {
                Value = Convert.ToInt32(value);
            }
        }
    }
}
