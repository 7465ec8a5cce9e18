namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriBoolAttribute: its value, a true/false value.
    /// </summary>
    public partial class QuadriBoolAttribute
    {
        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public bool Value
        {
            get
            {
                object v = NativeValue;
                return null != v && (bool)v;
            }
            set
            {
                NativeValue = value;
            }
        }
    }
}
