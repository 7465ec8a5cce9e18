namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriCharAttribute: its value, a single character, as a signed byte.
    /// </summary>
    public partial class QuadriCharAttribute
    {
        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public sbyte Value
        {
            get
            {
                object v = NativeValue;
                return null == v ? (sbyte)0 : (sbyte)v;
            }
            set
            {
                NativeValue = value;
            }
        }
    }
}
