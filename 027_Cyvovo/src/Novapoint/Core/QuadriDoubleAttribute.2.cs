namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriDoubleAttribute: its value, a real number.
    /// </summary>
    public partial class QuadriDoubleAttribute
    {
        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public double Value
        {
            get
            {
                object v = NativeValue;
                return null == v ? 0.0 : (double)v;
            }
            set
            {
                NativeValue = value;
            }
        }
    }
}
